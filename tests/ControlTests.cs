/*
 * Drives the touch, key and camera scripts through the Host's fake input and clock. Most tests
 * build a small scene of worms from x, y pairs plus one control component, then feed touches or
 * held keys and step frames. The checks fall on the worms' rigidbody velocities or on the main
 * camera's position and size. Each touch call replaces the whole touch list before stepping, so a
 * finger left out of a call is absent on that frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlTests : Play
{
	// The screen point of a world point, for the camera at the origin with size 5 on 800 x 600.
	static Vector2 Screen(float x, float y) { return new Vector2(400 + x * 60, 300 + y * 60); }

	static Touch Finger(float x, float y, TouchPhase phase) { return new Touch { position = Screen(x, y), phase = phase }; }

	/// <summary>
	/// Clearing first means a touch shows only on the frame it is passed for; calling with no
	/// touches is a frame with every finger gone.
	/// </summary>
	static void Fingers(params Touch[] touches)
	{
		Host.touches.Clear();
		Host.touches.AddRange(touches);
		Host.Step();
	}

	/// <summary>
	/// The xy values are read as pairs, so 0, 0, 0, 2 gives two worms, at (0, 0) and at (0, 2). The
	/// extra step after the scene is built lets the new objects start before any input arrives.
	/// </summary>
	static Worm[] Level(System.Type gesture, params float[] xy)
	{
		Worm[] worms = null;
		Scene(3, () => {
			worms = Worms(xy);
			Make("Gestures", gesture);
		});
		Host.Step();
		return worms;
	}

	[Fact]
	public void DraggingAFingerPushesTheMovableWormsAndASlingKeepsPushing()
	{
		Worm[] worms = Level(typeof(TouchGestureDrag), 0, 0, 0, 2);
		TouchGestureDrag drag = GameObject.Find("Gestures").GetComponent<TouchGestureDrag>();
		drag.OriginPrefab = Host.Prefab(Make("Origin"));
		drag.DragPrefab = Host.Prefab(Make("Drag"));
		worms[1].MovementEnabled = false;
		Fingers(Finger(0, 0, TouchPhase.Began));
		Assert.NotNull(GameObject.Find("Origin(Clone)"));
		// The same half-unit move is repeated on a second frame, and the worm must still be at
		// rest. A small drag pushes nothing; only the later drag of 5 units does.
		Fingers(Finger(0, 0.5f, TouchPhase.Moved));
		Fingers(Finger(0, 0.5f, TouchPhase.Moved));
		Assert.Equal(Vector2.zero, worms[0].ParentRigidbody.velocity);
		Fingers(Finger(0, 5, TouchPhase.Moved));
		Fingers();
		Assert.True(worms[0].ParentRigidbody.velocity.y > 0);
		Assert.True(worms[0].Body.transform.eulerAngles.z > 0);
		Assert.Equal(Vector2.zero, worms[1].ParentRigidbody.velocity);
		Assert.Null(GameObject.Find("Origin(Clone)"));
		// After release the speed must keep rising by more than 0.2 within 0.3 s, then hold the
		// same value across a later 0.3 s.
		float speed = worms[0].ParentRigidbody.velocity.y;
		Host.Run(0.3f);
		Assert.True(worms[0].ParentRigidbody.velocity.y > speed + 0.2f);
		Host.Run(0.3f);
		speed = worms[0].ParentRigidbody.velocity.y;
		Host.Run(0.3f);
		Assert.Equal(speed, worms[0].ParentRigidbody.velocity.y);
	}

	[Fact]
	public void PinchingPushesTheWormsFromOrPullsThemToTheirCentre()
	{
		Worm[] worms = Level(typeof(TouchGesturePinch), -1, 0, 1, 0);
		worms[0].MovementEnabled = false;
		Host.keys.Add(KeyCode.Plus);
		Host.Run(0.1f);
		Assert.True(worms[1].ParentRigidbody.velocity.x > 0);
		Host.keys.Clear();
		Host.Step();
		// The fingers start 6 units apart and close to 2 apart, so the worm on the right is pulled
		// toward the centre and gets a negative x velocity.
		Fingers(Finger(-3, 0, TouchPhase.Began), Finger(3, 0, TouchPhase.Began));
		Fingers(Finger(-1, 0, TouchPhase.Moved), Finger(1, 0, TouchPhase.Moved));
		Host.Run(0.5f);
		Assert.True(worms[1].ParentRigidbody.velocity.x < 0);
		Assert.Equal(Vector2.zero, worms[0].ParentRigidbody.velocity);
	}

	[Fact]
	public void RotatingTurnsTheWormsAroundTheirCentre()
	{
		Worm[] worms = Level(typeof(TouchGestureRotate), -1, 0, 1, 0);
		GameObject.Find("Gestures").GetComponent<TouchGestureRotate>().rotAngleMinimum = 5;
		worms[0].MovementEnabled = false;
		Host.keys.Add(KeyCode.Q);
		Host.Run(0.04f);
		Assert.True(worms[1].ParentRigidbody.velocity.y > 0);
		Assert.Equal(Vector2.zero, worms[0].ParentRigidbody.velocity);
		// Q is still held when E is added, and the worm on the right keeps moving up.
		Host.keys.Add(KeyCode.E);
		Host.Run(0.2f);
		Assert.True(worms[1].ParentRigidbody.velocity.y > 0);
		Host.keys.Clear();
		Fingers(Finger(-2, 0, TouchPhase.Began), Finger(2, 0, TouchPhase.Began));
		// The left finger moves up and the right finger moves down, a clockwise turn, so the worm
		// on the right must move down.
		Fingers(Finger(-2, 1, TouchPhase.Moved), Finger(2, -1, TouchPhase.Moved));
		Host.Run(0.2f);
		Assert.True(worms[1].ParentRigidbody.velocity.y < 0);
	}

	[Fact]
	public void ASecondFingerPutsThePushObjectThere()
	{
		Level(typeof(TouchGesturePush));
		GameObject.Find("Gestures").GetComponent<TouchGesturePush>().PushPrefab = Host.Prefab(Make("Push"));
		Fingers(Finger(0, 0, TouchPhase.Stationary), Finger(2, 1, TouchPhase.Began));
		// Finger (2, 1) should place the clone at world x 2 and y 1.
		Assert.Equal(new Vector3(2, 1, 10), GameObject.Find("Push(Clone)").transform.position);
		Fingers(Finger(0, 0, TouchPhase.Stationary), Finger(-1, 0, TouchPhase.Began));
		// A second new finger must leave one push clone, not two.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Push(Clone)");
		Fingers(Finger(0, 0, TouchPhase.Stationary));
		Host.Step();
		Assert.Null(GameObject.Find("Push(Clone)"));
	}

	[Fact]
	public void TheGroupCameraFollowsTheMostCentralWormOrTheMiddleOfTwoLeavingOutThoseInTheExit()
	{
		// The worms sit at x 0, 1 and 5, whose mean is 2; the camera settles on the worm at 1.
		// Once that worm is counted as in the exit, the camera settles midway between 0 and 5, at
		// 2.5. After worm 0 is destroyed, only the worm at 5 remains.
		Worm[] worms = Level(typeof(FollowCameraGroup), 0, 0, 1, 0, 5, 0);
		Camera cam = Camera.main;
		cam.transform.position = new Vector3(0, 4, -10);
		cam.orthographicSize = 8;
		Host.Run(3);
		Assert.Equal(1, cam.transform.position.x, 2);
		Assert.Equal(5, cam.orthographicSize, 1);
		Scripts scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
		scripts.statistics.wormsReachedExitDictionary.Add(worms[1].GetInstanceID(), worms[1]);
		Host.Run(3);
		Assert.Equal(2.5f, cam.transform.position.x, 2);
		Object.Destroy(worms[0].Parent);
		Host.Run(3);
		Assert.Equal(5, cam.transform.position.x, 2);
	}

	[Fact]
	public void TheAverageCameraFollowsAllWormsAndZoomsOutForMany()
	{
		// Fourteen worms at x 0, 2, …, 26 have a mean x of 13.
		float[] xy = new float[28];
		for (int i = 0; i < 14; i++)
			xy[2 * i] = 2 * i;
		FollowCamera follow = null;
		Scene(3, () => {
			Worms(xy);
			follow = Make("Follow", typeof(FollowCamera)).GetComponent<FollowCamera>();
			follow.cameraObject = Camera.main;
			follow.MaxZoomValue = 8;
			follow.textField = Make("Size", typeof(Text)).GetComponent<Text>();
		});
		Host.Run(3);
		Assert.Equal(13, Camera.main.transform.position.x, 2);
		Assert.Equal(7, Camera.main.orthographicSize, 2);
		Assert.StartsWith("Orthographic size: 6.99", follow.textField.text);
		// Lowering the limit below the size of 7 reached earlier holds the size at the new limit
		// of 6.
		follow.MaxZoomValue = 6;
		Host.Run(3);
		Assert.Equal(6, Camera.main.orthographicSize, 2);
	}

	[Fact]
	public void ShakingMovesTheCameraOnItsAxisThenPutsItBack()
	{
		Level(typeof(Scripts));
		Camera cam = Camera.main;
		GameObject.Find("Gestures").GetComponent<Scripts>().StartCoroutine(cam.LinearShake(0.5f, 0.3f, CameraExtensions.CameraAxis.X));
		Host.Step();
		// One frame into the shake the camera has left x 0 but not y, and after 0.5 s it is back
		// at the origin.
		Assert.NotEqual(0, cam.transform.position.x);
		Assert.Equal(0, cam.transform.position.y);
		Host.Run(0.5f);
		Assert.Equal(Vector3.zero, cam.transform.position);
	}
}
