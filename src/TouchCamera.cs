/*
 * Moves an orthographic camera by touch: one finger drags it, while two fingers pan, twist it
 * about its view axis and pinch-zoom its orthographic size. The last frame's touch positions are
 * kept as state, and a non-null second slot marks a running two-finger gesture. Each change of
 * finger count resets that baseline, so the camera does not jump, and position is clamped to the
 * Min/Max box after each move.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour
{
	public float Min_X = -300;
	public float Max_X = 300;

	public float Min_Y = 100;
	public float Max_Y = 400;

	public float Min_Z = -120;
	public float Max_Z = 260;

	public float Min_Zoom = 20;
	public float Max_Zoom = 200;

	private Vector2?[] oldTouchPositions = {
		null,
		null
	};
	private Vector2 oldTouchVector;
	private float oldTouchDistance;

	void Update()
	{
		if (Input.touchCount == 0)
		{
			oldTouchPositions[0] = null;
			oldTouchPositions[1] = null;
		}
		else if (Input.touchCount == 1)
		{
			// Start a fresh one-finger baseline when there is none or the last frame was a
			// two-finger gesture.
			if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
			{
				oldTouchPositions[0] = Input.GetTouch(0).position;
				oldTouchPositions[1] = null;
			}
			else
			{
				Vector2 newTouchPosition = Input.GetTouch(0).position;

                // Visible height is twice orthographicSize, so size 100 at 1000 px moves 10 units
                // for a 50 px drag, opposite to the finger.
                transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight * 2f));

				Vector3 v3 = transform.position;
				transform.position = new Vector3 (Mathf.Clamp (v3.x, Min_X, Max_X), Mathf.Clamp (v3.y, Min_Y, Max_Y), Mathf.Clamp (v3.z, Min_Z, Max_Z));

                oldTouchPositions[0] = newTouchPosition;
            }
		}
		else
		{
			if (oldTouchPositions[1] == null)
			{
				oldTouchPositions[0] = Input.GetTouch(0).position;
				oldTouchPositions[1] = Input.GetTouch(1).position;
				oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
				oldTouchDistance = oldTouchVector.magnitude;
			}
			else
			{
				Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);

				Vector2[] newTouchPositions = {
					Input.GetTouch(0).position,
					Input.GetTouch(1).position
				};
				Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
				float newTouchDistance = newTouchVector.magnitude;

				// Shift by the old finger midpoint's offset from screen centre, zoom, then shift
				// back by the new midpoint's offset at the new size, keeping the pinched point
				// under the fingers.
				transform.position += transform.TransformDirection (((Vector2)(oldTouchPositions[0] + oldTouchPositions[1]) - screen) * GetComponent<Camera>().orthographicSize / screen.y);

				// The cross product over both lengths is the sine of the turn angle; dividing by
				// Deg2Rad turns radians into degrees.
				transform.localRotation *= Quaternion.Euler(new Vector3(0, 0, Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1, 1)) / Mathf.Deg2Rad));

				// Fingers spreading from 200 to 400 px give scale 0.5, halving the size to zoom
				// in, clamped to Min_Zoom..Max_Zoom.
				float scale = oldTouchDistance / newTouchDistance;
				float camSize = GetComponent<Camera> ().orthographicSize * scale;
				GetComponent<Camera> ().orthographicSize = Mathf.Clamp (camSize, Min_Zoom, Max_Zoom);

				Vector3 temparyPos = transform.position - transform.TransformDirection((((newTouchPositions[0] + newTouchPositions[1]) - screen) * GetComponent<Camera> ().orthographicSize / screen.y));

				transform.position = new Vector3 (Mathf.Clamp (temparyPos.x, Min_X, Max_X), Mathf.Clamp (temparyPos.y, Min_Y, Max_Y), Mathf.Clamp (temparyPos.z, Min_Z, Max_Z));
				
				oldTouchPositions[0] = newTouchPositions[0];
				oldTouchPositions[1] = newTouchPositions[1];
				oldTouchVector = newTouchVector;
				oldTouchDistance = newTouchDistance;
			}
		} 
	}
}
