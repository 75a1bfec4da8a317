/*
 * Provides helpers for the game controller: turning a transform toward a target around the
 * vertical axis only, picking the clicked object under the mouse, cross-fading animations, and a
 * queue held as nine parallel lists. Each turn helper finds the target rotation by briefly
 * applying LookAt, keeps only the yaw, stores the result in the shared static nrot, then restores
 * orot and slerps toward it. QAdd and QRem must be used as a pair so that PendingNames and Queue1
 * through Queue8 keep equal lengths and line up by index.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


public partial class GameController : MonoBehaviour
{
    public static void TurnTo(Transform trans, Transform transto, float spd)
    {
        // The starting rotation goes into the shared static orot because LookAt below overwrites
        // the transform's rotation.
        orot = (trans.transform.rotation);
        trans.transform.LookAt(transto);
        Quaternion rotation = trans.transform.rotation;
        Vector3 eulerAngles = rotation.eulerAngles;
        // Pitch is zeroed first and written back, then the rotation is read again and roll is
        // zeroed, which leaves only the yaw toward the target.
        eulerAngles.x = 0;
        rotation.eulerAngles = eulerAngles;
        trans.transform.rotation = rotation;
        rotation = trans.transform.rotation;
        eulerAngles = rotation.eulerAngles;
        eulerAngles.z = 0;
        rotation.eulerAngles = eulerAngles;
        trans.transform.rotation = rotation;
        nrot = (trans.transform.rotation);
        // The transform is put back to its starting rotation so that only the slerped result is
        // applied this call.
        trans.transform.rotation = (orot);
        // Speed is scaled by frame time: with spd 5 and deltaTime 0.02 the fraction is 0.1, so the
        // transform covers a tenth of the remaining angle this frame; Slerp clamps the fraction to
        // 1, which snaps.
        trans.transform.rotation = (Quaternion.Slerp(orot, nrot, spd * Time.deltaTime));
    }

    public static void TurnToFixed(Transform trans, Transform transto, float spd)
    {
        orot = (trans.transform.rotation);
        trans.transform.LookAt(transto);
        Quaternion rotation = trans.transform.rotation;
        Vector3 eulerAngles = rotation.eulerAngles;
        eulerAngles.x = 0;
        rotation.eulerAngles = eulerAngles;
        trans.transform.rotation = rotation;
        rotation = trans.transform.rotation;
        eulerAngles = rotation.eulerAngles;
        eulerAngles.z = 0;
        rotation.eulerAngles = eulerAngles;
        trans.transform.rotation = rotation;
        nrot = (trans.transform.rotation);
        trans.transform.rotation = (orot);
        // spd is used directly as the fraction per call, so 0.1 covers a tenth of the remaining
        // angle and 1 or more snaps to the target.
        trans.transform.rotation = (Quaternion.Slerp(orot, nrot, spd));
    }

    /// <summary>
    /// Same as TurnTo, but aims at a world point instead of a transform.
    /// </summary>
    public static void TurnToXY(Transform trans, Vector3 transto, float spd)
    {
        orot = (trans.transform.rotation);
        trans.transform.LookAt(transto);
        Quaternion rotation = trans.transform.rotation;
        Vector3 eulerAngles = rotation.eulerAngles;
        eulerAngles.x = 0;
        rotation.eulerAngles = eulerAngles;
        trans.transform.rotation = rotation;
        rotation = trans.transform.rotation;
        eulerAngles = rotation.eulerAngles;
        eulerAngles.z = 0;
        rotation.eulerAngles = eulerAngles;
        trans.transform.rotation = rotation;
        nrot = (trans.transform.rotation);
        trans.transform.rotation = (orot);
        trans.transform.rotation = (Quaternion.Slerp(orot, nrot, spd * Time.deltaTime));
    }

    public static void TurnToXYFixed(Transform trans, Vector3 transto, float spd)
    {
        orot = (trans.transform.rotation);
        trans.transform.LookAt(transto);
        Quaternion rotation = trans.transform.rotation;
        Vector3 eulerAngles = rotation.eulerAngles;
        eulerAngles.x = 0;
        rotation.eulerAngles = eulerAngles;
        trans.transform.rotation = rotation;
        rotation = trans.transform.rotation;
        eulerAngles = rotation.eulerAngles;
        eulerAngles.z = 0;
        rotation.eulerAngles = eulerAngles;
        trans.transform.rotation = rotation;
        nrot = (trans.transform.rotation);
        trans.transform.rotation = (orot);
        trans.transform.rotation = (Quaternion.Slerp(orot, nrot, spd));
    }

    public static void getobj(float xx, float yy)
    {
        // The player is moved 1000 units along x and put on layer 2, Unity's Ignore Raycast layer,
        // so the ray can't stop on the player; both are undone afterwards.
        int oldlayer = player.gameObject.layer;
        nogoal = 1;
        player.gameObject.layer = 2;
        Vector3 movedAway = player.transform.position;
        movedAway.x = player.transform.position.x + 1000;
        player.transform.position = movedAway;
        RaycastHit hitInfo;
        Ray ray = maincam.ScreenPointToRay(mousepos);
        (ray).origin = (maincam.transform.position);
        // Both results are cleared first, so after the call clicked is null unless the ray hits
        // something tagged Clickable.
        placedat = null;
        clicked = null;
        if (Physics.Raycast(ray, out hitInfo))
        {
            // point moves to any hit, whether or not the hit object is clickable.
            point.position = (hitInfo.point);
            if (hitInfo.transform.CompareTag("Clickable"))
            {
                clicked = (hitInfo.transform);
            }
        }
        // The 1000-unit x offset is subtracted to return the player to its starting position, then
        // the saved layer is restored.
        Vector3 position = player.transform.position;
        position.x = player.transform.position.x - 1000;
        player.transform.position = position;
        player.gameObject.layer = oldlayer;
    }

    public static void PlayAni(Transform modd, string ani, float cross, float spd)
    {
        // The speed is set on the named state before the cross-fade, which then blends to it over
        // cross seconds.
        modd.animation[(ani)].speed = spd;
        modd.animation.CrossFade(ani, cross);
    }

    public static void QRem()
    {
        // Removes the front entry from all nine lists together; it expects at least one pending
        // entry.
        PendingNames.RemoveAt(0);
        Queue1.RemoveAt(0);
        Queue2.RemoveAt(0);
        Queue3.RemoveAt(0);
        Queue4.RemoveAt(0);
        Queue5.RemoveAt(0);
        Queue6.RemoveAt(0);
        Queue7.RemoveAt(0);
        Queue8.RemoveAt(0);
    }

    public static void QAdd(string q, object q1 = null, object q2 = null, object q3 = null, object q4 = null, object q5 = null, object q6 = null, object q7 = null, object q8 = null)
    {
        // Any argument that converts to false, including one left out as null, is stored as 0.
        if (!RuntimeServices.ToBool(q1))
        {
            q1 = 0;
        }
        if (!RuntimeServices.ToBool(q2))
        {
            q2 = 0;
        }
        if (!RuntimeServices.ToBool(q3))
        {
            q3 = 0;
        }
        if (!RuntimeServices.ToBool(q4))
        {
            q4 = 0;
        }
        if (!RuntimeServices.ToBool(q5))
        {
            q5 = 0;
        }
        if (!RuntimeServices.ToBool(q6))
        {
            q6 = 0;
        }
        if (!RuntimeServices.ToBool(q7))
        {
            q7 = 0;
        }
        if (!RuntimeServices.ToBool(q8))
        {
            q8 = 0;
        }
        // All nine lists get one item each, so index i in every list refers to the same queued
        // entry.
        GameController.PendingNames.Add(q);
        GameController.Queue1.Add(q1);
        GameController.Queue2.Add(q2);
        GameController.Queue3.Add(q3);
        GameController.Queue4.Add(q4);
        GameController.Queue5.Add(q5);
        GameController.Queue6.Add(q6);
        GameController.Queue7.Add(q7);
        GameController.Queue8.Add(q8);
    }
}
