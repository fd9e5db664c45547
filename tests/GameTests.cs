/*
 * Checks the game end to end by driving it the way the host does. Each test gets a freshly built
 * scene, because xUnit makes a new GameTests instance per test and the constructor calls
 * Scene.Build; the test then feeds input lines through Host.Play. Helpers chain those lines into
 * longer moves: Charge taps ten times, CampaignMatch goes from the main menu through the entrance,
 * WinRound plays three charged swipes, and LoseRound lets the countdown run out, each then waiting
 * out the round's end. Assertions read object activity through Scene.Find, the stored values and
 * the scripts' own fields.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using Xunit;

/// <summary>The game, played through the example's scene and input lines.</summary>
public class GameTests
{
	readonly MatchManagerScript manager;

	public GameTests()
	{
		manager = Scene.Build();
	}

	/// <summary>
	/// Throws on a name the scene never made, since Scene.Find gives null for it.
	/// </summary>
	static bool On(string name) => Scene.Find(name).activeSelf;

	/// <summary>
	/// Each line is played as at the host's prompt, but the change report is dropped, so a line the
	/// host does not know is ignored without failing the test.
	/// </summary>
	static void Play(params string[] lines)
	{
		foreach (var line in lines)
			Host.Play(line);
	}

	static SwipeDetector Swipes => Scene.Find("Match").GetComponent<SwipeDetector>();

	/// <summary>
	/// The tests charge a swipe with ten tap presses; after them the arrow to follow is shown and
	/// the tap button is hidden.
	/// </summary>
	static void Charge()
	{
		for (int i = 0; i < 10; i++)
			Play("SwipeDetector.tapbutton");
	}

	// Through the entrance to the match's start.
	static void CampaignMatch() => Play("wait 0.1", "MatchManagerScript.Campaign", "MatchManagerScript.Fight", "wait 25.5");

	/// <summary>
	/// Swipes in the order the arrows appear in a round, up, left and down, each after a charge;
	/// the 5.1-second wait lets the round's end play out.
	/// </summary>
	static void WinRound()
	{
		foreach (var way in new[] { "up", "left", "down" })
		{
			Charge();
			Play("swipe " + way);
		}
		Play("wait 5.1");
	}

	// Lets the charge's countdown run out.
	static void TimeOut() => Host.Frames(Swipes.timeLeft + 0.1f);

	/// <summary>
	/// A round lost to the countdown, followed by the same 5.1-second wait for the next round or
	/// the end screen.
	/// </summary>
	static void LoseRound()
	{
		TimeOut();
		Play("wait 5.1");
	}

	[Fact]
	public void StartShowsTheMainMenu()
	{
		// Stored before the first frame, so Start reads wrestler 3 as the selected one, and only
		// that one of the twelve figures shows.
		PlayerPrefs.SetInt("selectedplayer", 3);
		Engine.Step(Host.Frame);
		Assert.All(new[] { "MainMenuUI", "MainMenuSumowrestlers", "MMsumowresltersCamera" }, name => Assert.True(On(name)));
		Assert.All(new[] { "PlayerSelectionUI", "LevelSelectionUI", "CampaignUI", "StoreUI", "GamePlayUI", "LevelCompleteUI", "Match", "EntranceCamera", "Training" }, name => Assert.False(On(name)));
		var bgm = Scene.Find("BGM").GetComponents<AudioSource>();
		Assert.True(bgm[0].isPlaying);
		Assert.Same(manager.mainmenusound, bgm[0].clip);
		Assert.False(bgm[1].enabled);
		Assert.Equal(new[] { 3 }, Enumerable.Range(0, Scene.Wrestlers).Where(i => On($"SelectedPlayers[{i}]")));
	}

	[Fact]
	public void SelectionShowsCostOrSelectAndBuysOnlyAboveTheCost()
	{
		// A wait of 0.1 seconds is six frames at 60 a second, which is enough for every Start to
		// run before the menu call.
		Play("wait 0.1", "MatchManagerScript.Wrestlerselection");
		Assert.True(On("PlayerSelectionUI"));
		Assert.True(On("playerselect[0]"));
		Assert.False(On("cost[0]"));
		// clipno 2 is set between frames and the screen picks it up in its frame updates: wrestler
		// 2 is not bought, so its cost shows instead of the select button.
		Play("pref clipno 2", "wait 0.1");
		Assert.True(On("cost[2]"));
		Assert.False(On("playerselect[2]"));

		// Wrestler 2 costs 1000 in this scene, and holding exactly 1000 buys nothing; holding 1500
		// buys it and leaves 500.
		Play("pref TotalCoins 1000", "PlayerSelection.buyselect");
		Assert.Equal(1000, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("wrestler2"));
		Assert.True(On("cost[2]"));

		Play("pref TotalCoins 1500", "PlayerSelection.buyselect");
		Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
		Assert.True(On("playerselect[2]"));
		Assert.True(On("PlayerSelectionUI"));

		// Once the wrestler is bought, the same button selects it and returns to the main menu.
		Play("PlayerSelection.buyselect");
		Assert.Equal(2, PlayerPrefs.GetInt("selectedplayer"));
		Assert.True(On("MainMenuUI"));
		Assert.False(On("PlayerSelectionUI"));
	}

	[Fact]
	public void StoreTournamentAndTrainingScreens()
	{
		Play("wait 0.1", "MatchManagerScript.store");
		Assert.True(On("StoreUI"));
		Assert.False(On("MainMenuUI"));

		// levelcount is static and set directly; with it at 4, only levelselectUI[4] is shown.
		MatchManagerScript.levelcount = 4;
		Play("MatchManagerScript.Tournment", "MatchManagerScript.levelselect");
		Assert.True(On("LevelSelectionUI") && On("LevelsDisplayUI"));
		Assert.False(On("StoreUI"));
		Assert.Equal(new[] { 4 }, Enumerable.Range(0, Scene.Wrestlers).Where(i => On($"levelselectUI[{i}]")));

		Play("MatchManagerScript.TrainingGameplay");
		Assert.True(On("Training") && On("TrainingUI"));
		Assert.False(On("LevelSelectionUI"));
		Play("MatchManagerScript.TrainingComplete");
		Assert.True(On("TrainingcompleteUI"));
		Assert.False(On("Training") || On("TrainingUI"));
		Play("MatchManagerScript.Trainingrestart");
		Assert.True(On("Training") && On("TrainingUI"));
		Assert.False(On("TrainingcompleteUI"));
	}

	[Fact]
	public void CampaignPicksAnEnemyAndTheEntranceLeadsToRoundOne()
	{
		// Wrestler 11 is stored before the first frames, so both Start and Campaign see it.
		Play("pref selectedplayer 11", "wait 0.1", "MatchManagerScript.Campaign");
		int enemy = PlayerPrefs.GetInt("CampaignEnemy");
		Assert.InRange(enemy, 0, 9);
		Assert.Equal(MatchManagerScript.GameMode.DailyChallenge, manager.gamemode);
		Assert.True(On($"Enemycampaignwrestlers[{enemy}]") && On($"EnemycampaignwrestlersBoards[{enemy}]"));
		Assert.True(On("Playercampaignwrestlers[11]") && On("PlayercampaignwrestlersBoards[11]"));

		// The camera target is turned first, so the check below shows that Fight turns the
		// entrance camera to face it; forward vectors within 0.05 of each other count as the same
		// direction.
		manager.Cameraposition.rotation = Quaternion.Euler(10, 90, 0);
		Play("MatchManagerScript.Fight");
		var facing = manager.Cameraposition.rotation * Vector3.forward - manager.EntranceCamera.transform.rotation * Vector3.forward;
		Assert.True(facing.magnitude < 0.05f);
		Assert.Equal(enemy, PlayerPrefs.GetInt("EnemySelected"));
		Assert.True(On($"Enemygameplay[{enemy}]") && On($"Enemygameplaybelt[{enemy}]"));
		Assert.True(On("playergameplay[11]") && On("playergameplaybelt[11]"));
		// The entrance then goes in steps: the camera at 2.5 seconds, then every 5 seconds the
		// player's dance and walk, the enemy's dance and walk, and finally the match.
		Play("wait 2.5");
		Assert.True(On("EntranceCamera") && manager.EntranceCamera.GetComponent<rotatearound>().enabled);
		Play("wait 5");
		Assert.True(On("PlayerDance") && On("playerdance[11]"));
		Play("wait 5");
		Assert.True(On("playerwalk") && On("playerwalkers[11]"));
		Play("wait 5");
		Assert.True(On("PlayerDance") && On($"playerdance[{enemy}]"));
		Play("wait 5");
		Assert.True(On("playerwalk") && On($"playerwalkers[{enemy}]"));
		Play("wait 5");
		Assert.All(new[] { "Match", "WrestlingCamera", "GamePlayUI", "TapbuttonUI" }, name => Assert.True(On(name)));
		Assert.Same(manager.gamestartsound, manager.gameplayaudiosource.clip);
		Assert.False(On("round1"));
		// round1 comes on one second after the match shows and goes off two seconds later.
		Play("wait 1");
		Assert.True(On("round1"));
		Play("wait 2");
		Assert.False(On("round1"));
	}

	[Fact]
	public void RoundsGoBySwipesInTheShownWayAndByTimeouts()
	{
		CampaignMatch();
		Charge();
		Assert.True(On("Arrowup"));
		Assert.False(On("TapbuttonUI"));
		// A swipe against the shown arrow leaves the state at 0; the right swipe moves it to 1.
		Play("swipe left");
		Assert.Equal(0, Swipes.CurrentState);
		Play("swipe up");
		Assert.Equal(1, Swipes.CurrentState);
		Charge();
		Assert.True(On("ArrowLeft"));
		Play("swipe left");
		Charge();
		Assert.True(On("ArrowDown"));
		Play("swipe down");
		// The third right swipe wins the round for the player: levelresult is 1 and the clap
		// plays. The KO shows 3.1 seconds later, and 2 seconds after that round 2 starts with the
		// state back at 0.
		Assert.Equal(1, MatchManagerScript.levelresult);
		Assert.True(Scene.Find("clapaudio").GetComponent<AudioSource>().isPlaying);
		Play("wait 3.1");
		Assert.True(On("ko"));
		Play("wait 2");
		Assert.Equal(1, Swipes.playerwon);
		Assert.True(On("round2"));
		Assert.Equal(0, Swipes.CurrentState);

		// A swipe after the countdown has lost the round does not play it on.
		Charge();
		TimeOut();
		Play("swipe up");
		Assert.Equal(0, Swipes.CurrentState);
		Assert.True(Swipes.GameFinish);
		Play("wait 5.1");
		Assert.Equal(1, Swipes.enemywon);
		Assert.True(On("round3"));

		// In round 3, a timeout after one swipe up leaves the state at 4 with rightturn set and
		// the right arrow next; two right swipes then win the match.
		Charge();
		Play("swipe up");
		TimeOut();
		Assert.Equal(4, Swipes.CurrentState);
		Assert.True(Scene.Find("Fighting").GetComponent<Animator>().GetBool("rightturn"));
		Charge();
		Assert.True(On("ArrowRight"));
		Play("swipe right");
		Assert.Equal(5, Swipes.CurrentState);
		Charge();
		Play("swipe right", "wait 5.1");
		Assert.True(On("LevelCompleteUI") && On("youwintext"));
		Assert.False(On("Match"));
	}

	[Fact]
	public void CampaignWinPaysAThousandCoins()
	{
		// Starting from 200, the thousand-coin prize brings the total to 1200.
		Play("pref TotalCoins 200");
		CampaignMatch();
		WinRound();
		WinRound();
		Assert.True(On("youwintext"));
		Assert.Equal(1000, PlayerPrefs.GetInt("CurrentLevelCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Matcheswin"));
		Assert.Equal(1200, PlayerPrefs.GetInt("TotalCoins"));
	}

	[Fact]
	public void TournamentWinPaysLevelCoinsAndUnlocksTheNextLevel()
	{
		// The level and the enemy are stored before GamePlayReset and GameStart, so both read
		// level 2 and enemy 7; the countdown then starts at between 2 and 4 seconds.
		Play("wait 0.1", "MatchManagerScript.Tournment", "pref SelectedLevel 2", "pref EnemySelected 7",
			"MatchManagerScript.GamePlayReset", "MatchManagerScript.GameStart", "wait 25.5");
		Assert.InRange(Swipes.timeLeft, 2f, 4f);
		WinRound();
		WinRound();
		// Level 2 pays levelcoins[2], which is 300 in this scene, onto a start of 0, and the
		// highest level reached becomes 3.
		Assert.Equal(manager.levelcoins[2], PlayerPrefs.GetInt("CurrentLevelCoins"));
		Assert.Equal(manager.levelcoins[2], PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(3, PlayerPrefs.GetInt("HighestLevel0"));
		Assert.Equal(1, PlayerPrefs.GetInt("Matcheswin"));
	}

	[Fact]
	public void LostMatchThenContinueAndHome()
	{
		CampaignMatch();
		// Two lost rounds end the match as a loss, and nothing is paid.
		LoseRound();
		LoseRound();
		Assert.True(On("youlostext") && On("LevelCompleteUI"));
		Assert.Equal(0, PlayerPrefs.GetInt("Matcheswin"));
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));

		// Continue leaves the end screen for the campaign screen and clears the hardhit animation
		// flag.
		Play("MatchManagerScript.continueButton");
		Assert.False(On("LevelCompleteUI") || On("youlostext"));
		Assert.True(On("CampaignUI"));
		Assert.False(Scene.Find("Fighting").GetComponent<Animator>().GetBool("hardhit"));
		Play("MatchManagerScript.HomeButton");
		Assert.True(On("MainMenuUI"));
		Assert.False(On("CampaignUI"));
	}

	[Fact]
	public void SettingsSwitchSoundAndPauseOnlyInAMatchMode()
	{
		// Music saved off by an earlier game stays off.
		Play("pref Music 0", "wait 0.1");
		Assert.False(On("BGM"));
		Assert.True(On("MusicOnslider") && On("AllSounds"));
		Play("SoundSystem.MusicOff", "SoundSystem.SoundOff");
		Assert.False(On("BGM") || On("AllSounds"));
		Assert.True(On("MusicOnslider") && On("SoundOnSlider"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music") + PlayerPrefs.GetInt("Sound"));
		Play("SoundSystem.MusicOn", "SoundSystem.SoundOn");
		Assert.True(On("BGM") && On("AllSounds") && On("MusicOffSlider"));
		Assert.Equal(2, PlayerPrefs.GetInt("Music") + PlayerPrefs.GetInt("Sound"));

		// Outside a match, opening the settings leaves time running.
		Play("SoundSystem.settingson");
		Assert.True(On("Soundsystem"));
		Assert.Equal(1f, Time.timeScale);
		Play("SoundSystem.SoundClose");

		CampaignMatch();
		// In a match, the settings set timeScale to 0, and the engine multiplies each frame's step
		// by it, so a two-second wait leaves timeLeft unchanged; after closing, one second takes
		// more than 0.9 off it.
		Play("SoundSystem.settingson");
		Assert.Equal(0f, Time.timeScale);
		float left = Swipes.timeLeft;
		Play("wait 2");
		Assert.Equal(left, Swipes.timeLeft);
		Play("SoundSystem.SoundClose", "wait 1");
		Assert.False(On("Soundsystem"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Swipes.timeLeft < left - 0.9f);
	}

	/// <summary>
	/// Captures what act prints. The ad stub writes through Debug.Log, which prints to the console,
	/// and the old output is put back even if act throws.
	/// </summary>
	static string Printed(Action act)
	{
		var writer = new StringWriter();
		var console = Console.Out;
		Console.SetOut(writer);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(console);
		}
		return writer.ToString();
	}

	[Fact]
	public void AdsAtRoundAndMatchEndUnlessRemoved()
	{
		CampaignMatch();
		// A round lost to the countdown loads an interstitial, and the end of the lost match,
		// after the second timeout, shows a banner.
		Assert.Contains("ad: interstitial loaded", Printed(TimeOut));
		Play("wait 5.1");
		TimeOut();
		Assert.Contains("ad: banner shown", Printed(() => Play("wait 5.1")));

		// Build clears the stored values, so removeads is set after it, and it is set directly
		// because the host's pref line refuses that key.
		Scene.Build();
		PlayerPrefs.SetInt("removeads", 1);
		CampaignMatch();
		Assert.DoesNotContain("ad:", Printed(() => { LoseRound(); LoseRound(); }));
		Assert.True(On("youlostext"));
	}

	[Fact]
	public void FacebookLoginAsksForProfileEmailAndFriends()
	{
		// The login token is static and Build does not reset it, so a login left over from another
		// test is cleared first.
		FB.LogOut();
		// Start's Init has not answered yet.
		Engine.Step(Host.Frame);
		// With Init still pending, the example script still has to end up logged in with all three
		// permissions within the six frames of the wait.
		Play("FBExample.facebookloginExample", "wait 0.1");
		var fb = Scene.Find("FBExample").GetComponent<FBExample>();
		Assert.Contains("public_profile, email, user_friends", fb.LastResponse);
		Assert.True(FB.IsLoggedIn);
	}

	[Fact]
	public void FacebookShareLogsInFirstAndSharesTheStoreLink()
	{
		const string link = "https://play.google.com/store/apps/details?id=com.example.sumowrestling.champions";
		var fb = Scene.Find("FBExample").GetComponent<FBExample>();
		FB.LogOut();
		Engine.Step(Host.Frame);
		// The user is logged out just after Start, so the share has to log in first; the last
		// response then names the store link.
		Play("FBExample.facebookshareExample", "wait 0.1");
		Assert.True(FB.IsLoggedIn);
		Assert.Contains(link, fb.LastResponse);

		// Initialized, logged out: the share waits for the login's answer.
		FB.LogOut();
		Play("FBExample.facebookshareExample", "wait 0.1");
		Assert.True(FB.IsLoggedIn);
		Assert.Contains(link, fb.LastResponse);
	}
}
