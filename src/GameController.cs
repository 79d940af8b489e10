/*
 * Runs one bocce match scene. It hands the throw to the player or opponent controller through
 * SendMessage, records each thrown ball, and ranks all balls by distance to the pig after every
 * throw. Flow: StartG asks for a pig throw, EndedPlayerMovePig starts the first ball, and each
 * Ended*Move records the ball, recomputes distances and calls GiveControll. GiveControll picks the
 * next thrower or, after 10 balls, scores the round. Continue then either ends the match and pays
 * coins, or clears the field for the next round. Gamemode 2 routes the second side's throws
 * through the player controller with "BallP2".
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class GameController : MonoBehaviour
{
	public GameObject PlayerController;
	public GameObject AIController;
	public GameObject HSController;
 
	public GameObject text; 
 
	public GameObject[] BallsGui;
	public GameObject[] Balls2Gui;
	public GameObject Balls2Obj;
	public GameObject PigGui;
	public GameObject ScoreMenu;
	public Text Round;
	public Text AIScore;
	public Text PlayerScore;
	public Text AIScorePlus;
	public Text PlayerScorePlus;
	public Text AIMonets;
	public Text PlayerMonets;
	public Text Monets;
 
	/// <summary>
	/// Accumulated across all rounds of the match and never reset in Continue. The difference PLC -
	/// AIC is what the player earns.
	/// </summary>
	public int AIC;
	public int PLC;
 
	private int RoundInt;
 
	private int AIScoreInt;
	private int PlayerScoreInt;
 
	private GameObject PigObj;
 
	private int LastPlayerBall;
	private GameObject[] BallPlayerObj;
	/// <summary>
	/// Six slots for five balls: the sixth is never written, so after the descending sort it stays
	/// 0 and ends the merge in CalcDistances.
	/// </summary>
	private float[] BallPlayerDist;
 
	private int LastAIBall;
	private GameObject[] BallAIObj;
	private float[] BallAIDist;
 
	public int Gamemode;
 
	/// <summary>
	/// 1 while side 0 (the player) throws, 2 while the second side throws. EndedPlayerMove uses it
	/// in hot-seat mode to tell whose ball landed.
	/// </summary>
	public int MovingID;
 
	public GameObject ad; 
	/// <summary>
	/// Each row holds [side, distance] (side 0 is player one, 1 is the opponent), in descending
	/// distance order. The closest ball is therefore the last filled row, index 9 when all ten are
	/// in.
	/// </summary>
	private float[,] BallDistances;
 
 	public Lang_game lang;
 
public void Start()
{
	ad = GameObject.Find ("Ads");
	if (ad != null)
	{
		ad.SendMessage("InterRequest");
	}
	Gamemode = PlayerPrefs.GetInt("gamemode",1);
	if (Gamemode == 2) 
	{
		Balls2Obj.SetActive(true);
	}
	Debug.Log(PlayerPrefs.GetInt("gamemode",1));
	LastPlayerBall = 0;
	BallPlayerObj = new GameObject[5];
	BallPlayerDist = new float[6];
 
	LastAIBall = 0;
	BallAIObj = new GameObject[5];
	BallAIDist = new float[6];
 
	BallDistances = new float[10,2];
 
	StartG();
}
 
public void Update()
{
		
}
 
public void CalcDist()
{
	if (LastPlayerBall != 0)
	{
		// Only the first five slots are cleared, which keeps the sixth as the zero terminator. The
		// sort is followed by a reverse to get descending order.
		Array.Clear(BallPlayerDist,0,5);
		for (int a = 0; a < LastPlayerBall; a++)
		{ 
			BallPlayerDist[a] = Vector3.Distance(PigObj.transform.position,BallPlayerObj[a].transform.position);
		}
		Array.Sort(BallPlayerDist);
		Array.Reverse(BallPlayerDist);
		text.GetComponent<Text>().text = String.Empty;
	}
 
	if (LastAIBall != 0)
	{
		Array.Clear(BallAIDist,0,5);
		for (int b = 0; b < LastAIBall; b++)
		{ 
			BallAIDist[b] = Vector3.Distance(PigObj.transform.position,BallAIObj[b].transform.position);
		}
		Array.Sort(BallAIDist);
		Array.Reverse(BallAIDist);
		text.GetComponent<Text>().text = String.Empty;
 
	}
	CalcDistances();
}
 
/// <summary>
/// Merges the two descending lists into BallDistances, taking the farther head each time. Example:
/// player [3,1,0], opponent [2,0]. This gives rows player 3, opponent 2, player 1, and then both
/// heads are 0, so the loop stops with the closest at row 2.
/// </summary>
public void CalcDistances()
{
	int BallAIDistCount = 0;
	int BallPlayerDistCount = 0;
	while (BallAIDistCount+BallPlayerDistCount < 10)
	{
		if (BallPlayerDist[BallPlayerDistCount] > BallAIDist[BallAIDistCount])
		{
			BallDistances[BallPlayerDistCount+BallAIDistCount,0] = 0;
			BallDistances[BallPlayerDistCount+BallAIDistCount,1] = BallPlayerDist[BallPlayerDistCount];
			BallPlayerDistCount ++;
		}
		else
		{
			if (BallPlayerDist[BallPlayerDistCount] == BallAIDist[BallAIDistCount] && BallPlayerDist[BallPlayerDistCount] == 0)
			{
				break;
			}
 
			BallDistances[BallPlayerDistCount+BallAIDistCount,0] = 1;
			BallDistances[BallPlayerDistCount+BallAIDistCount,1] = BallAIDist[BallAIDistCount];
			BallAIDistCount ++;
		}
	}
	// The pig's Mark is scaled in proportion to the closest ball's distance, read from the last
	// filled row.
	PigObj.transform.Find("Mark").localScale = new Vector3(1f,1f,1f)*16.7f*BallDistances[BallAIDistCount+BallPlayerDistCount-1,1];
	for (int a = 0; a < 10; a++)
	{
		// Rows with distance 0 are empty and skipped. Players show in green and the opponent in
		// red, with distances rounded to centimetres.
		if (BallDistances[a,1] != 0)
		{
			if (BallDistances[a,0] == 0)
				text.GetComponent<Text>().text = text.GetComponent<Text>().text + "<color=#008000ff>"+lang.getString("p_game")+"1 - "+((Mathf.Round(BallDistances[a,1]*100)/100)+" m </color>\n");
			else
			{
				if (Gamemode == 1)
				{
					text.GetComponent<Text>().text = text.GetComponent<Text>().text + "<color=#ff0000ff>" + lang.getString("ai_game") + " - " + ((Mathf.Round(BallDistances[a,1]*100)/100) + " m </color>\n");
				}
				else
				{
					text.GetComponent<Text>().text = text.GetComponent<Text>().text + "<color=#ff0000ff>" + lang.getString("p_game") + "2 - " + ((Mathf.Round(BallDistances[a,1]*100)/100) + " m </color>\n");
				}
			}
		}
	}
}
 
/// <summary>
/// The ball collider is turned off after recording, so the same ball does not report again.
/// </summary>
public void EndedPlayerMove(GameObject ball)
{
	if (Gamemode == 1)
	{
		BallPlayerObj[LastPlayerBall] = ball;
		BallsGui[LastPlayerBall].SetActive(false);
		LastPlayerBall ++;
		CalcDist();
	}
	if (Gamemode == 2)
	{
		if (MovingID == 1)
		{
		BallPlayerObj[LastPlayerBall] = ball;
		BallsGui[LastPlayerBall].SetActive(false);
		LastPlayerBall ++;
		CalcDist();
		}
		else
		{
			BallAIObj[LastAIBall] = ball;
			Balls2Gui[LastAIBall].SetActive(false);
			LastAIBall ++;
			CalcDist();
		}
	}
 
	ball.SendMessage("IsShoted");
	GiveControll();
	ball.GetComponent<ballcolider>().enabled = false;
}
 
public void EndedAIMove(GameObject ball)
{
	BallAIObj[LastAIBall] = ball;
	LastAIBall ++;
	CalcDist();
	GiveControll();
	ball.GetComponent<ballcolider>().enabled = false;
}
 
/// <summary>
/// Under 10 balls, the side holding the closest ball waits and the other side throws, unless it has
/// used all 5 balls. After 10 balls the round is scored.
/// </summary>
public void GiveControll()
{
	if (LastPlayerBall+LastAIBall != 10)
	{
		Debug.Log("Thinking About Giving controll");
		if (BallDistances[LastPlayerBall+LastAIBall-1,0] == 0)
		{
			if (LastAIBall < 5)
			{
				if (Gamemode == 1)
					AIController.SendMessage("Activate");
				if (Gamemode == 2)
					PlayerController.SendMessage("Activate","BallP2");
				MovingID = 2;
 
				
			}
			else
			{
				PlayerController.SendMessage("Activate",PlayerPrefs.GetString("SelectedBall","Ball1"));
				MovingID = 1;
			}
		}
		else
		{
			if (LastPlayerBall < 5)
			{
				PlayerController.SendMessage("Activate",PlayerPrefs.GetString("SelectedBall","Ball1"));
				MovingID = 1;
			}
			else
			{
				if (Gamemode == 1)
					AIController.SendMessage("Activate");
				if (Gamemode == 2)
					PlayerController.SendMessage("Activate","BallP2");
				MovingID = 2;
			}
		}
	}
	else
	{
		int RoundPoints = 0;
		// The side owning the closest ball wins the round.
		int WinnerSide = (int)BallDistances[9,0];
		// Points are counted from the closest row outward and stop at the first ball of the other
		// side, so a round gives 1 to 5 points.
		for (int c = 9; c > 4; c--)
		{
			if (BallDistances[c,0] == WinnerSide)
			{
				RoundPoints ++;
			}
			else
			{
				break;
			}
		}
 
		if (WinnerSide == 0)
		{
			PlayerScoreInt = PlayerScoreInt + RoundPoints;
			PlayerScorePlus.text = RoundPoints.ToString();
			// Each scoring ball within 10 m adds (10 - d) * 8, cast to int on the running total.
			// Example: d = 2.5 adds 60.
			for (int b = 9; b > 4; b--)
			{
				Debug.Log("Think");
				if (BallDistances[b,0] == WinnerSide)
				{
					if (BallDistances[b,1] <= 10)
						PLC = (int)(PLC + (10-BallDistances[b,1])*8); 
				}
				else
				{
					break;
				}
			}
 
			PlayerMonets.text = PLC.ToString();
 
			AIScorePlus.text = "0";
			PlayerScore.text = PlayerScoreInt.ToString();
		}
		else
		{
			AIScoreInt = AIScoreInt + RoundPoints;
			AIScorePlus.text = RoundPoints.ToString();
			for (int f = 9; f > 4; f--)
			{
				if (BallDistances[f,0] == WinnerSide)
				{
					// Opponent rate is (10 - d) * 6, with no 10 m limit. d = 2.5 adds 45.
					AIC = (int)(AIC + (10-BallDistances[f,1])*6); 
				}
				else
				{
					break;
				}
			}
 
			AIMonets.text = AIC.ToString();
			PlayerScorePlus.text = "0";
			AIScore.text = AIScoreInt.ToString();
		}
 
 
		if ((PLC-AIC) > 0)
		{
			if (Gamemode == 1)
				Monets.text = (PLC-AIC).ToString();
			// Hot-seat payouts are a third of the difference, using integer division, so 100 shows
			// 33.
			if (Gamemode == 2)
				Monets.text = ((PLC-AIC) / 3).ToString();
		}
		else
			Monets.text = "0";
 
		RoundInt ++;
		Round.text = lang.getString("round_game")+" "+RoundInt.ToString();
 
		int MaxPoint = PlayerPrefs.GetInt("rounds",11);
 
		ScoreMenu.SetActive(true);
 
		// The interstitial ad opens only when the match is decided, not after every round.
		if (PlayerScoreInt >= MaxPoint || AIScoreInt >= MaxPoint)
		{
			Debug.Log("int");
			if (ad != null)
			{
				Debug.Log("ext");
				ad.SendMessage("InterOpen");
			}
		}
	}
}
 
public void Continue()
{
	int MaxPoint = PlayerPrefs.GetInt("rounds",11);
	if (PlayerScoreInt >= MaxPoint || AIScoreInt >= MaxPoint)
	{
		if (ad != null)
		ad.SendMessage("InterDestroy");
		// Coins are paid only when the player's total beats the opponent's. AI_def counts wins
		// against the AI.
		if ((PLC-AIC) > 0)
		{
			int Coins = PlayerPrefs.GetInt("Coins",0);
			int TotalCoins = PlayerPrefs.GetInt("TotalCoins",0);
			if (Gamemode == 1)
			{
				PlayerPrefs.SetInt("Coins",Coins+(PLC-AIC));
				PlayerPrefs.SetInt("TotalCoins",TotalCoins+(PLC-AIC));
			}
			if (Gamemode == 2)
			{
				PlayerPrefs.SetInt("Coins",Coins+((PLC-AIC) / 3));
				PlayerPrefs.SetInt("TotalCoins",TotalCoins+((PLC-AIC) / 3));
			}
 
			if (Gamemode == 1 && PlayerScoreInt >= MaxPoint)
				PlayerPrefs.SetInt("AI_def",PlayerPrefs.GetInt("AI_def",0)+1);
			Application.LoadLevel("mainmenu");
		}
		else
		{
			Application.LoadLevel("mainmenu");
		}
	} 
	else
	{
		foreach (GameObject obj in BallPlayerObj)
		{
			Destroy(obj);
		}
 
		foreach (GameObject obj in BallAIObj)
		{
			Destroy(obj);
		}
 
		foreach (GameObject obj in BallsGui)
		{
			obj.SetActive(true);
		}
		if (Gamemode == 2)
		{
			foreach (GameObject obj in Balls2Gui)
			{
				obj.SetActive(true);
			}
		}
		PigGui.SetActive(true);
 
		Destroy(PigObj);
 
		LastPlayerBall = 0;
		LastAIBall = 0; 
		// All 20 cells of the 10x2 table are cleared. The distance lists clear only their first
		// five, which keeps the terminator slot at 0.
		Array.Clear(BallDistances,0,20);
		Array.Clear(BallAIDist,0,5);
		Array.Clear(BallPlayerDist,0,5);
		text.GetComponent<Text>().text = String.Empty;
	ScoreMenu.SetActive(false);
 
		StartG();
	}
}
 
/// <summary>
/// Re-activates the player without recording a ball or calling GiveControll, so an out-of-play
/// throw adds nothing to the counts.
/// </summary>
public void EndedPlayerMove_Out()
{
	PlayerController.SendMessage("Activate",PlayerPrefs.GetString("SelectedBall","Ball1"));
}
 
public void EndedAIMove_Out()
{
	AIController.SendMessage("Activate");
}
 
/// <summary>
/// The pig is passed to the AI controller so it can aim, and the player always throws the first
/// ball.
/// </summary>
public void EndedPlayerMovePig(GameObject pig)
{
	PigObj = pig;
	pig.GetComponent<pigcolider>().enabled = false;
	AIController.SendMessage("PigGet",PigObj);
	PlayerController.SendMessage("Activate",PlayerPrefs.GetString("SelectedBall","Ball1"));
	MovingID = 1;
	PigGui.SetActive(false);
}
 
public void EndedPlayerMove_OutPig()
{
	PlayerController.SendMessage("Activate","Pig");
}
 
/// <summary>
/// Destroys the given object and, like StartG, asks the player controller for a pig throw.
/// </summary>
public void StartGame(GameObject obj)
{
	PlayerController.SendMessage("Activate","Pig");
	Destroy(obj);
}
public void StartG()
{
	PlayerController.SendMessage("Activate","Pig");
}
}
