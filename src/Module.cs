public interface Module
{
	string GetName ();

	void SubscribeEvents (EventSystem eventSystem);
}

public interface DataModule : Module
{
}

public interface ViewModule : Module
{
	/// <summary>Builds the view and returns its root object.</summary>
	UnityEngine.GameObject OnCreate ();

	void OnOpen ();

	void OnClose ();
}

public interface ILanguage
{
	void OnLanguageChange (LanguageType languageType);
}
