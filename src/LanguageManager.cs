/*
 * Resolves localized strings from a comparison table and picks a starting language from the
 * device. Text lookups take a language type and an id, or fall back to the language module's
 * current language. On first login, the system language is mapped to a language type and announced
 * once as an event.
 */
using UnityEngine;
using LocalModels.Bean;
public class LanguageManager
{
	/// <summary>
	/// Fetched anew from the data module manager on every access, so reads and the IsFirstLogin
	/// write go to whatever module is registered under the language name.
	/// </summary>
	static LanguageDataModule GetLanguageDataModule { 
		get { return Singleton<DataModuleManager>.GetSingleton ().GetDataModule<LanguageDataModule> (DataNames.LANGUAGE); } 
	}

	/// <summary>
	/// Fetches the table row for id, then returns the column that matches languageType; a type
	/// without its own case falls back to the english column, e.g. an unlisted type with id 5
	/// yields row 5's english text.
	/// </summary>
	public static string GetInfoByID (LanguageType languageType, int id)
	{
		string result = string.Empty;
		Language_ComparisonTable ct = Singleton<LocalModels.LocalModelManager>.GetSingleton ().GetLanguage_ComparisonTableModelInstance ().GetElementById (id);
		switch (languageType) {
		case LanguageType.ENGLISH:
			result = ct.english;
			break;
		case LanguageType.CHINESE:
			result = ct.chinese;
			break;
		case LanguageType.ITALIAN:
			result = ct.italian;
			break;
		case LanguageType.SPANISH:
			result = ct.spanish;
			break;
		case LanguageType.TURKISH:
			result = ct.turkish;
			break;
		case LanguageType.THAI:
			result = ct.thai;
			break;
		case LanguageType.INDIA:
			result = ct.india;
			break;
		case LanguageType.PORTUGUESE:
			result = ct.portuguese;
			break;
		case LanguageType.GERMAN:
			result = ct.german;
			break;
		case LanguageType.RUSSIAN:
			result = ct.russian;
			break;
		case LanguageType.JAPANESE:
			result = ct.japanese;
			break;
		case LanguageType.KOREAN:
			result = ct.korean;
			break;
		default:
			result = ct.english;
			break;
		}
		return result;
	}

	public static string GetInfoByID (int id)
	{
		// Uses the module's CurrentLanguage, so the same id can return different text once that
		// value changes.
		return GetInfoByID (GetLanguageDataModule.CurrentLanguage, id);
	}

	/// <summary>
	/// 首次登录根据语言切换
	/// </summary>
	public static void SetLanguageForFirstLogin ()
	{
		// Runs only while the module's first-login flag is set; the flag is cleared at the end, so
		// later calls do nothing.
		if (GetLanguageDataModule.IsFirstLogin) {
			LanguageType lanType = LanguageType.ENGLISH;
			switch (Application.systemLanguage) {
			case SystemLanguage.English:
				lanType = LanguageType.ENGLISH;
				break;
			case SystemLanguage.Italian:
				lanType = LanguageType.ITALIAN;
				break;
			case SystemLanguage.Spanish:
				lanType = LanguageType.SPANISH;
				break;
			case SystemLanguage.Turkish:
				lanType = LanguageType.TURKISH;
				break;
			case SystemLanguage.Thai:
				lanType = LanguageType.THAI;
				break;
			// An Indonesian system language is mapped to the INDIA type.
			case SystemLanguage.Indonesian:
				lanType = LanguageType.INDIA;
				break;
			case SystemLanguage.Portuguese:
				lanType = LanguageType.PORTUGUESE;
				break;
			// Both the generic and the simplified Chinese settings map to CHINESE; any system
			// language without a case gets English.
			case SystemLanguage.Chinese:
				lanType = LanguageType.CHINESE;
				break;
			case SystemLanguage.ChineseSimplified:
				lanType = LanguageType.CHINESE;
				break;
			case SystemLanguage.German:
				lanType = LanguageType.GERMAN;
				break;
			case SystemLanguage.Russian:
				lanType = LanguageType.RUSSIAN;
				break;
			case SystemLanguage.Japanese:
				lanType = LanguageType.JAPANESE;
				break;
			case SystemLanguage.Korean:
				lanType = LanguageType.KOREAN;
				break;
			default:
				lanType = LanguageType.ENGLISH;
				break;
			}

			// The choice is broadcast as an event carrying the type rather than stored here; the
			// flag is cleared only after the dispatch returns.
			Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_CHANGE_LANGUAGE, lanType));
			GetLanguageDataModule.IsFirstLogin = false;
		}
	}
}
