/*
 * Returns the ad, in-app purchase, license and tracking identifier strings for the build's vendor
 * on iOS and Android. Each getter reads quiz_main.my_vendor and checks it against three vendor
 * values. The methods share no state and can be called in any order.
 */
using UnityEngine;
using P31RestKit;


public class client_ID : MonoBehaviour {
	
	// admob banner
	public static string Get_ios_admob_Banner_ID(){
	
		// Starts empty, so a vendor value other than the three tested returns string.Empty. The
		// ifs are not chained with else, but each compares the same enum value against a different
		// member, so at most one assigns.
		string s = string.Empty;
		if (quiz_main.my_vendor == quiz_main.vendor.mirevik) s = "YOUR_ADMOB_IOS_BANNER_ID_1";
		if (quiz_main.my_vendor == quiz_main.vendor.sellania) s = "YOUR_ADMOB_IOS_BANNER_ID_2";	
		if (quiz_main.my_vendor == quiz_main.vendor.history) s = "YOUR_ADMOB_IOS_BANNER_ID_3";		
		return s;
	}
	
	// admob invterstitial
	public static string Get_ios_admob_Interstitials_ID(){
	
		string s = string.Empty;
		if (quiz_main.my_vendor == quiz_main.vendor.mirevik) s = "YOUR_ADMOB_IOS_INTERSTITIAL_ID_1";
		if (quiz_main.my_vendor == quiz_main.vendor.sellania) s = "YOUR_ADMOB_IOS_INTERSTITIAL_ID_2";	
		if (quiz_main.my_vendor == quiz_main.vendor.history) s = "YOUR_ADMOB_IOS_INTERSTITIAL_ID_3";	
		return s;
	}


	// admob banner
	public static string Get_android_admob_Banner_ID(){
	
		string s = string.Empty;
		if (quiz_main.my_vendor == quiz_main.vendor.mirevik) s = "YOUR_ADMOB_ANDROID_BANNER_ID_1";
		if (quiz_main.my_vendor == quiz_main.vendor.sellania) s = "YOUR_ADMOB_ANDROID_BANNER_ID_2";		
		if (quiz_main.my_vendor == quiz_main.vendor.history) s = "YOUR_ADMOB_ANDROID_BANNER_ID_3";			
		return s;
	}
	
	// admob invterstitial
	public static string Get_android_admob_Interstitials_ID(){
	
		string s = string.Empty;
		if (quiz_main.my_vendor == quiz_main.vendor.mirevik) s = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID_1";
		if (quiz_main.my_vendor == quiz_main.vendor.sellania) s = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID_2";
		if (quiz_main.my_vendor == quiz_main.vendor.history) s = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID_3";			
		return s;
	}	

	
	// iap_premium
	public static string Get_AppleReferenceName(){

		// The first two vendors get the same reference name; only the third differs.
		string s = string.Empty;
		if (quiz_main.my_vendor == quiz_main.vendor.mirevik) s = "LiveDuell Premium";
		if (quiz_main.my_vendor == quiz_main.vendor.sellania) s = "LiveDuell Premium";
		if (quiz_main.my_vendor == quiz_main.vendor.history) s = "PREMIUM";
		return s;
	}
	
	/// <summary>
	/// The Apple product ID is shared by the first two vendors, while Get_GoogleProductID below
	/// gives each of the three vendors its own ID.
	/// </summary>
	public static string Get_AppleProductID(){

		string s = string.Empty;
		if (quiz_main.my_vendor == quiz_main.vendor.mirevik) s = "iap_liveduell";
		if (quiz_main.my_vendor == quiz_main.vendor.sellania) s = "iap_liveduell";
		if (quiz_main.my_vendor == quiz_main.vendor.history) s = "iap_history";
		return s;
	}
	
	/// <summary>
	/// Same pattern as the other getters: one literal per vendor, and string.Empty for any other
	/// vendor value.
	/// </summary>
	public static string Get_GoogleKey(){

		string s = string.Empty;
		if (quiz_main.my_vendor == quiz_main.vendor.mirevik) s = "YOUR_GOOGLE_PLAY_LICENSE_KEY_1";
		if (quiz_main.my_vendor == quiz_main.vendor.sellania) s = "YOUR_GOOGLE_PLAY_LICENSE_KEY_2";
		if (quiz_main.my_vendor == quiz_main.vendor.history) s = "YOUR_GOOGLE_PLAY_LICENSE_KEY_3";
		return s;
	}
	
	public static string Get_GoogleProductID(){

		string s = string.Empty;
		if (quiz_main.my_vendor == quiz_main.vendor.mirevik) s = "de.mirevik.liveduell_iap";
		if (quiz_main.my_vendor == quiz_main.vendor.sellania) s = "com.callatec_mobile.liveduell_iap";
		if (quiz_main.my_vendor == quiz_main.vendor.history) s = "com.callatec_mobile.history_iap";
		return s;
	}


	// Google Analytics ID
	public static string Get_TrackingID(){

		string s = string.Empty;
		if (quiz_main.my_vendor == quiz_main.vendor.mirevik) s = "YOUR_TRACKING_ID_1";
		if (quiz_main.my_vendor == quiz_main.vendor.sellania) s = "YOUR_TRACKING_ID_2";
		if (quiz_main.my_vendor == quiz_main.vendor.history) s = "YOUR_TRACKING_ID_3";
		return s;
	}
	
}
