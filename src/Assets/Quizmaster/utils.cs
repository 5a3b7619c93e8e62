using UnityEngine;

// Kleine Helfer fuer alle Screens: Maus-Klick in Rect, Klick-Sound, Sound an/aus, Geraet.
public class utils {

	public static bool 			sound_an 			= true;


	// Klick in diesem Frame innerhalb von r (GUI-Koordinaten, y von oben); leeres Rect = nie
	public static bool MausRect (Rect r) {
		if (r.width <= 0 || r.height <= 0) return false;
		if (!Input.GetMouseButtonDown(0)) return false;

		Vector2 pos 		= new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		return r.Contains(pos);
	}


	// Klick-Feedback
	public static void Init_FX () {
		Klang("click");
	}

	public static void Update_FX () {
	}

	public static void Draw_FX () {
	}


	// spielt sound/<name> aus den Resources, nur wenn Sound an
	public static void Klang (string name) {
		if (!sound_an) return;

		AudioClip clip 		= Resources.Load("sound/" + name) as AudioClip;
		if (clip != null) AudioSource.PlayClipAtPoint(clip, Vector3.zero);
	}


	public static void Get_Sound () {
		sound_an 			= PlayerPrefs.GetInt("sound_an", 1) == 1;
	}

	public static void Set_Sound () {
		PlayerPrefs.SetInt("sound_an", sound_an ? 1 : 0);
		PlayerPrefs.Save();
	}


	// Passwort-Maske
	public static string Scramble (string text) {
		if (text == null) return string.Empty;
		return new string('*', text.Length);
	}


	// Rect, um bmp bildschirmfuellend (Seitenverhaeltnis bleibt, zentriert) zu zeichnen
	public static Rect Make_FullScreen (Texture2D bmp) {
		if (bmp == null || bmp.width == 0 || bmp.height == 0) return new Rect(0, 0, Screen.width, Screen.height);

		float scale 		= Mathf.Max((float)Screen.width / bmp.width, (float)Screen.height / bmp.height);
		float w 			= bmp.width * scale;
		float h 			= bmp.height * scale;
		return new Rect((Screen.width - w) / 2f, (Screen.height - h) / 2f, w, h);
	}


	public static string Get_Device () {
		switch (Application.platform) {
			case RuntimePlatform.IPhonePlayer: 			return "ios";
			case RuntimePlatform.Android: 				return "android";
			case RuntimePlatform.WindowsWebPlayer:
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WebGLPlayer: 			return "web";
			case RuntimePlatform.XboxOne: 				return "xbox";
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsEditor: 		return "windows";
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.OSXEditor: 			return "osx";
			default: 									return "pc";
		}
	}

	public static string GetIOS_Device () {
		return is_iPad() ? "ipad" : "iphone";
	}

	// iPad: Seitenverhaeltnis 3:4, iPhone schmaler
	public static bool is_iPad () {
		float ratio 		= (float)Mathf.Min(Screen.width, Screen.height) / Mathf.Max(Screen.width, Screen.height);
		return ratio > 0.7f;
	}
}
