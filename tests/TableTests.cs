/*
 * Tests lookups in the loaded data tables: texts by language, the cap on wave ids, random obstacle
 * groups, the order of song tones, and the skin for each level. Each test starts the game first,
 * so the singletons and tables are loaded.
 */
using System.Collections.Generic;
using System.Linq;
using LocalModels.Bean;
using Xunit;

public class TableTests
{
	static SongDataModule Songs {
		get { return Singleton<DataModuleManager>.GetSingleton ().GetDataModule<SongDataModule> (DataNames.SONG); }
	}

	[Fact]
	public void TextsComeFromTheRowInTheAskedOrStoredLanguage ()
	{
		Play.Start ();
		Assert.Equal ("Nuovo record!", LanguageManager.GetInfoByID (LanguageType.ITALIAN, 7));
		Assert.Equal ("신기록!", LanguageManager.GetInfoByID (LanguageType.KOREAN, 7));
		// With no language given, the stored language is used: English after an en-US start, and
		// German once the German button is clicked.
		Assert.Equal ("New best!", LanguageManager.GetInfoByID (7));
		Play.Click ("AudioBotton");
		Play.Click ("German");
		Assert.Equal ("Neuer Rekord!", LanguageManager.GetInfoByID (7));
	}

	[Fact]
	public void WavesAreCappedAtTheGuideOrTheTableEnd ()
	{
		Play.Start ();
		int gameId = Play.Game.getConfigData ().GameId;
		Assert.Equal (1, Play.Game.getWaveById (1).ID);
		// Before the guide is saved, ids are capped just below GameId: asking for GameId + 3 gives
		// GameId - 1.
		Assert.Equal (gameId - 1, Play.Game.getWaveById (gameId + 3).ID);

		// After saveGuide the cap moves to the table's end: waves + 5 gives waves, while GameId +
		// 1 is returned as it is.
		Play.Game.saveGuide ();
		int waves = Singleton<LocalModels.LocalModelManager>.GetSingleton ().GetTracklink_waveModelInstance ().GetAllElements ().Count;
		Assert.Equal (gameId + 1, Play.Game.getWaveById (gameId + 1).ID);
		Assert.Equal (waves, Play.Game.getWaveById (waves + 5).ID);
	}

	[Fact]
	public void RandomGroupIsFromTheWaveAndNotTheCurrentOneUnlessItIsTheOnlyOne ()
	{
		Play.Start ();
		Tracklink_wave wave = new Tracklink_wave { obstacleRandomGroup = "4,7" };
		Play.Game.CurGroupId = 4;
		// Each of the 20 picks must be one of the listed groups and must differ from CurGroupId as
		// it was just before the call.
		for (int i = 0; i < 20; i++) {
			int before = Play.Game.CurGroupId;
			int group = Play.Game.getRandomGroupId (wave);
			Assert.Contains (group, new[] { 4, 7 });
			Assert.NotEqual (before, group);
		}
		// A wave of one group keeps that group.
		Assert.Equal (5, Play.Game.getRandomGroupId (new Tracklink_wave { obstacleRandomGroup = "5" }));
		// Asked again while 5 is already current, the single group is still returned.
		Assert.Equal (5, Play.Game.getRandomGroupId (new Tracklink_wave { obstacleRandomGroup = "5" }));
	}

	[Fact]
	public void SongsPlayTheirToneGroupsInOrderThenANewSong ()
	{
		Play.Start ();
		// In the tones column, groups are split by commas and tones within a group by dashes, each
		// mapped to a Pack/Music/duijie path: the group for 1 and 5 gives two paths.
		Songs.RangeSong (1);
		Assert.Equal (new List<string> { "Pack/Music/duijie1", "Pack/Music/duijie5" }, Songs.GetCurrentTonePath ());
		Songs.NextTone ();
		Assert.Equal (new List<string> { "Pack/Music/duijie3" }, Songs.GetCurrentTonePath ());
		// These five steps run past the last tone group of song 1.
		for (int i = 0; i < 5; i++) {
			Songs.NextTone ();
		}
		// After its last group a random song starts from its first group.
		IEnumerable<string> firstGroups = Singleton<LocalModels.LocalModelManager>.GetSingleton ().GetSong_songsModelInstance ().GetAllElements ()
			.Select (s => string.Join (",", s.tones.Split (',') [0].Split ('-').Select (t => "Pack/Music/duijie" + t)));
		// The joined paths must match the first group of some song in the table.
		Assert.Contains (string.Join (",", Songs.GetCurrentTonePath ()), firstGroups);
	}

	[Fact]
	public void LevelSkinIsTheTablesOrTheCurrentOne ()
	{
		Play.Start ();
		SkinManager skins = Singleton<SkinManager>.GetSingleton ();
		Assert.Equal (2, skins.GetMaterialsDatasIDByLevel (2));
		skins.CurrentId = 7;
		// Level 99 has no table entry, so the current skin id 7 is returned.
		Assert.Equal (7, skins.GetMaterialsDatasIDByLevel (99));
	}
}
