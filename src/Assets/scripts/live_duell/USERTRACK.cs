/*
 * Maps the running platform to a device name and prefixes it to the tracked event name, logging it
 * in debug mode; for device names "iphone", "ipad" or "android", it passes the event to
 * Call_WebView, which builds an android_asset html path from device and event.
 */
using UnityEngine;

public class USERTRACK : MonoBehaviour {
	
	static bool hideWebView = true;
	
	void Start() {
	}
	
	static void Make_WebView(){
		Debug.Log("Make_Android_WebView()");
		string path = System.IO.Path.Combine("file:///android_asset/", "test.html");
	}
	
	static void Close_WebView(){	
	}
	
	static void Call_WebView(string file, string device){
		
		if (quiz_main.DEBUG_ON) Debug.Log("Call_WebView() "+file);
		
		string path;
		path = "file:///android_asset/"+device+"."+file+".html";
	}
	
	public static void TrackData(string was){
		
		string device="test";
		
		if (Application.platform == RuntimePlatform.WindowsWebPlayer							){device="windows.webplayer";}
		if (Application.platform == RuntimePlatform.WindowsPlayer								){device="windows";}
		if (Application.platform == RuntimePlatform.OSXWebPlayer							){device="osx.webplayer";}
		if (Application.platform == RuntimePlatform.OSXPlayer								){device="osx";}
		// On iOS the name comes from utils.GetIOS_Device, so only its values "iphone" or "ipad"
		// reach Call_WebView.
		if (Application.platform == RuntimePlatform.IPhonePlayer								){device=utils.GetIOS_Device();}
		if (Application.platform == RuntimePlatform.Android									){device="android";}
		string event_name=device+"."+was;

		if (quiz_main.DEBUG_ON){ Debug.Log("*** Analytics: "+event_name);	}
			
		if (device=="iphone" || device=="ipad" || device=="android"){
			Call_WebView(was,device);
			return;
		}

	}
}
