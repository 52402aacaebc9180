using UnityEngine;

/// <summary>
/// Uses only frames with exactly two touches; one or three touches leave the camera unchanged.
/// </summary>
public class PinchZoom : MonoBehaviour {

	public Camera camera;
	public float perspectiveZoomSpeed = 0.5f;
	public float orthoZoomSpeed =0.5f;
	public float	Min_Zoom_P = 10;
	public float	Max_Zoom_P = 100;
	public float	Min_Zoom_O = 20;
	public float	Max_Zoom_O = 200;
	
	void Update () {
		
		if(Input.touchCount == 1)
		{
		}
		if(Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			// Orthographic cameras change orthographicSize and perspective cameras change
			// fieldOfView, each within its own Min/Max pair.
			if (camera.orthographic)
			{
				// ... change the orthographic size based on the change in distance between the touches.
				camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
				// Keep the orthographic size within the zoom limits.
				camera.orthographicSize = Mathf.Clamp(camera.orthographicSize, Min_Zoom_O, Max_Zoom_O); 
			}
			else
			{
				// Otherwise change the field of view based on the change in distance between the touches.
				camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
				
				// Keep the field of view within the zoom limits.
				camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, Min_Zoom_P, Max_Zoom_P);
			}
		}
	}
}
