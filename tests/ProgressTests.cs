using UnityEngine;
using Xunit;

/// <summary>Jobs 16, 18, 19: level progress, path followers, helpers.</summary>
public class ProgressTests
{
	static Levels.Level Level(int n) { return new Levels.Level(n, Levels.LevelTypes.NORMAL, Levels.TruckTypes.TRUCK_1, Levels.Difficulty.NORMAL); }

	[Fact]
	public void LevelSaveCountsBadgesAndThreeStarsOnceAndKeepsTheSumOfBests() {
		GameRun.Start();
		Levels.Level one = Level(1);
		Assert.True(one.Unlocked);
		Assert.False(Level(2).Unlocked);
		one.SpeedBadge = true;
		Assert.True(one.save());
		Assert.False(one.save());
		Assert.Equal(1f, PlayerPrefs.GetFloat("truck_1stars"));
		one.ParkingBadge = true; one.CleanBadge = true;
		Assert.True(one.save());
		Assert.Equal(3f, PlayerPrefs.GetFloat("truck_1stars"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("truck_3stars"));
		Assert.True(Level(1).SpeedBadge && Level(1).CleanBadge);
		one.save();
		Level(1).save();
		Assert.Equal(1f, PlayerPrefs.GetFloat("truck_3stars"));

		one.Score = 100; one.save();
		Levels.Level two = Level(2);
		two.Score = 50; two.save();
		Assert.Equal(150, PlayerPrefs.GetInt("highscore"));
		one.Score = 150; one.save();
		one.Score = 120; one.save();
		Assert.Equal(200, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(150, Level(1).HighScore);

		Assert.False(PlayerPrefs.HasKey("truck_2_unlocked"));
		Levels.currentLevel = 16;
		two.save();
		Assert.Equal(1, PlayerPrefs.GetInt("truck_2_unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("truck1_freeride_unlocked"));
		Levels.currentLevel = 72;
		two.save();
		Assert.Equal(1, PlayerPrefs.GetInt("truck3_extreme_unlocked"));
		Assert.False(PlayerPrefs.HasKey("truck_3_unlocked"));
		Levels.currentLevel = 1;
		two.Unlocked = true;
		Assert.True(Level(2).Unlocked);
		Assert.Equal(240, new Levels.Level(3, Levels.LevelTypes.NORMAL, Levels.TruckTypes.TRUCK_1, Levels.Difficulty.KIDS).TimeNeed);
	}

	[Fact]
	public void AchievementsShowInAGameAndRestartPutsObstaclesBack() {
		GameRun.Start();
		GameRun.IntoLevel();
		Levels.Level one = Level(1);
		one.SpeedBadge = one.ParkingBadge = one.CleanBadge = true;
		one.save();
		GameRun.Run("wait 1.2");
		Assert.Equal("You've unlocked stars", GameRun.Text("AchievementText"));
		Transform cone = GameRun.Find("Cone").transform;
		Vector3 start = cone.position;
		cone.position = start + new Vector3(3, 0, 1);
		GameRun.Run("call Levels restart");
		Assert.Equal(start, cone.position);
	}

	[Fact]
	public void SpheresFollowTheLoopingCurveAndHandlesStayMirrored() {
		GameRun.Start();
		IBezierCurveManager curve = GameObject.Find("BezierCurve").GetComponent<BezierCurveManager>();
		Assert.Equal(new Vector3(0, 0, 0), curve.GetPositionAtTime(0));
		Assert.Equal(new Vector3(10, 0, 0), curve.GetPositionAtTime(1));
		Assert.Equal(curve.GetPositionAtTime(0.5f), curve.GetPositionAtTime(4.5f));
		Vector3 half = curve.GetPositionAtTime(0.5f);
		Assert.Equal(5, half.x, 3);
		Assert.True(half.z < 0);
		Assert.InRange(Vector3.Distance(curve.GetPositionAtTime(0.5f), curve.GetPositionAtDistance(2, 0.5f)), 1.9f, 2.2f);

		Transform sphere = GameObject.Find("Sphere").transform, fast = GameObject.Find("FastSphere").transform;
		Vector3 s0 = sphere.position, f0 = fast.position;
		GameRun.Run("wait 0.5");
		Assert.NotEqual(s0, sphere.position);
		Assert.Equal(curve.GetPositionAtTime(Time.time), sphere.position);
		Assert.Equal(curve.GetPositionAtTime(Time.time * 5 + 1), fast.position);
		Assert.NotEqual(f0, fast.position);

		Transform handleIn = GameObject.Find("Waypoint_2/HandleIn").transform, handleOut = GameObject.Find("Waypoint_2/HandleOut").transform;
		handleIn.position = new Vector3(7, 0, -1);
		GameRun.Run("call Waypoint_2/HandleIn OnDrawGizmosSelected", "call Waypoint_2/HandleIn OnDrawGizmos");
		Assert.Equal(new Vector3(13, 0, 1), handleOut.position);
		Assert.True(GameRun.Logged("Gizmos.DrawIcon /Bezier/BezierControlPoint.png"));
	}

	[Fact]
	public void HelpersFormatTimeShuffleFitTheViewportAndBuildHierarchicalPrefabs() {
		Assert.Equal("00:02:05", MGTools.floatToTime(125.3f));
		Assert.Equal("00:00:09", MGTools.floatToTime(9f));
		Assert.Equal("00:10:00", MGTools.floatToTime(600f));
		var list = new System.Collections.Generic.List<int> { 1, 2, 3, 4, 5 };
		Assert.Same(list, MGTools.Shuffle(list));
		list.Sort();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, list);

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
		Assert.True(cam.rect == new Rect(0, 0.5f, 0.5f, 0.5f));
		Assert.Equal(0.5f, cam.orthographicSize);

		GameController.checkpointsCounter = 0;
		GameObject level = HierarchicalPrefabUtility.Instantiate((GameObject)Resources.Load("Levels/Level_2"));
		Assert.Equal("Level_2(Clone)", level.name);
		Assert.Equal(2, GameController.checkpointsCounter);
		Assert.NotNull(HierarchicalPrefabUtility.Instantiate((GameObject)Resources.Load("Levels/Level_3"), Vector3.one, Quaternion.identity).GetComponent<GameLevel>());
	}
}
