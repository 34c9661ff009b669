// The start: does the Unity player's part and no more. It builds each scene's objects with the inspector
// values that the scripts use, runs frames and passes on clicks, reading one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Player
{
	public static void Main(string[] args)
	{
		// The invariant culture makes float.Parse and the ":0.##" formats use a dot whatever the
		// machine's locale, so "wait 1.5" reads as one and a half seconds.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// With no argument the run starts at the Loading scene.
		Load(args.Length > 0 ? args[0] : "Loading");
		// The loop ends when standard input ends and ReadLine returns null.
		for (string line; (line = Console.ReadLine()) != null;)
		{
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// The object is looked up from the second word. For "wait" that word is a number, so
			// the lookup usually finds nothing, and the wait branch is tested first for that
			// reason.
			var g = w.Length > 1 ? GameObject.Find(w[1]) : null;
			// A non-numeric wait argument makes float.Parse throw, which ends the program.
			if (w.Length > 1 && w[0] == "wait") Engine.Run(float.Parse(w[1]));
			else if (g == null) Console.WriteLine("commands: wait SECONDS, click NAME, send NAME METHOD [NUMBER], show NAME (NAME an object of the scene)");
			else if (w[0] == "click") { if (g.GetComponent<BoxCollider>()?.enabled == true) g.SendMessage("OnMouseDown"); }
			else if (w[0] == "send" && w.Length > 2) g.SendMessage(w[2], w.Length > 3 ? float.Parse(w[3]) : null);
			else if (w[0] == "show") Console.WriteLine(Show(g));
		}
	}

	/// <summary>
	/// Engine.Build has to be set before the first LoadScene, because LoadScene calls it to create
	/// the scene's objects. The tests call Load directly for the same reason.
	/// </summary>
	public static void Load(string scene)
	{
		Engine.Build = Build;
		SceneManager.LoadScene(scene);
	}

	static string Show(GameObject g)
	{
		Vector3 p = g.transform.localPosition;
		// "0.##" keeps at most two decimals and drops trailing zeros, so a scale of 1 prints "1"
		// and 0.125 prints "0.13". Only the y rotation is shown.
		string s = $"{g.name} {(g.activeSelf ? "active" : "inactive")} pos {p.x:0.##},{p.y:0.##},{p.z:0.##} rotY {g.transform.localRotation.eulerAngles.y:0.##} scale {g.transform.localScale.x:0.##}";
		if (g.GetComponent<Image>() is Image i) s += $" fill {i.fillAmount:0.###} alpha {i.color.a:0.##}";
		if (g.GetComponent<Text>() is Text t) s += $" text \"{t.text}\"";
		if (g.GetComponent<BoxCollider>() is BoxCollider c) s += $" clickable {c.enabled}";
		return s;
	}

	static GameObject Obj(string name, GameObject parent = null)
	{
		var g = new GameObject(name);
		if (parent) g.transform.SetParent(parent.transform);
		return g;
	}

	/// <summary>
	/// Each component gets a new object of its own, so scripts and tests can find it by that
	/// object's name.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

	/// <summary>
	/// Objects made inactive are skipped by Engine.Run, so their behaviours get no Awake or Start
	/// until they are activated.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent = null)
	{
		var g = Obj(name, parent);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// The "scene NAME" line is what the tests match on. A name not handled below, such as
	/// GamePlay, prints that line and builds nothing.
	/// </summary>
	static void Build(string scene)
	{
		Console.WriteLine("scene " + scene);
		if (scene == "Loading")
		{
			var page = Add<LoadingPage>("LoadingPage");
			page._progressBar = Add<Image>("ProgressBar");
			// Image starts with fillAmount 1, so the bar is emptied here.
			page._progressBar.fillAmount = 0;
			page._LoadingText = Add<Text>("LoadingText");
		}
		else if (scene == "Menu")
		{
			var menu = Add<MenuPopUpEffects>("PopUp");
			menu.BG_Panel = Add<Image>("BG_Panel").gameObject;
			menu.PopUpObjects = new[] { Obj("PopUp1"), Obj("PopUp2"), Obj("PopUp3") };
			menu.MenuButtons = new[] { Obj("CarButton"), Obj("PlayButton") };
			// The Animator starts disabled, and the Menu test expects the menu script to enable it
			// after about 1.2 s.
			menu.MenuButtons[0].AddComponent<Animator>().enabled = false;
			menu.stars = new[] { Add<Image>("Star1"), Add<Image>("Star2") };
			menu.stars2 = new[] { Add<Image>("Star3"), Add<Image>("Star4") };
		}
		else if (scene == "CarSelection")
		{
			var cam = Add<CameraHandler>("Camera");
			cam.BusGroup = Obj("BusGroup");
			// Bus1 to Bus5 are made children of BusGroup, and the handler gets their transforms.
			cam.mt_vehicleArray = Enumerable.Range(1, 5).Select(n => Obj("Bus" + n, cam.BusGroup).transform).ToArray();
			// The angles are 72 degrees apart (360 / 5), one per bus. After one NextCar the tests
			// expect BusGroup at 72.
			cam.camRotVal = new float[] { 0, 72, 144, 216, 288 };
			// ChangeGroup starts hidden. Its Next and Previous buttons keep their own activeSelf,
			// because SetActive here does not pass down to children.
			cam.mg_btnChangeGroup = Hidden("ChangeGroup");
			Obj("NextButton", cam.mg_btnChangeGroup);
			Obj("PreviousButton", cam.mg_btnChangeGroup);
			cam.watchVideoBtn = Obj("WatchVideoButton");
			cam.shareBtn1 = Hidden("ShareButton1");
			cam.shareBtn2 = Hidden("ShareButton2");
			var ui = Add<CarSelectionUIHandler>("CarSelectionUI");
			ui.bars = new[] { Add<Image>("SpeedBar"), Add<Image>("BrakeBar"), Add<Image>("HandleBar") };
			ui.costText = Add<Text>("CostText");
			// The costs are indexed from 0, so CarCost(1) shows "5000" for the second vehicle.
			ui.carCosts = new[] { 0, 5000, 10000, 15000, 20000 };
			ui.lockObject = Obj("Lock");
		}
		else if (scene == "LevelSelection")
		{
			// This must match the five buttons built below. LevelSelectionManager pads the unlock
			// string to this length, giving "10000" on a first run.
			Add<LevelSelectionManager>("LevelSelectionManager").levelCount = 5;
			for (int n = 1; n <= 5; n++)
			{
				var level = Obj("Level_" + n);
				level.AddComponent<BoxCollider>();
				level.AddComponent<SelectedLevel>().VideoButton = Obj("Video_" + n);
				// Select_n is a child of Level_n and carries its own child Text_n.
				Add<TextMesh>("Text_" + n, Add<SpriteRenderer>("Select_" + n, level).gameObject);
			}
		}
	}
}
