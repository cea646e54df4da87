/*
 * Plays the Game scene through GameRun's scripted input and checks GameController's status, the
 * countdown, checkpoints, parking, pause and the end panels. Each test starts with GameRun.Start
 * and usually GameRun.IntoLevel, then sends commands such as press, trigger, collide and wait. It
 * reads the results from singletons (GameController, ScreenController, Scenes), from PlayerPrefs
 * and from UI objects found by name. GameRun.Win ends a run as won. A purchase fails unless
 * GoogleIAB.ApproveNextPurchaseForTest is called just before it, which lets a test check the
 * unpaid outcome first and then the paid one.
 */
using UnityEngine;
using Xunit;

/// <summary>Playing a level, driving, pause and restart, in-game icons and popups.</summary>
public class GameTests
{
	/// <summary>
	/// Read afresh on every use, so it follows whatever truck GameController holds at the time.
	/// </summary>
	static CarController Car { get { return GameController.getInstance().truck.GetComponent<CarController>(); } }

	[Fact]
	public void ALevelIsWonParkedAndNextPlaysTheFollowingLevel() {
		GameRun.Start();
		GameRun.IntoLevel();
		Assert.Equal(GameController.status.START, GameRun.Status);
		Assert.Equal(2, GameController.checkpointsCounter);
		Assert.Equal("00:01:00", GameRun.Text("Timer"));
		GameRun.Run("wait 1");
		// The countdown does not start while the truck stands: a second of waiting leaves
		// 00:01:00, and only the throttle starts the run and the clock.
		Assert.Equal("00:01:00", GameRun.Text("Timer"));
		GameRun.Run("press Throttle", "wait 1.1");
		Assert.Equal(GameController.status.RUNNING, GameRun.Status);
		Assert.Equal("00:00:59", GameRun.Text("Timer"));
		GameRun.Run("release Throttle");
		GameRun.Win();
		Assert.Equal(GameController.status.WON, GameRun.Status);
		Assert.False(Car.enabled);
		Assert.True(GameRun.Active("EndPanel/WinBackground") && GameRun.Active("EndPanel/Highscore") && GameRun.Active("EndPanel/Star3"));
		Assert.Equal("Truck 1", GameRun.Text("EndPanel/VehicleName"));
		Assert.Equal("Level 1", GameRun.Text("EndPanel/CompletedLevel"));
		int score = int.Parse(GameRun.Text("EndPanel/Score"));
		// The score is checked only within a range, but the level's saved score must equal the
		// shown one exactly.
		Assert.InRange(score, 50000, 56000);
		Assert.Equal(score, ScreenController.getInstance().currentLevel.score);
		Assert.Equal(3, ScreenController.getInstance().currentLevel.stars);
		// Winning the first level of the first mode unlocks its second level.
		Assert.True(Scenes.modes[0, 0].levels[1].unlocked);

		GameRun.Run("click Next", "wait 0.1");
		Assert.Equal(2, ScreenController.getInstance().currentLevel.number);
		Assert.NotNull(GameRun.Find("Level_2"));
		Assert.Null(GameRun.Find("Level_1"));
		// Next loads Level_2 in place of Level_1, puts the truck at that level's start, and resets
		// the checkpoint count to 2 and the status to START.
		Assert.Equal(-32, GameController.getInstance().truck.transform.position.z, 1);
		Assert.Equal(2, GameController.checkpointsCounter);
		Assert.Equal(GameController.status.START, GameRun.Status);
		Assert.False(GameRun.Active("EndPanel"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CheckpointsCountOnlyInOrderAndTheFinishNeedsTheMidCheckpoint() {
		GameRun.Start();
		GameRun.IntoLevel();
		Collider cp1 = GameRun.Find("Checkpoint_1").GetComponent<Collider>(), cp2 = GameRun.Find("Checkpoint_2").GetComponent<Collider>();
		Assert.True(cp1.enabled && cp2.enabled);
		Assert.False(GameRun.Find("Finish").GetComponent<Collider>().enabled);
		GameRun.Run("press Throttle", "release Throttle", "trigger Checkpoint_2 Truck_1");
		// Checkpoint_2 reached before Checkpoint_1 is not counted and stays enabled; a checkpoint
		// is disabled only when it is reached in order.
		Assert.True(cp2.enabled);
		GameRun.Run("trigger Checkpoint_1 Truck_1");
		Assert.False(cp1.enabled);
		Assert.True(cp2.enabled);
		// Finish is hidden until the mid checkpoint: no contact reaches it.
		GameRun.Run("trigger Finish Truck_1", "wait 4");
		Assert.Equal(GameController.status.RUNNING, GameRun.Status);
		// One checkpoint fewer than the total still parks.
		GameRun.Run("trigger MidCheckpoint Truck_1");
		Assert.True(GameRun.Active("Midpoint1Icon"));
		Assert.Equal("Halfway: now back into the bay", GameRun.Text("TopLabel"));
		// Check_1 leaves the bay one second after the truck entered it, and three more seconds
		// give neither a win nor the parking icon. Only the later contact, held for 3.5 s, wins.
		GameRun.Run("trigger Finish Truck_1", "wait 1", "untrigger Finish Check_1", "wait 3");
		Assert.Equal(GameController.status.RUNNING, GameRun.Status);
		Assert.False(GameRun.Active("ParkingIcon"));
		GameRun.Run("trigger Finish Check_1", "wait 3.5");
		Assert.Equal(GameController.status.WON, GameRun.Status);

		// The truck leaves the bay before the restart puts it back at the start.
		GameRun.Run("untrigger Finish Truck_1", "click EndRestart");
		Assert.True(cp1.enabled && cp2.enabled);
		Assert.False(GameRun.Find("Finish").GetComponent<Collider>().enabled);
		// No checkpoint has been passed since the restart, so the mid checkpoint and four seconds
		// in the bay don't win, unlike the run above, where Checkpoint_1 had been counted.
		GameRun.Run("press Throttle", "release Throttle", "trigger MidCheckpoint Truck_1", "trigger Finish Truck_1", "wait 4");
		Assert.Equal(GameController.status.RUNNING, GameRun.Status);
	}

	[Fact]
	public void StarsOnlyGoUpAndTheThreeStarCountRisesOnce() {
		GameRun.Start();
		GameRun.IntoLevel();
		GameRun.Win();
		// A three-star win raises the truck's three-star count to 1.
		Assert.Equal(1f, PlayerPrefs.GetFloat("truck_3stars"));
		// The 30 s wait makes the second win slower, and it earns neither the third star nor a
		// highscore.
		GameRun.Run("untrigger Finish Truck_1", "click EndRestart", "press Throttle", "release Throttle", "wait 30");
		GameRun.Win();
		Assert.Equal(GameController.status.WON, GameRun.Status);
		Assert.False(GameRun.Active("EndPanel/Star3"));
		Assert.False(GameRun.Active("EndPanel/Highscore"));
		// The level keeps its best 3 stars and the three-star count isn't raised again, so the
		// menu's StarsCount still shows 1.
		Assert.Equal(3, ScreenController.getInstance().currentLevel.stars);
		Assert.Equal(1f, PlayerPrefs.GetFloat("truck_3stars"));
		GameRun.Run("click EndMenu", "wait 1.5");
		Assert.Equal("1", GameRun.Text("StarsCount"));
	}

	[Fact]
	public void TheLastLevelOfAModeUnlocksTheNextModeAndTruck() {
		GameRun.Start();
		// Winning the last level of the first mode offers no Next.
		ScreenController.getInstance().currentLevel = Scenes.modes[0, 0].levels[3];
		GameRun.Run("load Game", "wait 0.1");
		GameRun.Win();
		Assert.Equal(GameController.status.WON, GameRun.Status);
		Assert.False(GameRun.Active("EndPanel/Next"));
		// Only the next mode in the same row and the second truck are unlocked.
		Assert.True(Scenes.modes[0, 1].unlocked);
		Assert.False(Scenes.modes[0, 2].unlocked);
		Assert.True(Scenes.truck2.unlocked);
		Assert.False(Scenes.truck3.unlocked);
	}

	[Fact]
	public void TheCountdownEndsTheGameAndACrashEndsItToo() {
		GameRun.Start();
		GameRun.IntoLevel();
		// A collision before the throttle is pressed doesn't end a game that hasn't started.
		GameRun.Run("collide Truck_1");
		Assert.Equal(GameController.status.START, GameRun.Status);
		// The countdown runs out between 66.5 s and 67.5 s after the throttle. The time-loss panel
		// then freezes time with timeScale 0 and offers no time purchase.
		GameRun.Run("press Throttle", "release Throttle", "wait 66.5");
		Assert.Equal(GameController.status.RUNNING, GameRun.Status);
		GameRun.Run("wait 1");
		Assert.Equal(GameController.status.LOST_TIME_ELAPSED, GameRun.Status);
		Assert.True(GameRun.Active("LostTimePanel"));
		Assert.Equal("00:00:00", GameRun.Text("Timer"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(GameRun.Active("TimeBuyMode"));
		// The lost panel's results: truck, no score, and the loss ad asked for.
		Assert.Equal("Truck 1", GameRun.Text("LostTimePanel/VehicleName"));
		Assert.Equal("0", GameRun.Text("LostTimePanel/Score"));
		// The loss asks for the gamelost placement, which has no sockets here, so only its log
		// line appears.
		Assert.True(GameRun.Logged("Placement: gamelost has no sockets"));

		GameRun.Run("click TimeRestart", "press Throttle", "release Throttle", "collide Truck_1");
		Assert.Equal(GameController.status.LOST_COLLISION, GameRun.Status);
		Assert.True(GameRun.Active("LostCollisionPanel"));
		Assert.False(GameRun.Active("LostTimePanel"));
		// The first skip purchase isn't approved, so it only logs and the level stays at 1; the
		// approved one loads level 2 in START with the panel closed.
		GameRun.Run("click CrashSkip", "wait 0.2");
		Assert.True(GameRun.Logged("Billing: purchase skip_level"));
		Assert.Equal(1, ScreenController.getInstance().currentLevel.number);
		GoogleIAB.ApproveNextPurchaseForTest();
		GameRun.Run("click CrashSkip", "wait 0.2");
		Assert.Equal(2, ScreenController.getInstance().currentLevel.number);
		Assert.Equal(GameController.status.START, GameRun.Status);
		Assert.False(GameRun.Active("LostCollisionPanel"));
		// HideLostPanel, called directly, hides the collision panel.
		GameRun.Run("press Throttle", "release Throttle", "collide Truck_1", "call GameUIController HideLostPanel");
		Assert.False(GameRun.Active("LostCollisionPanel"));
	}

	[Fact]
	public void AModeEarnedButNotBoughtOffersItsPurchaseOnTheLostPanel() {
		GameRun.Start();
		Scenes.modes[0, 1].unlocked = true;
		ScreenController.getInstance().currentMode = Scenes.modes[0, 1];
		ScreenController.getInstance().currentLevel = Scenes.modes[0, 1].levels[0];
		GameRun.Run("load Game", "wait 0.1");
		// This is the Weather mode, and its level loads with Rain shown.
		Assert.True(GameRun.Active("Rain"));
		GameRun.Run("press Throttle", "release Throttle", "collide Truck_1");
		// The mode was set unlocked but not bought, so the crash panel offers its purchase.
		Assert.True(GameRun.Active("CrashBuyMode"));
		GameRun.Run("click CrashBuyModeButton", "wait 0.2");
		// Without approval the purchase leaves the game lost; the approved one unlocks the Inapp
		// and restarts the level in START.
		Assert.Equal(GameController.status.LOST_COLLISION, GameRun.Status);
		GoogleIAB.ApproveNextPurchaseForTest();
		GameRun.Run("click CrashBuyModeButton", "wait 0.2");
		Assert.True(((Inapp)Scenes.modes[0, 1]).unlocked);
		Assert.Equal(GameController.status.START, GameRun.Status);
		Assert.False(GameRun.Active("LostCollisionPanel"));
	}

	[Fact]
	public void PauseStopsTheCountdownAndResumeGoesOn() {
		GameRun.Start();
		GameRun.IntoLevel();
		GameRun.Run("press Throttle", "release Throttle", "wait 5", "pause");
		Assert.Equal(GameController.status.PAUSE, GameRun.Status);
		Assert.True(GameRun.Active("PausePanel"));
		string left = GameRun.Text("Timer");
		// timer counts elapsed time upward, so during a pause both it and the shown countdown must
		// stay as they were.
		float timer = GameController.getInstance().timer;
		GameRun.Run("wait 5");
		Assert.Equal(left, GameRun.Text("Timer"));
		Assert.Equal(timer, GameController.getInstance().timer);
		GameRun.Run("click Resume", "wait 2");
		Assert.Equal(GameController.status.RUNNING, GameRun.Status);
		Assert.True(GameController.getInstance().timer > timer);
		// Escape pauses a running game, like the Pause button.
		GameRun.Run("key Escape");
		Assert.Equal(GameController.status.PAUSE, GameRun.Status);
		GameRun.Run("click Pause", "click PauseRestart");
		Assert.Equal(GameController.status.START, GameRun.Status);
		// Restarting from the pause panel goes back to START with the elapsed timer at 0 and the
		// panel closed; PauseMenu then loads Menu after its delay.
		Assert.Equal(0f, GameController.getInstance().timer);
		Assert.False(GameRun.Active("PausePanel"));
		GameRun.Run("click Pause", "click PauseMenu", "wait 1.2");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ButtonsSteerThrottleAndBrakeTheTruckInTheChosenScheme() {
		GameRun.Start();
		GameRun.IntoLevel();
		GameRun.Run("press SteerLeft", "wait 1");
		Assert.True(Car.steering < -0.5f);
		// Steering alone doesn't start the run: after a second of SteerLeft the status is still
		// START.
		Assert.Equal(GameController.status.START, GameRun.Status);
		GameRun.Run("release SteerLeft", "wait 2");
		// Once released, steering returns to 0 within two seconds; held for six seconds,
		// SteerRight reaches full steering of 1.
		Assert.Equal(0f, Car.steering);
		GameRun.Run("press SteerRight", "wait 6");
		Assert.Equal(1f, Car.steering, 3);
		GameRun.Run("release SteerRight", "press Brake", "wait 0.1");
		Assert.Equal(1f, Car.brake);
		// Braking starts the run just as the throttle does.
		Assert.Equal(GameController.status.RUNNING, GameRun.Status);
		GameRun.Run("release Brake", "press Throttle", "wait 0.1");
		Assert.Equal(1f, Car.throttle);

		// Scheme and gear shift from the pause panel's settings.
		GameRun.Run("click Pause", "click ControlsNext", "click ControlsNext");
		// Opening the pause panel drops the throttle to 0, and two ControlsNext steps leave
		// controller_tile at 1.
		Assert.Equal(0f, Car.throttle);
		Assert.Equal(1, PlayerPrefs.GetInt("controller_tile"));
		GameRun.Run("click GearSwitch", "click Resume", "wait 0.1");
		Assert.True(GameRun.Active("TiltControls"));
		Assert.False(GameRun.Active("LeftControls"));
		// A tilt of 1.3 is clamped to full steering of 1.
		GameRun.Run("tilt 1.3", "wait 0.1");
		Assert.Equal(1f, Car.steering);
		Assert.True(GameRun.Active("GearShift"));
		// With GearSwitch on, the manual gear shift shows and auto reverse is off. Each press and
		// release moves the gear, first to 0 with the handle at -23, then to 2.
		Assert.False(GameController.getInstance().truck.GetComponent<Drivetrain>().autoReverse);
		GameRun.Run("press GearShift", "release GearShift", "wait 0.5");
		Assert.Equal(0, GameController.getInstance().truck.GetComponent<Drivetrain>().gear);
		Assert.Equal(-23, GameRun.Find("GearShift/Handle").transform.localPosition.y, 1);
		GameRun.Run("press GearShift", "release GearShift", "wait 0.5");
		Assert.Equal(2, GameController.getInstance().truck.GetComponent<Drivetrain>().gear);
	}

	[Fact]
	public void IconsTutorialAndAchievementsShowAndHideOnTheirOwn() {
		GameRun.Start();
		GameRun.IntoLevel();
		Assert.Equal("Truck 1: deliver the load to the loading bay", GameRun.Text("TopLabel"));
		Assert.True(GameRun.Active("Mission1Icon") && GameRun.Active("Clock"));
		Assert.True(GameRun.Active("TutorialPopup"));
		GameRun.Run("wait 6");
		// The mission icon and the clock hide by themselves within six seconds.
		Assert.False(GameRun.Active("Mission1Icon") || GameRun.Active("Clock"));
		Assert.EndsWith("FPS", GameRun.Text("FPS"));
		Transform cam = GameObject.Find("Main Camera").transform;
		// The camera follows the truck at a fixed offset of 8 up and -12 along z.
		Assert.Equal(GameController.getInstance().truck.transform.position + new Vector3(0, 8, -12), cam.position);

		GameRun.Run("trigger MidCheckpoint Truck_1", "wait 1");
		Assert.Equal(0.33f, GameRun.Find("Clock/Fill").GetComponent<UI2DSprite>().fillAmount, 1);
		GameRun.Run("wait 2.5");
		Assert.False(GameRun.Active("Midpoint1Icon"));

		GameUIController.getInstance().ShowUnlocked("Truck 2");
		// Unlock messages queue: the first stays through 2.4 s of waiting, and the second appears
		// only after CloseAchievement.
		GameUIController.getInstance().ShowUnlocked("Weather mode");
		GameRun.Run("wait 1.2");
		Assert.Equal("You've unlocked Truck 2", GameRun.Text("AchievementText"));
		GameRun.Run("wait 1.2");
		Assert.Equal("You've unlocked Truck 2", GameRun.Text("AchievementText"));
		GameRun.Run("click CloseAchievement", "wait 1.2");
		Assert.Equal("You've unlocked Weather mode", GameRun.Text("AchievementText"));

		// Once closed, the tutorial stays hidden when the Game scene loads again.
		GameRun.Run("click CloseTutorial", "load Game", "wait 0.1");
		Assert.False(GameRun.Active("TutorialPopup"));
	}
}
