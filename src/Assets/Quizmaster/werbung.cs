using UnityEngine;

// Werbung (Banner, Interstitial). Hier gibt es kein Werbe-Netzwerk: die Klasse merkt sich nur, ob Werbung an ist;
// ein Interstitial schliesst sofort, show_interstitial bleibt nie gesetzt, das Spiel geht weiter.
public class werbung {

	public static bool 			show_interstitial 	= false;
	public static bool 			ads_an 				= true;
	public static bool 			banner_an 			= false;


	// nach dem Kauf: keine Werbung mehr
	public static void Show_Ads (bool an) {
		ads_an 				= an;
		if (!an) banner_an 	= false;
	}

	public static void Show_Banner (bool an) {
		banner_an 			= an && ads_an;
	}

	public static void Init_Interstitial () {
		show_interstitial 	= false;
	}
}
