/*
 * Drives the game's small behaviours through simulated frames and checks what each visibly does
 * over time, from UI entry and looping to camera motion, knocked objects, triggers, persistence
 * and swipe paging. Most tests read a value after every frame and assert on its range, its extreme
 * or its last value rather than on exact frame timing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BehaviourTests : GameTest
{
	// The value read after each frame for the given time.
	static List<float> Sample(float seconds, Func<float> read)
	{
		var values = new List<float>();
		// Runs one frame at a time until the clock reaches its start plus seconds, reading after
		// each frame; the 1e-4 slack keeps rounding in the summed frame times from adding an extra
		// frame.
		for (float end = Time.time + seconds; Time.time < end - 1e-4f; ) { Frames(1); values.Add(read()); }
		return values;
	}
	static float Signed(float angle) => angle > 180 ? angle - 360 : angle;

	[Theory]
	[InlineData("PositionX", -300f, 10f)]
	[InlineData("PositionY", 500f, 20f)]
	[InlineData("ScaleThis", 0.5f, 1f)]
	public void AnimateUIStaysHiddenForItsDelayThenEntersWithItsSound(string mode, float from, float to)
	{
		var ui = Add<animateUI>("panel", active: false);
		ui.transform.position = new Vector3(10, 20, 0);
		Set(ui, mode, true);
		ui.delay = 0.5f;
		ui.MoveFromX = -300;
		ui.MoveFromY = 500;
		var sound = Add<AudioSource>("sound");
		sound.clip = new AudioClip();
		Set(ui, "audiosource", sound);
		Func<float> read = mode == "PositionX" ? () => ui.transform.position.x : mode == "PositionY" ? () => ui.transform.position.y : () => ui.transform.localScale.x;

		ui.gameObject.SetActive(true);
		Seconds(0.45f);
		Assert.Equal(Vector3.zero, ui.transform.localScale);
		Assert.Empty(sound.played);
		// Drops the samples still at rest before the entry starts (zero scale, or for a move the
		// panel's own position, which equals to), so entry[0] is the first moving value.
		var entry = Sample(0.4f, read).SkipWhile(v => v == (mode == "ScaleThis" ? 0 : to)).ToList();
		// That first value must lie within a quarter of the span from its start: PositionX runs
		// from -300 to 10, so it must be within 77.5 of -300.
		Assert.InRange(Math.Abs(entry[0] - from), 0, Math.Abs(to - from) / 4);
		Assert.Equal(to, entry.Last(), 3);
		Assert.Single(sound.played);
	}

	[Theory]
	[InlineData(true, 1f, 1.05f)]
	[InlineData(false, 10f, 60f)]
	public void AnimateUILoopsBetweenItsStateAndTheTargetWithoutHiding(bool loop, float from, float to)
	{
		var ui = Add<animateUI>("panel", active: false);
		ui.transform.position = new Vector3(10, 20, 0);
		ui.loop = loop;
		ui.LoopMovenentX = true;
		ui.MovementX = 50;
		ui.gameObject.SetActive(true);
		var values = Sample(1f, loop ? () => ui.transform.localScale.x : () => ui.transform.position.x);
		Assert.Equal(to, values.Max(), 2);
		// Only values after the first reach of the target count, so the minimum proves the return:
		// scale 1.05 back to 1 when looping, or x 60 (10 plus MovementX 50) back to 10.
		Assert.Equal(from, values.SkipWhile(v => Math.Abs(v - to) > 0.01f).Min(), 2);
		Assert.Equal(loop ? 10 : 1, loop ? ui.transform.position.x : ui.transform.localScale.x);
	}

	[Fact]
	public void ACarOnShowBobsToItsEndHeightAndBackAfterItsDelay()
	{
		var stand = Go("stand");
		stand.transform.position = new Vector3(0, 10, 0);
		var car = Add<AnimateCar>("car", stand, active: false);
		car.EndPos = 2;
		car.delayTime = 0.5f;
		car.time = 1;
		car.gameObject.SetActive(true);
		Assert.All(Sample(0.45f, () => car.transform.localPosition.y), y => Assert.Equal(0, y));
		var heights = Sample(2.5f, () => car.transform.position.y);
		// The stand is at y 10 and EndPos is 2, so the peak is 12; after it the car must come back
		// down to 10.
		Assert.Equal(12, heights.Max(), 2);
		Assert.Equal(10, heights.SkipWhile(y => y < 11.99f).Min(), 2);
	}

	[Fact]
	public void TheTutorialHandTiltsTo40DegreesAndBack()
	{
		var hand = Add<TutorialTiltAnim>("hand");
		var tilt = Sample(2f, () => Signed(hand.transform.eulerAngles.z));
		// The tilt only goes one way: z stays in -40..0, reaches -40 and is back at 0 by the 2 s
		// mark.
		Assert.All(tilt, z => Assert.InRange(z, -40.01f, 0.01f));
		Assert.Equal(-40, tilt.Min(), 2);
		Assert.Equal(0, tilt.Last(), 1);
	}

	[Fact]
	public void RotateMeTurnsByItsAngleEveryFrame()
	{
		var wheel = Add<rotateMe>("wheel");
		wheel.rotateThis = new Vector3(0, 5, 0);
		Frames(10);
		Assert.Equal(50, wheel.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void TheGlowShowsAfterAWholeNumberOfSecondsForThreeSeconds()
	{
		var glow = Go("glow");
		var button = Add<RandomAnimation>("button", active: false);
		button.glowObject = glow;
		button.gameObject.SetActive(true);
		Assert.False(glow.activeSelf);
		while (!glow.activeSelf && Time.time < 15) Frames(1);
		var shown = Time.time;
		Assert.InRange(shown, 1, 14.05f);
		// The glow must appear within 0.05 s after a whole second, e.g. at 3.02 s but not at 3.4
		// s.
		Assert.InRange(shown - MathF.Round(shown), 0, 0.05f);
		Seconds(2.9f);
		Assert.True(glow.activeSelf);
		Seconds(0.2f);
		Assert.False(glow.activeSelf);
	}

	[Fact]
	public void TheMenuCameraDriftsToARandomOffsetEachSecondWithinItsBox()
	{
		var cam = Add<cameraEffect>("camera");
		Assert.All(Sample(0.9f, () => cam.transform.position.magnitude), d => Assert.Equal(0, d));
		var path = new List<Vector3>();
		Sample(5f, () => { path.Add(cam.transform.position); return 0; });
		Assert.All(path, p => { Assert.InRange(p.x, -2, 2); Assert.InRange(p.y, 0, 0.5f); Assert.Equal(0, p.z); });
		Assert.True(path.Distinct().Count() > 100);
	}

	[Theory]
	[InlineData(2f, -3f, 79.9f)]
	[InlineData(-2f, 3f, 50.1f)]
	public void DraggingTurnsTheCameraWhichKeepsItsPitchInItsBandAndCoastsToAStop(float dx, float dy, float pitch)
	{
		Add<InputManager>();
		var cam = Add<CameraController>("camera");
		Set(cam, "_lerpRate", 0.5f);
		cam.transform.eulerAngles = new Vector3(65, 0, 0);
		Frames(1);
		Input.SetMouse(0, true, Vector3.zero);
		Input.SetAxis("Mouse X", dx);
		Input.SetAxis("Mouse Y", dy);
		var pitches = Sample(1f, () => cam.transform.eulerAngles.x);
		Assert.All(pitches, p => Assert.InRange(p, 50, 80));
		// Pitch starts at 65; Mouse Y of -3 ends at 79.9, just inside the top of the band, and +3
		// at 50.1, just inside the bottom.
		Assert.Equal(pitch, pitches.Last(), 3);
		// Flips yaw for a leftward drag so both cases share one range: rightward leaves yaw in
		// 230..240, leftward in 120..130.
		Assert.InRange((cam.transform.eulerAngles.y * Math.Sign(dx) + 360) % 360, 230, 240);

		Input.SetMouse(0, false, Vector3.zero);
		// After release, 30 frames let the turn coast down; yaw must then hold still over 10 more
		// frames.
		Frames(30);
		var yaw = cam.transform.eulerAngles.y;
		Frames(10);
		Assert.Equal(yaw, cam.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void FpsShowsTheSmoothedRealFrameTime()
	{
		Add<FPSDisplay>();
		Time.timeScale = 0.5f;
		// The game clock runs at half speed, yet the label must read 16.7 ms (1000/60), so
		// unscaled frame time is expected; 150 frames let the smoothing settle.
		Frames(150);
		Host.DrawGUI();
		Assert.Equal("16.7 ms (60 fps)", Host.GuiLabels.Last());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void HideMeshHidesTheMeshAndTheObjectWhenAsked(bool hideObject)
	{
		var go = Go("zone", active: false);
		var mesh = go.AddComponent<MeshRenderer>();
		go.AddComponent<HideMesh>().HideGameObject = hideObject;
		go.SetActive(true);
		Assert.False(mesh.enabled);
		Assert.Equal(!hideObject, go.activeSelf);
	}

	[Theory]
	[InlineData(typeof(ActivateRigidBody), "Player", 4f)]
	[InlineData(typeof(ActivateRigidBody), "OpponentCar", 4f)]
	[InlineData(typeof(ActivateRigidBody), "Untagged", 0f)]
	[InlineData(typeof(bridgeWall), "Player", 5f)]
	[InlineData(typeof(bridgeWall), "OpponentCar", 0f)]
	public void AKnockedObjectFallsAndIsGoneAfterItsDelay(Type script, string tag, float delay)
	{
		var obj = Go("cone");
		var body = obj.AddComponent<Rigidbody>();
		body.isKinematic = true;
		obj.AddComponent(script);
		var car = Add<BoxCollider>("car");
		car.tag = tag;
		Frames(1);
		obj.SendMessage("OnCollisionEnter", new Collision(car));
		// A reacting script frees the body at once; a delay of 0 marks a tag it ignores, so the
		// body stays kinematic.
		Assert.Equal(delay == 0, body.isKinematic);
		// The object must still exist 0.1 s before its delay ends and be gone 0.1 s after; an
		// ignored hit leaves it in place even after 10.2 s.
		Seconds(delay == 0 ? 10 : delay - 0.1f);
		Assert.True(obj);
		Seconds(0.2f);
		Assert.Equal(delay == 0, (bool)obj);
	}

	[Fact]
	public void OnlyOneOfTheTwoRandomSoundsPlays()
	{
		for (int run = 0; run < 10; run++)
		{
			var sounds = Enumerable.Range(0, 2).Select(i => Add<AudioSource>("ambience" + i, active: false)).ToArray();
			foreach (var s in sounds) s.clip = new AudioClip();
			Set(Add<ActivateRandomSound>(), "AudioSources", sounds.Select(s => s.gameObject).ToArray());
			Frames(1);
			Assert.Single(sounds, s => s.isPlaying && s.gameObject.activeSelf);
		}
	}

	[Theory]
	[InlineData("Player", true)]
	[InlineData("OpponentCar", false)]
	public void ThePlayerPassingSwitchesOnTheFinishTriggers(string tag, bool passed)
	{
		var gate = Add<ActivateFinishedTrigger>("gate", active: false);
		gate.FinishedTrigger = Go("FinishedTrigger");
		gate.hideCarsTrigger = Go("hideCarsTrigger");
		gate.gameObject.SetActive(true);
		Assert.False(gate.FinishedTrigger.activeSelf || gate.hideCarsTrigger.activeSelf);
		var car = Add<BoxCollider>("car");
		car.tag = tag;
		gate.gameObject.SendMessage("OnTriggerEnter", car);
		// Only a Player hit turns both triggers on and the gate off; another tag leaves all three
		// as they were.
		Assert.Equal(passed, gate.FinishedTrigger.activeSelf);
		Assert.Equal(passed, gate.hideCarsTrigger.activeSelf);
		Assert.Equal(!passed, gate.gameObject.activeSelf);
	}

	[Fact]
	public void TheFinalCameraTakesTheMainCameraPoseEachTimeItIsShown()
	{
		var game = Add<GameController>();
		game.MainCameraReference = Go("Main Camera");
		var finalCam = Add<setFinalCamPos>("FinalCamera", active: false);
		for (int i = 1; i <= 2; i++)
		{
			game.MainCameraReference.transform.position = new Vector3(i, 2, 3);
			game.MainCameraReference.transform.eulerAngles = new Vector3(10, 20 * i, 0);
			finalCam.gameObject.SetActive(true);
			// Moving the main camera away before the frame shows the pose is taken when the final
			// camera is shown, and the second pass shows it is taken again each time.
			game.MainCameraReference.transform.position = Vector3.zero;
			Frames(1);
			Assert.Equal(new Vector3(i, 2, 3), finalCam.transform.position);
			Assert.Equal(new Vector3(10, 20 * i, 0), finalCam.transform.eulerAngles);
			finalCam.gameObject.SetActive(false);
		}
	}

	[Fact]
	public void DontDestroyThisSurvivesASceneLoad()
	{
		var keep = Add<dontDestroyThis>("plugins");
		var other = Go("menu");
		Frames(1);
		Host.LoadSceneNow(AllSceneNames.LevelSelectionPage);
		Assert.True(keep);
		Assert.False(other);
	}

	[Fact]
	public void SwipingTurnsTheStagePagesOneAtATimeWithinTheirRange()
	{
		var pager = Add<SwipeControl>("pager");
		pager.content = Go("content", pager.gameObject).transform;
		for (int i = 0; i < 3; i++) Go("stage" + i, pager.content.gameObject);
		// Each tuple is press x, release x and the page expected after: a 300 px left swipe turns
		// to page 1, 150 px does not, 500 px turns to 2, another stays at 2 as the last of three
		// pages, and 500 px right goes back to 1.
		foreach (var (startX, endX, page) in new[] { (1000, 700, 1), (1000, 850, 1), (1000, 500, 2), (1000, 500, 2), (500, 1000, 1) })
		{
			Input.SetMouse(0, true, new Vector3(startX, 0));
			Frames(1);
			Input.SetMouse(0, false, new Vector3(endX, 0));
			Seconds(1f);
			Assert.Equal(page, pager.currentValue);
			Assert.Equal(-page * pager.pageWidth, pager.content.localPosition.x, 0);
		}
	}

	[Fact]
	public void TheGarageCameraSettlesBehindTheCarTurnedByItsOffsetAndLooksAtIt()
	{
		var car = Go("stand");
		car.transform.position = new Vector3(5, 0, 5);
		var cam = Add<CameraSmoothFollowWithRotation>("camera");
		cam.target = car.transform;
		cam.distance = 6;
		cam.height = 2;
		cam.rotationOffSet = new Vector3(0, 90, 0);
		Seconds(3);
		// With yaw offset 90 the camera lies distance 6 along -x from the car at (5, 0, 5) and
		// height 2 above it, at (-1, 2, 5).
		Assert.True(Vector3.Distance(new Vector3(-1, 2, 5), cam.transform.position) < 0.01f);
		Assert.Equal(90, cam.transform.eulerAngles.y, 1);
		// Looking down 2 over a run of 6 gives a pitch of atan(2/6), about 18.43 degrees.
		Assert.Equal(18.43f, cam.transform.eulerAngles.x, 1);
	}
}
