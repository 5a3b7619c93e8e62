/*
 * Loads the translation pairs that _LOCA looks up, either from an in_game.txt in a _LOCA folder
 * beside the data folder or from a Resources text asset chosen by the selected language.
 * Init_Language must run first: it picks the source, sets lang_pfad, and one of the two loaders
 * fills lang_variable and lang_uebersetzung as parallel arrays.
 */
using UnityEngine;
using System.IO;


public class LANG : MonoBehaviour 
{
	public static string   sel_language;
	private static 	string[] can_lang 	= new string[]{"english",      	"german"};

	/// <summary>
	/// Entries occupy indexes 1 to lang_anzahl and slot 0 stays unused, so at most 999 pairs fit.
	/// </summary>
	public static string[] 	lang_variable 		= new string[1000];
	public static string[] 	lang_uebersetzung 	= new string[1000];
	public static int 		lang_anzahl = 0;


	public static string lang_pfad;
	private static Font 	fntGUI;

	public static bool external_loca;

	//--------------------------------------------------------------------------------------
	public static void Init_Language()
	{
		// EXTERNAL Language _LOCA/in_game.txt

		external_loca = false;
		string pfad =  Directory.GetParent(Application.dataPath) + "/_LOCA";


		if (quiz_main.DEBUG_ON) Debug.Log("Check External Loca: " + pfad);

		if (System.IO.File.Exists(pfad + "/in_game.txt"))
		{
			if (quiz_main.DEBUG_ON) Debug.Log("_LOCA found!");
			external_loca = true;
			lang_pfad = pfad;
			GetLanguageExternal();
			// EXTERNAL wird geladen
			return;
		}

		// keine externe Language


		// vom Player holen:
		sel_language = PlayerPrefs.GetString ("language", string.Empty);

		// With no stored choice the system language is used in lower case, so "German" becomes
		// "german", matching the can_lang spelling.
		if (sel_language == string.Empty) 
		{
			sel_language = Application.systemLanguage.ToString ().ToLower ();
			if (quiz_main.DEBUG_ON) Debug.Log("sel_language: " + sel_language);
		}

		bool found = false;
		// prüfen ob Sprache nicht zu der Sprache das Handy´s passt
		for (int i=0; i<can_lang.Length; i++)
		{
			if (sel_language == can_lang[i])
			{
				found =true;
			}
		}
		// wenn handy sprache nicht in der Liste, dann Englisch!
		if (found == false) sel_language = "english";

		// germany!
		sel_language = "german";

		// The choice is stored so later starts read it from PlayerPrefs.
		PlayerPrefs.SetString ("language",  sel_language);


		// Language Objektpfad
		lang_pfad = sel_language;

		if (quiz_main.DEBUG_ON) Debug.Log("language: " + sel_language);
		GetLanguage();
	}
	//--------------------------------------------------------------------------------------
	public static string _LOCA(string was)
	{
		string t = string.Empty;

		// Linear search from index 1, ignoring case; the first match wins and each '#' becomes a
		// line break. With no match, or an empty translation, the key is returned upper-cased, so
		// "start" gives "START".
		for (int i=1; i<=lang_anzahl; i++)
		{
			if (lang_variable[i].ToLower() == was.ToLower())
			{
				t = lang_uebersetzung[i].ToString();
				t = t.Replace("#", "\n");
				break;
			}
		}

		if (t == string.Empty) t = was.ToUpper();
		return t;
	}
	//--------------------------------------------------------------------------------------
	static void GetLanguage()
	{
		lang_anzahl = 0;
		string pfad;
		pfad = "_LOCA/" + lang_pfad + "/in_game";

		// Pfad entspricht Sprache

		TextAsset datei = Resources.Load(pfad) as TextAsset;
		// Resources.Load takes the path without extension, here _LOCA/<language>/in_game.
		string[] rows = datei.text.Replace("\r", "").Split ("\n"[0]);

		
		for (int i=0; i<rows.Length; i++)
		{
			// A row counts only if it is longer than three characters and has a ';'; only the
			// first two columns are kept.
			if (rows[i].Length >3 && rows[i].Contains(";"))
			{
				string[] cols = rows[i].Split (";"[0]);
				lang_anzahl++;
				lang_variable[lang_anzahl] = cols[0];
				lang_uebersetzung[lang_anzahl] = cols[1];
			}	
		}
		if (quiz_main.DEBUG_ON) Debug.Log("lang_anzahl: " +  lang_anzahl);
	}
	//--------------------------------------------------------------------------------------
	static void GetLanguageExternal()
	{
		lang_anzahl = 0;
		// Fresh arrays drop any pairs loaded before.
		lang_variable = 		new string[1000];
		lang_uebersetzung = 	new string[1000];


		string pfad = lang_pfad + "/in_game.txt";
		string t = System.IO.File.ReadAllText(pfad);
		
		string[] rows = t.Replace("\r", "").Split ("\n"[0]);

		for (int i=0; i<rows.Length; i++)
		{
			if (rows[i].Length >3 && rows[i].Contains(";"))
			{
				string[] cols = rows[i].Split (";"[0]);
				lang_anzahl++;
				lang_variable[lang_anzahl] = cols[0];
				lang_uebersetzung[lang_anzahl] = cols[1];
			}	
		}
	}
}
