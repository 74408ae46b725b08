/// <summary>
/// The text columns of the language table; ENGLISH is also the stored default.
/// </summary>
public enum LanguageType
{
	ENGLISH = 0,
	CHINESE,
	ITALIAN,
	SPANISH,
	TURKISH,
	THAI,
	INDIA,
	PORTUGUESE,
	GERMAN,
	RUSSIAN,
	JAPANESE,
	KOREAN,
}

/// <summary>
/// Row ids of the language table.
/// </summary>
public enum LanguageID
{
	TOP_START_LABEL = 13,
	Game_游戏 = 14,
	BestScore = 15,
	PROMPT = 16,
	LEARNED_CONFIRM_BUTTON = 17,
	START_GAME = 18,
	AGAIN_LEARN = 19,
	Remain = 20,
	Video = 21,
}

public enum DirectionType
{
	NONE,
	LEFT,
	RIGHT,
}

public enum CoroutineManagerType
{
	SHAREVIEWMODULE,
}
