/*
 * Keeps the data modules by the name each reports, so others fetch them with GetDataModule;
 * DataNames holds those names. Registering also subscribes the module's events once.
 */
using System.Collections.Generic;

public class DataNames
{
	public static string GameDataModule = "GameDataModule";
	public static string LANGUAGE = "LanguageDataModule";
	public static string AUDIO = "AudioDataModule";
	public static string SHARE = "ShareDataModule";
	public static string SONG = "SongDataModule";
}

public class DataModuleManager
{
	Dictionary<string, DataModule> m_modules = new Dictionary<string, DataModule> ();

	/// <summary>A module is registered once, and its events subscribed then.</summary>
	public void RegisterDataModule (DataModule module)
	{
		// A second module with a name already taken is dropped, so its events are never subscribed
		// twice.
		if (m_modules.ContainsKey (module.GetName ())) {
			return;
		}
		m_modules [module.GetName ()] = module;
		module.SubscribeEvents (Singleton<EventSystem>.GetSingleton ());
	}

	public T GetDataModule<T> (string name) where T : class, DataModule
	{
		DataModule module;
		// An unknown name and a module of another type both give null.
		m_modules.TryGetValue (name, out module);
		return module as T;
	}
}
