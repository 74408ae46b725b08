/*
 * Checks what a first start shows on the main menu, and how the UI culture given to Play.Start
 * picks the language.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartShowsTheMainMenuWithFiveBalls ()
	{
		Play.Start ();
		Assert.True (Play.Shown ("mainUI"));
		Assert.Equal ("Tap to start", Play.Text ("startlabel"));
		Assert.Equal ("Games:0", Play.Text ("GamePlaysLabel"));
		Assert.Equal ("Best score:0", Play.Text ("BestScoreLabel"));
		Assert.Equal ("Balls left:5", Play.Text ("RemainBallsLabel"));
		Assert.Equal ("Watch a video: 5 balls", Play.Text ("VideoLabel"));
		Assert.Contains ("banner: shown", Play.Output ());
	}

	[Fact]
	public void FirstLoginTakesTheSystemLanguageAndLaterStartsKeepTheStoredOne ()
	{
		Play.Start (culture: "it-IT");
		Assert.Equal ("Tocca per iniziare", Play.Text ("startlabel"));

		// The prefs are kept, so the stored Italian wins over the German culture.
		Play.Start (fresh: false, culture: "de-DE");
		Assert.Equal ("Tocca per iniziare", Play.Text ("startlabel"));

		// A language with no column of its own is English.
		Play.Start (culture: "fr-FR");
		Assert.Equal ("Tap to start", Play.Text ("startlabel"));
	}
}
