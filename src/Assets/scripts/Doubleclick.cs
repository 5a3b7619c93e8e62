/*
 * Downloads an advertisement snippet over HTTP, wraps it in a small HTML page in the persistent
 * data folder and works out a banner rectangle scaled to the screen width. Make_AD is a coroutine:
 * it puts a random number into the request URL, waits for the WWW download and on success hands
 * the text to Create_Page, which writes ad.html and calls View_Page. Click_Action opens a store
 * page through Application.OpenURL.
 */
using UnityEngine;
using System.Collections;

public class DBLCLICK : MonoBehaviour 
{
	static int my_random;
	static string my_adPos = "bottom"; // top / bottom
	static Rect saveRect;
	static string b320x50 = "http://ad.de.doubleclick.net/NETWORK_CODE/adj/IOS_AD_UNIT/AD_SLOT.inpage;sz=320x50;pos=1;vpos=1;zz=320x50;u=pos=1,vpos=1,tile=1,zz=320x50,tile=1;ord=[RANDOM]?";
	
	static string and_link = "http://ad.de.doubleclick.net/NETWORK_CODE/adj/ANDROID_AD_UNIT/AD_SLOT.inpage;sz=468x78;pos=1;vpos=1;zz=468x78;u=pos=1,vpos=1,tile=1,zz=468x78,tile=1;ord=[RANDOM]?";

	void Update()
	{
	}
	
	public static void Init()
	{
		Debug.Log("dpi: " + Screen.dpi);
		Make_WebView();
	}

	/// <summary>
	/// Has to be started with StartCoroutine; the yield waits until the download finishes.
	/// </summary>
	public static IEnumerator Make_AD()
	{
		string ad_link = and_link;
		ad_link = b320x50;
		// The integer overload excludes the upper bound, so the number is 100000 to 999998, always
		// six digits.
		my_random = Random.Range(100000, 999999);
		ad_link = ad_link.Replace("[RANDOM]", my_random.ToString());
		
		Debug.Log("URL: " + ad_link);
		
		WWW www = new WWW(ad_link);
		yield return www;
		
		try{
			// On a download error it logs and ends without writing a page.
			if (www.error != null)
			{
				
				Debug.Log("WWW ERROR " + www.error + "  " + www.text);
				yield break;
			}
		}catch (System.Exception ex) {
			Debug.Log(ex.ToString());
		}
		
		Create_Page(www.text);
	}

	static void Create_Page(string data)
	{
		string path = Application.dataPath + "/../save/ad.html";
		path = Application.persistentDataPath + "/ad.html";
		Debug.Log("path: " + path);
		
		// Overwrites ad.html each time; the downloaded text goes in as is, inside a div pinned to
		// the top-left corner.
		System.IO.StreamWriter writer = new System.IO.StreamWriter(path);
		writer.Write("<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.01//EN'>");
		
		writer.Write("<html><head><title></title>\n");
		writer.Write("<meta name='viewport' content='width=device-width, initial-scale=1.0, user-scalable=no'>\n");
		writer.Write("<style type='text/css'>\n");
		writer.Write("#rand {left:0px;top:0px;position:absolute;}\n");
		writer.Write("</style>\n");
		writer.Write("</head><body>\n");
		writer.Write("<div id='rand'>\n");
		writer.Write(data + "\n");
		writer.Write("</div>\n");
		writer.Write("</body></html>\n");
		writer.Close();

		View_Page();
		
	}
	
	public static void View_Page()
	{
		// Height is the screen width over 6.4, the 320:50 banner ratio; a 640-pixel-wide screen
		// gives frak 2, h 100 and b 1280.
		float f = 6.4f;
		string path = "file://" + Application.persistentDataPath + "/ad.html";
		float frak = Screen.width/320f;

		float b = Screen.width * frak;
		float h = Screen.width/f;
		float xpos = 0;
		float ypos = 0;
		// For the bottom position ypos is the screen height minus the banner height.
		if (my_adPos == "bottom") ypos = Screen.height - h;
		
		Debug.Log("filePath: " + path);
		Debug.Log("screen.width: " + Screen.width);
		saveRect = new Rect(0, 0, (int)b, (int)h);

	}
	

	public static void Make_WebView()
	{
		Debug.Log("Make_Android_WebView()");

		string path = "file://" + Application.persistentDataPath + "/ad.html";
		Debug.Log("filePath: " + path);

	}
	
	public static void Hide_WebView()
	{
		
	}

	static void Close_WebView()
	{
	}
	
	public static void Call_WebView(string file)
	{
		Debug.Log("Call_WebView() " + file);

		 
		string path = "file:///android_asset/" + file + ".html";
	}

	static void Click_Action()
	{
		Debug.Log("Clck_Action()");
		Application.OpenURL("market://details?id=com.rendafen.mathequiz");
	}

	
}
