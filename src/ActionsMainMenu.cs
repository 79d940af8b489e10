/*
 * Runs the main menu: it reads and writes settings, coins, owned balls and the rounds-to-win value
 * in PlayerPrefs, and slides three panels on and off screen. Button handlers only set a direction
 * flag, and Update moves each panel a little every frame until it passes its limit. Settings
 * changed with the up/down buttons stay in fields until Apply saves them and ReadPref reapplies
 * them. Start must fill the label arrays in SetQuality before ReadPref, because ReadPref indexes
 * them. Start also makes sure one object named "Ads" exists, which the game scene later looks up
 * by that name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
 
[System.Serializable]
public class ActionsMainMenu : MonoBehaviour {
 
	/// <summary>
	/// Ranges kept by the step methods: GraphSets 0..4 (an index into GraphSetsStr and a quality
	/// level), DifSets 0..2 (an index into DifSetsStr), AA one of 0, 2, 4, 8, and FrameRate 1 for a
	/// 30 fps cap or 0 for none.
	/// </summary>
	private int GraphSets;
	private int AA;
	private int FrameRate;
	private int DifSets;
 
	private string[] GraphSetsStr;
	private string[] DifSetsStr;
 
	public GameObject Ads;
 
	public GameObject Loading;
 
	private float OptionsPos = 8;
	private float BallsPos = 8;
	private float MenuPos = 8;
 
	public int Coins;
 
	public int[] BallCosts;
 
	private bool MoveIn;
	private bool MoveOut;
 
	private bool MoveGIn;
	private bool MoveGOut;
 
	private bool MoveBIn;
	private bool MoveBOut;
 
	public bool IsAds;
 
	public RectTransform MenuObj;
	public RectTransform OptionsObj;
	public RectTransform BallsObj;
 
	public GameObject ShopMenu;
 
	public GameObject HelpMenu;
	public GameObject HelpMenu1;
	public GameObject HelpMenu2;
 
	public GameObject HotSeatInfo;
 
	public Text QualityObj;
	public Text AAObj;
	public Text FPSObj;
 
	public Text CoinsObj;
 
	public Text RoundsObj;
 
	public Text DifObj;
	public RectTransform rd;
 
	public Lang_load lang;
 
	
 
	public void Start()
	{
		// An existing "Ads" object is reused, so returning to this scene never makes a second one.
		// A new one is loaded from Resources and renamed, because Instantiate would otherwise add
		// "(Clone)" and lookups by name would fail.
		if (IsAds == true) 
		{
			Ads = GameObject.Find("Ads");
			if(Ads == null)
			{
				GameObject AdsPrefab = Resources.Load("Ads") as GameObject;
				Ads = Instantiate(AdsPrefab) as GameObject;
				Ads.name = "Ads";
			}
		}
		// The rounds value defaults to 11 when no choice has been stored.
		RoundsObj.text = lang.getString ("maxpoint_menu") + PlayerPrefs.GetInt ("rounds",11).ToString ();
		GraphSetsStr = new String[5];
		DifSetsStr = new String[3];
 
 
 		SetQuality ();
 
		ReadPref();
		LoadCoins();
		// The mode key is cleared on every menu visit, so the game scene falls back to its default
		// of 1 unless StartTest or StartTestSeat stores a mode first.
		PlayerPrefs.DeleteKey("gamemode");
	}
	
	public void Update () {
		MovingIn();
		MovingOut();
 
		MovingGOut();
		MovingGIn();
 
		MovingBOut();
		MovingBIn();
	}
 
	public void StartTest()
	{
		MoveGIn = true;
		// Mode 1 is read by the game scene as play against the AI controller, and mode 2 as two
		// players sharing one device.
		PlayerPrefs.SetInt("gamemode",1);
		HotSeatInfo.SetActive(false);
	}
 
	public void StartTestSeat()
	{
		MoveGIn = true;
		PlayerPrefs.SetInt("gamemode",2);
		HotSeatInfo.SetActive(true);
	}
 
	public void Exit()
	{
		Application.Quit();
	}
 
	public void SetQuality()
	{
		GraphSetsStr[0] = lang.getString ("graph_set_0");
		GraphSetsStr[1] = lang.getString ("graph_set_1");
		GraphSetsStr[2] = lang.getString ("graph_set_2");
		GraphSetsStr[3] = lang.getString ("graph_set_3");
		GraphSetsStr[4] = lang.getString ("graph_set_4");
 
		DifSetsStr[0] = lang.getString("dif1_menu");
		DifSetsStr[1] = lang.getString("dif2_menu");
		DifSetsStr[2] = lang.getString("dif3_menu");
	}
 
	public void ReadPref()
	{
		// Difficulty defaults to index 1, the middle of the three labels.
		GraphSets = PlayerPrefs.GetInt("Graphic",0);
		DifSets = PlayerPrefs.GetInt("Dif",1);
		QualitySettings.SetQualityLevel(GraphSets,true);
 
		AA = PlayerPrefs.GetInt("AA",0);
		QualitySettings.antiAliasing = AA;
 
		FrameRate = PlayerPrefs.GetInt("FrameRate",1);
		// 1 caps the frame rate at 30, and any other stored value sets -1, the platform default.
		if (FrameRate == 1)
			Application.targetFrameRate = 30;
		else
			Application.targetFrameRate = -1;
 
		QualityObj.text = lang.getString("graph_quality")+GraphSetsStr[GraphSets];
		DifObj.text = lang.getString("dif_menu")+DifSetsStr[DifSets];
		AAObj.text = lang.getString("graph_aa")+AA;
		if (FrameRate == 1)
			FPSObj.text = lang.getString("graph_fps_true");
		else
			FPSObj.text = lang.getString("graph_fps_false");
	}
 
	public void QualityUp()
	{
		if (GraphSets<4)
		{
			GraphSets ++;
			QualityObj.text = lang.getString("graph_quality")+GraphSetsStr[GraphSets];
		}
	}
 
	public void QualityDown()
	{
		if (GraphSets > 0)
		{
			GraphSets --;
			QualityObj.text = lang.getString("graph_quality")+GraphSetsStr[GraphSets];
		}
	}
 
	public void DifUp()
	{
		if (DifSets < 2)
		{
			DifSets ++;
			DifObj.text = lang.getString("dif_menu")+DifSetsStr[DifSets];
		}
	}
 
	public void DifDown()
	{
		if (DifSets > 0)
		{
			DifSets --;
			DifObj.text = lang.getString("dif_menu")+DifSetsStr[DifSets];
		}
	}
 
	/// <summary>
	/// Steps run 0→2→4→8 and stop at 8. Doubling from 0 would stay at 0, so 0 is handled first.
	/// </summary>
	public void AAUp()
	{
		if (AA == 0)
		{
			AA = 2;
			AAObj.text = lang.getString("graph_aa")+AA;
		}
		else
		{
			if (AA < 8)
			{
				AA *= 2;
				AAObj.text = lang.getString("graph_aa")+AA;
			}
		}
	}
 
	/// <summary>
	/// Steps run 8→4→2→0, so 8 is handled first because subtracting 2 from it would give 6. From 4
	/// and 2 the value drops by 2.
	/// </summary>
	public void AADown()
	{
		if (AA == 8)
		{
			AA = 4;
			AAObj.text = lang.getString("graph_aa")+AA;
		}
		else
		{
			if (AA > 0)
			{
				AA -= 2;
				AAObj.text = lang.getString("graph_aa")+AA;
			}
		}
	}
 
	public void FPSTrue()
	{
		if (FrameRate == 0)
		{
			FrameRate = 1;
			FPSObj.text = lang.getString("graph_fps_true");
		}
	}
 
	public void FPSFalse()
	{
		if (FrameRate == 1)
		{
			FrameRate = 0;
			FPSObj.text = lang.getString("graph_fps_false");
		}
	}
 
	public void Close()
	{
		MoveOut = true;
	}
 
	public void Options()
	{
		MoveIn = true;
	}
 
	public void CloseGameSelect()
	{
		MoveGOut = true;
	}
 
	public void CloseBallsSelect()
	{
		MoveBOut = true;
	}
 
	public void OpenBallsSelect()
	{
		MoveBIn = true;
	}
 
	/// <summary>
	/// Saves the pending values, then ReadPref reads them back to apply quality, anti-aliasing and
	/// frame rate and to refresh the labels.
	/// </summary>
	public void Apply()
	{
		MoveOut = true;
		PlayerPrefs.SetInt("Graphic",GraphSets);
		PlayerPrefs.SetInt("Dif",DifSets);
		PlayerPrefs.SetInt("AA",AA);
		PlayerPrefs.SetInt("FrameRate",FrameRate);
		ReadPref();
	}
 
	/// <summary>
	/// Moves the options panel right by 10 * fixedDeltaTime per frame until x passes 8. Because the
	/// fixed step is used, the distance per frame stays the same whatever the frame time is. Update
	/// calls MovingIn first, which clears MoveOut, so if both flags are set in one frame the panel
	/// moves in.
	/// </summary>
	public void MovingOut()
	{
		if (MoveOut == true)
		{
			if (OptionsObj.anchoredPosition.x <= 8)
			{
				MoveIn = false;
				OptionsObj.anchoredPosition = new Vector2 (OptionsObj.anchoredPosition.x + 10*Time.fixedDeltaTime,OptionsObj.anchoredPosition.y);
			}
			else
			{
				MoveOut = false;
				OptionsPos = OptionsObj.anchoredPosition.x; 
			}
		}
	} 
 
	/// <summary>
	/// Moves the options panel left until x drops below 0, then clears the flag. Clearing MoveOut
	/// on each step lets a later Options press reverse a panel that is closing.
	/// </summary>
	public void MovingIn()
	{
		if (MoveIn == true)
		{
			if (OptionsObj.anchoredPosition.x >= 0)
			{
				MoveOut = false;
				OptionsObj.anchoredPosition = new Vector2 (OptionsObj.anchoredPosition.x - 10*Time.fixedDeltaTime,OptionsObj.anchoredPosition.y);
			}
			else
			{
				MoveIn = false;
				OptionsPos = OptionsObj.anchoredPosition.x;
			}
		}
	} 
 
	/// <summary>
	/// The game-select panel (MenuObj) uses the same 0..8 sliding scheme, driven by MoveGIn and
	/// MoveGOut.
	/// </summary>
	public void MovingGOut()
	{
		if (MoveGOut == true)
		{
			if (MenuObj.anchoredPosition.x <= 8)
			{
				MoveGIn = false;
				MenuObj.anchoredPosition = new Vector2 (MenuObj.anchoredPosition.x + 10*Time.fixedDeltaTime,MenuObj.anchoredPosition.y);
			}
			else
			{
				MoveGOut = false;
				OptionsPos = MenuObj.anchoredPosition.x; 
			}
		}
	} 
 
	public void MovingGIn()
	{
		if (MoveGIn == true)
		{
			if (MenuObj.anchoredPosition.x >= 0)
			{
				MoveGOut = false;
				MenuObj.anchoredPosition = new Vector2 (MenuObj.anchoredPosition.x - 10*Time.fixedDeltaTime,MenuObj.anchoredPosition.y);
			}
			else
			{
				MoveGIn = false;
				OptionsPos = MenuObj.anchoredPosition.x;
			}
		}
	} 
 
	/// <summary>
	/// The ball-select panel uses the same scheme with its own flags and BallsPos.
	/// </summary>
	public void MovingBOut()
	{
		if (MoveBOut == true)
		{
			if (BallsObj.anchoredPosition.x <= 8)
			{
				MoveBIn = false;
				BallsObj.anchoredPosition = new Vector2 (BallsObj.anchoredPosition.x + 10*Time.fixedDeltaTime,BallsObj.anchoredPosition.y);
			}
			else
			{
				MoveBOut = false;
				BallsPos = BallsObj.anchoredPosition.x; 
			}
		}
	} 
 
	public void MovingBIn()
	{
		if (MoveBIn == true)
		{
			if (BallsObj.anchoredPosition.x >= 0)
			{
				MoveBOut = false;
				BallsObj.anchoredPosition = new Vector2 (BallsObj.anchoredPosition.x - 10*Time.fixedDeltaTime,BallsObj.anchoredPosition.y);
			}
			else
			{
				MoveBIn = false;
				BallsPos = BallsObj.anchoredPosition.x;
			}
		}
	} 
 
	/// <summary>
	/// Shows the loading overlay before the blocking scene load, so it is visible during the
	/// switch.
	/// </summary>
	public void loadgame(String st)
	{
		Handheld.Vibrate();
		Loading.SetActive(true);
		Application.LoadLevel(st);
	}
 
	public void LoadCoins()
	{
		Coins = PlayerPrefs.GetInt("Coins",0);
		CoinsObj.text = lang.getString("coins_menu") + Coins;
	}
 
	/// <summary>
	/// bl is 1-based, so the cost is read from BallCosts[bl-1]. An owned ball is selected at once.
	/// Otherwise it is bought when affordable and bl is neither 12 nor 13. Example: Coins 500 and
	/// cost 300 store 200 and mark "Ball"+bl as owned. The view object is the child named by the
	/// number under the sibling "balls", and it is sent BalSel or BalLock.
	/// </summary>
	public void LoadBall(int bl)
	{
		if (PlayerPrefs.GetInt("Ball"+bl,0) == 1)
		{
			Debug.Log ("Balls seted to : "+"Ball"+bl);
			PlayerPrefs.SetString("SelectedBall","Ball"+bl);
			Debug.Log (PlayerPrefs.GetString("SelectedBall","error"));
			var BallObj=transform.parent.Find("balls").Find(bl.ToString());
			BallObj.SendMessage("BalSel");
		}
		else
		{
			if (Coins-BallCosts[bl-1] >= 0 && bl != 12 && bl != 13)
			{
				PlayerPrefs.SetInt("Coins",Coins-BallCosts[bl-1]);
				PlayerPrefs.SetInt("Ball"+bl,1);
				Debug.Log ("Balls seted to : "+"Ball"+bl);
				PlayerPrefs.SetString("SelectedBall","Ball"+bl);
				LoadCoins();
				var BallObj=transform.parent.Find("balls").Find(bl.ToString());
				BallObj.SendMessage("BalLock");
			}
		}
	}
 
	/// <summary>
	/// MaxPoint is read once, so 5 becomes 8 and does not go on to 11 in the same call. At 11
	/// nothing changes.
	/// </summary>
	public void RoundUp()
	{
		int MaxPoint = PlayerPrefs.GetInt("rounds",11);
		if (MaxPoint == 5)
			PlayerPrefs.SetInt("rounds",8);
		if (MaxPoint == 8)
			PlayerPrefs.SetInt("rounds",11);

		RoundsObj.text = lang.getString ("maxpoint_menu") + PlayerPrefs.GetInt ("rounds",11).ToString ();
	}
 
	/// <summary>
	/// Works the same way in reverse: 11→8, 8→5, and 5 stays.
	/// </summary>
	public void RoundDown()
	{
		int MaxPoint = PlayerPrefs.GetInt("rounds",11);
		if (MaxPoint == 11)
			PlayerPrefs.SetInt("rounds",8);
		if (MaxPoint == 8)
			PlayerPrefs.SetInt("rounds",5);
 
		RoundsObj.text = lang.getString ("maxpoint_menu") + PlayerPrefs.GetInt ("rounds",11).ToString ();
	}
 
	public void ShowShop()
	{
		ShopMenu.SetActive(true);
	}
 
	public void HideShop()
	{
		ShopMenu.SetActive(false);
	}
 
	public void ShowHelp()
	{
		HelpMenu.SetActive(true);
	}
 
	public void HideHelp()
	{
		HelpMenu.SetActive(false);
	}
 
	public void PreviousHelp()
	{
		HelpMenu1.SetActive(true);
		HelpMenu2.SetActive(false);
	}
 
	public void NextHelp()
	{
		HelpMenu1.SetActive(false);
		HelpMenu2.SetActive(true);
	}
 
	/// <summary>
	/// Adds 1000 to both the spendable and the total coin counts, then refreshes the label.
	/// </summary>
	public void testcoinsadd()
	{
		PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt ("Coins")+1000);	
		PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt ("TotalCoins")+1000);	
		LoadCoins ();
	}
 
	public void rateus()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.BocceAdvance");
		}
 
		/// <summary>
		/// Setting "lang" to "none" before loading the language scene makes it offer a choice
		/// again.
		/// </summary>
		public void changelang()
		{
			PlayerPrefs.SetString ("lang", "none");
		Application.LoadLevel ("langsel");
		}
 
		public void mail()
		{
		string to = "translations@mail.example"; 
		string subject = WWW.EscapeURL("Bocce Advance Translation");
		// Subject and body are URL-escaped so that spaces and the line break survive inside the
		// mailto link.
		string body = WWW.EscapeURL("I want to help with translation to :\r\nSomething About me....");
		Application.OpenURL("mailto:" + to + "?subject=" + subject + "&body=" + body);
	}
}
