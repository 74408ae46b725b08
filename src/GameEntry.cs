using UnityEngine;

/// <summary>
/// The game's start, as the engine finds it in the first scene: registers the modules and views,
/// sets the skins and the first-login language, opens the main menu and enters the game state.
/// </summary>
public class GameEntry : MonoBehaviour
{
	void Start ()
	{
		DataModuleManager data = Singleton<DataModuleManager>.GetSingleton ();
		data.RegisterDataModule (new GameDataModule ());
		data.RegisterDataModule (new LanguageDataModule ());
		data.RegisterDataModule (new AudioDataModule ());
		data.RegisterDataModule (new ShareDataModule ());
		data.RegisterDataModule (new SongDataModule ());

		ViewModuleManager views = Singleton<ViewModuleManager>.GetSingleton ();
		views.RegisterViewModule (new MainViewModule ());
		views.RegisterViewModule (new SettingViewModule ());
		views.RegisterViewModule (new GamePlayViewModule ());
		views.RegisterViewModule (new GuideViewModule ());
		views.RegisterViewModule (new GuideConfirmViewModule ());
		views.RegisterViewModule (new ReportViewModule ());
		views.RegisterViewModule (new ShareViewModule ());

		Singleton<SkinManager>.GetSingleton ().SetSkinPool (ResourcesManager.Load<GameObject> ("Prefab/SkinPool").GetComponent<SkinPool> ());
		LanguageManager.SetLanguageForFirstLogin ();
		views.OpenView (ViewNames.MainViewModule);

		GameApp app = Singleton<GameApp>.GetSingleton ();
		app.AddState (new GameState ());
		app.EnterState (StateNames.GameState);
	}

	void Update ()
	{
		Singleton<SkinManager>.GetSingleton ().Update ();
	}
}
