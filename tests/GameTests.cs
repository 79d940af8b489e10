using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Opens the game from the menu in mode 1 (against the computer) or 2 (hot seat) and throws the jack.
	/// </summary>
	static string Match(int mode, string lang = "en", int rounds = 11)
	{
		Play.Start(lang, rounds);
		// Mode 1 sends StartTest to the menu and any other mode StartTestSeat before loading the
		// game. The returned text joins the menu output with that of the jack throw.
		var shown = Play.Run(mode == 1 ? "Menu StartTest" : "Menu StartTestSeat", "Menu loadgame game");
		return shown + Play.Throw("0.8");
	}

	/// <summary>
	/// Gives the first live object whose name starts with the prefix, or null. Prefabs are out of
	/// the live list, so they are never found.
	/// </summary>
	static GameObject Find(string prefix) => Engine.Objects.FirstOrDefault(o => o.name.StartsWith(prefix));

	/// <summary>
	/// Gives null when no Balls/ object is parented to FPC. GameObject.Find skips inactive objects,
	/// so FPC must be active.
	/// </summary>
	static string InHand() => Engine.Objects.FirstOrDefault(o => o.name.StartsWith("Balls/") && o.transform.parent == GameObject.Find("FPC").transform)?.name;

	[Fact]
	public void JackIsThrownWithTheGaugesAndItsMarkStaysLevel()
	{
		Play.Start();
		Play.Run("Menu loadgame game");
		Assert.StartsWith("Balls/Pig", InHand());
		var gauges = Play.Run("Actions Shot", "wait 0.8", "Actions Shot", "wait 0.2", "Actions Shot", "wait 0.2");
		Assert.Contains("Power: 0.41", gauges);
		Assert.Contains("Angle: 0.11", gauges);
		Assert.True(Play.Get<Camera>("SecondCamera").enabled);
		var jack = Find("Balls/Pig").transform;
		Assert.True(jack.forward.z < 0.9f);
		// Precision 3 compares both values rounded to three decimals. The jack may have turned off
		// its axis while Mark still faces +z.
		Assert.Equal(1, jack.Find("Mark").forward.z, 3);
		Assert.Contains("hidden: JackIcon", Play.Run("wait 12"));
		Assert.False(Play.Get<Camera>("SecondCamera").enabled);
		Assert.StartsWith("Balls/Ball1", InHand());
	}

	[Fact]
	public void JackIsThrownAgainAfterAFoulOrOffTheCourt()
	{
		Play.Start();
		Play.Run("Menu loadgame game");
		// A very short throw must bring the jack back to hand without leaving a second Balls/Pig
		// object behind.
		Play.Throw("0.02", "0.02");
		Assert.StartsWith("Balls/Pig", InHand());
		Assert.Single(Engine.Objects, o => o.name.StartsWith("Balls/Pig"));
		Assert.Contains("log: Destroyed", Play.Throw("1.9", "1"));
		Assert.StartsWith("Balls/Pig", InHand());
		Assert.Contains("hidden: JackIcon", Play.Throw("0.8"));
	}

	[Fact]
	public void PlayerWalksTurnsAndThrowsAndTheBallIsListed()
	{
		Match(2);
		var fpc = GameObject.Find("FPC").transform;
		Play.Run("Actions RightDown", "wait 1", "Actions RightUp");
		// Precision 1 rounds both sides to one decimal, so an x of about 1.45 to 1.55 passes. The
		// walk is expected to stop at the MaxWalk of 1.5.
		Assert.Equal(1.5f, fpc.position.x, 1);
		Play.Run("touch -50", "Actions RLeftDown", "wait 0.5", "Actions RLeftUp");
		Assert.Equal(0.5f, fpc.position.x, 1);
		Assert.True(fpc.forward.x < 0);
		var shown = Play.Throw("0.82");
		Assert.Matches(@"Player 1 - [\d.]+ m", shown);
		Assert.Contains("hidden: Ball1Icon", shown);
		var jack = Find("Balls/Pig").transform;
		var distance = Vector3.Distance(jack.position, Find("Balls/Ball1").transform.position);
		// Mark's x scale is expected to be 16.7 times the ball-to-jack distance, so a ball 0.1
		// away gives 1.67.
		Assert.Equal(16.7f * distance, jack.Find("Mark").localScale.x, 3);
		Assert.Contains("log: Destroyed", Play.Throw("1.9", "1"));
		Assert.NotNull(InHand());
		Assert.NotNull(GameObject.Find("P2Ball1Icon"));
	}

	[Fact]
	public void ComputerThrowsNearTheJackAndTheTurnGoesOn()
	{
		Match(1);
		var shown = Play.Throw("0.4");
		Assert.Matches(@"Computer - [\d.]+ m", shown);
		Assert.True(Find("Balls/ballAI").GetComponent<Rigidbody>().IsSleeping());
		Assert.StartsWith("Balls/Ball1", InHand());
	}

	[Fact]
	public void ComputersLostBallIsThrownAgainByTheComputer()
	{
		Match(1);
		var jack = Find("Balls/Pig").transform;
		// Moving the jack 100 along z puts it far past the court's end at z 48. While it is there,
		// no Computer line is expected.
		jack.position = jack.position + new Vector3(0, 0, 100);
		var lost = Play.Throw("0.4", "0.2", "5");
		Assert.DoesNotContain("log: Destroyed", lost);
		Assert.DoesNotContain("error:", lost);
		Assert.DoesNotContain("Computer - ", lost);
		jack.position = jack.position - new Vector3(0, 0, 100);
		Assert.Contains("Computer - ", Play.Run("wait 12"));
		Assert.StartsWith("Balls/Ball1", InHand());
	}

	[Fact]
	public void HotSeatPlayersTakeTurnsByDistance()
	{
		Match(2);
		Assert.NotNull(GameObject.Find("Balls2Row"));
		// StartsWith against the empty string fails, so this line also fails whenever Player 1's
		// throw did not hide Ball1Icon.
		Assert.StartsWith("Balls/BallP2", Play.Throw("0.82").Contains("hidden: Ball1Icon") ? InHand() : "");
		var far = Play.Throw("0.4");
		Assert.Matches(@"Player 2 - [\d.]+ m", far);
		Assert.Contains("hidden: P2Ball1Icon", far);
		Assert.StartsWith("Balls/BallP2", InHand());
		Play.Throw("0.8");
		Assert.StartsWith("Balls/Ball1", InHand());
	}

	[Fact]
	public void SinglePlayerRoundsAreScoredUntilTheTargetWithNoLeadBankingNothing()
	{
		Match(1, rounds: 8);
		// Five throws of 0.4 and a wait finish a round. After it AIScore is expected at 5, then at
		// 10 after the second round, after which Continue returns to mainmenu with no Coins
		// banked.
		var round = string.Concat(Enumerable.Range(0, 5).Select(i => Play.Throw("0.4"))) + Play.Run("wait 12");
		Assert.Contains("shown: ScoreMenu", round);
		Assert.Contains("Round: Round 1", round);
		Assert.Contains("AIScore: 5", round);
		Assert.Contains("hidden: ScoreMenu", Play.Run("GameController Continue"));
		Assert.StartsWith("Balls/Pig", InHand());
		Play.Throw("0.8");
		var second = string.Concat(Enumerable.Range(0, 5).Select(i => Play.Throw("0.4"))) + Play.Run("wait 12");
		Assert.Contains("AIScore: 10", second);
		Assert.Contains("scene: mainmenu", Play.Run("GameController Continue"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("AI_def"));
	}

	[Fact]
	public void HotSeatMatchShowsTheAdAndBanksAThirdOfTheLead()
	{
		Assert.Contains("ad: interstitial requested", Match(2, "pl", 1));
		var ads = Find("Ads");
		// One throw of 0.82 and nine of 0.4, ten in all, with labels in Polish because Match
		// passed "pl".
		var round = Play.Throw("0.82") + string.Concat(Enumerable.Range(0, 9).Select(i => Play.Throw("0.4")));
		Assert.Contains("Gracz 2 - 7.45 m", round);
		Assert.Contains("Round: Runda 1", round);
		Assert.Contains("Continue: Dalej", round);
		Assert.Contains("PlayerScore: 5", round);
		Assert.Contains("ad: interstitial shown", round);
		var lead = Play.Get<GameController>("GameController").PLC / 3;
		Assert.Contains("Coins: " + lead, round);
		var menu = Play.Run("GameController Continue");
		Assert.Contains("ad: interstitial dropped", menu);
		Assert.Contains("scene: mainmenu", menu);
		Assert.Equal(lead, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("AI_def"));
		// The Ads object found during the game must still be the only Ads after the return to the
		// menu.
		Assert.Same(ads, Assert.Single(Engine.Objects, o => o.name == "Ads"));
	}

	[Fact]
	public void PauseShowsTheExitMenuWhichCancelsOrLeaves()
	{
		Play.Start();
		Play.Run("Menu loadgame game");
		var pause = Play.Run("Actions Pause");
		Assert.Contains("shown: ExitMenu", pause);
		Assert.Contains("ExitQuestion: Leave the match?", pause);
		Assert.Contains("hidden: ExitMenu", Play.Run("Actions CancelExit"));
		var exit = Play.Run("Actions Pause", "Actions Exit");
		Assert.Contains("ad: interstitial dropped", exit);
		Assert.Contains("scene: mainmenu", exit);
	}
}
