/// <summary>
/// Holds the string that GameState.GetName returns as its state name.
/// </summary>
public class StateNames
{
    public StateNames()
    {
    }

    public static string GameState = "GameState";
}
