/*
 * Checks scene behaviour by driving Player.Load and Engine.Run, where each second is 50 fixed
 * frames of 0.02 s, and then finding objects by name. PlayerPrefs and StaticVariables are
 * process-wide and outlive any one test, so the constructor wipes them and parallel runs are
 * switched off. Expected values are sampled just before and after the moments when the scripts'
 * delays and tweens should finish.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene through the player and runs the engine stand-in's frames.
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test. A previous
	/// test may have left unlocked levels or sv_sLoadScene set to "GamePlay".
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		StaticVariables.sv_sLoadScene = "Menu";
		StaticVariables.enum_MenuState = e_MenuState.None;
		StaticVariables.sv_iInitialLevel = 0;
	}

	/// <summary>
	/// A name that is not in the scene gives null from Find, and the call then throws, failing the
	/// test.
	/// </summary>
	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static bool Active(string name) => GameObject.Find(name).activeSelf;

	static CameraHandler OpenCarSelection(float seconds)
	{
		Player.Load("CarSelection");
		Engine.Run(seconds);
		return CameraHandler.staticscript;
	}

	static void AssertBars(float speed, float brake, float handle)
	{
		// The fill amounts are compared to four decimal places.
		Assert.Equal(speed, Get<Image>("SpeedBar").fillAmount, 4);
		Assert.Equal(brake, Get<Image>("BrakeBar").fillAmount, 4);
		Assert.Equal(handle, Get<Image>("HandleBar").fillAmount, 4);
	}

	[Fact]
	public void LoadingPageFillsTheBarThenOpensTheMenu()
	{
		Player.Load("Loading");
		var bar = Get<Image>("ProgressBar");
		// 1.9 s is 95 frames. The bar must still be empty then and partly full 0.6 s later.
		Engine.Run(1.9f);
		Assert.Equal(0, bar.fillAmount);
		Engine.Run(0.6f);
		Assert.InRange(bar.fillAmount, 0.4f, 0.7f);
		// The text shows the floored percentage, for example a fill of 0.55 gives "Loading... 55
		// %".
		Assert.Equal("Loading... " + Mathf.FloorToInt(bar.fillAmount * 100) + " %", Get<Text>("LoadingText").text);
		Engine.Run(1);
		// BG_Panel is built only for the Menu scene, so finding it shows the loading page went on
		// to the scene named in sv_sLoadScene.
		Assert.NotNull(GameObject.Find("BG_Panel"));
	}

	[Fact]
	public void MenuOpeningStartsTheStarLoops()
	{
		Player.Load("Menu");
		Engine.Run(1);
		Assert.False(Get<Animator>("CarButton").enabled);
		Assert.Equal(0, Get<Image>("Star1").color.a);
		Engine.Run(0.2f);
		Assert.True(Get<Animator>("CarButton").enabled);
		Assert.Equal(1, Get<Image>("Star1").color.a);
		Assert.Equal(1, Get<Image>("Star3").color.a);
		Engine.Run(1);
		Assert.Equal(0, Get<Image>("Star1").color.a);
		Assert.Equal(0, Get<Image>("Star3").color.a);
	}

	[Fact]
	public void EntryAnimationFadesInThePanelAndGrowsThePopUps()
	{
		Player.Load("Menu");
		Engine.Run(0.1f);
		var menu = Get<MenuPopUpEffects>("PopUp");
		menu.StartCoroutine(menu.OnEntryAnimation(e_MenuState.CarSelection, 0.5f));
		Assert.Equal(0, GameObject.Find("PopUp1").transform.localScale.x);
		Assert.Equal(0, Get<Image>("BG_Panel").color.a);
		Assert.Equal(e_MenuState.None, StaticVariables.enum_MenuState);
		Engine.Run(1.5f);
		// The state must not switch before 1.5 s, but must have switched by 1.7 s.
		Assert.Equal(e_MenuState.None, StaticVariables.enum_MenuState);
		Engine.Run(0.2f);
		Assert.Equal(e_MenuState.CarSelection, StaticVariables.enum_MenuState);
		Engine.Run(1);
		Assert.Equal(1, Get<Image>("BG_Panel").color.a);
		Assert.Equal(1, GameObject.Find("PopUp3").transform.localScale.x);
	}

	[Fact]
	public void ExitAnimationHidesThePopUp()
	{
		Player.Load("Menu");
		var menu = Get<MenuPopUpEffects>("PopUp");
		menu.StartCoroutine(menu.OnExitAnimation(0.2f));
		Engine.Run(0.6f);
		// The popup is still active at 0.6 s and must be hidden by 0.8 s.
		Assert.True(menu.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(menu.gameObject.activeSelf);
	}

	[Fact]
	public void CarSelectionOpensOnTheFirstVehicle()
	{
		var cam = OpenCarSelection(1.9f);
		Assert.False(Active("ChangeGroup"));
		Engine.Run(0.2f);
		Assert.True(Active("ChangeGroup"));
		Assert.Equal(e_MenuState.CarSelection, StaticVariables.enum_MenuState);
		Assert.False(Active("PreviousButton"));
		Assert.False(Active("Lock"));
		Assert.Equal("0", Get<Text>("CostText").text);
		AssertBars(0.1f, 0.125f, 0.25f);
		// CarSelected counts from 1, while carCosts and the unlock keys count from 0.
		Assert.Equal(1, cam.CarSelected());
	}

	[Fact]
	public void NextAndPreviousBrowseTheVehicles()
	{
		var cam = OpenCarSelection(2.1f);
		cam.NextCar();
		// The buttons are hidden while the group turns.
		Assert.False(Active("ChangeGroup"));
		Engine.Run(1.1f);
		Assert.Equal(2, cam.CarSelected());
		AssertBars(0.125f, 0.16875f, 0.2175f);
		Assert.Equal("5000", Get<Text>("CostText").text);
		Assert.True(Active("Lock"));
		// The group is rotated to camRotVal[1], which is 72, checked to two decimals.
		Assert.Equal(72, GameObject.Find("BusGroup").transform.localRotation.eulerAngles.y, 2);
		// The unlock check adds the 0-based index to the key name, so "CarUnlocked4" unlocks the
		// fifth vehicle. That is why Lock is off on vehicle 5 below.
		PlayerPrefs.SetInt("CarUnlocked4", 1);
		// The three clicks come within one frame, before the previous turn has ended.
		cam.NextCar(); cam.NextCar(); cam.NextCar();
		Engine.Run(0.5f);
		Assert.Equal(5, cam.CarSelected());
		Assert.False(Active("NextButton"));
		Assert.False(Active("Lock"));
		for (int i = 0; i < 4; i++) cam.PrevCar();
		Engine.Run(0.5f);
		Assert.Equal(1, cam.CarSelected());
		Assert.False(Active("PreviousButton"));
		Assert.True(Active("NextButton"));
		Assert.Equal("0", Get<Text>("CostText").text);
	}

	[Fact]
	public void ShareButtonsShowOnVehiclesThreeAndFiveWhileFalse()
	{
		// Set before the load so that Awake, which only fills in missing keys, keeps "true".
		PlayerPrefs.SetString(StaticVariables.sv_shareBtn2, "true");
		var cam = OpenCarSelection(0.1f);
		// Vehicle 3 shows ShareButton1 because Awake set its flag to "false".
		cam.NextCar(); cam.NextCar();
		Assert.True(Active("ShareButton1"));
		cam.NextCar();
		Assert.False(Active("ShareButton1"));
		cam.NextCar();
		Assert.False(Active("ShareButton2"));
		PlayerPrefs.SetString(StaticVariables.sv_shareBtn2, "false");
		// A changed flag is only read when the handler arrives on vehicle 5 again.
		cam.PrevCar(); cam.NextCar();
		Assert.True(Active("ShareButton2"));
	}

	[Fact]
	public void CarBaseAnimGoDownFollowsItsFlagsAfterHalfASecond()
	{
		var cam = OpenCarSelection(0.1f);
		cam.CarBaseAnimGoDown();
		Engine.Run(0.6f);
		Assert.Equal(1, cam.CarSelected());
		// With both flags set, the handler moves to the next vehicle, between 0.4 and 0.6 s after
		// the call.
		cam.isNextCarClick = cam.isPreviousCarClick = true;
		cam.CarBaseAnimGoDown();
		Engine.Run(0.4f);
		Assert.Equal(1, cam.CarSelected());
		Engine.Run(0.2f);
		Assert.Equal(2, cam.CarSelected());
	}

	[Fact]
	public void FirstRunOpensOnlyLevelOne()
	{
		Player.Load("LevelSelection");
		Engine.Run(0.1f);
		Assert.True(Get<BoxCollider>("Level_1").enabled);
		Assert.False(Get<BoxCollider>("Level_2").enabled);
		// A locked level is drawn with a clear select sprite and half-red text.
		Assert.Equal(0, Get<SpriteRenderer>("Select_2").color.a);
		Assert.Equal(0.5f, Get<TextMesh>("Text_2").color.r);
		// A first run saves 1 as the highest open level.
		Assert.Equal(1, PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels));
	}

	[Fact]
	public void PickingALevelOpensTheGamePlayThroughTheLoadingPage()
	{
		var output = new StringWriter();
		// Build's "scene NAME" lines go to this writer, and the output is not restored afterwards.
		Console.SetOut(output);
		Player.Load("LevelSelection");
		Engine.Run(0.1f);
		GameObject.Find("Level_1").SendMessage("OnMouseDown");
		Engine.Run(0.6f);
		Assert.Equal(1, StaticVariables.sv_iInitialLevel);
		// Four seconds is enough for the loading page to fill and open GamePlay, which prints its
		// line even though it builds nothing.
		Engine.Run(4);
		Assert.Matches("(?s)scene Loading.*scene GamePlay", output.ToString());
	}

	[Fact]
	public void UnLockThisLevelOpensALockedLevel()
	{
		Player.Load("LevelSelection");
		Engine.Run(0.1f);
		// The message is sent straight to the object, without the collider check the player's
		// click command makes.
		GameObject.Find("Level_3").SendMessage("UnLockThisLevel");
		Assert.True(Get<BoxCollider>("Level_3").enabled);
		Assert.False(Active("Video_3"));
		Assert.Equal(3, PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels));
		GameObject.Find("Level_2").SendMessage("UnLockThisLevel");
		// Unlocking a lower level leaves the saved highest level at 3.
		Assert.Equal(3, PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels));
		// Each character stands for one level in order, and "1" marks it open.
		Assert.Equal("11100", PlayerPrefs.GetString(StaticVariables.sv_LevelSelectionArray));
	}

	[Fact]
	public void ValidationOfUnlockOnlyRaisesTheSavedLevel()
	{
		// A saved value higher than 1 must not be lowered when the scene loads.
		PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, 3);
		Player.Load("LevelSelection");
		Engine.Run(0.1f);
		Assert.Equal(3, PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels));
	}
}
