/*
 * Runs scripted sequences of actor walks, turns, camera settings, dialog and effects from a queue
 * of named commands. PendingNames holds the command names, and the lists Queue1 to Queue8 hold
 * each command's arguments by position. Each frame ProcessActions first advances the one timed
 * action that is running, set by action, act, actmod, apos and aspd. It then runs queued commands
 * until block or block2 rises above zero. Timed actions and the dialog helpers raise or clear
 * those two counters, and that is how a sequence waits for earlier steps to finish.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class GameController : MonoBehaviour
{
	/// <summary>
	/// Order matters: the running action updates block and block2 before the queue loop tests them,
	/// so a command that finishes this frame lets the next one start in the same frame.
	/// </summary>
	void ProcessActions ()
	{
		// A pause of 2 or more freezes both the running action and the queue. Lower values let
		// scripts keep running.
		if (pause >= 2) return;
		if (debug == 1 && Input.GetKeyDown (KeyCode.F11)) SavePos ();
		// Debug-only key that queues a fixed test sequence: a blocking walk, waits, a looping
		// animation, dialog, a second walk and background dialog.
		if (debug == 1 && Input.GetKeyDown (KeyCode.F5)) {
			QAdd ("walk", player, mod, 1.5f, - 5, 0, - 27, 0, 1);
			QAdd ("wait", 30, 0, 0, 0, 0, 0, 0, 0);
			QAdd ("aniloop", mod, "ouch", 0.5f, 0.5f, 0, 0, 0, 0);
			QAdd ("wait", 100, 0, 0, 0, 0, 0, 0, 0);
			QAdd ("say", player.transform, "Kittey", "No way I am twitching out.", 0, 0, 0, 0, 0);
			QAdd ("say", player.transform, "Kittey", "Halp!!", 0, 0, 0, 0, 0);
			QAdd ("anistop", mod, 0, 0, 0, 0, 0, 0, 0);
			QAdd ("walk", player, mod, 1.5f, - 8, 0, - 27, 0, 1);
			QAdd ("saybg", player.transform, "Kittey", "Sheesh... let's go.", 0, 0, 0, 0, 0);
		}
		// Reset the stall timer while idle, so the next walk starts a fresh progress window.
		if (action == "nothing" || action == String.Empty) walktimer = 0;
		if (action == "walk" && act != null && actmod != null) {
			// lastdist records the horizontal distance at the start of each stall window and is
			// compared with the distance about a second later.
			if (walktimer == 0)
				lastdist = Vector2.Distance (new Vector2 (act.position.x, act.position.z), new Vector2 (apos.x, apos.z));
			// Grows by 5 per second, so the stall check runs about once per second.
			walktimer += Time.deltaTime * 5;
			Quaternion be = act.transform.rotation;
			Vector3 de = act.transform.position;
			// actmod is turned toward the target and the actor copies its facing, so the forward
			// Translate below heads toward apos.
			TurnToXY (actmod, apos, 8);
			act.transform.rotation = actmod.transform.rotation;
			CharacterMotor f = (CharacterMotor)act.GetComponent (typeof(CharacterMotor));
			// Without a CharacterMotor the actor moves directly at aspd*3 units per second.
			if (f == null) act.Translate (0, 0, aspd * Time.deltaTime * 3);
			// With a motor, this translate only measures a forward step of length aspd. The
			// position is then restored and the step is passed to the motor as inputMoveDirection,
			// so the motor does the actual move.
			if (f != null) act.Translate (0, 0, aspd);
			Vector3 g = act.position - de;
			if (f != null) {
				act.transform.position = de;
				f.inputMoveDirection = g;
				// A blocking walk keeps block2 raised every frame until the walk ends.
				if (block == 1)
					block2 = 2;
			}
			// When the model is a separate transform, the actor's own rotation is restored, so
			// only the model keeps the new facing.
			if (act != actmod) act.transform.rotation = be;
			// Arrival is tested on the XZ plane only, within 0.8 units; height differences are
			// ignored.
			if (Vector2.Distance (new Vector2 (act.position.x, act.position.z), new Vector2 (apos.x, apos.z)) < 0.8f) {
				// mov 999 marks the player as script-driven; on arrival control returns with mov
				// and ani at 0.
				if (mov == 999) {
					mov = 0;
					ani = 0;
				}
				action = "nothing";
				act = null;
				actmod = null;
				block = 0;
				if (f != null) f.inputMoveDirection = new Vector3 (0, 0, 0);
			}
			if (walktimer >= 5 && act != null) {
				walktimer = 0;
				// Stall test: the walk is abandoned unless the distance shrank by more than
				// 10*deltaTime. Example: lastdist 5, now 4.95, deltaTime 0.02 gives 4.95+0.2=5.15,
				// which is not below 5, so the walk stops. Resetting walktimer makes the next
				// frame take a new lastdist.
				if (lastdist <= Vector2.Distance (new Vector2 (act.position.x, act.position.z), new Vector2 (apos.x, apos.z)) + 10 * Time.deltaTime) {
					action = "nothing";
					act = null;
					actmod = null;
					if (mov == 999) {
						mov = 0;
						ani = 0;
					}
					block = 0;
					if (f != null) f.inputMoveDirection = new Vector3 (0, 0, 0);
				}
			}
		}
		// Builds a yaw-only target rotation: LookAt, then zero the X and Z angles. It restores the
		// old rotation and slerps a fraction of the way. With aspd 1 and deltaTime 0.02, the
		// fraction is 0.1 of the remaining angle per frame, so the turn slows as it closes in.
		if (action == "turntoxy" && act != null) {
			Quaternion be1 = act.rotation;
			act.LookAt (apos);
			Vector3 eulerX = act.eulerAngles;
			eulerX.x = 0;
			act.eulerAngles = eulerX;
			Vector3 eulerZ = act.eulerAngles;
			eulerZ.z = 0;
			act.eulerAngles = eulerZ;
			Quaternion de1 = act.transform.rotation;
			act.rotation = be1;
			act.rotation = Quaternion.Slerp (be1, de1, aspd * Time.deltaTime * 5);
			// Both counters are raised every frame, so the queue waits until the turn ends.
			block2 = 2;
			block = 2;
			// The turn finishes within 1 degree and snaps to the exact target.
			if (Quaternion.Angle (be1, de1) <= 1) {
				block = 0;
				action = String.Empty;
				act.rotation = de1;
				act = null;
			}
		}
		// Same easing as turntoxy, but toward the stored quaternion arot.
		if (action == "turntorot" && act != null) {
			Quaternion be2 = act.rotation;
			Quaternion de2 = arot;
			act.rotation = Quaternion.Slerp (be2, de2, aspd * Time.deltaTime * 5);
			block2 = 2;
			block = 2;
			if (Quaternion.Angle (be2, de2) <= 1) {
				block = 0;
				action = String.Empty;
				act.rotation = de2;
				act = null;
			}
		}
		if (action == "movetoxy" && act != null) {
			// Moves a fraction aspd*deltaTime*5 of the way each frame and ends within 0.2 units.
			// The actor snaps into place only by getting that close.
			act.position = Vector3.Slerp (act.position, apos, aspd * Time.deltaTime * 5);
			block2 = 2;
			block = 2;
			if (Vector3.Distance (act.position, apos) < 0.2f) {
				block = 0;
				action = String.Empty;
				act = null;
			}
		}
		// Moves at a constant aspd*2 units per second along the line to apos. LookAt is used only
		// to aim the Translate, and the rotation is then restored.
		if (action == "glidetoxy" && act != null) {
			Quaternion be3 = act.rotation;
			act.LookAt (apos);
			act.Translate (0, 0, aspd * Time.deltaTime * 2);
			act.rotation = be3;
			block2 = 2;
			block = 2;
			if (Vector3.Distance (act.position, apos) < 0.3f) {
				block = 0;
				action = String.Empty;
				act = null;
			}
		}
		// With the queue empty, dialog placement returns to its default.
		if (PendingNames.length <= 0) diagbottom = 0;
		// Drains every command it can in one frame and stops when a command raises block or
		// block2. The l flag lets only one branch run per pass, and each branch removes the head
		// with QRem so the loop moves on.
		while (PendingNames.length > 0 && block <= 0 && block2 <= 0) {
			int l = 0;
			// Arguments: Queue1 actor, Queue2 model, Queue3 speed, Queue4 to Queue6 target, Queue8
			// blocking flag. For example, QAdd("walk", player, mod, 1.5f, -5, 0, -27, 0, 1) walks
			// the player at speed 1.5 to (-5, 0, -27) and sets block to 1.
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "walk")) {
				Debug.Log (RuntimeServices.op_Addition ("Run Walk ", (Queue1[0] as Transform)));
				l = 1;
				action = "walk";
				walktimer = 0;
				act = Queue1[0] as Transform;
				actmod = Queue2[0] as Transform;
				aspd = RuntimeServices.UnboxSingle (Queue3[0]);
				apos = new Vector3 (RuntimeServices.UnboxSingle (Queue4[0]), RuntimeServices.UnboxSingle (Queue5[0]), RuntimeServices.UnboxSingle (Queue6[0]));
				if (act.transform == player.transform) {
					mov = 999;
					ani = 0;
				}
				if (RuntimeServices.EqualityOperator (Queue8[0], 0)) {
					block = 0;
					block2 = 0;
				}
				if (RuntimeServices.EqualityOperator (Queue8[0], 1))
					block = 1;
				QRem ();
			}
			// Same as walk, but it always blocks, whatever the flag says.
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "walkblocked")) {
				Debug.Log (RuntimeServices.op_Addition ("Run Walk ", (Queue1[0] as Transform)));
				l = 1;
				action = "walk";
				walktimer = 0;
				act = Queue1[0] as Transform;
				actmod = Queue2[0] as Transform;
				aspd = RuntimeServices.UnboxSingle (Queue3[0]);
				apos = new Vector3 (RuntimeServices.UnboxSingle (Queue4[0]), RuntimeServices.UnboxSingle (Queue5[0]), RuntimeServices.UnboxSingle (Queue6[0]));
				if (act.transform == player.transform) {
					mov = 999;
					ani = 0;
				}
				block = 1;
				QRem ();
			}
			// Runs the same walk action; for the player it also sets ani to 1000 instead of 0.
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "move")) {
				Debug.Log (RuntimeServices.op_Addition ("Run Move ", (Queue1[0] as Transform)));
				l = 1;
				action = "walk";
				walktimer = 0;
				act = Queue1[0] as Transform;
				actmod = Queue2[0] as Transform;
				aspd = RuntimeServices.UnboxSingle (Queue3[0]);
				if (act.transform == player.transform) {
					ani = 1000;
					mov = 999;
				}
				apos = new Vector3 (RuntimeServices.UnboxSingle (Queue4[0]), RuntimeServices.UnboxSingle (Queue5[0]), RuntimeServices.UnboxSingle (Queue6[0]));
				if (RuntimeServices.EqualityOperator (Queue8[0], 0)) {
					block = 0;
					block2 = 0;
				}
				if (RuntimeServices.EqualityOperator (Queue8[0], 1))
					block = 1;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "moveblocked")) {
				Debug.Log (RuntimeServices.op_Addition ("Run Move ", (Queue1[0] as Transform)));
				l = 1;
				action = "walk";
				walktimer = 0;
				act = Queue1[0] as Transform;
				actmod = Queue2[0] as Transform;
				aspd = RuntimeServices.UnboxSingle (Queue3[0]);
				if (act.transform == player.transform) {
					ani = 1000;
					mov = 999;
				}
				apos = new Vector3 (RuntimeServices.UnboxSingle (Queue4[0]), RuntimeServices.UnboxSingle (Queue5[0]), RuntimeServices.UnboxSingle (Queue6[0]));
				if (RuntimeServices.EqualityOperator (Queue8[0], 0)) {
					block = 0;
					block2 = 0;
				}
				block = 1;
				QRem ();
			}
			// Sets block to 1 after the flag test, so this command always holds the queue until
			// the position is reached.
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "movetoxy")) {
				Debug.Log (RuntimeServices.op_Addition ("Run Move to XY ", (Queue1[0] as Transform)));
				l = 1;
				action = "movetoxy";
				act = Queue1[0] as Transform;
				actmod = Queue2[0] as Transform;
				aspd = RuntimeServices.UnboxSingle (Queue3[0]);
				if (act.transform == player.transform) {
					ani = 1000;
					mov = 999;
				}
				apos = new Vector3 (RuntimeServices.UnboxSingle (Queue4[0]), RuntimeServices.UnboxSingle (Queue5[0]), RuntimeServices.UnboxSingle (Queue6[0]));
				if (RuntimeServices.EqualityOperator (Queue8[0], 0)) {
					block = 0;
					block2 = 0;
				}
				block = 1;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "glidetoxy")) {
				Debug.Log (RuntimeServices.op_Addition ("Run Glide to XY ", (Queue1[0] as Transform)));
				l = 1;
				action = "glidetoxy";
				act = Queue1[0] as Transform;
				actmod = Queue2[0] as Transform;
				aspd = RuntimeServices.UnboxSingle (Queue3[0]);
				if (act.transform == player.transform) {
					ani = 1000;
					mov = 999;
				}
				apos = new Vector3 (RuntimeServices.UnboxSingle (Queue4[0]), RuntimeServices.UnboxSingle (Queue5[0]), RuntimeServices.UnboxSingle (Queue6[0]));
				if (RuntimeServices.EqualityOperator (Queue8[0], 0)) {
					block = 0;
					block2 = 0;
				}
				block = 1;
				QRem ();
			}
			// Holds the queue by setting block2 to the given count, until block2 falls to zero or
			// below.
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "wait")) {
				l = 1;
				block2 = RuntimeServices.UnboxInt32 (Queue1[0]);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "aniloop")) {
				l = 1;
				// Removing the actor first keeps it in cani at most once.
				RemCAni (Queue1[0] as Transform);
				cani.Add (Queue1[0]);
				PlayAni (Queue1[0] as Transform, (string)RuntimeServices.Coerce (Queue2[0], typeof(string)), RuntimeServices.UnboxSingle (Queue3[0]), RuntimeServices.UnboxSingle (Queue4[0]));
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "anistop")) {
				l = 1;
				RemCAni (Queue1[0] as Transform);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "say")) {
				l = 1;
				// Blocking dialog: SayBlocked raises block and block2, so the queue waits.
				SayBlocked (Queue1[0] as Transform, (string)RuntimeServices.Coerce (Queue2[0], typeof(string)), (string)RuntimeServices.Coerce (Queue3[0], typeof(string)));
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "saybg")) {
				l = 1;
				// Background dialog clears both counters, so the queue keeps running while the
				// text shows.
				SayBG (Queue1[0] as Transform, (string)RuntimeServices.Coerce (Queue2[0], typeof(string)), (string)RuntimeServices.Coerce (Queue3[0], typeof(string)));
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "ccon")) {
				l = 1;
				cutcam = 1;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "ccoff")) {
				l = 1;
				cutcam = 0;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "ccspeed")) {
				l = 1;
				cutspeed = RuntimeServices.UnboxSingle (Queue1[0]);
				QRem ();
			}
			// Zeroes every cut-camera vector and restores speed 1.
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "ccreset")) {
				l = 1;
				cutlookat = new Vector3 (0, 0, 0);
				cutmove = new Vector3 (0, 0, 0);
				cutpos = new Vector3 (0, 0, 0);
				cutrot = new Vector3 (0, 0, 0);
				cutturn = new Vector3 (0, 0, 0);
				cutspeed = 1;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "ccpos")) {
				l = 1;
				cutpos.x = RuntimeServices.UnboxSingle (Queue1[0]);
				cutpos.y = RuntimeServices.UnboxSingle (Queue2[0]);
				cutpos.z = RuntimeServices.UnboxSingle (Queue3[0]);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "cclookat")) {
				l = 1;
				cutlookat.x = RuntimeServices.UnboxSingle (Queue1[0]);
				cutlookat.y = RuntimeServices.UnboxSingle (Queue2[0]);
				cutlookat.z = RuntimeServices.UnboxSingle (Queue3[0]);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "ccmove")) {
				l = 1;
				cutmove.x = RuntimeServices.UnboxSingle (Queue1[0]);
				cutmove.y = RuntimeServices.UnboxSingle (Queue2[0]);
				cutmove.z = RuntimeServices.UnboxSingle (Queue3[0]);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "ccrot")) {
				l = 1;
				cutrot.x = RuntimeServices.UnboxSingle (Queue1[0]);
				cutrot.y = RuntimeServices.UnboxSingle (Queue2[0]);
				cutrot.z = RuntimeServices.UnboxSingle (Queue3[0]);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "ccturn")) {
				l = 1;
				cutturn.x = RuntimeServices.UnboxSingle (Queue1[0]);
				cutturn.y = RuntimeServices.UnboxSingle (Queue2[0]);
				cutturn.z = RuntimeServices.UnboxSingle (Queue3[0]);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "stopmotor")) {
				l = 1;
				StopMotor (Queue1[0] as Transform);
				QRem ();
			}
			// Arguments: Queue1 actor, Queue2 to Queue4 look-at point, Queue5 speed.
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "turntoxy")) {
				l = 1;
				action = "turntoxy";
				act = Queue1[0] as Transform;
				apos = new Vector3 (RuntimeServices.UnboxSingle (Queue2[0]), RuntimeServices.UnboxSingle (Queue3[0]), RuntimeServices.UnboxSingle (Queue4[0]));
				aspd = RuntimeServices.UnboxSingle (Queue5[0]);
				block = 1;
				block2 = 2;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "turntorot")) {
				l = 1;
				action = "turntorot";
				act = Queue1[0] as Transform;
				// Queue2 to Queue5 are the raw quaternion components x, y, z and w.
				arot = new Quaternion (RuntimeServices.UnboxSingle (Queue2[0]), RuntimeServices.UnboxSingle (Queue3[0]), RuntimeServices.UnboxSingle (Queue4[0]), RuntimeServices.UnboxSingle (Queue5[0]));
				aspd = RuntimeServices.UnboxSingle (Queue6[0]);
				block = 1;
				block2 = 2;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "diagbottom")) {
				l = 1;
				diagbottom = 1;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "diagtop")) {
				l = 1;
				diagbottom = 0;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "fadeout")) {
				l = 1;
				QRem ();
				fadeout = 1;
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "fadein")) {
				l = 1;
				QRem ();
				fadeout = 0;
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "setval")) {
				l = 1;
				SetVal (Queue1[0] as string, RuntimeServices.UnboxInt32 (Queue2[0]));
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "kittymon")) {
				l = 1;
				kittymon = RuntimeServices.UnboxInt32 (Queue1[0]);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "shake")) {
				l = 1;
				shake = RuntimeServices.UnboxSingle (Queue1[0]);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "setpos")) {
				l = 1;
				// Transform.position returns a copy, so each axis is read, changed and written
				// back.
				Vector3 xPos = (Queue1[0] as Transform).position;
				xPos.x = RuntimeServices.UnboxSingle (Queue2[0]);
				(Queue1[0] as Transform).position = xPos;
				Vector3 yPos = (Queue1[0] as Transform).position;
				yPos.y = RuntimeServices.UnboxSingle (Queue3[0]);
				(Queue1[0] as Transform).position = yPos;
				Vector3 zPos = (Queue1[0] as Transform).position;
				zPos.z = RuntimeServices.UnboxSingle (Queue4[0]);
				(Queue1[0] as Transform).position = zPos;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "goroom")) {
				l = 1;
				// enterlvl is stored before the level load.
				enterlvl = RuntimeServices.UnboxSingle (Queue2[0]);
				Application.LoadLevel (Queue1[0] as string);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "stopplayer")) {
				l = 1;
				mov = 0;
				ani = 0;
				dir = 0;
				mdist = 0;
				// Only horizontal velocity is cleared; vertical velocity, such as falling, is
				// kept.
				mot.movement.velocity.x = 0;
				mot.movement.velocity.z = 0;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "effect")) {
				l = 1;
				Eff (new Vector3 (RuntimeServices.UnboxSingle (Queue1[0]), RuntimeServices.UnboxSingle (Queue2[0]), RuntimeServices.UnboxSingle (Queue3[0])), Queue4[0] as string);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "monfront")) {
				l = 1;
				monfront = RuntimeServices.UnboxInt32 (Queue1[0]);
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "show")) {
				l = 1;
				(Queue1[0] as Transform).renderer.enabled = true;
				QRem ();
			}
			if (l == 0 && RuntimeServices.EqualityOperator (PendingNames[0], "hide")) {
				l = 1;
				(Queue1[0] as Transform).renderer.enabled = false;
				QRem ();
			}
		}
	}

	/// <summary>
	/// Removes only the first entry for this transform. Nothing happens if it is absent.
	/// </summary>
	public static void RemCAni (Transform who)
	{
		for (int i = 0; i < cani.length; i++) {
			if (who != cani[i] as Transform)
				continue;
			cani.RemoveAt (i);
			break;
		}
	}

	/// <summary>
	/// Returns 1 if the transform has an entry in cani, else 0.
	/// </summary>
	public static int IsCAni (Transform who)
	{
		int Value = 0;
		for (int i = 0; i < cani.length; i++) {
			if (who != cani[i] as Transform)
				continue;
			Value = 1;
			break;
		}
		return Value;
	}

	public static void SayBG (Transform who, string nam, string txt)
	{
		dtext = txt;
		speakername = nam;
		speaker = who;
		// Display time grows with text length. A 20-character line gives 80+60 = 140.
		bgtimer = 80 + dtext.Length * 3;
		// Clears both counters, so queued commands continue while the line shows.
		block = 0;
		block2 = 0;
		dtimer = 0;
	}

	public static void SayBlocked (Transform who, string nam, string txt)
	{
		dtext = txt;
		speakername = nam;
		speaker = who;
		// A 6-character line gives 90+24 = 114. block 1 and block2 2 hold the queue during that
		// time.
		dtimer = 90 + dtext.Length * 4;
		block = 1;
		block2 = 2;
	}

	/// <summary>
	/// Clears only horizontal velocity and input. A transform without a CharacterMotor is left
	/// unchanged.
	/// </summary>
	public static void StopMotor (Transform who)
	{
		CharacterMotor cm = (CharacterMotor)who.GetComponent (typeof(CharacterMotor));
		if (cm != null) {
			cm.movement.velocity.x = 0;
			cm.movement.velocity.z = 0;
			cm.inputMoveDirection.x = 0;
			cm.inputMoveDirection.z = 0;
		}
	}

	/// <summary>
	/// Emits one particle per call from one of three shared particle systems. The settings depend
	/// on the name: cloud1 and cloud2 differ only in size range. An unknown name emits nothing.
	/// </summary>
	public static void Eff (Vector3 pos, string eff)
	{
		if (eff == "star1") {
			psys1.startRotation = 3;
			psys1.startSpeed = 4;
			psys1.renderer.material = matstar1;
			psys1.startSize = UnityEngine.Random.Range (0.8f, 1.2f);
			psys1.startLifetime = 5;
			psys1.transform.position = pos;
			psys1.Emit (1);
		}
		if (eff == "cloud1") {
			psys2.startSpeed = 1;
			psys2.renderer.material = matcloud1;
			psys2.startSize = UnityEngine.Random.Range (3f, 4f);
			psys2.startLifetime = 10;
			psys2.transform.position = pos;
			psys2.Emit (1);
		}
		if (eff == "cloud2") {
			psys2.startSpeed = 1;
			psys2.renderer.material = matcloud1;
			psys2.startSize = UnityEngine.Random.Range (0.8f, 1.2f);
			psys2.startLifetime = 10;
			psys2.transform.position = pos;
			psys2.Emit (1);
		}
		// Any name other than smack1 returns here, after the earlier branches have run.
		if (eff != "smack1") return;
		psys3.startSpeed = 0;
		psys3.renderer.material = matsmash1;
		psys3.startSize = UnityEngine.Random.Range (5f, 6f);
		psys3.startLifetime = 3;
		psys3.transform.position = pos;
		psys3.Emit (1);
	}

	/// <summary>
	/// Returns 1 if pos lies in any water volume, else 0, and also stores the result in the shared
	/// inside field.
	/// </summary>
	public static int InWater (Vector3 pos)
	{
		inside = 0;
		for (int z = 0; z < waters.Length; z++) {
			// For sphere colliders, half the world bounds height is used as the radius.
			if (RuntimeServices.EqualityOperator (waters[z].collider.GetType (), typeof(SphereCollider)))
				if (Vector3.Distance (waters[z].transform.position, pos) < waters[z].collider.bounds.size.y / 2)
					inside = 1;
			// For box colliders, the world-space axis-aligned bounds are tested, so a rotated box
			// is treated as its enclosing box.
			if (RuntimeServices.EqualityOperator (waters[z].collider.GetType (), typeof(BoxCollider)))
				if (waters[z].collider.bounds.Contains (pos))
					inside = 1;
		}
		return inside;
	}
}
