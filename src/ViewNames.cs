/// <summary>
/// Holds the string keys by which views are opened, closed and looked up in ViewModuleManager; each
/// module's GetName returns its entry.
/// </summary>
public class ViewNames {
    public static string MainViewModule = "MainViewModule";
    public static string ReportViewModule = "ReportViewModule";
    public static string GamePlayViewModule = "GamePlayViewModule";
    public static string GuideViewModule = "GuideViewModule";
    public static string GuideConfirmViewModule = "GuideConfirmViewModule";
    public static string SETTING = "SettingViewModule";
    public static string SHARE = "ShareViewModule";
}
