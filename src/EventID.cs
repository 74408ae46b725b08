/// <summary>
/// Event ids; const so that handlers can switch on them.
/// </summary>
public class EventID
{
	/// <summary>
	/// Handlers switch on these ids, so two equal values would not compile in a switch that uses
	/// both. Each id is also a key in EventSystem's observer table.
	/// </summary>
	public const int EVEN_CHANGE_LANGUAGE = 1;
	public const int EVEN_UPDATE_REMAINBALLS = 2;
	public const int EVEN_UPDATE_PROGRESSBAR_DISTANCE = 3;
	public const int EVENT_AFTER_LEV_UPDATE = 4;
	public const int EVENT_START_GAME = 5;
	public const int EVENT_CONTINUE_GAME = 6;
	public const int EVENT_GAME_OVER = 7;
	public const int EVENT_JUMP_TO_END = 8;
	public const int EVEN_CLICK_LEFT_COLIDER = 9;
	public const int EVEN_CLICK_RIGHT_COLIDER = 10;
	public const int EVENT_START_GUIDE = 11;
	/// <summary>
	/// This event carries a DirectionType payload: the side of the next track, as GameController
	/// sends it.
	/// </summary>
	public const int EVEN_SHOW_HAND = 12;
	public const int EVEN_ShOW_SUCCESS = 13;
	public const int EVEN_SUCCESS_END = 14;
	public const int EVEN_AGAIN_LEARN = 15;
	public const int EVEN_CLOSE_TUTORIAL = 16;
	public const int PROP_EFFECT_END = 17;
	/// <summary>
	/// This event carries a bool, which AudioDataModule stores as the music switch.
	/// </summary>
	public const int ON_MUSIC = 18;
	public const int REMOVE_POTIONS = 19;
}
