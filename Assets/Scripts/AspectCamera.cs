/*
 * Letterboxes or pillarboxes the attached camera every frame so its viewport keeps the
 * targetAspectWidth:targetAspectHeight ratio, centred on screen.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Camera))]
public class AspectCamera : MonoBehaviour
{
	public float targetAspectWidth = 16;
	public float targetAspectHeight = 9;
	public virtual void Update()
	{
		float currentWidth = Screen.width;
		float currentHeight = Screen.height;
		var requiredHeight = currentWidth * (targetAspectHeight / targetAspectWidth);
		float finalHeight = 1;
		float finalWidth = 1;
		float xOffset = 0;
		float yOffset = 0;
		float posOffset = 0;
		// Example: on a 1920x1200 screen at 16:9, requiredHeight is 1080 and finalHeight is 0.9,
		// so yOffset is 0.05. A screen wider than the target gives a finalHeight above 1, and the
		// else branch narrows the width instead.
		finalHeight = requiredHeight / currentHeight;
		if(finalHeight<=1)
		{
			posOffset = (1 - finalHeight) / 2;
			yOffset = posOffset;
		}
		else
		{
			var requiredWidth = currentHeight * (targetAspectWidth / targetAspectHeight);
			finalWidth = requiredWidth / currentWidth;
			finalHeight = 1;
			posOffset = (1 - finalWidth) / 2;
			xOffset = posOffset;
		}
		camera.rect = new Rect(xOffset,yOffset,finalWidth,finalHeight);
	}
}
