/*
 * Tests a real round. StartRound marks the guide done, so the start click uses a ball and begins
 * play. Taps on the next road's side raise the distance. A long run checks that roads are reused,
 * that the level rises and that the skin colour changes. The phantom-colour test sets the skin id
 * directly, without playing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	static void StartRound ()
	{
		Play.Start (guideDone: true);
		Play.Click ("StartSprite");
	}

	[Fact]
	public void StartingARoundUsesABallAndShowsLevelOneAtDistanceZero ()
	{
		StartRound ();
		// Five starting balls minus the one this round used.
		Assert.Equal (4, Play.Game.GetRemainBalls ());
		Assert.Equal (1, Play.Game.GetPlayTimes ());
		Assert.False (Play.Shown ("mainUI"));
		Assert.Equal ("Lv1", Play.Text ("NowLv"));
		Assert.Equal ("0", Play.Text ("NowScore"));
	}

	[Fact]
	public void TheRightSideMovesOnAndPlaysATheWrongSideEndsTheRound ()
	{
		StartRound ();
		Play.Output ();
		Play.Tap (Play.NextSide ());
		Assert.Equal ("1", Play.Text ("NowScore"));
		Assert.Contains ("sound: duijie", Play.Output ());
		Play.Tap (Play.NextSide ());
		Assert.Equal ("2", Play.Text ("NowScore"));

		// Exactly on the centre line nothing happens.
		EngineHost.Tap (Screen.width / 2, 600);
		Assert.Equal ("2", Play.Text ("NowScore"));

		Play.Tap (Play.Other (Play.NextSide ()));
		Assert.False (Play.Shown ("gameplayUI"));
		Assert.True (Play.Shown ("ReportUI"));
		Assert.Equal ("2", Play.Text ("ScoreNumber"));

		// No round is on: taps do nothing.
		Play.Tap (DirectionType.LEFT);
		Play.Tap (DirectionType.RIGHT);
		Assert.True (Play.Shown ("ReportUI"));
		// After the round ends, the taps on the report leave the distance at 2.
		Assert.Equal (2, Play.Game.Distance);
	}

	[Fact]
	public void ALongRoundRecyclesTheMapRaisesTheLevelAndRecoloursTheRoads ()
	{
		StartRound ();
		// The expected colours come from the skin pool's data and not from fixed values.
		SkinPool pool = Singleton<SkinManager>.GetSingleton ().GetSkinPool;
		Color firstSkin = pool.m_skingDatas.First (s => s.m_skinID == 1).m_roadColor;
		Color secondSkin = pool.m_skingDatas.First (s => s.m_skinID == 2).m_roadColor;
		Assert.Equal (firstSkin, pool.m_baseRoad.color);
		UITweener banner = Object.FindObjectsOfType<UILabel> ().Single (l => l.gameObject.name == "LvLabel1").GetComponent<UITweener> ();
		Assert.False (banner.enabled);
		bool bannerSeen = false;
		for (int i = 0; i < 100; i++) {
			Play.Tap (Play.NextSide ());
			// The count stays at eight however far the ball goes, so roads are reused and not
			// added.
			Assert.Equal (8, Play.Roads ().Length);
			// The road the ball left is a plain road again.
			Assert.Single (Play.Roads (), r => r.material == pool.m_baseCurrentRoad);
			// bannerSeen limits these checks to the first tap that reaches level 2.
			if (Play.Game.Lev == 2 && !bannerSeen) {
				bannerSeen = true;
				Assert.Equal ("Lv2", Play.Text ("NowLv"));
				Assert.Equal ("2", Play.Text ("LvLabel2"));
				Assert.True (banner.enabled);
				// The recolour needs time: after two seconds, only the red and green channels are
				// compared, within 0.01.
				EngineHost.Wait (2);
				Assert.True (System.Math.Abs (secondSkin.r - pool.m_baseRoad.color.r) < 0.01f && System.Math.Abs (secondSkin.g - pool.m_baseRoad.color.g) < 0.01f);
				Assert.Single (Object.FindObjectsOfType<Transform> (), t => t.gameObject.name == "Medium");
			}
		}
		Assert.Equal (100, Play.Game.Distance);
		Assert.True (bannerSeen);
		Assert.True (Play.Game.Lev > 2);
	}

	[Fact]
	public void PhantomColourIsTheCurrentSkinsOrWhite ()
	{
		Play.Start ();
		SkinManager skins = Singleton<SkinManager>.GetSingleton ();
		skins.CurrentId = 2;
		Assert.Equal (skins.GetSkinPool.m_skingDatas.First (s => s.m_skinID == 2).m_currentPhantomColor, skins.GetPhantomColor ());
		// The test expects id 42 to have no skin data, which gives white.
		skins.CurrentId = 42;
		Assert.Equal (Color.white, skins.GetPhantomColor ());
	}
}
