/*
 * Turns and moves the object this is on from joystick and camera button input. Yaw and movement
 * act on this transform, and pitch acts on its child named "Main Camera".
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	public float MovementSpeed = 1f;
	public float RotationSpeed = 1f;
	public float Torque = 40f;
	public float UpdownSpeed = 0.3f;
	
	void Start () {
	}
	
	public void HandleJoystickMovedEvent(Vector2 v) {
		transform.Rotate(new Vector3(0, v.x * RotationSpeed, 0));
		// Only the sign of v.y counts here, and the step is always MovementSpeed per second.
		if(v.y > 0) {
			transform.Translate(Vector3.forward * Time.deltaTime * MovementSpeed);
		}
		else if(v.y < 0) {
			transform.Translate(Vector3.back * Time.deltaTime * MovementSpeed);
		}
	}
	
	/// <summary>
	/// This does the same thing as OnCameraRight, so the direction of the turn comes only from the
	/// sign of factor.
	/// </summary>
	public void OnCameraLeft(float factor) {
		float angSpeed = Torque * factor;
		transform.Rotate(0, angSpeed, 0, Space.World);
	}
	
	public void OnCameraRight(float factor) {
		float angSpeed = Torque * factor;
		transform.Rotate(0, angSpeed, 0, Space.World);
	}
	
	public void OnCameraUp(float factor) {
		// The child is looked up by name on each call. If no child has that name, Rotate fails on
		// a null reference.
		Transform camTrans = transform.FindChild("Main Camera");
		float angSpeed = UpdownSpeed * factor;
		camTrans.Rotate(angSpeed, 0, 0);
	}
	
	public void OnCameraDown(float factor) {
		float angSpeed = UpdownSpeed * factor;
		
		transform.FindChild("Main Camera").Rotate(new Vector3(angSpeed, 0, 0));
	}
	
	public static float ClampAngle(float angle, float min, float max) {
		// The angle is wrapped at most once before clamping. For example, 370 becomes 10, and with
		// a range of -80 to 80 it stays 10.
		if(angle < -360)
			angle += 360;
		if(angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
