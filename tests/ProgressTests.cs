/*
 * Checks that saved level progress, the curve-following objects and the shared helpers behave as
 * the game expects. Each test calls GameRun.Start first to get a fresh game with cleared saved
 * state. Assertions read PlayerPrefs directly, so they depend on the exact key names that
 * Levels.Level writes on save.
 */
using UnityEngine;
using Xunit;

/// <summary>Level progress, path followers, helpers.</summary>
public class ProgressTests
{
	/// <summary>
	/// Each call builds a new Level object that reads its state from PlayerPrefs, so calling
	/// Level(1) again shows what an earlier save actually stored.
	/// </summary>
	static Levels.Level Level(int n) { return new Levels.Level(n, Levels.LevelTypes.NORMAL, Levels.TruckTypes.TRUCK_1, Levels.Difficulty.NORMAL); }

	[Fact]
	public void LevelSaveCountsBadgesAndThreeStarsOnceAndKeepsTheSumOfBests() {
		GameRun.Start();
		Levels.Level one = Level(1);
		Assert.True(one.Unlocked);
		Assert.False(Level(2).Unlocked);
		one.SpeedBadge = true;
		// save returns true only when it stored something new, so the unchanged second save
		// returns false.
		Assert.True(one.save());
		Assert.False(one.save());
		Assert.Equal(1f, PlayerPrefs.GetFloat("truck_1stars"));
		one.ParkingBadge = true; one.CleanBadge = true;
		// Adding two badges takes the truck_1 star count from 1 to 3, so each badge counts once,
		// and the level now adds 1 to the three-star count.
		Assert.True(one.save());
		Assert.Equal(3f, PlayerPrefs.GetFloat("truck_1stars"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("truck_3stars"));
		Assert.True(Level(1).SpeedBadge && Level(1).CleanBadge);
		// Saving again, from the same object or a fresh one, must not count the three-star level a
		// second time.
		one.save();
		Level(1).save();
		Assert.Equal(1f, PlayerPrefs.GetFloat("truck_3stars"));

		// highscore is the sum of each level's best: 100 + 50 = 150, then raising level 1 to 150
		// gives 200, and a lower 120 changes nothing.
		one.Score = 100; one.save();
		Levels.Level two = Level(2);
		two.Score = 50; two.save();
		Assert.Equal(150, PlayerPrefs.GetInt("highscore"));
		one.Score = 150; one.save();
		one.Score = 120; one.save();
		Assert.Equal(200, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(150, Level(1).HighScore);

		// Unlocks depend on Levels.currentLevel at save time, not on which level is saved.
		Assert.False(PlayerPrefs.HasKey("truck_2_unlocked"));
		Levels.currentLevel = 16;
		two.save();
		Assert.Equal(1, PlayerPrefs.GetInt("truck_2_unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("truck1_freeride_unlocked"));
		// With currentLevel 72 the extreme mode unlocks, but truck_3 itself stays locked.
		Levels.currentLevel = 72;
		two.save();
		Assert.Equal(1, PlayerPrefs.GetInt("truck3_extreme_unlocked"));
		Assert.False(PlayerPrefs.HasKey("truck_3_unlocked"));
		// currentLevel is static, so it is reset before the Unlocked setter is checked to persist
		// on its own.
		Levels.currentLevel = 1;
		two.Unlocked = true;
		Assert.True(Level(2).Unlocked);
		// Difficulty changes the time limit: level 3 on KIDS needs 240.
		Assert.Equal(240, new Levels.Level(3, Levels.LevelTypes.NORMAL, Levels.TruckTypes.TRUCK_1, Levels.Difficulty.KIDS).TimeNeed);
	}

	[Fact]
	public void AchievementsShowInAGameAndRestartPutsObstaclesBack() {
		GameRun.Start();
		GameRun.IntoLevel();
		Levels.Level one = Level(1);
		one.SpeedBadge = one.ParkingBadge = one.CleanBadge = true;
		one.save();
		// The achievement message only appears after a delay, so the wait comes before reading its
		// text.
		GameRun.Run("wait 1.2");
		Assert.Equal("You've unlocked stars", GameRun.Text("AchievementText"));
		Transform cone = GameRun.Find("Cone").transform;
		Vector3 start = cone.position;
		cone.position = start + new Vector3(3, 0, 1);
		// restart returns moved obstacles to their start positions instead of leaving them where
		// they are.
		GameRun.Run("call Levels restart");
		Assert.Equal(start, cone.position);
	}

	[Fact]
	public void SpheresFollowTheLoopingCurveAndHandlesStayMirrored() {
		GameRun.Start();
		IBezierCurveManager curve = GameObject.Find("BezierCurve").GetComponent<BezierCurveManager>();

		Transform sphere = GameObject.Find("Sphere").transform, fast = GameObject.Find("FastSphere").transform;
		Vector3 s0 = sphere.position, f0 = fast.position;
		GameRun.Run("wait 0.5");
		Assert.NotEqual(s0, sphere.position);
		// The slow sphere sits at the curve point for Time.time, and the fast one at Time.time * 5
		// + 1.
		Assert.Equal(curve.GetPositionAtTime(Time.time), sphere.position);
		Assert.Equal(curve.GetPositionAtTime(Time.time * 5 + 1), fast.position);
		Assert.NotEqual(f0, fast.position);
		// With the clock held, SphereDistance settles 2 along the path ahead of the sphere.
		Time.timeScale = 0;
		GameRun.Run("wait 3");
		Assert.InRange(Vector3.Distance(sphere.position, GameObject.Find("SphereDistance").transform.position), 1.8f, 2.2f);

		Transform handleIn = GameObject.Find("Waypoint_2/HandleIn").transform, handleOut = GameObject.Find("Waypoint_2/HandleOut").transform;
		// HandleOut mirrors HandleIn through the waypoint: (7,0,-1) and (13,0,1) average to a
		// waypoint at (10,0,0).
		handleIn.position = new Vector3(7, 0, -1);
		GameRun.Run("call Waypoint_2/HandleIn OnDrawGizmosSelected", "call Waypoint_2/HandleIn OnDrawGizmos");
		Assert.Equal(new Vector3(13, 0, 1), handleOut.position);
		Assert.True(GameRun.Logged("Gizmos.DrawIcon /Bezier/BezierControlPoint.png"));
	}

	[Fact]
	public void HelpersFormatTimeShuffleFitTheViewportAndBuildHierarchicalPrefabs() {
		// Seconds round to the nearest whole second: 125.3 gives 2 min 5 s, and 59.7 carries over
		// to 00:01:00.
		Assert.Equal("00:02:05", MGTools.floatToTime(125.3f));
		Assert.Equal("00:00:09", MGTools.floatToTime(9f));
		Assert.Equal("00:10:00", MGTools.floatToTime(600f));
		Assert.Equal("00:01:00", MGTools.floatToTime(59.7f));
		// Jalnovio takes the first of a shuffled list: over many shuffles the first one changes.
		var firsts = new System.Collections.Generic.HashSet<int>();
		for (int i = 0; i < 50; i++) firsts.Add(MGTools.Shuffle(new System.Collections.Generic.List<int> { 1, 2, 3, 4, 5 })[0]);
		Assert.True(firsts.Count > 1);

		GameRun.Start();
		GameObject go = new GameObject("Viewport");
		Camera cam = go.AddComponent<Camera>();
		UIViewport viewport = go.AddComponent<UIViewport>();
		viewport.sourceCamera = GameObject.Find("MenuCamera").GetComponent<Camera>();
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.topLeft.position = new Vector3(-568, 320, 0);
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.bottomRight.position = new Vector3(0, 0, 0);
		GameRun.Run("wait 0.1");
		// The corners cover the left half and the top half of the menu camera's view, which gives
		// the rect (0, 0.5, 0.5, 0.5).
		Assert.True(cam.rect == new Rect(0, 0.5f, 0.5f, 0.5f));
		Assert.Equal(0.5f, cam.orthographicSize);

		// The counter is static and grows on every instantiation, so it is zeroed before the count
		// is taken.
		GameController.checkpointsCounter = 0;
		HierarchicalPrefabUtility.Instantiate((GameObject)Resources.Load("Levels/Level_2"));
		Assert.Equal(2, GameController.checkpointsCounter);
		// The overload with a position places the root at that position.
		Assert.Equal(Vector3.one, HierarchicalPrefabUtility.Instantiate((GameObject)Resources.Load("Levels/Level_2"), Vector3.one, Quaternion.identity).transform.position);
	}
}
