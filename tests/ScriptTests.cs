/*
 * Tests single game scripts, each in a fresh scene built from new GameObjects: the engine is
 * stepped with fixed frame lengths and the visible result is checked (label text, active flags,
 * transforms, animator state). Scene, time and PlayerPrefs are shared static state, so the
 * constructor clears the engine before every test and parallel runs are turned off. Run turns a
 * duration into a count of equal steps, and Near compares vectors within a 0.01 tolerance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scene, time and PlayerPrefs are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Scripts that work on their own, each in a small scene of its own.</summary>
public class ScriptTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test starts from an empty engine.
	/// </summary>
	public ScriptTests() => Engine.Clear();

	/// <summary>
	/// Rounding instead of casting keeps a quotient that lands just below a whole number from
	/// losing a step; Run(3f, 0.1f) gives 30 steps.
	/// </summary>
	static void Run(float seconds, float frame)
	{
		for (int i = (int)MathF.Round(seconds / frame); i > 0; i--)
			Engine.Step(frame);
	}

	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, got {actual}");

	[Fact]
	public void LabelsShowTheStoredValues()
	{
		var coins = new GameObject("coins");
		var coinsLabel = coins.AddComponent<UILabel>();
		coins.AddComponent<CurrentLevelCoins>();
		var wins = new GameObject("wins");
		var winsLabel = wins.AddComponent<UILabel>();
		wins.AddComponent<MatcheswinScript>();
		// The wins key is never set before the first step, so its label is expected to show 0.
		PlayerPrefs.SetInt("CurrentLevelCoins", 1000);
		Engine.Step(0.02f);
		Assert.Equal("1000", coinsLabel.text);
		Assert.Equal("0", winsLabel.text);
		// Changing the value after the first frame shows the label is refreshed on later frames,
		// not read once.
		PlayerPrefs.SetInt("Matcheswin", 3);
		Engine.Step(0.02f);
		Assert.Equal("3", winsLabel.text);
	}

	[Fact]
	public void TapButtonGlowBlinksEveryTenthOfASecond()
	{
		var glow = new GameObject("glow");
		// The glow starts hidden, and the expected pattern alternates each 0.1 s step, starting
		// with hidden.
		glow.SetActive(false);
		new GameObject("button").AddComponent<TapButtonScript>().glow = glow;
		var seen = new List<bool>();
		for (int i = 0; i < 6; i++)
		{
			Engine.Step(0.1f);
			seen.Add(glow.activeSelf);
		}
		Assert.Equal(new[] { false, true, false, true, false, true }, seen);
	}

	[Fact]
	public void WrestlerWalksDancesAndWalksOn()
	{
		var walkCamera = new GameObject("walkCamera").AddComponent<Animator>();
		var walker = new GameObject("walker");
		// The 90 degree turn about y makes the expected movement run along +x.
		walker.transform.rotation = Quaternion.Euler(0, 90, 0);
		var animator = walker.AddComponent<Animator>();
		var script = walker.AddComponent<movementscript>();
		script.walkCamera = walkCamera.gameObject;
		script.pos = new Vector3(1, 0, 0);
		Run(0.2f, 0.1f);
		Assert.Equal("Walking", animator.state);
		Near(new Vector3(1, 0, 0), walker.transform.position);
		Assert.False(walkCamera.enabled);
		// After 30 more steps the walker dances with the camera enabled, 0.6 further along x.
		Run(3f, 0.1f);
		Assert.Equal("Dance", animator.state);
		Assert.True(walkCamera.enabled);
		Near(new Vector3(1.6f, 0, 0), walker.transform.position);
		// It stays put for one more second; two seconds later it walks again with the camera
		// disabled.
		Run(1f, 0.1f);
		Near(new Vector3(1.6f, 0, 0), walker.transform.position);
		Run(2f, 0.1f);
		Assert.Equal("Walking", animator.state);
		Assert.False(walkCamera.enabled);
	}

	[Fact]
	public void EntranceCameraOrbitsTwentyDegreesASecond()
	{
		var camera = new GameObject("camera");
		camera.transform.position = new Vector3(10, 2, 0);
		var pivot = new GameObject("pivot");
		pivot.transform.position = new Vector3(0, 2, 0);
		camera.AddComponent<rotatearound>().pivot = pivot;
		Run(1f, 0.05f);
		// Twenty degrees in radians: with radius 10 and height 2 kept, the camera is expected to
		// swing from +x toward -z.
		float a = 20f * MathF.PI / 180f;
		Near(new Vector3(10 * MathF.Cos(a), 2, -10 * MathF.Sin(a)), camera.transform.position);
		Assert.Equal(20f, camera.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void SmoothFollowDampsHeightAndLooksAtTarget()
	{
		var camera = new GameObject("camera");
		var follow = camera.AddComponent<smoothFollow>();
		// With no target set, the camera is expected to stay at the origin.
		Engine.Step(0.1f);
		Near(new Vector3(0, 0, 0), camera.transform.position);
		follow.target = new GameObject("target").transform;
		follow.target.position = new Vector3(0, 10, 10);
		// Height rises from 0 to 3 here and to 5.4 on the next step, while x snaps to the target
		// and z stays 0.
		Engine.Step(0.1f);
		Near(new Vector3(0, 3, 0), camera.transform.position);
		var look = follow.target.position - camera.transform.position;
		Near(look / look.magnitude, camera.transform.rotation * Vector3.forward);
		follow.target.position = new Vector3(20, 10, 10);
		Engine.Step(0.1f);
		Near(new Vector3(20, 5.4f, 0), camera.transform.position);
	}

	/// <summary>
	/// Replaces the follow step with a counter so tests can count calls without depending on the
	/// motion.
	/// </summary>
	class CountingRig : Pivot
	{
		public int follows;
		protected override void Follow(float deltaTime) => follows++;
	}

	[Fact]
	public void CameraRigFollowsOnlyMovingPlayerAndSnapsInEditMode()
	{
		// rig.Target is never assigned, so the rig is expected to find the player by its tag.
		var player = new GameObject("player") { tag = "Player" };
		var body = player.AddComponent<Rigidbody>();
		var rig = new GameObject("rig").AddComponent<CountingRig>();
		var pivot = new GameObject("pivot");
		pivot.transform.parent = rig.transform;
		var camera = new GameObject("camera");
		camera.AddComponent<Camera>();
		camera.transform.parent = pivot.transform;
		Engine.Step(0.02f);
		Assert.Same(player.transform, rig.Target);
		Assert.Equal(1, rig.follows);
		body.isKinematic = true;
		Engine.Step(0.02f);
		Assert.Equal(1, rig.follows);

		// Second scene: outside play mode, the camera's local x and y are expected to snap to zero
		// with z kept at -5.
		Engine.Clear();
		Application.isPlaying = false;
		rig = new GameObject("rig").AddComponent<CountingRig>();
		camera = new GameObject("camera");
		camera.AddComponent<Camera>();
		camera.transform.parent = rig.transform;
		camera.transform.localPosition = new Vector3(0.3f, 0.2f, -5);
		rig.target = new GameObject("target").transform;
		Engine.Step(0.02f);
		Near(new Vector3(0, 0, -5), camera.transform.localPosition);
		Assert.Equal(1, rig.follows);
	}

	[Fact]
	public void SkidMarksSitOnTheGroundAndShowOnSlip()
	{
		var car = new GameObject("wheel");
		car.transform.position = new Vector3(0, 0.6f, 0);
		var wheel = car.AddComponent<WheelCollider>();
		var prefab = new GameObject("prefab");
		var marks = new GameObject("marks").AddComponent<SkidMarks>();
		marks.CorrespondingCollider = wheel;
		marks.skidMarkPrefab = prefab;
		Engine.Step(0.02f);
		Assert.False(prefab.activeSelf);
		Near(new Vector3(0, 0.5f, 0), marks.transform.position);
		var shown = new List<bool>();
		foreach (var slip in new[] { 0.9f, 0.78f, 0.75f, 0.78f, -0.85f })
		{
			// After 0.9, a slip of 0.78 keeps the marks shown, but after 0.75 the same 0.78 does
			// not show them again; -0.85 shows them, so negative slip counts too.
			wheel.groundHit.sidewaysSlip = slip;
			Engine.Step(0.02f);
			shown.Add(prefab.activeSelf);
		}
		Assert.Equal(new[] { true, true, false, false, true }, shown);
		car.transform.position = new Vector3(0, 2, 0);
		Engine.Step(0.02f);
		Near(new Vector3(0, 1.7f, 0), marks.transform.position);
	}
}
