/*
 * Drives the Menu scene through GameRun: panel slides, help pages, the truck and mode carousels,
 * level choice, settings and in-app purchases. Positions are read as local x through X, and each
 * move gets time through a wait command before it is checked. GoogleIAB's test hooks decide
 * purchases. Without ApproveNextPurchaseForTest a purchase fails, and OwnNextInventoryForTest,
 * called before GameRun.Start, makes an item owned when the game starts. The settings test
 * restarts with keepData, so values saved in one run are read back in the next.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu's navigation, truck, mode and level choice, settings and purchases.</summary>
public class MenuTests
{
	static float X(string name) { return GameRun.Find(name).transform.localPosition.x; }

	[Fact]
	public void PanelsSlideAndUnlockAndHelpPagesMoveWithTheirArrows() {
		GameRun.Start();
		// A second Show during the first slide is refused with an "is locked" log; once the slide
		// ends, the same call succeeds.
		GameRun.Run("call MenuController Show DifficultyPanel", "wait 0.1", "call MenuController Show LevelsPanel");
		Assert.True(GameRun.Logged("is locked"));
		GameRun.Run("wait 0.4");
		Assert.Equal(-1500, X("StartPanel"), 1);
		Assert.Equal(0, X("DifficultyPanel"), 1);
		GameRun.Run("call MenuController Show LevelsPanel", "wait 0.4");
		Assert.Equal(0, X("LevelsPanel"), 1);
		Assert.True(GameRun.Active("LevelsWrapper"));

		GameRun.Run("click Help");
		Assert.True(GameRun.Active("HelpPopup") && GameRun.Active("HelpBack"));
		Assert.False(GameRun.Active("HelpLeft"));
		GameRun.Run("click HelpRight", "click HelpRight", "click HelpRight", "click HelpRight", "click HelpRight", "wait 2");
		Assert.False(GameRun.Active("HelpRight"));
		// Five steps right reach the last help page at -6000, 1200 per page, where the right arrow
		// hides; centering on Screen_1 scrolls back to 0 and hides the left arrow again.
		Assert.Equal(-6000, X("HelpScroll"), 1);
		GameRun.Run("call HelpGrid CenterOn Screen_1", "wait 2");
		Assert.False(GameRun.Active("HelpLeft"));
		Assert.True(GameRun.Active("HelpRight"));
		Assert.Equal(0, X("HelpScroll"), 1);
		GameRun.Run("click HelpBack");
		Assert.False(GameRun.Active("HelpPopup"));
		Assert.True(GameRun.Active("MenuOpen"));

		GameRun.Run("click OptionsButton", "click InfoButton");
		Assert.True(GameRun.Active("OptionsPopup") && GameRun.Active("InfoPopup"));
		GameRun.Run("click CloseOptions", "click CloseInfo", "call MenuController showMenuOverlay");
		Assert.False(GameRun.Active("OptionsPopup") || GameRun.Active("InfoPopup"));
		Assert.True(GameRun.Active("MenuOverlay"));

		GameRun.Run("key Escape");
		// With no cached menulast ad set up, Escape in the menu asks to quit instead of loading
		// AfterMenu.
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void TruckChoiceShowsStatsAndOffersBuyingALockedTruckWhichFailsUnpaid() {
		GameRun.Start();
		Assert.Equal("Truck 1", GameRun.Text("TruckName"));
		Assert.True(GameRun.Active("Play"));
		Assert.False(GameRun.Active("BuyTruck"));
		GameRun.Run("click NextTruck", "wait 1.2");
		Assert.Same(Scenes.trucks[1], ScreenController.getInstance().currentTruck);
		Assert.Equal("500", GameRun.Text("Power"));
		Assert.Equal("130", GameRun.Text("Speed"));
		// A locked truck shows its stats but hides Play and offers BuyTruck instead.
		Assert.False(GameRun.Active("Play"));
		GameRun.Run("click BuyTruck");
		Assert.Equal("Truck 2", GameRun.Text("VehiclePopup/Header"));
		Assert.True(GameRun.Active("VehiclePopup/BuyBoth"));
		// The popup offers the two-truck purchase, not the single one; unapproved, the purchase
		// fails, leaving the truck locked and the popup open.
		Assert.False(GameRun.Active("VehiclePopup/BuyOne"));
		GameRun.Run("click BuyBoth", "wait 0.2");
		Assert.True(GameRun.Logged("Purchase failed"));
		Assert.False(Scenes.truck2.unlocked);
		Assert.True(GameRun.Active("VehiclePopup"));

		GameRun.Run("click TruckRight", "wait 2");
		// TruckRight pages the trucks panel one step, to -900, and the left arrow appears.
		Assert.Equal(-900, X("TrucksPanel"), 1);
		Assert.True(GameRun.Active("TruckLeft"));
	}

	[Fact]
	public void ABoughtTruckUnlocksAndItsPopupHearsOfTheSuccess() {
		GoogleIAB.OwnNextInventoryForTest("modes_truck2");
		GameRun.Start();
		// Owning modes_truck2 at start unlocks the later modes of the second row, but not those of
		// the first.
		Assert.True(Scenes.modes[1, 1].unlocked && Scenes.modes[1, 2].unlocked);
		Assert.False(Scenes.modes[0, 1].unlocked);
		GameRun.Run("click NextTruck", "click BuyTruck");
		GoogleIAB.ApproveNextPurchaseForTest();
		GameRun.Run("click BuyBoth", "wait 0.2");
		// The approved BuyBoth unlocks both trucks, closes the popup and brings Play back for the
		// now owned truck.
		Assert.True(Scenes.truck2.unlocked && Scenes.truck3.unlocked);
		Assert.False(GameRun.Active("VehiclePopup"));
		Assert.True(GameRun.Active("Play"));

		GoogleIAB.ApproveNextPurchaseForTest();
		GameRun.Run("click RemoveAds", "wait 0.2", "click Play");
		Assert.False(GameRun.Active("RemoveAds"));
		// Once ads are removed, Play no longer asks for the selectvehicle placement.
		Assert.False(GameRun.Logged("Placement: selectvehicle"));
	}

	[Fact]
	public void ModeChoiceLocksPaidModesAndPagesThroughThem() {
		GameRun.Start();
		GameRun.Run("click Play", "wait 0.5");
		Assert.True(GameRun.Active("ModeNormal/PlayMode") && GameRun.Active("ModeNormal/Background_0"));
		// Weather is locked and shows UnlockMode; Exam's background is _4 until it is bought and
		// _3 after.
		Assert.True(GameRun.Active("ModeWeather/UnlockMode") && GameRun.Active("ModeWeather/Background_2"));
		Assert.True(GameRun.Active("ModeExam/Background_4"));
		Assert.True(GameRun.Active("Back"));
		GameRun.Run("click ModeWeather");
		Assert.True(GameRun.Active("ModePopup"));
		Assert.Equal("Weather", GameRun.Text("ModePopup/Header"));
		// The popup's buy-all offer is the first mode pack.
		Assert.Same(Scenes.modePacks[0], GameRun.Find("ModePopup").GetComponent<ModePopup>().buyAll.allModes);
		GameRun.Run("click ModePopup/BuyOne", "wait 0.2");
		// Without approval, BuyOne leaves Weather locked; the approved BuyBoth unlocks both
		// Weather and Exam.
		Assert.False(Scenes.modes[0, 1].unlocked);
		GoogleIAB.ApproveNextPurchaseForTest();
		GameRun.Run("click ModePopup/BuyBoth", "wait 0.2");
		Assert.True(Scenes.modes[0, 1].unlocked && Scenes.modes[0, 2].unlocked);
		Assert.True(GameRun.Active("ModeExam/PlayMode") && GameRun.Active("ModeExam/Background_3"));

		UI2DSprite[] dots = { GameRun.Find("ModePage_1").GetComponent<UI2DSprite>(), GameRun.Find("ModePage_2").GetComponent<UI2DSprite>(), GameRun.Find("ModePage_3").GetComponent<UI2DSprite>() };
		GameRun.Run("click SlideRight", "wait 1");
		// Pages are 1500 wide. SlideRight on the first page stays at 0, SlideLeft goes to -1500,
		// dot 3 to -3000, SlideLeft on the last page goes no further, and two SlideRights return
		// to 0.
		Assert.Equal(0, X("Modes"), 1);
		GameRun.Run("click SlideLeft", "wait 2");
		Assert.Equal(-1500, X("Modes"), 1);
		Assert.Equal("page_active", dots[1].sprite2D.name);
		Assert.Equal("page_inactive", dots[0].sprite2D.name);
		GameRun.Run("click ModePage_3", "wait 2");
		Assert.Equal(-3000, X("Modes"), 1);
		Assert.Equal("page_active", dots[2].sprite2D.name);
		GameRun.Run("click SlideLeft", "wait 1");
		Assert.Equal(-3000, X("Modes"), 1);
		GameRun.Run("click SlideRight", "wait 2", "click SlideRight", "wait 2");
		Assert.Equal(0, X("Modes"), 1);
		Assert.Equal("page_active", dots[0].sprite2D.name);
	}

	[Fact]
	public void LevelChoiceShowsLocksAndStarsAndStartsAnUnlockedLevel() {
		GameRun.Start();
		// Stars set on the still locked second level show on its tile next to its lock.
		Scenes.modes[0, 0].levels[1].stars = 2;
		GameRun.Run("click Play", "wait 0.5", "click ModeNormal", "wait 0.5");
		Assert.True(GameRun.Active("LevelsSelection"));
		Assert.False(GameRun.Active("LevelsGrid/Level_1/Lock"));
		Assert.True(GameRun.Active("LevelsGrid/Level_2/Lock") && GameRun.Active("LevelsGrid/Level_2/Star2"));
		Assert.False(GameRun.Active("LevelsGrid/Level_2/Star3"));
		// StarSlider's From shows the 2 stars set above.
		Assert.Equal("2", GameRun.Text("StarSlider/From"));
		Assert.Equal("12", GameRun.Text("StarCount/To"));
		Assert.Equal(50, GameRun.Find("StarSlider/Full").GetComponent<UI2DSprite>().width);
		GameRun.Run("call LevelsGrid CenterOn LevelsGrid/Level_3", "wait 2");
		Assert.Equal("page_active", GameRun.Find("LevelPages/Level_3").GetComponent<UI2DSprite>().sprite2D.name);
		GameRun.Run("click LevelsGrid/Level_2", "wait 1.5");
		// A click on a locked level keeps the menu; an unlocked one loads PreGame and becomes the
		// current level.
		Assert.Equal("Menu", Application.loadedLevelName);
		GameRun.Run("click LevelsGrid/Level_1", "wait 0.1");
		Assert.Equal("PreGame", Application.loadedLevelName);
		Assert.Equal(1, ScreenController.getInstance().currentLevel.number);
	}

	[Fact]
	public void SettingsAreSavedAndReadBackInTheNextRun() {
		GameRun.Start();
		GameRun.Run("click OptionsButton", "call MUSICScroll down", "call MUSICScroll down", "call SENSIVITYScroll up");
		// FinishDrag sets the sound bar to 0.3, as a drag ending there would.
		GameRun.Find("SOUNDScroll").GetComponent<UIScrollBar>().FinishDrag(0.3f);
		Assert.Equal(0.98f, SoundManager.getInstance().GetMusicValue(), 3);
		Assert.Equal(0.51f, Controllers.getSensitivity(), 3);
		GameRun.Run("click GearSwitch", "click ControlsNext", "wait 1");
		Assert.Equal(-300, X("ControlSchemes"), 1);
		// The settings are saved before the restart so that the keepData run can read them back.
		PlayerPrefs.Save();

		GameRun.Start(keepData: true);
		GameRun.Run("click OptionsButton", "wait 0.1");
		Assert.Equal(0.98f, GameRun.Find("MUSICScroll").GetComponent<UIScrollBar>().barSize, 3);
		Assert.Equal(0.3f, GameRun.Find("SOUNDScroll").GetComponent<UIScrollBar>().barSize, 3);
		Assert.Equal(0.51f, GameRun.Find("SENSIVITYScroll").GetComponent<UIScrollBar>().barSize, 3);
		// The gear switch and scheme choice come back as GearPro, the RIGHT controller and the
		// schemes strip at -300.
		Assert.True(GameRun.Active("GearPro"));
		Assert.Equal(Controllers.controllerTypes.RIGHT, Controllers.getActiveController());
		Assert.Equal(-300, X("ControlSchemes"), 1);
	}

	[Fact]
	public void InappUnlockRules() {
		GameRun.Start();
		Inapp free = ScriptableObject.CreateInstance<Inapp>();
		// A new Inapp is unlocked by default, while the third truck starts locked.
		Assert.True(free.unlocked);
		Assert.False(Scenes.truck3.unlocked);
		Scenes.modes[2, 2].storeUnlocked = true;
		// storeUnlocked alone makes an item unlocked, and the first mode starts with it set.
		Assert.True(Scenes.modes[2, 2].unlocked);
		Assert.True(Scenes.modes[0, 0].storeUnlocked);
	}
}
