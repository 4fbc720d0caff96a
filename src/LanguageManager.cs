/*
 * Keeps one persistent instance that serves localized strings in English or Russian. Awake picks
 * the language saved under the Language preference, then parses both XML string tables from
 * Resources into dictionaries. GetString looks a key up in the table of the current language, and
 * ChangeLanguage flips that choice and saves it.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LanguageManager : MonoBehaviour {

	static LanguageManager instance = null;

	public enum Language {EN, RU};
	TextAsset Xml_en, Xml_ru;
	Dictionary<string, string> dic_en, dic_ru;

	public Language CurrentLanguage;

	public static LanguageManager Instance{
		get{ return instance; }
	}

	void Awake () 
	{
		// A second copy that arrives with a newly loaded scene destroys itself, so the first
		// instance and its dictionaries survive across scenes.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);

		// Any saved value other than RU, including a missing one, falls back to English.
		switch (SPlayerPrefs.GetString("Language", "EN")) {
			case "EN":
				CurrentLanguage = Language.EN;
				break;
			case "RU":
				CurrentLanguage = Language.RU;
				break;
			default:
				CurrentLanguage = Language.EN;
				break;
		}

		Xml_en = Resources.Load("Languages/en/strings") as TextAsset;
		Xml_ru = Resources.Load("Languages/ru/strings") as TextAsset;
		dic_en = new Dictionary<string, string>();
		dic_ru = new Dictionary<string, string>();
		FillDictionaries();
	}

	void FillDictionaries(){
		var doc = new XmlDocument();
		// Clearing the resolver stops the parser from fetching external DTDs or entities.
		doc.XmlResolver = null;
		doc.LoadXml(Xml_en.text);
		XmlNodeList messageNodesEn = doc.GetElementsByTagName("string");

		// Each string element must carry a name attribute; a repeated name makes Dictionary.Add
		// throw.
		foreach(XmlNode n in messageNodesEn)
			dic_en.Add(n.Attributes["name"].Value, n.InnerText);

		doc.LoadXml(Xml_ru.text);
		XmlNodeList messageNodesRu = doc.GetElementsByTagName("string");
		foreach(XmlNode n in messageNodesRu)
			dic_ru.Add(n.Attributes["name"].Value, n.InnerText);
	}

	/// <summary>
	/// An unknown key returns an empty string and logs a warning instead of throwing.
	/// </summary>
	public string GetString(string key){
		string value = string.Empty;
		switch (CurrentLanguage) {
			case Language.EN:
				try{
					value = dic_en [key];
				}catch{
					value = string.Empty;
					Debug.LogWarning ("Не найден ключ в словаре");
				}
			break;
			case Language.RU:
				try{
					value = dic_ru [key];
				}catch{
					value = string.Empty;
					Debug.LogWarning ("Не найден ключ в словаре");
				}
			break;
		}		
		return value;
	}

	/// <summary>
	/// Only the stored choice changes; callers must refresh the text on screen themselves, as the
	/// main menu does through SetText.
	/// </summary>
	public void ChangeLanguage(){
		switch (Instance.CurrentLanguage) {
			case Language.EN:
				SPlayerPrefs.SetString ("Language", "RU");
				CurrentLanguage = Language.RU;
				break;
			case Language.RU:
				SPlayerPrefs.SetString ("Language", "EN");
				CurrentLanguage = Language.EN;
				break;
		}
	}

}
