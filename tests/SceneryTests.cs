/*
 * Runs the game's scenery behaviour inside a simulated engine, advancing frames with EngineHost
 * and checking the scene after each step. Each test starts the game through Harness and looks up
 * components by object name. The tests then compare gull counts against a baseline, skid mark mesh
 * data, follow camera positions, water texture offsets, and the engine call log.
 */
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;

public class SceneryTests
{
	/// <summary>
	/// Counts every instantiated gull. The tests compare against a baseline taken earlier because
	/// gulls may already exist when they start.
	/// </summary>
	static int Gulls()
	{
		return EngineHost.Objects().Count(g => g.name == "Gull(Clone)");
	}

	/// <summary>
	/// Compares by distance rather than equality, because positions come out of float arithmetic.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " expected, was " + actual);
	}

	[Fact]
	public void Job37_GullsGatherWaypointsAndSpawnEveryFiveSeconds()
	{
		Harness.StartAtMenu();
		// Remembers how many waypoint groups already exist, so the test checks only the group that
		// PlayClicked adds.
		int groups = Core.waypointList.length;
		Harness.Find("MenuMainLoop").SendMessage("PlayClicked");
		EngineHost.Frames(300);
		Assert.Equal(groups + 1, Core.waypointList.length);
		Array waypoints = (Array)Core.waypointList[groups];
		Assert.Equal(new[] { "Waypoint0", "Waypoint1", "Waypoint2" }, Enumerable.Range(0, waypoints.length).Select(i => ((Transform)waypoints[i]).name));
		Core core = Harness.Get<Core>("Core");
		Vector3[] spawns = { core.Spawn1.position, core.Spawn2.position, core.Spawn3.position, core.Spawn4.position, core.Spawn5.position, core.Spawn6.position };
		int gulls = Gulls();
		// Waits for the next new gull so the loop below starts exactly on a spawn frame. The
		// 160-frame limit stops the test hanging if nothing spawns.
		for (int i = 0; i < 160 && Gulls() == gulls; i++) EngineHost.Frame();
		// Each gull must stay the newest for 148 frames, and the next one must appear within 3
		// more, so spawns come 149 to 151 frames apart.
		for (int n = 1; n <= 6; n++)
		{
			Assert.Equal(gulls + n, Gulls());
			EngineHost.Frames(148);
			Assert.Equal(gulls + n, Gulls());
			EngineHost.Frames(3);
		}
		Assert.All(EngineHost.Objects().Where(g => g.name == "Gull(Clone)"), g => Assert.Contains(g.transform.position, spawns));
		// At least one gull must come from Spawn4 to Spawn6, so spawning is not limited to the
		// first three points.
		Assert.Contains(EngineHost.Objects(), g => g.name == "Gull(Clone)" && System.Array.IndexOf(spawns, g.transform.position) >= 3);
	}

	[Fact]
	public void Rules_GullSpawnTimerWaitsWhileMaxBirdAreUp()
	{
		Harness.StartGame();
		Core core = Harness.Get<Core>("Core");
		int gulls = Gulls();
		for (int i = 0; i < 160 && Gulls() == gulls; i++) EngineHost.Frame();
		// Capping MaxBird at the current count blocks spawning. Once the cap is lifted, the next
		// gull appears 146 to 155 frames later, so the 200 blocked frames did not count toward it.
		core.MaxBird = Core.BirdOnScene;
		EngineHost.Frames(200);
		Assert.Equal(gulls + 1, Gulls());
		core.MaxBird = 4;
		EngineHost.Frames(145);
		Assert.Equal(gulls + 1, Gulls());
		EngineHost.Frames(10);
		Assert.Equal(gulls + 2, Gulls());
	}

	[Fact]
	public void Job38_SkidMarksChainIntoATrack()
	{
		Harness.StartGame();
		Skidmarks skid = Harness.Get<Skidmarks>("Skidmarks");
		Mesh mesh = skid.GetComponent<MeshFilter>().mesh;
		int last = -1;
		// Each call passes the previous mark's index to chain onto it. Three marks give two
		// segments, so 8 vertices and 12 triangle indices. Width 2 puts the edges at x ±1, lifted
		// 0.02, and alpha equals the intensity 0.5.
		for (int i = 0; i < 3; i++) last = skid.AddSkidMark(new Vector3(0, 0, i), Vector3.up, 0.5f, 2, last);
		Assert.Equal(2, last);
		EngineHost.Frame();
		Assert.Equal(8, mesh.vertices.Length);
		Assert.Equal(12, mesh.triangles.Length);
		Near(new Vector3(-1, 0.02f, 1), mesh.vertices[4]);
		Near(new Vector3(1, 0.02f, 1), mesh.vertices[5]);
		Near(new Vector3(-1, 0.02f, 2), mesh.vertices[6]);
		Near(new Vector3(1, 0.02f, 2), mesh.vertices[7]);
		Assert.Equal(0.5f, mesh.colors[7].a, 3);
	}

	[Fact]
	public void Rules_SkidRingWrapsAndFadesTheOlderHalf()
	{
		Harness.StartGame();
		Skidmarks skid = Harness.Get<Skidmarks>("Skidmarks");
		Mesh mesh = skid.GetComponent<MeshFilter>().mesh;
		int last = -1;
		// 1030 chained marks of width 1 give edges at x -0.5. Slot 0 holds the mark at z 1024 at
		// full alpha, even though intensity 2 exceeds 1. Older slots fade: z 8 has alpha 1/512 and
		// z 263 has alpha 0.5.
		for (int i = 0; i < 1030; i++) last = skid.AddSkidMark(new Vector3(0, 0, i), Vector3.up, 2, 1, last);
		Assert.Equal(1029, last);
		EngineHost.Frame();
		Assert.Equal(1022 * 4, mesh.vertices.Length);
		Near(new Vector3(-0.5f, 0.02f, 1024), mesh.vertices[2]);
		Assert.Equal(1, mesh.colors[2].a, 3);
		Near(new Vector3(-0.5f, 0.02f, 8), mesh.vertices[6 * 4 + 2]);
		Assert.Equal(1 / 512f, mesh.colors[6 * 4 + 2].a, 3);
		Near(new Vector3(-0.5f, 0.02f, 263), mesh.vertices[261 * 4 + 2]);
		Assert.Equal(0.5f, mesh.colors[261 * 4 + 2].a, 3);
	}

	[Fact]
	public void Rules_SkidMeshIsRebuiltOnlyAfterNewMarks()
	{
		Harness.StartGame();
		Skidmarks skid = Harness.Get<Skidmarks>("Skidmarks");
		Mesh mesh = skid.GetComponent<MeshFilter>().mesh;
		int last = skid.AddSkidMark(Vector3.zero, Vector3.up, 1, 1, -1);
		skid.AddSkidMark(Vector3.forward, Vector3.up, 1, 1, last);
		EngineHost.Frame();
		Vector3[] built = mesh.vertices;
		EngineHost.Frames(2);
		// The vertex array must be the same instance when no marks were added, showing that the
		// mesh was not rebuilt.
		Assert.Same(built, mesh.vertices);
		skid.AddSkidMark(Vector3.forward * 2, Vector3.up, 1, 1, last + 1);
		EngineHost.Frame();
		Assert.Equal(8, mesh.vertices.Length);
	}

	[Fact]
	public void Mistake_NegativeSkidIntensityWritesNothingAndBreaksTheTrack()
	{
		Harness.StartGame();
		Skidmarks skid = Harness.Get<Skidmarks>("Skidmarks");
		Mesh mesh = skid.GetComponent<MeshFilter>().mesh;
		int last = skid.AddSkidMark(Vector3.zero, Vector3.up, 1, 1, -1);
		last = skid.AddSkidMark(Vector3.forward, Vector3.up, 1, 1, last);
		// A negative intensity returns -1, so the caller must start a new chain. The next mark
		// still gets index 2, and only one segment (4 vertices) is built.
		Assert.Equal(-1, skid.AddSkidMark(Vector3.forward * 2, Vector3.up, -0.5f, 1, last));
		Assert.Equal(2, skid.AddSkidMark(Vector3.forward * 3, Vector3.up, 1, 1, -1));
		EngineHost.Frame();
		Assert.Equal(4, mesh.vertices.Length);
	}

	[Fact]
	public void Job39_FollowCamerasTrailTheTarget()
	{
		Harness.StartAtMenu();
		Transform menuCamera = Harness.Find("DinosaurMenuSmoothFollow").transform;
		Transform menuTarget = Harness.Get<DinosaurMenuSmoothFollow>("DinosaurMenuSmoothFollow").target;
		EngineHost.Frames(90);
		// After 90 frames the menu camera sits 5 up and 10 behind the target and faces it.
		Near(menuTarget.position + new Vector3(0, 5, -10), menuCamera.position, 0.1f);
		Near((menuTarget.position - menuCamera.position).normalized, menuCamera.forward);
		Harness.Find("MenuMainLoop").SendMessage("PlayClicked");
		EngineHost.Frames(300);
		DinosaurSmoothFollow follow = Harness.Get<DinosaurSmoothFollow>("DinosaurSmoothFollow");
		follow.gameObject.SendMessage("FollowRight");
		// FollowRight retargets immediately, and one frame later x and z match exactly, so the
		// switch snaps instead of easing.
		Assert.Equal(follow.RightTarget.position, follow.target.position);
		EngineHost.Frame();
		Assert.Equal(follow.target.position.x, follow.transform.position.x, 3);
		Assert.Equal(follow.target.position.z - 10, follow.transform.position.z, 3);
		follow.gameObject.SendMessage("FollowLeft");
		EngineHost.Frames(90);
		// FollowLeft, by contrast, settles over 90 frames.
		Near(follow.LeftTarget.position + new Vector3(0, 5, -10), follow.transform.position, 0.1f);
	}

	[Fact]
	public void Job40_WaterScrollsAndTheFallSplashesNearTheJeep()
	{
		Harness.StartGame();
		Material water = Harness.Get<DinosaurWaterMovement>("DinosaurWaterMovement").waterSurface.material;
		float[] offsets = new float[300];
		// The x and y offsets stay equal, change by under 0.001 per frame, and range from 0 to
		// 0.05. Frame 301 repeats frame 1, so the cycle is 300 frames.
		for (int i = 0; i < 300; i++)
		{
			EngineHost.Frame();
			offsets[i] = water.mainTextureOffset.x;
			Assert.Equal(offsets[i], water.mainTextureOffset.y);
			if (i > 0) Assert.True(Mathf.Abs(offsets[i] - offsets[i - 1]) < 0.001f);
		}
		Assert.Equal(0.05f, offsets.Max(), 2);
		Assert.Equal(0, offsets.Min(), 2);
		EngineHost.Frame();
		Assert.Equal(offsets[0], water.mainTextureOffset.x, 4);
		DinosaurWaterFallMovement fall = Harness.Get<DinosaurWaterFallMovement>("DinosaurWaterFallMovement");
		Transform jeep = Harness.Find("CarMain").transform;
		Assert.Same(jeep, fall.JeepRangerTransform);
		// No splash at 43 units on x, a splash at 41 units on z, so the trigger distance lies
		// between them.
		jeep.position = fall.WaterFallTransform.position + new Vector3(43, 0, 0);
		EngineHost.Frame();
		Assert.False(fall.WaterFallSplashing.activeSelf);
		jeep.position = fall.WaterFallTransform.position + new Vector3(0, 0, 41);
		EngineHost.Frame();
		Assert.True(fall.WaterFallSplashing.activeSelf);
	}

	[Fact]
	public void Job41_CombineStaticBatchesItsObjectOnAwake()
	{
		Harness.StartGame();
		CombineStatic combine = Harness.Get<CombineStatic>("CombineStatic");
		// EngineHost.Calls logs engine calls, and OurObj must be combined exactly once.
		Assert.Equal(1, EngineHost.Calls.Count(c => c == "StaticBatchingUtility.Combine:" + combine.OurObj.name));
	}
}
