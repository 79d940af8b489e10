using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scenes langsel, mainmenu and game and the prefabs, built in code with just
/// the objects and wired fields that the scripts use.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Scene keys are the names Engine.Load takes; an unknown key throws KeyNotFoundException
	/// there. Prefab keys are Resources paths, so Resources.Load("Balls/Ball3") returns the third
	/// ball prefab, and a path never added gives null.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["langsel"] = LangSel;
		Engine.Scenes["mainmenu"] = MainMenu;
		Engine.Scenes["game"] = Game;
		// Obj puts every new object in the live list, and AddPrefab takes the prefab's whole tree
		// back out; only copies made by Instantiate join a scene.
		Engine.AddPrefab("Ads", Obj("Ads", null, typeof(AdsJS)));
		for (int i = 1; i <= 13; i++)
			Engine.AddPrefab("Balls/Ball" + i, Ball("Ball" + i, 0.05f, typeof(ballcolider)));
		Engine.AddPrefab("Balls/BallP2", Ball("BallP2", 0.05f, typeof(ballcolider)));
		Engine.AddPrefab("Balls/ballAI", Ball("ballAI", 0.05f, typeof(ballcolider)));
		// The jack is smaller, with radius 0.02. Mark is parented before AddPrefab, so AddPrefab's
		// tree walk removes it from the live list as well and Instantiate copies it along with the
		// pig.
		var pig = Ball("Pig", 0.02f, typeof(pigcolider));
		Obj("Mark", pig.transform, typeof(fixrot));
		Engine.AddPrefab("Balls/Pig", pig);
	}

	static void LangSel()
	{
		var canvas = Obj("Canvas").transform;
		var sel = Obj("langsel", canvas, typeof(langsel)).GetComponent<langsel>();
		sel.loading = Hidden(Obj("loading", canvas));
		sel.selectlang = Hidden(Obj("selectlang", canvas));
		Label("en", sel.selectlang.transform).text = "English";
		Label("pl", sel.selectlang.transform).text = "Polski";
	}

	/// <summary>
	/// Arrays keep the order of the names given, so lang.menu[0] is the Single label and
	/// lang.menu[5] the Exit label.
	/// </summary>
	static void MainMenu()
	{
		var canvas = Obj("Canvas").transform;
		var lang = Obj("Lang", canvas, typeof(Lang_load)).GetComponent<Lang_load>();
		var menu = Obj("Menu", canvas, typeof(ActionsMainMenu)).GetComponent<ActionsMainMenu>();
		menu.lang = lang;
		menu.IsAds = true;
		// Thirteen costs, one per ball prefab, from 0 up to two entries of 2000.
		menu.BallCosts = new[] { 0, 100, 200, 300, 400, 500, 600, 800, 1000, 1200, 1500, 2000, 2000 };
		var main = Obj("Main", canvas).transform;
		lang.menu = Labels(main, "Single", "HotSeat", "Balls", "Help", "Options", "Exit");
		lang.menu2 = Labels(main, "RateUs", "SignIn", "Leaderboard", "Achievements");
		lang.langtext = Label("Language", main);
		lang.mail = Labels(main, "Translate1", "Translate2");

		menu.OptionsObj = Panel("OptionsPanel", canvas);
		var options = menu.OptionsObj.transform;
		menu.QualityObj = Label("Quality", options);
		menu.AAObj = Label("AA", options);
		menu.FPSObj = Label("FPS", options);
		menu.DifObj = Label("Difficulty", options);
		lang.applytext = Labels(options, "Apply");

		menu.MenuObj = Panel("GamePanel", canvas);
		var game = menu.MenuObj.transform;
		menu.RoundsObj = Label("Rounds", game);
		lang.maxpointstext = Label("MaxPoints", game);
		menu.HotSeatInfo = Hidden(Obj("HotSeatInfo", game));
		lang.hswarningtext = Label("HotSeatWarning", menu.HotSeatInfo.transform);

		menu.BallsObj = Panel("BallsPanel", canvas);
		menu.CoinsObj = Label("Coins", menu.BallsObj.transform);
		lang.ballwarningtext = Label("BallWarning", menu.BallsObj.transform);

		menu.ShopMenu = Hidden(Obj("ShopMenu", canvas));
		menu.HelpMenu = Hidden(Obj("HelpMenu", canvas));
		// HelpMenu1 is left active but sits under the hidden HelpMenu, while HelpMenu2 is hidden
		// on its own, so showing HelpMenu reveals page one and its Rules label only.
		menu.HelpMenu1 = Obj("HelpMenu1", menu.HelpMenu.transform);
		menu.HelpMenu2 = Hidden(Obj("HelpMenu2", menu.HelpMenu.transform));
		lang.rulestext = Label("Rules", menu.HelpMenu1.transform);
		lang.helptext = Label("HelpText", menu.HelpMenu2.transform);
		lang.pagetext = Labels(menu.HelpMenu.transform, "NextPage", "PreviousPage");
		// Five labels all named Close, one per panel in this order: options, game, balls, shop,
		// help; closetext[2] lies in BallsPanel.
		lang.closetext = new[] { options, game, menu.BallsObj.transform, menu.ShopMenu.transform, menu.HelpMenu.transform }.Select(p => Label("Close", p)).ToArray();
		menu.Loading = Hidden(Obj("Loading", canvas));

		var balls = Obj("balls", canvas).transform;
		var marker = Obj("Selected", balls, typeof(RectTransform)).GetComponent<RectTransform>();
		for (int i = 1; i <= 13; i++)
		{
			var ball = Obj(i.ToString(), balls, typeof(RectTransform), typeof(balllocking));
			ball.GetComponent<RectTransform>().anchoredPosition = new Vector2(i, 0);
			var locking = ball.GetComponent<balllocking>();
			locking.BallNumb = i;
			locking.BallLock = Obj("Lock" + i, ball.transform);
			locking.rd = marker;
		}
		menu.rd = marker;

		var tilt = Obj("Camera", null, typeof(Camera), typeof(TiltControl)).GetComponent<TiltControl>();
		tilt.cam = tilt.gameObject;
		tilt.camFocus = Obj("Focus");
		tilt.camFocus.transform.position = new Vector3(0, 0, 5);
		var glass = Obj("Glass", canvas, typeof(Image), typeof(GlassShining)).GetComponent<GlassShining>();
		glass.Glass = glass.GetComponent<Image>();
		glass.ColorCel = new Color(0.5f, 0.8f, 1);
	}

	/// <summary>
	/// The court runs from z 0 to 48 and x -2 to 2 with its top at y 0; the thrower stands at z -1.
	/// </summary>
	static void Game()
	{
		// The solid box, 4 by 1 by 48 and centred at (0, -0.5, 24), has its top at y 0 and spans z
		// 0 to 48 and x -2 to 2; it is the only floor that Physics lands balls on.
		At(Obj("Court", null, typeof(BoxCollider)), 0, -0.5f, 24).GetComponent<BoxCollider>().size = new Vector3(4, 1, 48);
		// PlayGround is a trigger, not a floor. It spans y -4 to -2, so a ball that leaves the
		// court falls until it is within its radius of y -2 and then gets OnTriggerEnter.
		var ground = At(Obj("PlayGround", null, typeof(BoxCollider)), 0, -3, 24).GetComponent<BoxCollider>();
		ground.isTrigger = true;
		ground.size = new Vector3(100, 2, 200);
		// The foul sphere sits at the world origin. A jack of radius 0.02 overlaps it while its
		// centre is nearer than 3.02, which on the court means short of about z 3.02.
		var foul = Obj("FaulSphere", null, typeof(SphereCollider)).GetComponent<SphereCollider>();
		foul.isTrigger = true;
		foul.radius = 3;
		var fpc = At(Obj("FPC"), 0, 1.35f, -1);
		var first = Obj("FirstCamera", fpc.transform, typeof(Camera)).GetComponent<Camera>();
		var second = At(Obj("SecondCamera", null, typeof(Camera)), 2, 3, 0);
		second.GetComponent<Camera>().enabled = false;

		var canvas = Obj("Canvas").transform;
		var exitMenu = Hidden(Obj("ExitMenu", canvas));
		var scoreMenu = Hidden(Obj("ScoreMenu", canvas));
		var lang = Obj("Lang", canvas, typeof(Lang_game)).GetComponent<Lang_game>();
		// Eight labels in one array: indexes 0 to 4 lie in ScoreMenu and 5 to 7 in ExitMenu, so
		// txt[5] is ExitQuestion.
		lang.txt = Labels(scoreMenu.transform, "Player", "Opponent", "Score", "CoinsLabel", "Continue")
			.Concat(Labels(exitMenu.transform, "ExitQuestion", "Exit", "Cancel")).ToArray();

		var actions = Obj("Actions", null, typeof(Actions)).GetComponent<Actions>();
		actions.FirstCamera = first;
		actions.SecondCamera = second;
		actions.FPC = fpc;
		actions.PowerObj = Gauge("Power", canvas);
		actions.AngleObj = Gauge("Angle", canvas);
		actions.ExitMenu = exitMenu;
		actions.MaxWalk = 1.5f;

		var gc = Obj("GameController", null, typeof(GameController)).GetComponent<GameController>();
		actions.GameContr = gc.gameObject;
		gc.PlayerController = actions.gameObject;
		gc.lang = lang;
		gc.text = Label("Distances", canvas).gameObject;
		gc.Round = Label("Round", scoreMenu.transform);
		gc.PlayerScore = Label("PlayerScore", scoreMenu.transform);
		gc.AIScore = Label("AIScore", scoreMenu.transform);
		gc.PlayerScorePlus = Label("PlayerScorePlus", scoreMenu.transform);
		gc.AIScorePlus = Label("AIScorePlus", scoreMenu.transform);
		gc.PlayerMonets = Label("PlayerCoins", scoreMenu.transform);
		gc.AIMonets = Label("AICoins", scoreMenu.transform);
		gc.Monets = Label("Coins", scoreMenu.transform);
		gc.ScoreMenu = scoreMenu;
		gc.PigGui = Obj("JackIcon", canvas);
		var row = Obj("BallsRow", canvas).transform;
		// Five icons per player: Ball1Icon to Ball5Icon in the visible BallsRow, and P2Ball1Icon
		// to P2Ball5Icon in Balls2Row, which starts hidden.
		gc.BallsGui = Enumerable.Range(1, 5).Select(i => Obj("Ball" + i + "Icon", row)).ToArray();
		gc.Balls2Obj = Hidden(Obj("Balls2Row", canvas));
		gc.Balls2Gui = Enumerable.Range(1, 5).Select(i => Obj("P2Ball" + i + "Icon", gc.Balls2Obj.transform)).ToArray();

		var ai = Obj("AI", null, typeof(AIContr)).GetComponent<AIContr>();
		gc.AIController = ai.gameObject;
		ai.FPC = fpc;
		ai.Cam = first;
		ai.SecondCamera = second;
		ai.GameContr = gc.gameObject;
		ai.MaxWalk = 1.5f;
		ai.MinRange = 0.2f;
		ai.MaxRange = 2;
		ai.ShotUp_Low = true;
	}

	/// <summary>
	/// The object is live from its constructor on. Setting the parent afterwards keeps its world
	/// position, so a child made under FPC at (0, 1.35, -1) gets localPosition (0, -1.35, 1).
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, params Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// Only activeSelf changes. The object and its children leave activeInHierarchy, so the engine
	/// gives their scripts no Awake, Start or updates, and GameObject.Find skips them until they
	/// are shown.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A sliding panel, resting out of sight at x = 8.
	/// </summary>
	static RectTransform Panel(string name, Transform parent)
	{
		var panel = Obj(name, parent, typeof(RectTransform)).GetComponent<RectTransform>();
		panel.anchoredPosition = new Vector2(8, 0);
		return panel;
	}

	static Text Label(string name, Transform parent) => Obj(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();

	static Text[] Labels(Transform parent, params string[] names) => names.Select(n => Label(n, parent)).ToArray();

	/// <summary>
	/// Image defaults to fillAmount 1, so gauges are set to start empty.
	/// </summary>
	static GameObject Gauge(string name, Transform parent)
	{
		var gauge = Obj(name, parent, typeof(Image));
		gauge.GetComponent<Image>().fillAmount = 0;
		return gauge;
	}

	/// <summary>
	/// The ball starts kinematic, so Physics.Step leaves it in place until a script clears
	/// isKinematic. The radius given is the one Physics uses both for landing and for trigger
	/// overlaps.
	/// </summary>
	static GameObject Ball(string name, float radius, Type script)
	{
		var ball = Obj(name, null, typeof(Rigidbody), typeof(SphereCollider), script);
		ball.GetComponent<Rigidbody>().isKinematic = true;
		ball.GetComponent<SphereCollider>().radius = radius;
		return ball;
	}
}
