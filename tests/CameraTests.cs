/*
 * Checks the touch, pinch and joystick camera controllers, either on a bare camera object built in
 * the test or on the camera rig of the loaded battle scene. Touches come from Input.SetTouches or
 * from Do drag and pinch commands, and Engine.Frame applies them. Each test compares positions,
 * angles, orthographic sizes and fields of view with values worked out by hand.
 */
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
	static Touch Finger (int id, float x, float y, TouchPhase phase = TouchPhase.Moved)
	{
		return new Touch { fingerId = id, position = new Vector2 (x, y), phase = phase };
	}

	static void Battle ()
	{
		Application.LoadLevel ("GameplayScene");
		Engine.Run (0.1f);
	}

	[Fact]
	public void TouchCameraPansWithinItsBoundsZoomsAndTurns ()
	{
		GameObject go = new GameObject ("TopCamera");
		Camera cam = go.AddComponent<Camera> ();
		cam.orthographic = true;
		cam.orthographicSize = 50;
		go.transform.position = new Vector3 (0, 200, 0);
		go.AddComponent<TouchCamera> ();
		Engine.Frame ();
		Do ("drag 640 360 540 360");
		// A 100-pixel drag to the left moves the camera +x by 100 × 50 / 720 × 2 ≈ 13.89: twice
		// the orthographic size, spread over 720 pixels of screen height, per pixel.
		Assert.Equal (100f * 50 / 720 * 2, go.transform.position.x, 2);
		Do ("drag 640 360 -100000 360");
		// A very long drag stops at the bound of 300.
		Assert.Equal (300f, go.transform.position.x);

		Input.SetTouches (Finger (0, 540, 360), Finger (1, 740, 360));
		Engine.Frame ();
		float c = 100 * (float)System.Math.Cos (System.Math.PI / 6), s = 50;
		// c ≈ 86.6 and s = 50 tilt the same 200-pixel finger span by 30 degrees, since 100 × sin
		// 30° = 50, and the camera must end at a z angle of 330, that is -30.
		Input.SetTouches (Finger (0, 640 - c, 360 - s), Finger (1, 640 + c, 360 + s));
		Engine.Frame ();
		Assert.Equal (330f, go.transform.localEulerAngles.z, 1);
		Engine.Frame ();
		Do ("pinch 100 200");
		// Doubling the finger distance from 100 to 200 halves the orthographic size from 50 to 25.
		Assert.Equal (25f, cam.orthographicSize, 1);
	}

	[Fact]
	public void TouchCamera2PansAndZoomsInBothProjections ()
	{
		GameObject top = new GameObject ("TopCamera");
		top.AddComponent<Camera> ().orthographicSize = 10;
		top.AddComponent<TouchCamera2> ().isOrthographic = true;
		Engine.Frame ();
		// A 20-pixel drag to the left and down moves the orthographic camera 2 units in +x and +y.
		Do ("drag 640 360 620 340");
		Assert.Equal (2f, top.transform.position.x, 3);
		Assert.Equal (2f, top.transform.position.y, 3);

		Battle ();
		TouchCamera2 touch = Find<TouchCamera2> ();
		Camera cam = touch.GetComponentInChildren<Camera> ();
		touch.GetComponentInChildren<PinchZoom> ().enabled = false;
		Do ("drag 640 360 540 300");
		Assert.Equal (2f, touch.transform.position.x, 3);
		Assert.Equal (60f, touch.transform.position.y);
		// The drag is 100 pixels left and 60 down: at 0.02 per pixel, x becomes 2, y stays 60 and
		// z goes from -90 to -88.8, the same numbers Host.Look reports.
		Assert.Equal (-90f + 60 * 0.02f, touch.transform.position.z, 3);
		Do ("pinch 100 140");
		Assert.Equal (40f, cam.fieldOfView, 1);
		Assert.Contains ("camera at 2.0 60.0 -88.8 turned 0, pitch 35, field of view 40.0\n", Host.Look ());

		touch.isOrthographic = true;
		cam.orthographic = true;
		cam.orthographicSize = 10;
		// Narrowing the pinch from 140 to 100 grows the size from 10 to 30; a 20-pixel drag then
		// moves x by 20 × 15 × 0.02 = 6, from 2 to 8.
		Do ("pinch 140 100");
		Assert.Equal (30f, cam.orthographicSize, 1);
		Do ("drag 640 360 620 360");
		Assert.Equal (2f + 20 * 15 * 0.02f, touch.transform.position.x, 2);
	}

	[Fact]
	public void PinchZoomKeepsTheFieldOfViewWithinItsLimits ()
	{
		Battle ();
		Find<TouchCamera2> ().enabled = false;
		Camera cam = Find<PinchZoom> ().camera;
		Do ("pinch 200 240");
		Assert.Equal (40f, cam.fieldOfView, 1);
		// A wide pinch clamps the field of view at 10, and a narrow one clamps it at 100.
		Do ("pinch 100 400");
		Assert.Equal (10f, cam.fieldOfView);
		Do ("pinch 400 100");
		Assert.Equal (100f, cam.fieldOfView);
	}

	[Fact]
	public void CameraMovementFollowsTheJoystickAndTheCameraButtons ()
	{
		Battle ();
		CameraMovement holder = Find<CameraMovement> ();
		Transform cam = holder.transform.FindChild ("Main Camera");
		Vector3 start = holder.transform.position;
		holder.HandleJoystickMovedEvent (new Vector2 (0, 1));
		// Joystick (0, 1) moves z by one frame's deltaTime, and (0, 0) leaves it there; (10, -1)
		// sets the yaw to 10.
		Assert.Equal (start.z + Time.deltaTime, holder.transform.position.z, 4);
		holder.HandleJoystickMovedEvent (new Vector2 (0, 0));
		Assert.Equal (start.z + Time.deltaTime, holder.transform.position.z, 4);
		holder.HandleJoystickMovedEvent (new Vector2 (10, -1));
		Assert.Equal (10f, holder.transform.eulerAngles.y, 2);

		// OnCameraLeft(-0.5) takes the yaw from 10 to 350 and OnCameraRight(0.25) brings it to 0;
		// OnCameraUp(10) gives a pitch of 38 with no roll, and OnCameraDown(-10) gives 35.
		holder.OnCameraLeft (-0.5f);
		Assert.Equal (350f, holder.transform.eulerAngles.y, 2);
		holder.OnCameraUp (10);
		Assert.Equal (38f, cam.localEulerAngles.x, 2);
		Assert.Equal (0f, cam.localEulerAngles.z, 2);
		holder.OnCameraRight (0.25f);
		Assert.Equal (0f, holder.transform.eulerAngles.y, 2);
		holder.OnCameraDown (-10);
		Assert.Equal (35f, cam.localEulerAngles.x, 2);
	}
}
