/*
 * Tests the first-start tutorial. Each test starts on empty prefs, clicks the start sprite and
 * taps whichever side Play.NextSide reports, which reads the next road's x against the road the
 * ball stands on. It then checks which views, hands and labels are on screen and reads the
 * tutorial counter from the game data module. HandShown treats a hand as shown when its tweener is
 * enabled, because both hand labels exist at the same time. The game state lives in singletons and
 * prefs, so Play runs these tests one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests
{
	/// <summary>
	/// Single throws when no label, or more than one, has that name, so a missing hand fails the
	/// test instead of reading as hidden.
	/// </summary>
	static bool HandShown (string hand)
	{
		return Object.FindObjectsOfType<UILabel> ().Single (l => l.gameObject.name == hand).GetComponent<UITweener> ().enabled;
	}

	static string Hand (DirectionType side)
	{
		// Any value other than LEFT maps to RightHand.
		return side == DirectionType.LEFT ? "LeftHand" : "RightHand";
	}

	static void StartGuide ()
	{
		// The default arguments give empty prefs and an unfinished guide, so the start click opens
		// the tutorial and not a round.
		Play.Start ();
		Play.Click ("StartSprite");
	}

	[Fact]
	public void FirstStartOpensTheTutorialWithTheHandOnTheNextSide ()
	{
		StartGuide ();
		Assert.True (Play.Shown ("techUI"));
		Assert.False (Play.Shown ("gameplayUI"));
		Assert.True (HandShown (Hand (Play.NextSide ())));
		Assert.False (HandShown (Hand (Play.Other (Play.NextSide ()))));
		// The tutorial uses no ball: five remain, the same as on a fresh main menu, while a real
		// round leaves four.
		Assert.Equal (5, Play.Game.GetRemainBalls ());
	}

	[Fact]
	public void RightTapsShowSuccessAndTheNextHandWrongOnesOnlyPrompt ()
	{
		StartGuide ();
		DirectionType side = Play.NextSide ();
		// A tap on the wrong side leaves the tutorial open and the counter at zero.
		Play.Tap (Play.Other (side));
		Assert.True (Play.Shown ("techUI"));
		Assert.Equal (0, Play.Game.Guide_HandleNum);

		Play.Tap (side);
		string success = side == DirectionType.LEFT ? "leftSuccessLabel" : "rightSuccessLabel";
		Assert.Equal ("Great!", Play.Text (success));
		Assert.Equal (1, Play.Game.Guide_HandleNum);
		DirectionType next = Play.NextSide ();
		Assert.True (HandShown (Hand (next)));

		// A click on the collider of the other side shows the prompt where the finger is.
		Assert.False (Play.LabelShown ("PromptSprite"));
		// With next LEFT, the right collider is clicked and the prompt is expected at x 180,
		// compared to one decimal place.
		Play.Click (next == DirectionType.LEFT ? "rightColiderSprite" : "leftColiderSprite");
		Transform prompt = Object.FindObjectsOfType<UILabel> ().Single (l => l.gameObject.name == "PromptSprite").transform;
		Assert.Equal (next == DirectionType.LEFT ? 180 : -180, prompt.position.x, 1);
	}

	static void Learn ()
	{
		// The check runs before each tap, so the confirmation must not appear until after the
		// sixth right tap.
		for (int i = 0; i < 6; i++) {
			Assert.False (Play.Shown ("GuideConfirmUI"));
			Play.Tap (Play.NextSide ());
		}
	}

	[Fact]
	public void AfterMoreThanFiveRightTapsTheConfirmationStartsARealRound ()
	{
		StartGuide ();
		Learn ();
		Assert.True (Play.Shown ("GuideConfirmUI"));
		Assert.Contains (Object.FindObjectsOfType<UIEventListener> (), l => l.gameObject.name == "LearnedSprite");
		Assert.Equal ("You've got it!", Play.Text ("titleLabel"));
		Assert.Equal ("Start game", Play.Text ("startLabel"));
		Assert.Equal ("Learn again", Play.Text ("againLabel"));

		Play.Click ("startGameButton");
		Assert.False (Play.Shown ("techUI"));
		Assert.False (Play.Shown ("GuideConfirmUI"));
		Assert.True (Play.Shown ("gameplayUI"));
		Assert.False (Play.Game.IsGuide ());
		Play.Tap (Play.NextSide ());
		Assert.Equal ("1", Play.Text ("NowScore"));

		// A restart on the kept prefs goes straight to gameplay, so finishing the tutorial has
		// been stored.
		Play.Start (fresh: false);
		Play.Click ("StartSprite");
		Assert.True (Play.Shown ("gameplayUI"));
	}

	[Fact]
	public void TheLearnedSpriteAlsoStartsARealRound ()
	{
		StartGuide ();
		Learn ();
		Play.Click ("LearnedSprite");
		Assert.True (Play.Shown ("gameplayUI"));
		Assert.False (Play.Shown ("techUI"));
		Assert.False (Play.Game.IsGuide ());
	}

	[Fact]
	public void LearnAgainStartsTheLessonOverFromItsFirstPanel ()
	{
		StartGuide ();
		Learn ();
		Play.Click ("againLearnButton");
		Assert.False (Play.Shown ("GuideConfirmUI"));
		Assert.Equal (0, Play.Game.Guide_HandleNum);
		Assert.True (HandShown (Hand (Play.NextSide ())));
		// After Learn again, the learned sprite is gone until the lesson is finished a second
		// time.
		Assert.DoesNotContain (Object.FindObjectsOfType<UIEventListener> (), l => l.gameObject.name == "LearnedSprite");
		// The second lesson again needs six right taps before the confirmation appears.
		Learn ();
		Assert.True (Play.Shown ("GuideConfirmUI"));
	}
}
