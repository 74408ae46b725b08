/*
 * Tests the main menu, settings and report screens by clicking objects by name and reading printed
 * lines. Play.Output returns and clears everything printed since its last call, so a call whose
 * result is dropped clears earlier lines before the step under test. A restart with fresh: false
 * checks what the previous run stored in prefs. EndRound plays a round of a given distance and
 * then taps the wrong side to end it.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuRatesOpensSettingsGivesBallsAndStartsOnlyWithBalls ()
	{
		// The guide is marked done, so the start sprite begins a real round and not the tutorial.
		Play.Start (guideDone: true);
		Play.Click ("AssessBotton");
		// Only the store link's prefix is checked, not the id after it.
		Assert.Contains ("open url: https://play.google.com/store/apps/details?id=", Play.Output ());

		// From five balls, -5 gives a label of 0, so the call changes the count by that amount
		// instead of setting it.
		Play.Game.SetRemainBalls (-5);
		Assert.Equal ("Balls left:0", Play.Text ("RemainBallsLabel"));
		// With no balls the start click does nothing: the menu stays and no play is counted.
		Play.Click ("StartSprite");
		Assert.True (Play.Shown ("mainUI"));
		Assert.Equal (0, Play.Game.GetPlayTimes ());

		// The video adds five balls: 0 + 5 = 5.
		Play.Click ("VideoSprite");
		Assert.Contains ("ad: a video plays to the end", Play.Output ());
		Assert.Equal ("Balls left:5", Play.Text ("RemainBallsLabel"));

		Play.Click ("AudioBotton");
		Assert.True (Play.Shown ("settingUI"));
		Play.Click ("CloseButton");
		Assert.False (Play.Shown ("settingUI"));

		Play.Click ("StartSprite");
		Assert.False (Play.Shown ("mainUI"));
		Assert.Contains ("banner: removed", Play.Output ());
	}

	[Fact]
	public void MusicSwitchIsStoredAndSetsTheVolumeOfEverySound ()
	{
		Play.Start ();
		Play.Click ("AudioBotton");
		Assert.True (Play.LabelShown ("openMusicSprite"));
		// Clears the output so the next check sees only what the closeMusic click printed.
		Play.Output ();
		Play.Click ("closeMusic");
		Assert.Contains ("sound: button at volume 0", Play.Output ());
		Assert.False (Play.LabelShown ("openMusicSprite"));

		// After the restart the button sound is still at volume 0, so the switch was stored.
		Play.Start (fresh: false);
		Play.Click ("AudioBotton");
		Assert.Contains ("sound: button at volume 0", Play.Output ());
		Assert.True (Play.LabelShown ("closeMusicSprite"));
		Play.Click ("openMusic");
		Assert.Contains ("sound: button at volume 1", Play.Output ());

		Play.Start (fresh: false);
		Assert.True (Singleton<DataModuleManager>.GetSingleton ().GetDataModule<AudioDataModule> (DataNames.AUDIO).IsAudioOpen);
	}

	[Fact]
	public void EachLanguageButtonRelabelsEveryOpenViewAndIsKept ()
	{
		Play.Start ();
		Play.Click ("AudioBotton");
		// buttons and languages are parallel arrays: entry i of one belongs to entry i of the
		// other.
		string[] buttons = { "english", "Italian", "Spanish", "Turkish", "Thai", "India", "Portuguese", "German", "Russian", "Japanese", "Korean" };
		LanguageType[] languages = { LanguageType.ENGLISH, LanguageType.ITALIAN, LanguageType.SPANISH, LanguageType.TURKISH, LanguageType.THAI,
			LanguageType.INDIA, LanguageType.PORTUGUESE, LanguageType.GERMAN, LanguageType.RUSSIAN, LanguageType.JAPANESE, LanguageType.KOREAN };
		// Going from the last entry means the first click is Korean rather than English, the
		// language of an en-US fresh start, so every click changes the language.
		for (int i = buttons.Length - 1; i >= 0; i--) {
			Play.Click (buttons [i]);
			Assert.Equal (languages [i], Singleton<DataModuleManager>.GetSingleton ().GetDataModule<LanguageDataModule> (DataNames.LANGUAGE).CurrentLanguage);
			// Rows 1 and 13 are read from the table instead of fixed strings, so the check works
			// for every language, and both the settings label and the menu label beneath it must
			// be relabelled.
			Assert.Equal (LanguageManager.GetInfoByID (languages [i], 1), Play.Text ("musicLabel"));
			Assert.Equal (LanguageManager.GetInfoByID (languages [i], 13), Play.Text ("startlabel"));
			Assert.True (Play.LabelShown (buttons [i] + "Sprite"));
			// Exactly one selection sprite may be shown at a time.
			Assert.Single (buttons, b => Play.LabelShown (b + "Sprite"));
		}
		Play.Click ("Italian");
		Play.Start (fresh: false);
		Assert.Equal ("Tocca per iniziare", Play.Text ("startlabel"));
		Play.Click ("AudioBotton");
		Assert.Equal ("Musica", Play.Text ("musicLabel"));
		Assert.True (Play.LabelShown ("ItalianSprite"));
	}

	static void EndRound (int distance)
	{
		// A distance of 0 gives only the wrong tap, which ends the round at once.
		for (int i = 0; i < distance; i++) {
			Play.Tap (Play.NextSide ());
		}
		Play.Tap (Play.Other (Play.NextSide ()));
	}

	[Fact]
	public void ReportShowsANewBestOnlyWhenBeatenAndKeepsIt ()
	{
		Play.Start (guideDone: true);
		Play.Click ("StartSprite");
		EndRound (2);
		Assert.Equal ("2", Play.Text ("ScoreNumber"));
		Assert.Equal ("2", Play.Text ("BestNumber"));
		Assert.Equal ("New best!", Play.Text ("NewBest"));
		// On a new best the plain Score label is hidden, so this report looks different from the
		// one for a tie.
		Assert.False (Play.LabelShown ("Score"));
		// Starting the round used one of five balls: 5 - 1 = 4.
		Assert.Equal ("4", Play.Text ("RemainLabel"));
		string output = Play.Output ();
		Assert.Contains ("particles: Effect_lihua", output);
		Assert.Contains ("sound: cheer", output);
		Assert.Contains ("banner: shown", output);

		Play.Start (fresh: false);
		Assert.Equal ("Best score:2", Play.Text ("BestScoreLabel"));
		Play.Click ("StartSprite");
		// A second score of 2 only ties the best, so no new best is shown and no cheer plays.
		EndRound (2);
		Assert.Equal ("Score", Play.Text ("Score"));
		Assert.Equal ("2", Play.Text ("ScoreNumber2"));
		Assert.False (Play.LabelShown ("NewBest"));
		Assert.False (Play.LabelShown ("ScoreNumber"));
		Assert.DoesNotContain ("sound: cheer", Play.Output ());
	}

	[Fact]
	public void ReportRestartsOnlyWithBallsGoesHomeAndGivesBalls ()
	{
		Play.Start (guideDone: true);
		Play.Click ("StartSprite");
		EndRound (0);
		// The report's video adds five to the four left: 4 + 5 = 9.
		Play.Click ("VideoIconSprite");
		Assert.Equal ("9", Play.Text ("RemainLabel"));

		Play.Click ("RestartButton");
		Assert.False (Play.Shown ("ReportUI"));
		Assert.Equal ("0", Play.Text ("NowScore"));
		// The restart uses a ball (9 - 1 = 8) and resets the score label.
		Assert.Equal (8, Play.Game.GetRemainBalls ());
		EndRound (0);

		// 8 - 8 leaves no balls, so the restart click is ignored and the report stays.
		Play.Game.SetRemainBalls (-8);
		Play.Click ("RestartButton");
		Assert.True (Play.Shown ("ReportUI"));

		Play.Output ();
		Play.Click ("HomeButton");
		Assert.False (Play.Shown ("ReportUI"));
		Assert.True (Play.Shown ("mainUI"));
		// Two rounds were started; the ignored restart does not count as a game.
		Assert.Equal ("Games:2", Play.Text ("GamePlaysLabel"));
		Assert.Contains ("banner: removed", Play.Output ());
	}

	[Fact]
	public void ShareShowsTheScoreSharesTheCaptureAndClosesItself ()
	{
		Play.Start (guideDone: true);
		Play.Click ("StartSprite");
		EndRound (3);
		Play.Output ();
		Play.Click ("ShareButton");
		Assert.True (Play.Shown ("ShareUI"));
		Assert.Equal ("3", Play.Text ("scoreNumberLabel"));
		Assert.Equal ("Amazing!", Play.Text ("amazingLabel"));
		Assert.Contains ("share: screen captured", Play.Output ());
		// The capture is printed at once, but the share line is expected between 0.9 and 1.1
		// seconds after the click, and the share view must be gone by 2.1 seconds.
		EngineHost.Wait (0.9f);
		Assert.DoesNotContain ("share: image shared", Play.Output ());
		EngineHost.Wait (0.2f);
		Assert.Contains ("share: image shared: ", Play.Output ());
		Assert.True (Play.Shown ("ShareUI"));
		EngineHost.Wait (1);
		Assert.False (Play.Shown ("ShareUI"));
		Assert.True (Play.Shown ("ReportUI"));
		// A completed share clears the first-share flag.
		Assert.False (Singleton<DataModuleManager>.GetSingleton ().GetDataModule<ShareDataModule> (DataNames.SHARE).IsFirstShare);
	}
}
