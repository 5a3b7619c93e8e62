using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Only one scene object is expected. Awake stores it in the static instance, and every coroutine
/// and Invoke started from the static methods runs on it.
/// </summary>
public class quiz_main : MonoBehaviour {

	public static quiz_main 		instance;
	/// <summary>
	/// Assigned in the Inspector. OnGUI makes it the active skin at the start of each pass, and the
	/// Draw_ methods then change its label, button and textField styles right before each field
	/// they draw.
	/// </summary>
	public GUISkin 					guiSkin;
	/// <summary>
	/// Number of the current screen. Update and Switch_Draw map each value to an Update_/Draw_
	/// pair, for example 10 to login, 20 to the main menu and 70 to a question. A value with no
	/// case, such as the 0 set by the button_facebook handler in Update_Login, leaves both switches
	/// idle.
	/// </summary>
	public static int 				modus;
	
	/// <summary>
	/// When true, this turns on the Debug.Log traces, the b and h test keys in Update and a red
	/// notice in Start.
	/// </summary>
	public static bool 				DEBUG_ON 					= false;
	
	public enum vendor {mirevik, uig, xoxo, nerd, heute_at, history, sellania};
	public static vendor 			my_vendor 					= vendor.history;

	public enum platform {web, steam, ios, android, windows, osx, facebook, xbox, pc};
	/// <summary>
	/// Build target. It decides the login layout, which purchase path guards invitations and
	/// specials, whether the ad before the finale is skipped, and whether Init_Start opens the game
	/// mode screen (xbox) or login.
	/// </summary>
	public static platform 			my_platform 				= platform.android;
	
	public enum buy {iap, full};
	/// <summary>
	/// A full build marks the purchase as owned in Awake. An iap build calls MY_IAP.Check instead,
	/// and on the web platform it sends the premium buttons to the premium screen.
	/// </summary>
	public static buy 				version_typ 				= buy.iap;
	
	public enum quiz_kat {sport, allgemein, heute_news};
	/// <summary>
	/// Sent as the kat parameter whenever questions are created or fetched.
	/// </summary>
	public static quiz_kat 			my_quiz_kat 				= quiz_kat.heute_news;

	public static 	Texture2D 		bmpAvatarPhoto;				// Avatar Photo
	
	/// <summary>
	/// Init_Start shows the intro slideshow before login only when this is true.
	/// </summary>
	static 			bool 			mit_intro 					= false;
	
	/// <summary>
	/// These three flags are not assigned in this class. Together with the mit_facebook argument of
	/// Init_Login, they choose the login layout with the extra social login button on iOS and
	/// Android.
	/// </summary>
	public static bool 				facebook_ios;
	public static bool 				facebook_android;
	public static bool 				facebook_web;
	
	/// <summary>
	/// The screen that follows the ad break: quiz_frage, finale or auswertung.
	/// Weiter_Nach_Interstitial ignores any other value, so a misspelt name leaves the app on the
	/// ad screen.
	/// </summary>
	public static string 			aktion_nach_interstitial;
	
	public static string 	quiz_url = "https://quiz.example/app/";
	
	/// <summary>
	/// Sent with the service request in Init_Service and shown by the i key in Update.
	/// </summary>
	public static	string 			version_nr 					= "1.4.0";
	/// <summary>
	/// Filled in Awake from utils.Get_Device. The values ios, android and web switch off the
	/// SteamManager scene object.
	/// </summary>
	public static 	string 			DEVICE_STRING;
	
	/// <summary>
	/// Resource names under avatar_intern that a player can choose as a picture avatar. The chosen
	/// name is sent to the server with spaces written as %20, and c_avatar.Make turns %20 back into
	/// spaces before loading it.
	/// </summary>
	public static 	string[] 		avatar_photo 				= {
		
		"schwein_darts",
		
		"schwein_phrase",
		
		"Flag Schweiz",
		"Flag Portugal",
		"Flag Andorra",
		"Ball Gras",
		"Flag Rumaenien",
		"Flag Schweden",
		"Flag San Marino",
		"Flag Weissrussland",
		"Flag Monaco",
		"Flag China",

		"Fallrueckzieher",
		"Goalie",

		"Flag Russland",
		"Flag Malta",
		"Flag Mazedonien",
		"Flag Serbien",
		"Flag Polen",
		"Flag Spanien",
		"Flag Kosovo",
		"Flag Daenemark",
		"Flag Irland",
		"Flag Finnland",
		"Flag Litauen",
		"Flag Bosnien Herzegowina",
		"Flag Kroatien",

		"Ball Welt",

		"Schuss",
		"soccer blau",
		
		"Flag Brasilien",
		"Flag Liechtenstein",
		"Flag Belgien",
		"Flag Frankreich",
		"Flag UK",
		"Flag Tuerkei",
		"Flag Lettland",

		"Ball normal",

		"Flag Albanien",
		"Flag Norwegen",
		"Flag Tschechien",
		"Flag Schottland",
		"Flag Austria",
		"Flag England",
		"Flag Montenegro",
		"Flag Slovenien",
		
		"Ecke",
		
		"Flag Ukraine",
		"Flag Kasachstan",
		"Flag Griechenland",
		"Flag Moldawien",
		"Flag Luxemburg",
		"Flag Istland",
		"Flag Italien",
		"Flag Slowakei",
		"Flag Niederlande",
		"Flag Deutschland",
		"Flag USA",
		"Flag Estland",
		"Flag Bulgarien"
	};
	
	/// <summary>
	/// Index into avatar_photo. It is static, so the picture screen reopens on the last entry
	/// shown; the left and right buttons wrap it between 0 and Length-1.
	/// </summary>
	public static 	int 			avatar_photo_nr 			= 0;
	

	// ########################## MY KEYBOARD ###########################################################
	static String 					my_keyboard_string			= string.Empty;
	/// <summary>
	/// Native keyboard opened by the mobile branches of the Draw_ methods. my_keyboard_string names
	/// the one field that copies its text each GUI pass while it is visible, so reopening it for
	/// another field switches the target.
	/// </summary>
	public TouchScreenKeyboard 		my_touchkeyboard;			// ANDROID KEYBOARD
	// ########################## MY KEYBOARD ###########################################################


	
	////////////////////////////// ELEMENTE /////////////////////////////
	public static bool 				anDialog 					= false;
	/// <summary>
	/// Kind of the modal dialog shown while anDialog is true: 1 asks whether to cancel the running
	/// game, 50 shows another player's statistics, 100 shows a help text.
	/// </summary>
	static int 						typDialog 					= 0;
	
	// Zeitlimit fuer Fragen
	static float 					basis_antwort_zeit 			= 20;
	/// <summary>
	/// Seconds allowed for the current question. Init_Zeitbalken sets it from basis_antwort_zeit
	/// (20), scaled up for long questions.
	/// </summary>
	static float 					antwort_zeit 				= 0;
	
	// INTRO
	static String[] 				intro_bild					= {"mirevik"};
	/// <summary>
	/// Camera background for each intro image, indexed by intro_zeiger just like intro_bild.
	/// </summary>
	static Color[] 					intro_bg_color				= new Color[2] {Color.white, Color.white};
	
	/// <summary>
	/// Time.time at which Update_Intro moves on. intro_zeiger is the index of the image on screen.
	/// </summary>
	static float 					intro_timer;
	static int 						intro_zeiger;

	static Texture2D 				bmpHG;
	static Rect 					rectHG;
	/// <summary>
	/// rectHGBlanko and bmpHGBlanko form the bottom strip drawn by Draw_Config_Info. Init_Game_Mode
	/// builds the texture as a black 1x1 pixel, and Init_Login loads gfx/black_pixel.
	/// </summary>
	static Rect 					rectHGBlanko;
	static Texture2D 				bmpHGBlanko;

	/// <summary>
	/// True when the password screen is reached after a reset code rather than from the account
	/// menu. In that case cancel is hidden, and saving sends set_new_pass with input_code instead
	/// of the old password.
	/// </summary>
	public static bool 				new_login_after_password_change = false;

	////////////////////////////// LOGIN /////////////////////////////////////
	public static string 			input_login					= string.Empty;
	/// <summary>
	/// input_login and input_pass are kept for the whole session and sent with many requests.
	/// Init_Login reads them back from PlayerPrefs, and button_start writes them there.
	/// </summary>
	public static string 			input_pass					= string.Empty;
	/// <summary>
	/// Second password entry on the registration screen; registration only goes ahead when it
	/// equals input_pass.
	/// </summary>
	static string 					input_pass_check			= string.Empty;
	/// <summary>
	/// Entered as text, limited to four characters by the text fields, and sent as entered as birth
	/// or birth_year.
	/// </summary>
	public static string 			input_birth_year 			= string.Empty;

	
	/// <summary>
	/// Id of the logged-in player, held as a string. Several methods compare it with host_id,
	/// client_id or p1 through int.Parse, which throws unless the string holds an integer.
	/// </summary>
	public static string 			user_id 					= string.Empty;
	
	/// <summary>
	/// host_id and client_id are the two players of the current game. Next_Frage writes to answer
	/// file a1 when user_id equals host_id and to a2 otherwise.
	/// </summary>
	public static string 			host_id 					= string.Empty;
	public static string 			client_id 					= string.Empty;
	
	public static string 			game_id 					= string.Empty;
	
	public static string 			host_name 					= string.Empty;
	public static string 			client_name 				= string.Empty;

	/// <summary>
	/// While false, Init_Menu sends a check_profile request on every visit, except on the facebook
	/// platform. This class never sets it.
	/// </summary>
	public static bool 				seen_profile_notice 		= false;

	// AVATAR
	public static string 			host_avatar_string 			= string.Empty;
	/// <summary>
	/// host_avatar_string, _modus and _photo, and their client twins, are copied into a fresh
	/// c_avatar whenever the VS screen or an invitation game starts. Modus 0 draws the layered
	/// parts encoded in the string; modus 1 draws the picture named in the photo field.
	/// </summary>
	public static int 				host_avatar_modus 			= 0;
	public static string 			host_avatar_photo 			= string.Empty;

	public static string 			client_avatar_string 		= string.Empty;
	public static int 				client_avatar_modus 		= 0;
	public static string 			client_avatar_photo 		= string.Empty;
	// AVATAR 
	
	static string 					akt_avatar_mode 			= string.Empty;
	
	/// <summary>
	/// Set by Init_Live_Duell_Start and cleared at the first start_game poll in
	/// Update_Live_Duell_Start.
	/// </summary>
	public static bool 				clear_game 					= true;
	
	/// <summary>
	/// Sums of the per-question points. Start_Inivitation_Game recomputes them from the answer
	/// strings through Get_Score.
	/// </summary>
	public static int 				host_score 					= 0;
	public static int 				client_score 				= 0;
	
	// 0= wartet, 1= ok, 2=timeout, 3=cancel
	public static int 				host_status 				= 0;
	/// <summary>
	/// Check_Alive and the round and finale screens react only to status 3 (cancel).
	/// </summary>
	public static int 				client_status 				= 0;
	
	////////////////// 0=Normales Spiel, 1=Live-Duell und 2=Einladungen , 3=RANDOM /////////
	public static int 				game_typ 					= 0;
	/// <summary>
	/// Highest round the player may play in an invitation game, worked out in
	/// Start_Inivitation_Game. Update_Quiz_Auswertung stops offering questions beyond it.
	/// </summary>
	public static int 				game_play_runde 			= 0;
	/// <summary>
	/// Number of invitation games waiting for the player's move. Set_Flag_Status raises it, and
	/// Draw_Menu shows it as a sticker on the invite button.
	/// </summary>
	public static int 				info_invitation_aktionen	= 0;
	
	/// <summary>
	/// Opponent name for a new invitation. It is saved in PlayerPrefs when inviting and offered as
	/// the default the next time the start menu opens.
	/// </summary>
	static string 					inivite_gegner_name			= string.Empty;
	static int 						inivite_gegner_id			= 0;
	
	/// <summary>
	/// Next Time.time at which the invitation list is polled. Init_Einladung_Menu sets it to 0 so
	/// the first poll goes out at once.
	/// </summary>
	static float 					einladung_update_timer		= 0;
	
	static string 					search_name;
	
	/// <summary>
	/// create or join once a random match has been set up by Create_Random_Game or
	/// Join_Random_Game; Init_Random_Match empties it.
	/// </summary>
	public static string 			random_mode 				= string.Empty;
	
	
	////////////////////////////// ANMELDUNG /////////////////////////////////////
	public static string 			txtAnmeldung 				= string.Empty;
	
	public static string 			input_mail1					= string.Empty;
	/// <summary>
	/// Second mail entry on the registration screen. It is drawn and edited, but the register
	/// request sends only input_mail1.
	/// </summary>
	static string 					input_mail2					= string.Empty;
	/// <summary>
	/// Current registration page, 1 or 2. It selects the layout _registration_1 or _registration_2
	/// and decides what continue and cancel do.
	/// </summary>
	static int 						anmeldung_seite 			= 1;

	/// <summary>
	/// male or female. Init_Anmeldung turns any value other than female into male.
	/// </summary>
	public static string 			input_gender 				= string.Empty;
	
	/// <summary>
	/// Reset code from the mail. While it is empty, button_action on the forgot-password screen
	/// asks for a code; otherwise it sends the code to be checked.
	/// </summary>
	static string 					input_code 					= string.Empty;
	
	//////////////////////////// ANMELDUNG ENDE /////////////////////////////////////

	
	////////////////////////////// ACCOUNT KONTO /////////////////////////////////////
	public static string 			new_1pass 					= string.Empty;
	/// <summary>
	/// new_1pass and new_2pass are the two entries of a new password, cleared whenever an account
	/// screen opens.
	/// </summary>
	public static string 			new_2pass					= string.Empty;
	////////////////////////////// ACCOUNT KONTO ENDE /////////////////////////////////////
	
	////////////////////////////// HIGHSCORES /////////////////////////////////////
	public static int 				hs_akt_seite 				= 1;
	static int 						hs_pro_seite 				= 16;
	/// <summary>
	/// The player's own rank. Draw_Highscores shows it, but label_info is enabled only for the
	/// first list.
	/// </summary>
	public static int 				my_hs_place 				= 0;
	
	/// <summary>
	/// Names of the highscore lists, sent as liste_name. hs_liste_zeiger selects one, and the arrow
	/// buttons wrap it around.
	/// </summary>
	public static string[] 			hs_liste 					= {"quiz", "national", "liga_1", "liga_2"};
	
	public static int 				hs_liste_zeiger 			= 0;
	
	
	// SKILLS
	public static string 			host_skill_string 			= string.Empty;
	/// <summary>
	/// These skill and activity strings are not filled in this class and start empty on each VS
	/// screen. Draw_VS_Screen writes a label only once its string is non-empty.
	/// </summary>
	public static string 			client_skill_string 		= string.Empty;
	
	public static string 			host_activity_string 		= string.Empty;
	public static string 			client_activity_string 		= string.Empty;
	
	// ENDE DER LETZTEN SPIELRUNDE
	static float 					ende_vs_screen 				= 0;
	/// <summary>
	/// Deadline set 20 s after Init_Start_Quiz. A client that still has no questions after it
	/// cancels and returns to the menu.
	/// </summary>
	public static float 			question_time_out 			= 0;
	
	////////////////////////////// IAP /////////////////////////////////////
	static 	string 					iap_return;
	
	/// <summary>
	/// Four parts of a purchase code, each limited to 4 characters in Draw_IAP_Code and joined with
	/// hyphens when checked. iap_return remembers which screen, menu or einstellungen, opened the
	/// purchase screens.
	/// </summary>
	static 	string[] 				iap_code;
	
	////////////////////////////// IAP ENDE /////////////////////////////////////
	
	
	public static bool 				ende_interstitial 			= false;
	/// <summary>
	/// The ad screen ends after 5 s at the latest: Update_Interstitial sets ende_interstitial once
	/// Time.time passes this value.
	/// </summary>
	static float 					timer_ende_interstitial 	= 0;

	////////////////////////////// REGISTRIEREN /////////////////////////////////////
	public static bool 				code_sent_per_mail 			= false;

		
	////////////////////////////// REGISTRIEREN ENDE /////////////////////////////////////
	

	static  Rect 					rectAnmeldung;

	///////////////////////////// FRAGEN /////////////////////////////////////////
	public static Texture2D 		bmpSoundMarker;
	
	
	// QUIZ INFOS
	public static int 				akt_frage 					= 0;
	/// <summary>
	/// akt_frage is the zero-based index of the current question in t_frage and in the answer
	/// arrays, so its round is akt_frage / fragen_pro_runde + 1. anz_runden times fragen_pro_runde
	/// is the size of a game, for example 4 x 4 = 16.
	/// </summary>
	public static int 				akt_runde 					= 0;
	public static int 				anz_runden 					= 0;
	public static int 				fragen_pro_runde 			= 0;
	
	/// <summary>
	/// Screen rectangles of the question (0) and the four answer slots (1-4), read from agui right
	/// after the question layout is loaded.
	/// </summary>
	static Rect[] 					rectFrage;
	
	/// <summary>
	/// Slot 1-4 that shows the correct answer a1 for the current question. The answer that normally
	/// sits in that slot moves to slot 1.
	/// </summary>
	static int 						quiz_zufall 				= 0;
	
	
	/// <summary>
	/// Becomes true on the first answer or on timeout. From then on clicks are ignored and the time
	/// bar freezes until the next question resets it.
	/// </summary>
	static bool 					show_correct_answer 		= false;
	
	/// <summary>
	/// show_correct_visible toggles every 0.3 s while the answer is revealed, and
	/// show_correct_timer holds the next switch time.
	/// </summary>
	static float 					show_correct_timer 			= 0;
	static bool 					show_correct_visible 		= false;
	
	
	// ASNWERS FARBEN
	public static int[] 			host_answer; 
	/// <summary>
	/// host_answer and client_answer hold one value per question: -1 unanswered, 0 wrong, a
	/// positive point count when correct.
	/// </summary>
	public static int[] 			client_answer; 

	// EIGENE ANTWORT
	
	public static int 				my_answer 					= 0;		// 1=richtig   0=falsch
	public static int 				my_click 					= 0;		// 0=keine Antwort	1-4...:  welche Antwortbox angeclickt wurde, bei Zeitablauf bleibt sie auf 0
	/// <summary>
	/// Points for the last answer, computed in Next_Frage from the unused time; 0 for a wrong
	/// answer or a timeout.
	/// </summary>
	public static int 				my_punkte					= 0;
	
	/// <summary>
	/// bmpFalsch, bmpRichtig1/2 and bmpBlanko mark wrong, correct and unanswered questions on the
	/// round summary. The three bmpAnswer textures recolour the answer slots after a click.
	/// </summary>
	public static 	Texture2D 		bmpFalsch;
	public static 	Texture2D 		bmpRichtig1;
	public static 	Texture2D 		bmpRichtig2;
	public static 	Texture2D 		bmpBlanko;
	
	public static 	Texture2D 		bmpAnswerNeutral;
	public static 	Texture2D 		bmpAnswerCorrect;
	public static 	Texture2D 		bmpAnswerWrong;
	
	// RICHTIG ANTWORT BLINKEN
	static bool 					answer_blinken 				= false;
	/// <summary>
	/// answer_blinken switches the correct slot between the correct and the neutral texture every
	/// 0.2 s while it is revealed.
	/// </summary>
	static float 					answer_blink_timer 			= 0;	
	
	// ZEITBALKEN -------------------------------------------------------------------------
	static Rect 					rectZeitbalken;
	
	
	/// <summary>
	/// Time bar texture. Type 1 stretches it, type 2 repeats it as one square per second.
	/// </summary>
	public static 	Texture2D 		bmpZeitbalken;
	
	static float 					timerZeitbalken 			= 0;
	/// <summary>
	/// timerZeitbalken is the Time.time at which the question started. save_timerZeitbalken and
	/// time_click_answer keep start and answer time fixed, so the bar and the points can still be
	/// worked out after the answer.
	/// </summary>
	static float 					save_timerZeitbalken 		= 0;
	static float 					time_click_answer 			= 0;
	
	/// <summary>
	/// 1 draws a shrinking bar, 2 a row of squares with clock ticks. Init_Quiz_Frage sets it to 2.
	/// </summary>
	static int 						typZeitbalken 				= 0;
	
	///////////////////////////////////////////////////////////////////////////////

	static float 					next_clock_tick 			= 0;		// TIMER FUER TICK - SOUND
	
	/// <summary>
	/// Lets the whistle play only once, on the first question of a round.
	/// </summary>
	static bool 					start_pfiff 				= false;
	
	// ENDE DER LETZTEN SPIELRUNDE
	static int 						host_richtig 				= 0;
	/// <summary>
	/// Correct-answer counts, recounted on every draw of the round and finale screens.
	/// </summary>
	static int 						client_richtig 				= 0;
	
	
	////////////////////////////// INVITATION SPIELE /////////////////////////////////////
	
	// OFFENE SPIELE
	[Serializable]
	public class c_open_game {
		/// <summary>
		/// One open live game waiting for an opponent. Its user_id is sent as select_game when
		/// joining.
		/// </summary>
		public	string				user_id;
		public	string				user_name;
		
		public	c_avatar			avatar;
	}
	
	public static c_open_game[] 	t_open_game;
	


	///////// LIVE_DUELL //////////////////
	static float 					live_duell_start_timer 		= 0;
	
	static float 					quiz_timer 					= 0;

	/// <summary>
	/// Next Time.time for the check_revenge poll on the finale screen.
	/// </summary>
	public static float 			revenge_timer				= 0;



	/// <summary>
	/// Shows the revenge offer. This class does not set it to true; Draw_Quiz_Finale switches it
	/// off when the window ends.
	/// </summary>
	public static bool 				revenge_enabled 			= false;
	/// <summary>
	/// 0 when nothing is chosen, 2 once revenge is requested. It is sent with every check_revenge
	/// poll.
	/// </summary>
	public static int 				revenge_action 				= 0;

	/// <summary>
	/// The revenge window starts 2 s after the finale opens and ends 10 s later, and the button
	/// counts down towards that end.
	/// </summary>
	static float 					revenge_cancel_start 		= 0;
	static float 					revenge_cancel_timer 		= 0;

	///////// SUCHE NAMEN //////////////
	
	// GEFUNDENE NAMEN
	public class c_search_name {
		public	string				name;
		public	string				id;
		
		public	c_avatar			avatar;
		
		public 	bool 				isFriend;
	}
	
	/// <summary>
	/// Cleared when the search screen opens, so hits from an earlier search are not shown.
	/// </summary>
	public static c_search_name[] 	t_search_name;
	
	
	////////////////////////// INVITATION SPIELE /////////////////////////////
	
	
	// EINLADUNGS SPIELE - Array holen mit Spielliste
	public class c_invitation_game {
		/// <summary>
		/// One invitation game. p1 is treated as host and p2 as client. p1_string and p2_string
		/// list per-question points separated by semicolons, with -1 for unanswered questions, and
		/// status is read as two characters, one for each player.
		/// </summary>
		public	string			game_id;
		public	string			p1;
		public	string			p2;
		public	string			p1_name;
		public	string			p2_name;
		
		public	string			p1_avatar_string;
		public	string			p2_avatar_string;

		public	int				p1_avatar_modus;
		public	int				p2_avatar_modus;
		
		public	string			p1_avatar_photo;
		public	string			p2_avatar_photo;
		
		public	int				p1_score;
		public	int				p2_score;
		
		public	string			p1_string;
		public	string			p2_string;
		
		public	int				p1_akt_runde;
		public	int				p2_akt_runde;
		
		public	int				p1_akt_frage;
		public	int				p2_akt_frage;
		
		public	string			status;
		
		/// <summary>
		/// Whether the game counts as listed. Set_Flag_Status clears it once the player's own
		/// status character is 9.
		/// </summary>
		public	bool			zeigen;
		
		/// <summary>
		/// wait, go or finale, set by Set_Flag_Status from both players' progress. finale makes
		/// Start_Inivitation_Game open the final screen instead of the round summary.
		/// </summary>
		public	string			my_mode;
		
		public	c_avatar		avatar;
		
		// FLAG: 0=nichts tun, 1=loeschen,2=neu
		public	int 			delete;
	}
	
	public static c_invitation_game[] 		t_invitation_game;
	
	/// <summary>
	/// Index in t_invitation_game of the game being continued. It bridges the question request and
	/// Start_Inivitation_Game.
	/// </summary>
	public static	int 			select_invitation_game 	= 0;


	///
	/// STATISTIKEN
	///
	
	
	public static Texture2D 		flagGreen;
	/// <summary>
	/// The four flag textures are loaded in Start.
	/// </summary>
	public static Texture2D 		flagYellow;
	public static Texture2D 		flagRed;
	public static Texture2D 		flagFinale;
	
	public class c_stat {
		public int typ;				// -1=nix 0=Trennlinie,  1=zeile,  2=checkbox
		public String info;
		public String wert;
	}
	
	/// <summary>
	/// Lines of the statistics box. Make_Stat_Box allocates 40 slots and resets t_stat_cnt;
	/// Init_Dialog type 50 empties the array.
	/// </summary>
	public static 	c_stat[]		t_stat;
	public static 	int				t_stat_cnt				= 0;
	

	// Achievements
	public class c_achievement {
		public	bool 				unlocked;
		public	string 				info;
		public	string 				typ;
		public	Texture2D 			bmp;
	}
	
	
	public static c_achievement[] 	t_achievement;
	

	// HIGHSCORE
	public class c_hs {
		public String 				name;
		public String 				punkte;
		public String 				datum;
		public c_avatar				avatar;
	}
	
	/// <summary>
	/// Highscore rows. Load_Highscores sets it to null before each request, so the previous list is
	/// not shown while the new one loads.
	/// </summary>
	public static c_hs[] 			t_hs;

	// STATZEILEN
	public static c_avatar 			stat_avatar					= null;
	
	public static int 				stat_correct 				= 0;
	public static int 				stat_wrong 					= 0;
	public static int 				stat_won 					= 0;
	public static int 				stat_lost 					= 0;
	public static int 				stat_drawn 					= 0;
	public static int 				stat_cancel 				= 0;
	
	public static int 				stat_best_game 				= 0;
	
	/// <summary>
	/// Current skill value. Make_Stat_Box compares it with me_stat_old_skill to choose a thumb up,
	/// down or sideways icon.
	/// </summary>
	public static int 				stat_skill 					= 0;
	public static string 			stat_skill_string;
	
	public static string 			stat_activity;	// old
	
	// ACTIVITY NEW
	public static int 				stat_activity_points 		= 0;
	public static int 				stat_activity_steps 		= 0;
	/// <summary>
	/// Shown as a percentage on the progress line of the statistics box.
	/// </summary>
	public static int 				stat_activity_percent 		= 0;
	
	
	public static string 			stat_avatar_string;
	public static int 				me_stat_old_skill 			= 0;
	
	public static int 				stat_perfect 				= 0;
	
	public static string 			stat_wm_quiz;
	
	public static Rect 				rectStat;
	
	public static string 			txtStat;
	
	
	/////////////; FRIENDS LIST ///////////////
	public class c_friend {
		public	string				user_id;
		public	string				user_name;
		public	c_avatar			avatar;
		// FLAG: 0=nichts tun, 1=loeschen
		public	int 				delete;
	}
	
	/// <summary>
	/// Friend list. Check_Friend and Save_Friend_List read it, and Save_Friend_List leaves out
	/// entries whose delete flag is 2.
	/// </summary>
	public static c_friend[] 		t_friend;
	
	
	
	/////////////; MARKETING ///////////////
	public class c_marketing {
		/// <summary>
		/// One survey page. wahl holds the options separated by #, multi is "0" for single choice,
		/// must 1 requires an answer, and save_select collects the chosen options, each followed by
		/// a semicolon.
		/// </summary>
		public	string				id;
		public	string				text;
		public	string				wahl;
		public	string				multi;
		public	string				save_select;
		public	int 				must;
	}
	

	public class c_marketing_wahl {
		public	string				text;
		public	bool 				select;
	}
	
	public static c_marketing[] 	t_marketing;
	public static c_marketing_wahl[] 	t_marketing_wahl;
	
	/// <summary>
	/// Earlier answers of all pages as id%option;option;@ entries. Init_Marketing_Seite reads it to
	/// preselect options; %20 stands for a space.
	/// </summary>
	public static string 			marketing_save;
	public static string 			marketing_thema_umfrage;
	static string 					marketing_umfrage;			// device, profil etc
	
	/// <summary>
	/// Index of the survey page on screen in t_marketing. This class does not reset it, and
	/// Naechste_Marketing_Seite advances it.
	/// </summary>
	public static int 				marketing_seite 			= 0;
	
	/// <summary>
	/// menu or save_user_profil: what Marketing_Weiter does after sending the answers.
	/// </summary>
	static string 					marketing_danach;
	
	
	/////////////; CATALOD ///////////////
	public class c_catalog {
		public	string				id;
		public	string				title;
		public	string				text;
		public	int 				active;
		
		public 	bool 				select;
	}
	
	public static c_catalog[] 		t_catalog;
	
	static string 					catalog_danach; 


	
	///////// avatar //////////////////
	public static c_avatar 			my_avatar;
	/// <summary>
	/// host_avatar and client_avatar are rebuilt from the host_/client_avatar_* fields whenever a
	/// duel screen needs them; the draw methods check them for null.
	/// </summary>
	public static c_avatar 			host_avatar;
	public static c_avatar 			client_avatar					= null;
	
	
	
	// c_avatar
	public class c_avatar {
		
		/// <summary>
		/// Init does not touch this field, so it stays empty unless the caller sets it.
		/// </summary>
		public 	string 				photo_url 						= string.Empty;		// Neuer INternet-Avatar
		
		public 	int 				modus;				// 0= Puzzle, 1=INternet
		
		/// <summary>
		/// Placement passed to Make: -1 keeps rectAvatar, 0 uses the editor background, 1 the host
		/// slot, any other value the client slot.
		/// </summary>
		public 	int 				my_wo;
		
		// EARS
		public 	Texture2D 			bmpEars;
		
		/// <summary>
		/// Each part has a count max and a current number akt. The number selects the resource
		/// avatar/&lt;part&gt;-&lt;number&gt;.
		/// </summary>
		public 	int 				maxEars;
		public 	int 				aktEars;
		
		// EYES
		public 	Texture2D 			bmpEyes;
		
		public 	int 				maxEyes;
		public 	int 				aktEyes;
		
		// GLASSES
		public 	Texture2D 			bmpGlasses;
		
		public 	int 				maxGlasses;
		public 	int 				aktGlasses;
		
		// HAIR
		public 	Texture2D 			bmpHair;
		
		public 	int 				maxHair;
		public 	int 				aktHair;
		
		// HAT
		public 	Texture2D 			bmpHat;
		
		public 	int 				maxHat;
		public 	int 				aktHat;
		
		// HEAD
		public 	Texture2D 			bmpHead;
		
		public 	int 				maxHead;
		public 	int 				aktHead;
		
		// MOUSTACHE
		public 	Texture2D 			bmpMoustache;
		
		public 	int  				maxMoustache;
		public 	int 				aktMoustache;
		
		// MOUTH
		public 	Texture2D 			bmpMouth;
		
		public 	int 				maxMouth;
		public 	int 				aktMouth;
		
		// NOSE
		public 	Texture2D 			bmpNose;
		
		public 	int 				maxNose;
		public 	int 				aktNose;
		
		/// <summary>
		/// Area where Draw paints every layer. A zero rect means the layout had not been read when
		/// Make ran, and Update_Avatar and Update_Quiz_Auswertung call Make again in that case.
		/// </summary>
		public 	Rect 				rectAvatar;
		
		/// <summary>
		/// Encoded look: nine two-digit numbers in the order ears, eyes, glasses, hair, hat, head,
		/// moustache, mouth, nose, as written by Make_String and read by Make.
		/// </summary>
		public 	string 				String;

		public 	Texture2D 			photo;
		
		/// <summary>
		/// Sets the part counts and a default look, with eyes, head, mouth and nose at 1 and the
		/// rest at 0. An object made with new and no Init keeps 0 for every max and akt.
		/// </summary>
		public void Init () {
			maxEars 		= 8;
			aktEars 		= 0;
			
			maxEyes			= 13;
			aktEyes 		= 1;
			
			maxGlasses		= 10;
			aktGlasses 		= 0;
			
			maxHair 		= 11;
			aktHair 		= 0;
			
			maxHat			= 13;
			aktHat 			= 0;
			
			maxHead			= 15;
			aktHead			= 1;
			
			maxMoustache	= 10;
			aktMoustache	= 0;
			
			maxMouth 		= 14;
			aktMouth 		= 1;
			
			maxNose 		= 9;
			aktNose 		= 1;
		}

		// WO: 0= Login en Avatar edit,  1=Host, 2=Client
		public void Make (int wo = -1) {

			// Decodes String only when it has at least 10 characters; shorter strings keep the
			// current akt values. Example: "030105000201020304" gives ears 3, eyes 1, glasses 5,
			// hair 0, hat 2, head 1, moustache 2, mouth 3, nose 4.
			if (String.Length >= 10) {
				for (int a = 1; a <= 9; a++) {
					// Part a sits at characters (a-1)*2 and (a-1)*2+1, so nose (a = 9) starts at
					// 16.
					int my_pos = (a-1)*2;
					// Parts whose start lies past the end of the string keep their current value.
					if (my_pos >= String.Length) {
						continue;
					}
					
					switch (a) {
						case 1:
							aktEars = int.Parse(String.Substring(my_pos, 2));
						break;
						case 2:
							aktEyes = int.Parse(String.Substring(my_pos, 2));
						break;
						case 3:
							aktGlasses = int.Parse(String.Substring(my_pos, 2));
						break;
						case 4:
							aktHair = int.Parse(String.Substring(my_pos, 2));
						break;
						case 5:
							aktHat = int.Parse(String.Substring(my_pos, 2));
						break;
						case 6:
							aktHead = int.Parse(String.Substring(my_pos, 2));
						break;
						case 7:
							aktMoustache = int.Parse(String.Substring(my_pos, 2));
						break;
						case 8:
							aktMouth = int.Parse(String.Substring(my_pos, 2));
						break;
						case 9:
							aktNose = int.Parse(String.Substring(my_pos, 2));
						break;
					}

				}
			
			}
			
			// Loads one texture per part. Resources.Load gives null for a name that does not
			// exist, and Draw and DrawBox skip null layers.
			string 		my_pfad 		= "avatar/";
			
			bmpEars 		= Resources.Load(my_pfad+"ears-"+aktEars) as Texture2D;
			bmpEyes 		= Resources.Load(my_pfad+"eyes-"+aktEyes) as Texture2D;
			bmpGlasses 		= Resources.Load(my_pfad+"glasses-"+aktGlasses) as Texture2D;
			bmpHair 		= Resources.Load(my_pfad+"hair-"+aktHair) as Texture2D;
			bmpHat 			= Resources.Load(my_pfad+"hat-"+aktHat) as Texture2D;
			bmpHead			= Resources.Load(my_pfad+"head-"+aktHead) as Texture2D;
			bmpMoustache	= Resources.Load(my_pfad+"moustache-"+aktMoustache) as Texture2D;
			bmpMouth 		= Resources.Load(my_pfad+"mouth-"+aktMouth) as Texture2D;
			bmpNose 		= Resources.Load(my_pfad+"nose-"+aktNose) as Texture2D;
			
			
			
			// INTERNET AVATAR
			if (photo_url != string.Empty) {
				
				// KORRIGIERE URL (evtl unnötig bei GET_RESOURCE)
				photo_url 			= photo_url.Replace("%20", " ");				// Korrektur %20 bei Memnuanzeige Pulldown Name
				
				// The server stores picture names with %20 for spaces; after the replace above the
				// name matches the resource file under avatar_intern.
				photo 				= Resources.Load("avatar_intern/"+photo_url) as Texture2D;
				
				
			}
			
			my_wo 				= wo;
			
			
			// -1 leaves rectAvatar as it was, for a caller that places the avatar itself; the
			// other values read the rect from the loaded agui layout, so Make must run after
			// agui.Init_GUI_Config.
			if (wo == -1) {
				// Zufallsspieler: Avatar ist in HG und wird in Update gemacht	
			}	else if (wo == 0) {
				rectAvatar 		= agui.GetRect("img_bg");
			}	else if (wo == 1) {
				rectAvatar 		= agui.GetRect("img_avatar_host");
			}	else {
				rectAvatar 		= agui.GetRect("img_avatar_client");
			}
			
		}
		
		
		
		/// <summary>
		/// Starts network.Get_Avatar_Photo on the scene instance, passing photo_url and this
		/// object. Make does not call it.
		/// </summary>
		public void Load_Photo ()
		{
			if (DEBUG_ON) {
				print ("Load_Photo: "+ photo_url);
			}
			
			
			instance.StartCoroutine(network.Get_Avatar_Photo(photo_url, this));			
		}
		
		/// <summary>
		/// Random.Range with int arguments excludes the upper bound, so max+1 covers 1..max. Hair
		/// and hat may also be 0, the others start at 1. Make_String then updates String; the
		/// textures load only on the next Make.
		/// </summary>
		public void Zufall () {
			Init();
			
			aktEars 		= UnityEngine.Random.Range(1, maxEars+1);
			aktEyes 		= UnityEngine.Random.Range(1, maxEyes+1);
			aktGlasses 		= UnityEngine.Random.Range(1, maxGlasses+1);
			aktHair 		= UnityEngine.Random.Range(0, maxHair+1);
			aktHat 			= UnityEngine.Random.Range(0, maxHat+1);
			aktHead 		= UnityEngine.Random.Range(1, maxHead+1);
			aktMoustache 	= UnityEngine.Random.Range(1, maxMoustache+1);
			aktMouth 		= UnityEngine.Random.Range(1, maxMouth+1);
			aktNose 		= UnityEngine.Random.Range(1, maxNose+1);
			
			Make_String();
		}
		
		/// <summary>
		/// Formats each part with "00", so nine numbers below 100 always give 18 characters that
		/// Make can split back into pairs.
		/// </summary>
		public void Make_String () {
			string my_string 			= string.Empty;
			
			my_string 		= my_string + aktEars.ToString("00");
			my_string 		= my_string + aktEyes.ToString("00");
			my_string 		= my_string + aktGlasses.ToString("00");
			my_string 		= my_string + aktHair.ToString("00");
			my_string 		= my_string + aktHat.ToString("00");
			my_string 		= my_string + aktHead.ToString("00");
			my_string 		= my_string + aktMoustache.ToString("00");
			my_string 		= my_string + aktMouth.ToString("00");
			my_string 		= my_string + aktNose.ToString("00");
			
			String 			= my_string;
		}
		
		
		
		// EINZELN DARSTELLEN
		public void Draw () {
			// Modus 0 stacks the layers in this order, so later ones cover earlier ones: ears,
			// head, eyes, glasses, mouth, moustache, nose, hair, hat.
			if (modus == 0) {
				if (bmpEars != null) {
					GUI.DrawTexture(rectAvatar, bmpEars);
				}
				if (bmpHead != null) {
					GUI.DrawTexture(rectAvatar, bmpHead);
				}
				if (bmpEyes != null) {
					GUI.DrawTexture(rectAvatar, bmpEyes);
				}
				if (bmpGlasses != null) {
					GUI.DrawTexture(rectAvatar, bmpGlasses);
				}
				if (bmpMouth != null) {
					GUI.DrawTexture(rectAvatar, bmpMouth);
				}
				if (bmpMoustache != null) {
					GUI.DrawTexture(rectAvatar, bmpMoustache);
				}
				if (bmpNose != null) {
					GUI.DrawTexture(rectAvatar, bmpNose);
				}
				if (bmpHair != null) {
					GUI.DrawTexture(rectAvatar, bmpHair);
				}
				if (bmpHat != null) {
					GUI.DrawTexture(rectAvatar, bmpHat);
				}
			}
			
			// INTERNET-AVATAR
			
			if (modus == 1) {
				// Picture avatars draw only the photo texture filled by Make or Load_Photo.
				GUI.DrawTexture(rectAvatar, photo);			
			}
		}
		
		
		/// <summary>
		/// Draws the avatar as a GUILayout box of the given size and returns true when it is
		/// clicked while no dialog is open. A transparent button laid over the box's rect catches
		/// the click.
		/// </summary>
		public bool DrawBox (int width, int height, Texture2D bg) {
			bool return_var = false;
			
			// The background is set for this one box and cleared right after, so later boxes drawn
			// with the shared skin do not inherit it.
			GUI.skin.box.normal.background = bg;
			GUILayout.Box(string.Empty, GUILayout.Width(width), GUILayout.Height(height));
			GUI.skin.box.normal.background = null;
			
			GUI.skin.button.normal.background = agui.bg_empty;
			if (GUI.Button(GUILayoutUtility.GetLastRect(), string.Empty)) {
				return_var = true;
			}
			// A click is discarded while a modal dialog is open, so the dialog keeps the input.
			if (anDialog){
				return_var = false;
			}
			
			if (photo != null && modus == 1) {
				Rect myX 			= GUILayoutUtility.GetLastRect();	
				GUI.Box(myX, photo);
				
			}	else {
				Rect myX 			= GUILayoutUtility.GetLastRect();
				
				// The layered parts are drawn at 90 % of the box size, 2 px lower and 1 px to the
				// right, leaving a margin inside the background.
				myX.y 				= myX.y + 2;				// nach unten 2 Pixel verschieben
				myX.width 			= myX.width * 0.9f;
				myX.height 			= myX.height * 0.9f;
				myX.x++;
				
				
				
				
				if (bmpEars != null) {
					GUI.Box(myX, bmpEars);
				}
				if (bmpHead != null) {
					GUI.Box(myX, bmpHead);
				}
				if (bmpEyes != null) {
					GUI.Box(myX, bmpEyes);
				}
				if (bmpGlasses != null) {
					GUI.Box(myX, bmpGlasses);
				}
				if (bmpMouth != null) {
					GUI.Box(myX, bmpMouth);
				}
				if (bmpMoustache != null) {
					GUI.Box(myX, bmpMoustache);
				}
				if (bmpNose != null) {
					GUI.Box(myX, bmpNose);
				}
				if (bmpHair != null) {
					GUI.Box(myX, bmpHair);
				}
				if (bmpHat != null) {
					GUI.Box(myX, bmpHat);
				}
				
			}
			
			return return_var;
		}
		
		// einzeln und an genau einer Stelle
		public void Draw (Rect wo) {
			// Changes rectAvatar for good, so later calls of Draw() without a rect also use this
			// position.
			rectAvatar 			= wo;
			Draw();
		}
		
	}
	
	
	// My Language Item
	public class c_frage {
		/// <summary>
		/// f is the question and a1 the correct answer, because quiz_zufall always puts a1 into the
		/// winning slot; a2-a4 are the wrong answers. A non-empty spezial shows an extra badge on
		/// the question.
		/// </summary>
		public 	string			f;
		public 	string			a1;
		public 	string			a2;
		public 	string			a3;
		public 	string			a4;
		public 	string			spezial;
	}
	
	/// <summary>
	/// Questions of the current game, indexed by akt_frage. Reset_Game sets it to null, and
	/// Update_Start_Quiz keeps requesting questions while it is null.
	/// </summary>
	public static c_frage[]			t_frage;
	

	static 	Dictionary<string, int> bl;		// Multilingual
	
	static string 					txtDialog;
	
	
	/// <summary>
	/// 1x1 texture of 80 % black, created anew on each Init_Dialog call.
	/// </summary>
	static Texture2D 				bmpDunkel					= null;
	/// <summary>
	/// Loaded in Init_Dialog and used by Draw_Config_Info.
	/// </summary>
	static Font 					fntDialog;
	
	
	
	/// <summary>
	/// instance must be set before any static method starts a coroutine or Invoke, which is why
	/// this runs in Awake, ahead of every Start.
	/// </summary>
	void Awake () {
		instance = this;
		
		
		DEVICE_STRING 		= utils.Get_Device();
		
		// The object named SteamManager is switched off on iOS, Android and web devices, if the
		// scene has one.
		if (DEVICE_STRING == "ios" || DEVICE_STRING == "android" || DEVICE_STRING == "web") {
			
			// ACHTUNG: Steam abdrehen fuer ios und android
			GameObject my_obj 		= GameObject.Find("SteamManager");
			
			if (my_obj != null) {
				my_obj.active = false;
			}
		}
		
		
		Debug.Log("DEVICE: " + DEVICE_STRING);
		

		// IAP
		if (version_typ == buy.full) {
			// A full build counts as purchased without asking the store; an iap build lets
			// MY_IAP.Check decide.
			MY_IAP.iap_purchased		= true;
		}	else {
			MY_IAP.Check ();
		}
		
	}
	
	
	// Use this for initialization
	void Start () {
	
		// Start runs after every Awake. LANG.Init_Language comes before Init_Service because the
		// service URL carries LANG.sel_language, and AMSG.Init before the debug notice that uses
		// AMSG.Make.
		flagGreen 				= Resources.Load("fx/stern_gruen") as Texture2D;
		flagYellow 				= Resources.Load("fx/stern_gelb") as Texture2D;
		flagRed 				= Resources.Load("fx/stern_rot") as Texture2D;
		flagFinale 				= Resources.Load("fx/flag_finale") as Texture2D;
		
		// LADE SOUND EINSTELLUNG
		utils.Get_Sound();
		
		
		fx.Init();
		
		
		AMSG.Init ();
		
		LANG.Init_Language();
		 
		Init_Service();
 		
 		if (DEBUG_ON) {
			AMSG.Make("DEBUG_ON!", Color.red, 2);
 		}
		
 		
	}
	
	/// <summary>
	/// Loads the startup layout and reports version, language and device to the service script. The
	/// device name comes from Application.platform, and any platform not listed becomes "unknown".
	/// </summary>
	static void Init_Service () {
		
		agui.Init_GUI_Config("_init", 1);
		
		string 			geraet 				= string.Empty;
		switch (Application.platform) {
			
			case RuntimePlatform.WindowsPlayer: 			geraet = "windows"; 		break;				//2
			case RuntimePlatform.WindowsWebPlayer: 			geraet = "web_windows"; 	break;						//5
			case RuntimePlatform.OSXWebPlayer: 				geraet = "web_osx"; 		break;					//3
			case RuntimePlatform.IPhonePlayer: 				geraet = "ios"; 			break;							//8
			case RuntimePlatform.Android: 					geraet = "android"; 		break;						//11
			case RuntimePlatform.OSXEditor: 				geraet = "editor_osx"; 		break;					//0
			case RuntimePlatform.WindowsEditor:				geraet = "editor_windows";	break;				//7
			
			case RuntimePlatform.XboxOne:					geraet = "xbox_one";		break;				//27
			case RuntimePlatform.WebGLPlayer:				geraet = "web_gl";			break;						// 17

			default:										geraet = "unknown"; 		break;
			
			///		http://docs.unity3d.com/ScriptReference/RuntimePlatform.html
			
		}

		
		instance.StartCoroutine(network.Send("service", "quiz_service.php?version="+version_nr+"&lang="+LANG.sel_language+"&device="+geraet));
		
	}
	
	/// <summary>
	/// Picks the first screen: the intro when mit_intro is set, the game mode choice on xbox,
	/// otherwise login.
	/// </summary>
	public static void Init_Start () {
		if (mit_intro) {
			Init_Intro();
		}	else {
			if (my_platform == platform.xbox) {
				Init_Game_Mode();
			}	else {
				Init_Login();
			}
			
		}
	}
	
	/// <summary>
	/// The i key shows platform, version and game id. In the editor, t fakes a finished 4 x 4 game
	/// for the round summary. After that, one input handler runs per frame, chosen in priority
	/// order.
	/// </summary>
	void Update () {
		
		if (Input.GetKeyDown("i")) {
			AMSG.Make("System: "+my_platform.ToString()+" v"+version_nr+"  GAME_ID: " + game_id , Color.green, 2f);
		}
	
		
		if (DEBUG_ON) {
			if (Input.GetKeyDown("b")) {
				if (MY_IAP.iap_purchased) {
					MY_IAP.Delete_Purchase();
					AMSG.Make("IAP deleted", Color.red, 2);
				}	else {
					MY_IAP.Save_Purchase();
					AMSG.Make("IAP purchased", Color.green, 2);
				}
				
			}	
			if (Input.GetKeyDown("t")) {
			
			}	
			if (Input.GetKeyDown("h")) {
				Init_Dialog(100, "_login");
			}
		}
		
		
		// T-TASTE
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
			if (Input.GetKeyDown("t")) {
				
				host_answer 		= new int[16];		// 0= falsch, -1=unbeantwortet, >=1=richtig
				client_answer 		= new int[16];
				
				for (int t = 0; t < host_answer.Length; t++) {
					// Random.Range(1, 2) with ints always returns 1, so every faked answer counts
					// as correct.
					host_answer[t] 			= UnityEngine.Random.Range(1, 2);
					client_answer[t] 		= UnityEngine.Random.Range(1, 2);
				}
				
				host_richtig = 12;
				client_richtig = 13;
				
				
				fragen_pro_runde 		= 4;
				anz_runden 				= 4;
				akt_frage 				= 1;
				
				Init_Quiz_Auswertung();
				
			}	
		}
		

		// An open dialog takes all input. The screen underneath, the fx updates and ARSS stay
		// frozen until Close_Dialog clears anDialog.
		if (anDialog) {
			Update_Dialog();
			agui.Update();
			return;
		} 
		
		// While an ad or the chat is shown, the frame returns before agui.Update and the fx
		// updates as well.
		if (werbung.show_interstitial) {
			return;
		}
		
		if (ACHAT.chat_visible) {
			return;
		}
		
		// Sub-modes win in this order: MULTIPLAYER, SingleModus, GAMEDAY. An active SHOW mode runs
		// no Update here, and the modus switch is reached only when all four are inactive.
		if (MULTIPLAYER.mode > 0) {
			MULTIPLAYER.Update();
		}	else if (SingleModus.single_mode > 0) {
		 	SingleModus.Update();
		}	else if (GAMEDAY.mode > 0) {
		 	GAMEDAY.Update();
		}	else if (SHOW.show_mode > 0) {
		}	else {
		 
			// Values without a case, such as 0, leave the frame without a screen handler.
			switch (modus) {
				case 1: Update_Intro(); break;
				
				case 5: Update_WWW_Error(); break;
			
				case 8: Update_Game_Mode(); break;
				case 10: Update_Login(); break;
				case 12: Update_Forgot_Pass(); break;
				case 15: Update_Anmeldung(); break;
				
				case 20: Update_Menu(); break;
				case 21: Update_Menu_Specials(); break;
				case 22: Update_Premium_Steam(); break;
				
				
				
				case 24: Update_Marketing(); break;
				
				case 26: Update_Catalog(); break;
				
			
				case 30: Update_Einstellungen(); break;
				case 31: Update_Erfolge(); break;
				case 32: Update_Statistiken(); break;
				case 34: Update_Highscores(); break;
				case 36: Update_Achievements (); break;
				
				case 40: Update_Konto (); break;
				case 41: Update_Konto_Passwort (); break;
				
				case 42: Update_Konto_Profil (); break;
				
				case 430: Update_Avatar ();				break;
				case 431: Update_Avatar_Photo (); break;
				
				case 44: Update_Sound (); break;
				case 45: Update_IAP (); break;
				case 46: Update_IAP_Code (); break;
				case 48: Update_Sprache (); break;
				case 49: Update_Hilfe (); break;
				
				case 50: Update_Live_Duell_Menu (); break;
				case 51: Update_Live_Duell_Start (); break;
				case 52: Update_Live_Duell_Teilnahme (); break;
				case 53: Update_Random_Match(); break;
				
				case 54: Update_Live_Event_Menu(); break;
				
				
				
				case 56: Update_Einladung_Menu (); break;
				case 57: Update_Einladung_Start_Menu (); break;
				
				case 58: Update_Friend_List(); break;
				
				case 59: Update_Search_Name (); break;
				
				case 60: Update_Start_Quiz (); break;
				
				case 61: Update_Interstitial(); break;
				
				case 62: Update_VS_Screen(); break;
				
				case 70: Update_Quiz_Frage (); break;
				
				case 80: Update_Quiz_Auswertung (); break;
				
				case 90: Update_Quiz_Finale (); break;
				
				case 92: Update_Game_Statistik (); break;
				
				case 1000: Update_Test (); break;
				
			}
		}
	
		agui.Update();
		

		// UPDATE FX
		utils.Update_FX();
		fx.Update();
		
		ARSS.Update();
		

		
	}
	
	
	/// <summary>
	/// Draw order sets the layering: background, then the mode or screen, fx, ARSS, the dialog, the
	/// chat, and AMSG messages last so they stay on top. The mode checks run in the order
	/// MULTIPLAYER, SingleModus, SHOW, GAMEDAY.
	/// </summary>
	void OnGUI () {
		
		GUI.skin 				= guiSkin;
	
		
		fx.Draw_HG();

		if (MULTIPLAYER.mode > 0) {
			MULTIPLAYER.Draw();
		}	else if (SingleModus.single_mode > 0) {
			SingleModus.Draw();
		}	else if (SHOW.show_mode > 0) {
			SHOW.Draw();
		}	else if (GAMEDAY.mode > 0) {
			GAMEDAY.Draw();
		}	else {
			Switch_Draw();
		}
		
		utils.Draw_FX();
		fx.Draw();
		
		ARSS.Draw();
		
		
		if (anDialog) {
			Draw_Dialog();
		}
		
		if (ACHAT.chat_an) {
			ACHAT.Draw_Chat();
		}
		
		AMSG.Draw();
		
	}

	/// <summary>
	/// Mirrors the modus switch in Update. Each value must keep the same meaning in both switches
	/// so that a screen's input and drawing stay together.
	/// </summary>
	void Switch_Draw () {
		
		switch (modus) {
			
			case 1: Draw_Intro(); break;

			case 5: Draw_WWW_Error(); break;
			
			case 8: Draw_Game_Mode(); break;
			case 10: Draw_Login(); break;
			case 12: Draw_Forgot_Pass(); break;
			case 15: Draw_Anmeldung (); break;
			
			case 20: Draw_Menu (); break;
			case 21: Draw_Menu_Specials(); break;
			case 22: Draw_Premium_Steam (); break;
			case 24: Draw_Marketing (); break;
			
			case 26: Draw_Catalog (); break;

			case 30: Draw_Einstellungen (); break;
			case 31: Draw_Erfolge (); break;
			case 32: Draw_Statistiken (); break;
			case 34: Draw_Highscores (); break;
			case 36: Draw_Achievements ();	break;
			
			case 40: Draw_Konto (); break;
			case 41: Draw_Konto_Passwort (); break;
			case 42: Draw_Konto_Profil (); break;
			
			case 430: Draw_Avatar ();				break;
			case 431: Draw_Avatar_Photo (); break;
			
			case 44: Draw_Sound (); break;
			case 45: Draw_IAP (); break;
			case 46: Draw_IAP_Code (); break;
			case 48: Draw_Sprache (); break;
			case 49: Draw_Hilfe ();	break;
			
			case 50: Draw_Live_Duell_Menu (); break;
			case 51: Draw_Live_Duell_Start (); break;
			case 52: Draw_Live_Duell_Teilnahme (); break;
			case 53: Draw_Random_Match(); break;
			
			case 54: Draw_Live_Event_Menu(); break;
			
			case 56: Draw_Einladung_Menu (); break;
			case 57: Draw_Einladung_Start_Menu (); break;
			
			case 58: Draw_Friend_List(); break;
			
			case 59: Draw_Search_Name (); break;
			
			case 60: Draw_Start_Quiz (); break;
			case 61: Draw_Interstitial(); break;
			
			case 62: Draw_VS_Screen(); break;
			case 70: Draw_Quiz_Frage (); break;
			case 80: Draw_Quiz_Auswertung (); break;
			
			case 90: Draw_Quiz_Finale (); break;
			
			case 92: Draw_Game_Statistik (); break;
			
			case 1000: Draw_Test(); break;
			
			
		}
	}
	
	/// <summary>
	/// Draws the loaded layout file name in red on a black strip across the bottom 3 % of the
	/// screen; the font is half the strip height. Example: at 1000 px height the strip is 30 px and
	/// the font 15. GUI.depth is restored afterwards.
	/// </summary>
	void Draw_Config_Info () {
		
		int last_depth 			= GUI.depth;
		GUI.depth 				= -1;
		
		float my_hg_hoehe 		= Screen.height * 0.03f;
		rectHGBlanko 			= new Rect (0, Screen.height-my_hg_hoehe, Screen.width, my_hg_hoehe);
		
		
		if (bmpHGBlanko != null) {
 			GUI.DrawTexture(rectHGBlanko, bmpHGBlanko);
 		}
 		
		GUI.skin.label.font 				= fntDialog;
		GUI.skin.label.alignment 			= TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize 			= (int)(my_hg_hoehe * 0.5f);
		GUI.skin.label.normal.textColor 	= Color.red;
 		GUI.Label(rectHGBlanko, agui.config_datei);
 		
		GUI.depth 				= last_depth;
	}

	
/// <summary>
/// Test screen 1000 with the _test layout. A click passes the mouse check but triggers nothing.
/// </summary>
static void Init_Test () {
	agui.Init_GUI_Config("_test", 1);
	modus 		= 1000;
}
void Update_Test () {
	if (!Input.GetMouseButtonDown(0)) {
		return;
	}
	
}
void Draw_Test () {
	agui.Draw();

}
	
	
/// <summary>
/// Shows the images of intro_bild one after another, 3 s each, then opens login.
/// </summary>
static void Init_Intro () {
	intro_zeiger 		= 0;
	Make_Intro();
	
	modus 				= 1;
}
void Update_Intro () {
	if (Time.time > intro_timer) {
		// With the single entry of intro_bild, the first timeout goes straight to Init_Login.
		if(intro_zeiger < (intro_bild.Length-1)) {
			intro_zeiger++;
			Make_Intro();
		}
		else {
			Init_Login();
			
		}
		
	}
}

void Draw_Intro () {
	if (bmpHG != null) {
		GUI.DrawTexture(rectHG, bmpHG);
	}
}

/// <summary>
/// Loads the image, stretches it to full screen, sets the camera background from intro_bg_color and
/// schedules the next step 3 s ahead.
/// </summary>
static void Make_Intro () {
	bmpHG 			= Resources.Load("werbung/"+intro_bild[intro_zeiger]) as Texture2D;
	
	rectHG 			= utils.Make_FullScreen(bmpHG);
	Camera.main.backgroundColor 		= intro_bg_color[intro_zeiger];
	
	
	intro_timer 	= Time.time + 3;
}

/// <summary>
/// Opens a modal dialog on agui layer 2 above the screen's layer 1. Type 100 returns without
/// opening anything when the help file is missing. Any other type skips the switch but is still
/// opened.
/// </summary>
public static void Init_Dialog (int dialog_typ, string data = "") {
	
	if (DEBUG_ON) {
		Debug.Log("Init_Dialog() "+dialog_typ+" "+data);
	}
	
	switch (dialog_typ) {
		
		// ##### TYP 1
		case 1:
			agui.Init_GUI_Config("_dialog_cancel_ok", 2);
			txtDialog 			= LANG._LOCA("lang_dialog_cancel_game");
			break;
		
		
		// # TYP 50
		case 50:
			agui.Init_GUI_Config("_statistics", 2);
			
			txtStat 		= string.Empty;
			// The statistics box starts empty and fills when the get_stat_other reply arrives.
			t_stat 			= new c_stat[0];
			
			
			txtDialog 			= LANG._LOCA("lang_statistics")+"      "+data;
			agui.SetText("label_statistik", txtDialog);
			
			
			instance.StartCoroutine(network.Send("get_stat_other", "quiz_stat.php?mode=get_user_stat&user_name=" + data+"&lang="+LANG.sel_language));
			break;
			
			
		
		// ##### TYP 100
		case 100:
			// AGUI
			if (DEBUG_ON) {
				Debug.Log("Load Helpfile: _LOCA/"+LANG.lang_pfad+"/help/"+data);
			}
			
			// The help text is read from _LOCA/<language path>/help/<data>, so each language needs
			// its own copy of the file.
			TextAsset my_data 		= Resources.Load("_LOCA/"+LANG.lang_pfad+"/help/"+data) as TextAsset;
			
			if (my_data != null) {
				agui.Init_GUI_Config("_dialog_help", 2);			
				txtDialog 				= my_data.text;
				
			}	else {
				return;
			}
			
			break;
			
			
	}
	
	fntDialog 							= Resources.Load("fonts/KBold") as Font;
	
	// The dimming texture is rebuilt on each call.
	bmpDunkel 							= new Texture2D(1, 1);
	bmpDunkel.SetPixel(0, 0, new Color(0, 0, 0, 0.8f));
	bmpDunkel.Apply();
	
	// The dialog becomes active only after its layout is set, and from then on Update routes all
	// input to Update_Dialog.
	typDialog 							= dialog_typ;
	anDialog 							= true;		
}
void Update_Dialog () {
	// With a controller (CONTROL.ACTIVE) the checks below run every frame. With mouse or touch
	// they run only in a frame with a new press, so one press is handled once.
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	switch (typDialog) {
		
		// ##### TYP 1
		case 1:
			// OK confirms leaving the game. It closes the dialog first, then ends whichever mode
			// is active: single, show, gameday, multiplayer, a live duel (game_typ 1, which also
			// tells the server) or an invitation game (game_typ 2).
			if (CONTROL.Action("button_dialog_ok") || utils.MausRect(agui.GetRect("button_dialog_ok"))) {
				if (DEBUG_ON) {
					Debug.Log("BUTTON_CANCEL");
				}
				
				Close_Dialog();
				
				if (SingleModus.single_mode > 0) {
					SingleModus.Init_MAP_Quiz();
				}	else if (SHOW.show_mode > 0) {
					SHOW.Exit_Show();
					Init_Menu();
				}	else if (GAMEDAY.mode > 0) {
					GAMEDAY.CANCEL_GAME();
				}	else if (MULTIPLAYER.mode > 0) {
					MULTIPLAYER.Exit_Game();
				}	else if (game_typ == 1) {
					instance.StartCoroutine(network.Send("cancel_game", "quiz_game.php?mode=cancel_game&user_id=" + user_id + "&game_id=" + game_id));
					
					Init_Menu();
				}	else if (game_typ == 2) {
					Init_Einladung_Menu();
				}
				
			}
			
			// Cancel keeps playing; multiplayer is told that the exit was withdrawn.
			if (CONTROL.Action("button_dialog_cancel") || utils.MausRect(agui.GetRect("button_dialog_cancel"))) {
				if (DEBUG_ON) {
					Debug.Log("BUTTON_OK");
				}
				
				if (MULTIPLAYER.mode > 0) {
					MULTIPLAYER.Cancel_Exit_Game();
				}
				
				Close_Dialog();
			}
			break;

		// ##### TYP 50 Statistics
		case 50:
			if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
				utils.Init_FX();
				
				Close_Dialog();
			}
			break;
			
		// ##### TYP 100
		case 100:
			if (CONTROL.Action("button_dialog_ok") || utils.MausRect(agui.GetRect("button_dialog_ok"))) {
				if (DEBUG_ON) {
					Debug.Log("BUTTON_OK");
				}
				
				Close_Dialog();
			}
			break;
	}
	
}
/// <summary>
/// Paints the overlay and refreshes the dialog texts on every GUI pass. Types 50 and 100 take their
/// data from fields filled when the dialog opened or by the statistics reply.
/// </summary>
void Draw_Dialog () {
	agui.DrawOverlay();
	
	switch (typDialog) {
		
		// ##### TYP 1
		case 1:
			agui.SetText("label_text", txtDialog);
			break;
			
		// ##### TYP 50
		case 50:
			if (stat_avatar != null) {
				stat_avatar.Draw(agui.GetRect("img_avatar"));
			}
			
			agui.SetText("label_activity", LANG._LOCA("lang_stat_activity")+" : "+stat_activity);
			agui.SetText("label_skill", LANG._LOCA("lang_stat_skill")+" : "+stat_skill_string);
			
			break;
			
		// ##### TYP 100
		case 100:
			agui.SetText("text_help", txtDialog);
			break;
	}
}





/// <summary>
/// Removes every layer-2 element from agui and CONTROL and clears anDialog. Screens that must start
/// without a dialog, like the VS and question screens, call it even when none is open.
/// </summary>
static void Close_Dialog() {
	agui.Destroy_Elemente(2);
	
	CONTROL.Destroy_Elemente(2);
	
	anDialog 			= false;
}


// WWW ERROR
public static void Init_WWW_Error () {
	// Shown when a request fails. OK repeats the last request, and cancel or escape quits the app.
	// On iPhone the cancel button is disabled.
	modus 				= 5;
	agui.Init_GUI_Config("_www_error", 1);
	
	agui.SetText("label_text", LANG._LOCA("lang_no_connection")+"\n"+LANG._LOCA("lang_retry"));
	
	if (Application.platform == RuntimePlatform.IPhonePlayer) {
		agui.Disable("button_cancel");
	}
	}

void Update_WWW_Error () {
	if (Input.GetKeyDown("escape")) {
		Application.Quit(); 
	}
	
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		
		
		if (DEBUG_ON) {
			Debug.Log("*** REPEAT WWW! ***");
		}
		
		// network keeps the mode, URL and form of the last request, so the retry sends the same
		// call again.
		string save_modus 		= network.www_last_modus;
		string save_data 		= network.www_last_data;
		
		instance.StartCoroutine(network.Send(save_modus, save_data, network.www_last_form));
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		utils.Init_FX();
		
		
		if (DEBUG_ON) {
			Debug.Log("*** QUIT! ***");
		}
	
		Application.Quit(); 
	}
}

static void Draw_WWW_Error () {
	agui.Draw();
}


// GAME MODE

public static void Init_Game_Mode () {
	// The game mode screen lets the player choose single player, multiplayer or quit.
	bmpHGBlanko 		= new Texture2D(1, 1);
	bmpHGBlanko.SetPixel(0, 0, Color.black);
	bmpHGBlanko.Apply();
	
	agui.Init_GUI_Config("_game_mode", 1);
	
	// Sets the element that controller navigation selects first.
	CONTROL.SetStart("button_single_player");
	
	modus 				= 8;
	}

void Update_Game_Mode () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_single_player") || utils.MausRect(agui.GetRect("button_single_player"))) {
		utils.Init_FX();
		
		if (DEBUG_ON) {
			Debug.Log("*** Single Player ***");
		}
		Init_Login();
	}
	
	if (CONTROL.Action("button_multi_player") || utils.MausRect(agui.GetRect("button_multi_player"))) {
		utils.Init_FX();
		
		if (DEBUG_ON) {
			Debug.Log("*** Multi Player ***");
		}
		
		MULTIPLAYER.Init();
	}
	
	if (CONTROL.Action("button_quit") || utils.MausRect(agui.GetRect("button_quit"))) {
		utils.Init_FX();
		
		
		Application.Quit(); 
	}
}

static void Draw_Game_Mode () {
	agui.Draw();
}
	
// LOGIN
public static void Init_Login (bool reset_pass = false, bool mit_facebook = false) {
	// Chooses the layout: the social login variant on iOS or Android when that platform's flag and
	// mit_facebook are both set, a social-only variant on the facebook platform, otherwise the
	// plain form.
	modus 				= 10;
	
	bmpHGBlanko 		= Resources.Load("gfx/black_pixel") as Texture2D;
	
	if (my_platform == platform.ios && facebook_ios && mit_facebook) {
		agui.Init_GUI_Config("_login_facebook", 1);
	}	else if (my_platform == platform.android && facebook_android && mit_facebook) {
		agui.Init_GUI_Config("_login_facebook", 1);
	}	else if (my_platform == platform.facebook) {
		agui.Init_GUI_Config("_login_only_facebook", 1);
	}	else {
		agui.Init_GUI_Config("_login", 1);
	}
	USERTRACK.TrackData("liveduell.home");
	
	// Stored credentials prefill the form. reset_pass blanks only the password, which is still
	// kept in PlayerPrefs.
	input_login 		= PlayerPrefs.GetString("input_login", string.Empty);
	input_pass 			= PlayerPrefs.GetString("input_pass", string.Empty);
	
	if (reset_pass) {
		input_pass 			= string.Empty;
	}

	if (DEBUG_ON) {
		Debug.Log("Init_Login() ");
	}
	
	my_keyboard_string 		= string.Empty;
	
	CONTROL.SetStart("button_start");
	if (DEBUG_ON) {
		Debug.Log("Init_Login() READY");
	}
	
	
}
	
/// <summary>
/// Handles the login form. Escape quits, and the on-screen keyboard is updated before the input
/// check so it works even in frames without a click.
/// </summary>
void Update_Login () {
	if (Input.GetKeyDown("escape")) {
		Application.Quit(); 
	}
	
	my_keyboard.Update();
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	// The input_ actions come from controller navigation and open the on-screen keyboard with the
	// field's current text.
	if (CONTROL.Action("input_login")) {
		my_keyboard.Init("text", "input_login", input_login);
	}
	
	if (CONTROL.Action("input_pass")) {
		my_keyboard.Init("text", "input_pass", input_pass);
	}
	
	if (CONTROL.Action("button_start") || utils.MausRect(agui.GetRect("button_start"))) {
		if (DEBUG_ON) {
			Debug.Log("Start "+input_login);
		}
		
		PlayerPrefs.SetString("input_login", input_login);
		PlayerPrefs.SetString("input_pass", input_pass);
		PlayerPrefs.Save();
		
		utils.Init_FX();
		
		// The password goes in the form built by network.Pass, not in the URL.
		instance.StartCoroutine(network.Send("login", "quiz_login.php?mode=login&user="+input_login, network.Pass(input_pass)));		
	}
	
	
	if (utils.MausRect(agui.GetRect("button_facebook"))) {
		utils.Init_FX();
		// Sets modus 0, which neither switch handles, so the screen stops reacting until other
		// code sets a screen.
		modus = 0;
		
		if (DEBUG_ON) {
			Debug.Log("LOGIN with Facebook");
		}
		
	}
	
	// Reopens the login screen with default arguments, which gives the plain form except on the
	// facebook platform.
	if (CONTROL.Action("button_login") || utils.MausRect(agui.GetRect("button_login"))) {
		utils.Init_FX();
		if (DEBUG_ON) {
			Debug.Log("LOGIN without Facebook");
		}
		
		Init_Login();
	}
	
	if (CONTROL.Action("button_forgot_pass") || utils.MausRect(agui.GetRect("button_forgot_pass"))) {
		utils.Init_FX();
		Init_Forgot_Pass();
	}
	
	if (CONTROL.Action("button_register") || utils.MausRect(agui.GetRect("button_register"))) {
		utils.Init_FX();
		Init_Anmeldung(1, true);
	}
	
	if (CONTROL.Action("button_back") || utils.MausRect(agui.GetRect("button_back"))) {
		utils.Init_FX();
		Init_Game_Mode();
	}
	
	if (CONTROL.Action("button_quit") || utils.MausRect(agui.GetRect("button_quit"))) {
		Application.Quit(); 
	}
	
}
	
/// <summary>
/// On iOS and Android each field is a button that opens the native keyboard, and the typed text is
/// copied back every pass while that keyboard is visible. Elsewhere, ordinary text fields are used,
/// fed by my_keyboard when it targets them.
/// </summary>
void Draw_Login () {
	agui.Draw();
	
	if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
		
		
		// # LOGIN
		GUI.skin.button.normal.textColor 		= agui.GetColor("input_login");
		GUI.skin.button.font 					= agui.GetFont("input_login");
		GUI.skin.button.fontSize 				= agui.GetFontSize("input_login");
		
		if (GUI.Button(agui.GetRectBorder("input_login"), input_login)) {
			
			my_touchkeyboard 					= TouchScreenKeyboard.Open(input_login, TouchScreenKeyboardType.URL, false, false);
			
			my_keyboard_string 					= "input_login";
			
			if (DEBUG_ON) {
				Debug.Log("my_keyboard = true;");
			}
		}
		
		if (TouchScreenKeyboard.visible) {
			if (my_keyboard_string == "input_login") {
				input_login 						= my_touchkeyboard.text;
				
				if (DEBUG_ON) {
					Debug.Log("input_login: "+input_login);
				}
				
			}
			
		}
		
		
		// # PASS
		GUI.skin.button.normal.textColor 		= agui.GetColor("input_pass");
		GUI.skin.button.font 					= agui.GetFont("input_pass");
		GUI.skin.button.fontSize 				= agui.GetFontSize("input_pass");
		
		// The password button shows utils.Scramble(input_pass) rather than the plain text.
		if (GUI.Button(agui.GetRectBorder("input_pass"), utils.Scramble(input_pass))) {
			
			my_touchkeyboard 					= TouchScreenKeyboard.Open(input_pass, TouchScreenKeyboardType.URL, false, false, true, false, "*");
			
			my_keyboard_string 					= "input_pass";
			
			
			if (DEBUG_ON) {
				Debug.Log("my_keyboard = true;");
			}
		}
		
		if (TouchScreenKeyboard.visible) {
			if (my_keyboard_string == "input_pass") {
				input_pass 						= my_touchkeyboard.text;
				
				if (DEBUG_ON) {
					Debug.Log("input_pass: ***");
				}
				
			}
			
		}
	} else {
		
		// The on-screen keyboard's text is copied first, so the text field below draws the latest
		// value.
		if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_login") {
			input_login 				= my_keyboard.input_text;
		}
		
		GUI.skin.textField.normal.textColor 		= agui.GetColor("input_login");
		GUI.skin.textField.font 					= agui.GetFont("input_login");
		GUI.skin.textField.fontSize 				= agui.GetFontSize("input_login");
		input_login 								= GUI.TextField(agui.GetRectBorder("input_login"), input_login);
		
		
		
		if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_pass") {
			input_pass 				= my_keyboard.input_text;
		}
		
		GUI.skin.textField.normal.textColor 		= agui.GetColor("input_pass");
		GUI.skin.textField.font 					= agui.GetFont("input_pass");
		GUI.skin.textField.fontSize 				= agui.GetFontSize("input_pass");
		// The password field masks each character with '*'.
		input_pass 									= GUI.PasswordField(agui.GetRectBorder("input_pass"), input_pass, "*"[0]);
		
	}
	
	my_keyboard.Draw();
}


// FORGOT PASSWORD
static void Init_Forgot_Pass () {
	
	// Opens the forgot-password form in its first state, asking for name and mail.
	// code_sent_per_mail is reset here, so the code field is removed from controller navigation.
	modus 				= 12;
	
	agui.Init_GUI_Config("_forgot_pass", 1);
	
	
	
	agui.SetText("label_name", LANG._LOCA("lang_enter_mail_for_code"));
	
	code_sent_per_mail 			= false;
	input_code 					= string.Empty;
	
	
	if (!code_sent_per_mail) {
		CONTROL.Delete("input_code");
		}
	}

/// <summary>
/// button_action does two jobs. With no code entered it asks for a code by mail for input_login and
/// input_mail1; once a code is entered it sends the code for checking.
/// </summary>
void Update_Forgot_Pass () {
	my_keyboard.Update();
	
		if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}

	if (CONTROL.Action("input_name")) {
		my_keyboard.Init("text", "input_name", string.Empty);
	}
	
	if (CONTROL.Action("input_mail")) {
		my_keyboard.Init("mail", "input_mail", string.Empty);
	}
	
	if (CONTROL.Action("input_code")) {
		my_keyboard.Init("text", "input_code", string.Empty);
	}
	
	if (CONTROL.Action("button_action") || utils.MausRect(agui.GetRect("button_action"))) {
		utils.Init_FX();
		
		if (input_code == string.Empty) { 
		
			if (DEBUG_ON) {
				Debug.Log("Code per Mail anfordern");
			}
			
			instance.StartCoroutine(network.Send("forgot_pass", "quiz_login.php?mode=forgot_pass&user="+input_login+"&from="+input_mail1+"&lang="+LANG.sel_language));
						
			
		}	else {
			
			if (DEBUG_ON) {
				Debug.Log("Code ueberpruefen");
			}
			
			instance.StartCoroutine(network.Send("verify_code", "quiz_login.php?mode=verify_code&user="+input_login+"&from="+input_mail1+"&lang="+LANG.sel_language+"&code="+input_code));
		}
		
		
		
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		utils.Init_FX();
		
		Init_Login();
	}
	
}

/// <summary>
/// Before code_sent_per_mail is set, name and mail are editable and the code elements are hidden.
/// Afterwards, name and mail show as fixed labels and an eight-character code field appears.
/// </summary>
void Draw_Forgot_Pass () {
	agui.Draw();

	
	if (!code_sent_per_mail) {
		agui.SetText("button_action", LANG._LOCA("lang_get_code_via_mail"));
		
		agui.Disable("label_code");
		agui.Disable("input_code");
		agui.Disable("label_enter_code");
		
		if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_name") {
			input_login 				= my_keyboard.input_text;
		}
		
		if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_mail") {
			input_mail1 				= my_keyboard.input_text;
		}
		
		
		GUI.skin.textField.normal.textColor 		= agui.GetColor("input_name");
		GUI.skin.textField.font 					= agui.GetFont("input_name");
		GUI.skin.textField.fontSize 				= agui.GetFontSize("input_name");
		input_login 								= GUI.TextField(agui.GetRectBorder("input_name"), input_login);
		
		
		GUI.skin.textField.normal.textColor 		= agui.GetColor("input_mail");
		GUI.skin.textField.font 					= agui.GetFont("input_mail");
		GUI.skin.textField.fontSize 				= agui.GetFontSize("input_mail");
		input_mail1 								= GUI.TextField(agui.GetRectBorder("input_mail"), input_mail1);
		
		
	}	else {
		agui.SetText("button_action", LANG._LOCA("lang_check_code"));
		
		agui.Enable("label_code");
		agui.Enable("input_code");
		agui.Enable("label_enter_code");
		
		
		if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_code") {
			input_code 				= my_keyboard.input_text;
		}
		
		GUI.skin.label.normal.textColor 		= agui.GetColor("input_name");
		GUI.skin.label.font 					= agui.GetFont("input_name");
		GUI.skin.label.fontSize 				= agui.GetFontSize("input_name");
		GUI.Label(agui.GetRectBorder("input_name"), input_login);
		
		
		GUI.skin.label.normal.textColor 		= agui.GetColor("input_mail");
		GUI.skin.label.font 					= agui.GetFont("input_mail");
		GUI.skin.label.fontSize 				= agui.GetFontSize("input_mail");
		GUI.Label(agui.GetRectBorder("input_mail"), input_mail1);
		
		
		GUI.skin.textField.normal.textColor 		= agui.GetColor("input_code");
		GUI.skin.textField.font 					= agui.GetFont("input_pass");
		GUI.skin.textField.fontSize 				= agui.GetFontSize("input_pass");
		input_code 									= GUI.TextField(agui.GetRectBorder("input_code"), input_code, 8);
		
		
	}
	
	my_keyboard.Draw();
}

		
	
	
	
//############ ANMELDEN
void Init_Anmeldung (int seite, bool mit_reset) {
	// Opens registration page seite. mit_reset clears both password entries, while name, mail,
	// birth year and gender are kept between pages.
	if (DEBUG_ON) {
		Debug.Log("Init_Anmeldung()");
	}
	
	
	modus 							= 15;
	
	anmeldung_seite 				= seite;
	
	
	
	
	agui.Init_GUI_Config("_registration_"+seite, 1);
	
	if (mit_reset) {
		input_pass 			= string.Empty;
		input_pass_check 	= string.Empty;
	}
	
	txtAnmeldung 			= "Gib die Daten ein";
	
	agui.Select("button_gender_male");
	// Male is selected first; female replaces it only when that was already chosen, and every
	// other value becomes male.
	if (input_gender == "female") { agui.Select("button_gender_female"); } else { input_gender = "male"; }
	
	my_keyboard_string = string.Empty;
	
	}
/// <summary>
/// Collects the registration input and validates it before sending. continue and cancel move
/// between page 1, page 2 and login.
/// </summary>
void Update_Anmeldung () {
	my_keyboard.Update();
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	

	if (CONTROL.Action("input_name")) {
		my_keyboard.Init("text", "input_name", input_login);
	}
	
	if (CONTROL.Action("input_pass1")) {
		my_keyboard.Init("text", "input_pass1", input_pass);
	}
	
	if (CONTROL.Action("input_pass2")) {
		my_keyboard.Init("text", "input_pass2", input_pass_check);
	}
	
	if (CONTROL.Action("input_mail1")) {
		my_keyboard.Init("mail", "input_mail1", input_mail1);
	}
	
	if (CONTROL.Action("input_mail2")) {
		my_keyboard.Init("mail", "input_mail2", input_mail2);
	}
	
	if (CONTROL.Action("input_birth_year")) {
		my_keyboard.Init("text", "input_birth_year", input_birth_year);
	}
	
	
	
	if (CONTROL.Action("button_registration") || utils.MausRect(agui.GetRect("button_registration"))) {
		if (DEBUG_ON) {
			Debug.Log("Registrieren");
		}
		
		utils.Init_FX();
		
		// Every failed check overwrites txtAnmeldung, so the last failing check supplies the
		// message. Example: name "ab" and an empty password fail the name length, then the empty
		// password, then the password length, and the password length message is shown.
		bool do_it = true;
		
		txtAnmeldung 		= string.Empty;
		
		if (!Korrekte_Zeichen (input_login)) {
			do_it 			= false;
			txtAnmeldung 	= LANG._LOCA("lang_error_use_numbers_letters");
		}
		if (input_pass != input_pass_check) {
			do_it 				= false;
			txtAnmeldung 		= LANG._LOCA("lang_error_pass_not_equal");
			
		}
		
		if (input_login == string.Empty) {
			do_it = false;
			txtAnmeldung = LANG._LOCA("lang_error_must_enter_name");
		}

		// Names must have 5 to 18 characters.
		if (input_login.Length < 5 || input_login.Length > 18) {
			do_it = false;
			txtAnmeldung = LANG._LOCA("lang_error_length_name");
		}
		
		if (input_pass == string.Empty) {
			do_it = false;
			txtAnmeldung = LANG._LOCA("lang_enter_pass");
		}
		
		if (!Korrekte_Zeichen (input_pass)) {
			do_it = false;
			txtAnmeldung = LANG._LOCA("lang_error_use_numbers_letters");
		}
		
		// Passwords must have 5 to 12 characters.
		if (input_pass.Length < 5 || input_pass.Length > 12) {
			do_it = false;
			txtAnmeldung = LANG._LOCA("lang_error_length_pass");
		}

		if (txtAnmeldung != string.Empty) {
			AMSG.Make(txtAnmeldung, Color.red, 2);
		}
		
		if (do_it) {
			
			// Mail, birth year and gender go in the URL, and the password in the network.Pass
			// form.
			instance.StartCoroutine(network.Send("register", "quiz_login.php?mode=register&user="+input_login+"&mail="+input_mail1+"&birth="+input_birth_year+"&gender="+input_gender, network.Pass(input_pass)));
		}
		
	}
	
	if (CONTROL.Action("button_continue") || utils.MausRect(agui.GetRect("button_continue"))) {
		if (DEBUG_ON) {
			Debug.Log("Anmeldung naechste Seite");
		}
		
		utils.Init_FX();
		
		// continue only works on page 1 and keeps the entered data.
		if (anmeldung_seite == 1) {
			Init_Anmeldung(2, false);
		}
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("Abbruch");
		}
		
		utils.Init_FX();
		
		// On page 1 cancel returns to login; on page 2 it goes back to page 1 without clearing the
		// passwords.
		if (anmeldung_seite == 1) {
			Init_Login();
		}
		
		// Seite 2
		if (anmeldung_seite == 2) {
			Init_Anmeldung(1, false);
		}
	}
	
	
	
	// # Gender
	if (CONTROL.Action("button_gender_male") || utils.MausRect(agui.GetRect("button_gender_male"))) {
		
		agui.Select("button_gender_male");
		
		input_gender 		= "male";
	}
	
	if (CONTROL.Action("button_gender_female") || utils.MausRect(agui.GetRect("button_gender_female"))) {
		
		agui.Select("button_gender_female");
		
		input_gender 		= "female";
	}
	
	
}	
	
/// <summary>
/// Name and both passwords use native keyboard buttons on mobile and text fields elsewhere. Mail,
/// second mail and birth year are plain text fields on every platform, and the birth year is
/// limited to 4 characters.
/// </summary>
void Draw_Anmeldung () {
	agui.Draw();
	
	if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
		
		// # LOGIN
		GUI.skin.button.normal.textColor 		= agui.GetColor("input_name");
		GUI.skin.button.font 					= agui.GetFont("input_name");
		GUI.skin.button.fontSize 				= agui.GetFontSize("input_name");
		if (GUI.Button(agui.GetRectBorder("input_name"), input_login)) {
			my_touchkeyboard 					= TouchScreenKeyboard.Open(input_login, TouchScreenKeyboardType.URL, false, false, false);
			
			my_keyboard_string 					= "input_name";
			
			
			if (DEBUG_ON) {
				Debug.Log("my_keyboard = true;");
			}
		}
		
		if (TouchScreenKeyboard.visible) {
			if (my_keyboard_string == "input_name") {
				input_login 						= my_touchkeyboard.text;
				
				if (DEBUG_ON) {
					Debug.Log("input_pass1: ***");
				}
				
			}
			
		}
		
		
		// # PASS 1
		GUI.skin.button.normal.textColor 		= agui.GetColor("input_pass1");
		GUI.skin.button.font 					= agui.GetFont("input_pass1");
		GUI.skin.button.fontSize 				= agui.GetFontSize("input_pass1");
		
		if (GUI.Button(agui.GetRectBorder("input_pass1"), utils.Scramble(input_pass))) {
			
			my_touchkeyboard 					= TouchScreenKeyboard.Open(input_pass, TouchScreenKeyboardType.URL, false, false, true, false, "*");
			
			my_keyboard_string 					= "input_pass1";
			
			if (DEBUG_ON) {
				Debug.Log("my_keyboard = true;");
			}
		}
		
		if (TouchScreenKeyboard.visible) {
			if (my_keyboard_string == "input_pass1") {
				input_pass 						= my_touchkeyboard.text;
				
				if (DEBUG_ON) {
					Debug.Log("input_pass1: ***");
				}
				
			}
			
		}
		
		
		// # PASS 2
		GUI.skin.button.normal.textColor 		= agui.GetColor("input_pass2");
		GUI.skin.button.font 					= agui.GetFont("input_pass2");
		GUI.skin.button.fontSize 				= agui.GetFontSize("input_pass2");
		
		if (GUI.Button(agui.GetRectBorder("input_pass2"), utils.Scramble(input_pass_check))) {
			
			my_touchkeyboard 					= TouchScreenKeyboard.Open(input_pass_check, TouchScreenKeyboardType.URL, false, false, true, false, "*");
			
			my_keyboard_string 					= "input_pass2";
			
			if (DEBUG_ON) {
				Debug.Log("my_keyboard = true;");
			}
		}
		
		if (TouchScreenKeyboard.visible) {
			if (my_keyboard_string == "input_pass2") {
				input_pass_check 					= my_touchkeyboard.text;
				
				if (DEBUG_ON) {
					Debug.Log("input_pass_check: ***");
				}
				
			}
			
		}
		
	} else {

		if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_name") {
			input_login 				= my_keyboard.input_text;
		}
		
		if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_pass1") {
			input_pass 				= my_keyboard.input_text;
		}

		if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_pass2") {
			input_pass_check 				= my_keyboard.input_text;
		}


		GUI.skin.textField.normal.textColor 		= agui.GetColor("input_name");
		GUI.skin.textField.font 					= agui.GetFont("input_name");
		GUI.skin.textField.fontSize 				= agui.GetFontSize("input_name");
		input_login 								= GUI.TextField(agui.GetRectBorder("input_name"), input_login);

		GUI.skin.textField.normal.textColor 		= agui.GetColor("input_pass1");
		GUI.skin.textField.font 					= agui.GetFont("input_pass1");
		GUI.skin.textField.fontSize 				= agui.GetFontSize("input_pass1");
		input_pass 									= GUI.PasswordField(agui.GetRectBorder("input_pass1"), input_pass, "*"[0]);
		
		GUI.skin.textField.normal.textColor 		= agui.GetColor("input_pass2");
		GUI.skin.textField.font 					= agui.GetFont("input_pass2");
		GUI.skin.textField.fontSize 				= agui.GetFontSize("input_pass2");
		input_pass_check 							= GUI.PasswordField(agui.GetRectBorder("input_pass2"), input_pass_check, "*"[0]);
	}
	
	// These copies run on every platform, so my_keyboard can also fill the mail and birth year
	// fields.
	if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_mail1") {
		input_mail1 				= my_keyboard.input_text;
	}
	
	if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_mail2") {
		input_mail2 				= my_keyboard.input_text;
	}

	if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_birth_year") {
		input_birth_year 				= my_keyboard.input_text;
	}

	
	GUI.skin.textField.normal.textColor 		= agui.GetColor("input_mail1");
	GUI.skin.textField.font 					= agui.GetFont("input_mail1");
	GUI.skin.textField.fontSize 				= agui.GetFontSize("input_mail1");
	input_mail1 								= GUI.TextField(agui.GetRectBorder("input_mail1"), input_mail1);
	
	GUI.skin.textField.normal.textColor 		= agui.GetColor("input_mail2");
	GUI.skin.textField.font 					= agui.GetFont("input_mail2");
	GUI.skin.textField.fontSize 				= agui.GetFontSize("input_mail2");
	input_mail2 								= GUI.TextField(agui.GetRectBorder("input_mail2"), input_mail2);
	
	GUI.skin.textField.normal.textColor 		= agui.GetColor("input_birth_year");
	GUI.skin.textField.font 					= agui.GetFont("input_birth_year");
	GUI.skin.textField.fontSize 				= agui.GetFontSize("input_birth_year");
	input_birth_year 							= GUI.TextField(agui.GetRectBorder("input_birth_year"), input_birth_year, 4);
	
	
	
	my_keyboard.Draw();
}
	
/// <summary>
/// Accepts only whole numbers strictly between 1900 and 2100, that is 1901 to 2099; text that
/// int.Parse rejects also gives false.
/// </summary>
static bool Check_Birth_Year (string was) {
	try {
	int test 				= int.Parse(was);
	
	if (test > 1900 && test < 2100) {
		return true;
		
	}	else {
		return false;
	}
	
	} catch (Exception) {
		return false;
	}
	
}

/// <summary>
/// Returns true only when every character of was is an ASCII letter, a digit, a space, a hyphen, an
/// underscore or one of the German umlauts; an empty string passes.
/// </summary>
static bool Korrekte_Zeichen (string was) {
	bool zeichen_ok 			= true;
	
	// Korrigiere Wert
	string my_korrekt_char 		= "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ 0123456789-_üöäÜÖÄ";
	
	// Each character is compared with every allowed character, and the first miss ends the check.
	for (int r = 0; r < was.Length; r++) {
		string my_test 			= was.Substring(r, 1);
		bool match 				= false;
		
		for (int t = 0; t < my_korrekt_char.Length; t++) {
			if (my_korrekt_char.Substring(t, 1) == my_test) {
				match 			= true;
				break;
			}
		}
		
		if (!match) {
			zeichen_ok 			= false;
			break;
		}
		
	}
	
	
	return zeichen_ok;
}
	
	
/// <summary>
/// Only checks that the text contains an @ and a dot somewhere, in any order.
/// </summary>
static bool Check_Mail (string was) {
	bool zeichen_ok = true;
	
	if (was.IndexOf("@") < 0) {
		zeichen_ok = false;
	}
	
	if (was.IndexOf(".") < 0) {
		zeichen_ok = false;
	}
	
	return zeichen_ok;
}




//0**************************************************************** HAUPTMENU
public static void Init_Menu() {
	
	// Opens the main menu and sends several background requests: the chosen language, the friend
	// list, the invitation games and, until seen_profile_notice is set, a profile check.
	// Achievement checking also starts here.
	if (DEBUG_ON) {
		Debug.Log("Init_Menu()");
	}
	
	modus 		= 20;
	
	// manage GUI
	agui.Init_GUI_Config("_main_menu", 1);
	USERTRACK.TrackData("liveduell.menu");

	utils.Klang("menu");
	
	
	// SENDE SPRACHE
	instance.StartCoroutine(network.Send("set_lang", "quiz_user.php?mode=set_lang&user="+input_login+"&lang="+LANG.sel_language, network.Pass(input_pass)));		
	
	// HOLE LISTE FREUNDE
	instance.StartCoroutine(network.Send("get_list_friends", "quiz_user.php?mode=get_list_friends&user="+input_login, network.Pass(input_pass)));		
	

	// HOLE EINLADUNGSSPIELE
	instance.StartCoroutine(network.Send("list_invitation_games", "quiz_connect.php?mode=list_invitation_games&user_id="+user_id+"&user_name="+input_login));		
	
	// PROFIL FRAGEN
	if (!seen_profile_notice && my_platform != platform.facebook) {
		// The profile check is skipped on the facebook platform.
		instance.StartCoroutine(network.Send("check_profile", "quiz_user.php?mode=check_profile&user="+input_login, network.Pass(input_pass)));
	}
	

	
	// Hole Achievements
	ACHIEV.Init_Check_Achievements();
	
	// FACEBOOK
	if (my_platform == platform.facebook) {
		// On the facebook platform invitations and specials are disabled.
		agui.Disable("button_invite");
		agui.Disable("button_specials");
	}
	
}

/// <summary>
/// Each menu button hides ARSS before leaving. Escape quits the app.
/// </summary>
void Update_Menu () {
	if (Input.GetKeyDown("escape")) {
		Application.Quit(); 
	}
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_duell") || utils.MausRect(agui.GetRect("button_duell"))) {
		utils.Init_FX();
		ARSS.Show(false);
		
		Init_Live_Duell_Menu();
	}
	
	
	if (CONTROL.Action("button_invite") || utils.MausRect(agui.GetRect("button_invite"))) {
		utils.Init_FX();
		ARSS.Show(false);
		
		// STEAM
		if (my_platform == platform.android || my_platform == platform.ios) {
			// Invitations require the purchase on Android and iOS and open the purchase screen,
			// which returns to the menu. On the web platform an iap build shows the premium screen
			// instead, and every other case opens the invitations.
			if (!MY_IAP.iap_purchased) {
				Init_IAP("menu");
			}	else {
				Init_Einladung_Menu();	
			}
			
		}	else if (my_platform == platform.web && version_typ == buy.iap) {
			Init_Premium_Steam();
		}	else {
			Init_Einladung_Menu();
		}
	}
	
	if (CONTROL.Action("button_setup") || utils.MausRect(agui.GetRect("button_setup"))) {
		utils.Init_FX();
		ARSS.Show(false);
		
		Init_Einstellungen();
	}
	
	if (utils.MausRect(agui.GetRect("button_invite_premium"))) {
		utils.Init_FX();
		
		ARSS.Show(false);
		
		Init_Premium_Steam();
	}
	
	if (utils.MausRect(agui.GetRect("button_single_modus_premium"))) {
		utils.Init_FX();
		
		ARSS.Show(false);
		
		Init_Premium_Steam();
	}
	
	
	if (CONTROL.Action("button_specials") || utils.MausRect(agui.GetRect("button_specials"))) {
		utils.Init_FX();
		
		ARSS.Show(false);
		
		Init_Menu_Specials();
	}
	
	
	if (CONTROL.Action("button_progress") || utils.MausRect(agui.GetRect("button_progress"))) {
		utils.Init_FX();
		ARSS.Show(false);
		
		Init_Erfolge();
	}
	

	if (CONTROL.Action("button_back") || utils.MausRect(agui.GetRect("button_back"))) {
		utils.Init_FX();
		
		Init_Game_Mode();
	}
	
	if (CONTROL.Action("button_quit") || utils.MausRect(agui.GetRect("button_quit"))) {
		Application.Quit(); 
	}
	
}

/// <summary>
/// Besides the layout, this draws the sticker with the number of invitation games waiting for the
/// player, and the live event sticker.
/// </summary>
void Draw_Menu () {
	agui.Draw();
	
	if (info_invitation_aktionen > 0) {
		agui.Draw_Info_Sticker(agui.GetRectBorder("button_invite"), info_invitation_aktionen.ToString());
	}
	
	SHOW.Draw_Live_Event_Sticker();
}

	
// # 034 Hauptmenu 
public static void Init_Menu_Specials() {
	// Opens the specials submenu: the tournament mode, the gameday mode and live events.
	if (DEBUG_ON) {
		Debug.Log("Init_Menu_Specials()");
	}

	modus 		= 21;
	
	// manage GUI
	agui.Init_GUI_Config("_menu_specials", 1);
	}

void Update_Menu_Specials () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	// The tournament mode uses the same purchase check as invitations in Update_Menu.
	if (CONTROL.Action("button_wm") || utils.MausRect(agui.GetRect("button_wm"))) {
		utils.Init_FX();
		ARSS.Show(false);
		
		// STEAM
		if (my_platform == platform.android || my_platform == platform.ios) {
			if (!MY_IAP.iap_purchased) {
				Init_IAP("menu");
			}	else {
				SingleModus.Start_WM();
			}
			
		}	else if (my_platform == platform.web && version_typ == buy.iap) {
			Init_Premium_Steam();
		}	else {
			SingleModus.Start_WM();
		}
	}
	
	if (CONTROL.Action("button_gameday") || utils.MausRect(agui.GetRect("button_gameday"))) {
		
		if (DEBUG_ON) {
			Debug.Log("Menu GAMEDAY");
		}
		
		utils.Init_FX();
		
		GAMEDAY.Init_GD_Menu();
	}
	
	
	if (CONTROL.Action("button_live_events") || utils.MausRect(agui.GetRect("button_live_events"))) {
		
		if (DEBUG_ON) {
			Debug.Log("Menu LIVE Events");
		}
		
		// Live events open only while SHOW.isEvent() reports one. Draw_Menu_Specials also disables
		// the button on every pass when there is none.
		if (SHOW.isEvent()) {
			utils.Init_FX();
			Init_Live_Event_Menu();					
		}
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		
		Init_Menu();
	}
}

void Draw_Menu_Specials () {
	agui.Draw();
	
	if (!SHOW.isEvent()) {
		agui.Disable("button_live_events");
	}	else {
		agui.Enable("button_live_events");
	}
}
	
	
// PREMIUM STEAM
void Init_Premium_Steam() {
	
	// Premium screen for builds where the full version is sold in a store.
	if (DEBUG_ON) {
		Debug.Log("Init_Premium_Steam()");
	}
	
	modus 		= 22;
	
	// manage GUI
	agui.Init_GUI_Config("_premium", 1);
}

void Update_Premium_Steam () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_info") || utils.MausRect(agui.GetRect("button_info"))) {
		// Application.ExternalEval runs the given JavaScript in the hosting web page, here to open
		// a fixed store page in a new browser window.
		Application.ExternalEval("window.open('http://store.steampowered.com/app/STEAM_APP_ID/','_blank')");
	}
	
	if (CONTROL.Action("button_steam") || utils.MausRect(agui.GetRect("button_steam"))) {
		Application.ExternalEval("window.open('http://store.steampowered.com/app/STEAM_APP_ID/','_blank')");
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		Init_Menu();
	}
}

void Draw_Premium_Steam () {
	agui.Draw();
}

	
// MARKETING UMFRAGE 
void Init_Marketing(string thema_umfrage, string my_umfrage, string danach) {
	// Starts a survey. thema_umfrage and my_umfrage are sent to fetch the pages, and danach says
	// where Marketing_Weiter goes once every page is answered.
	if (DEBUG_ON) {
		Debug.Log("Init_Marketing() "+my_umfrage);
	}
	
	marketing_thema_umfrage 	= thema_umfrage;
	marketing_umfrage 			= my_umfrage;
	
	marketing_danach 			= danach;
	
	
	modus 						= 24;
	
	agui.Init_GUI_Config("_marketing", 1);
	
	instance.StartCoroutine(network.Send("get_marketing", "quiz_marketing.php?mode=get_umfrage&thema="+marketing_thema_umfrage+"&detail="+my_umfrage+"&lang="+LANG.sel_language+"&user="+input_login, network.Pass(input_pass)));
	}

void Update_Marketing () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_continue") || utils.MausRect(agui.GetRect("button_continue"))) {
		
		if (DEBUG_ON) {
			Debug.Log("marketing_seite: "+marketing_seite);
		}
		
		if (DEBUG_ON) {
			// Reads t_marketing[marketing_seite], so the survey pages must have arrived before
			// continue is pressed.
			Debug.Log("Marketing continue "+t_marketing[marketing_seite].save_select+"  must: "+t_marketing[marketing_seite].must);
		}
		utils.Init_FX();
		Naechste_Marketing_Seite();

	}
}

void Draw_Marketing() {
	agui.Draw();
}
	
	
	
	
/// <summary>
/// Shows survey page marketing_seite: the question text, plus one c_marketing_wahl per option,
/// preselected from the answers stored in marketing_save.
/// </summary>
public static void Init_Marketing_Seite () {
	
	if (DEBUG_ON) {
		Debug.Log("Init_Marketing_Seite() "+marketing_seite);
	}
	
	
	agui.SetText("label_name", t_marketing[marketing_seite].text);
	
	
	
	
	
	// MEINE Silbe filtern
	marketing_save 				= marketing_save.Replace("%20", " ");
	// Example: "12%blue;red;@13%yes;@" splits on @ into "12%blue;red;", "13%yes;" and an empty
	// rest. The entry whose id matches the page gives the options it lists.
	string[] my_save 			= marketing_save.Split("@"[0]);
	
	
	string[] my_search			= new String[] {string.Empty};
	
	
	for (int r = 0; r < my_save.Length; r++) {
	
		
		if (DEBUG_ON) {
			Debug.Log("my_save["+r+"]: "+my_save[r]);
		}
		
	
		// Splitting on % separates the page id from its list of chosen options.
		string[] my_item 			= my_save[r].Split("%"[0]);
		
		// ID ABGLEICHEN
		if (my_item[0] == t_marketing[marketing_seite].id) {
			
			
			if (DEBUG_ON) {
				Debug.Log("Marketing ID gefunden: "+t_marketing[marketing_seite].id+" "+my_item[1]);
			}
			
			// WAHL holen
			string[] my_wahl 		= my_item[1].Split(";"[0]);
			// For id 12 in the example the list is {"blue", "red", ""}; the empty last item comes
			// from the trailing semicolon.
			my_search 				= my_wahl;
			
			for(int c = 0; c < my_search.Length; c++){
				if (DEBUG_ON) {
					Debug.Log(c+": "+my_wahl[c]);
				}
			}						
		
		}
	
	}
	
	
	// ERSTELLE ARRAY 
	string[] my_wahl_liste 		= t_marketing[marketing_seite].wahl.Split("#"[0]);
	// Options are split on #, and each one becomes an entry that starts unselected.
	t_marketing_wahl 			= new c_marketing_wahl[my_wahl_liste.Length];
	
	for (int r = 0; r < my_wahl_liste.Length; r++) {
		
		t_marketing_wahl[r] 			= new c_marketing_wahl();
		
		t_marketing_wahl[r].text 		= my_wahl_liste[r];
		t_marketing_wahl[r].select 		= false;
		
		for (int t = 0; t < my_search.Length; t++) {

			// Empty items are skipped, so the trailing semicolon never selects an option with
			// empty text.
			if (my_search[t] == t_marketing_wahl[r].text && my_search[t] != string.Empty) {
				t_marketing_wahl[r].select = true;
			}
		}
	}
}	
	
	
/// <summary>
/// Stores the choices of the current page and moves on. It stays on the page and shows an error
/// when an answer is required but none is chosen.
/// </summary>
static void Naechste_Marketing_Seite() {
	
	string save 					= string.Empty;
	
	for (int r = 0; r < t_marketing_wahl.Length; r++) {
		if (t_marketing_wahl[r].select) {
			save 					= save + t_marketing_wahl[r].text+";";
		}
	}
	
	
	// MUSS ANTWORT GEBEN?
	if (t_marketing[marketing_seite].must == 1 && save == string.Empty) {
		// must 1 requires at least one selected option.
		AMSG.Make(LANG._LOCA("lang_error_must_answer"), Color.red, 2);
		return;			
	}

	// Choices are saved as "text;text;", each followed by a semicolon, the same form
	// Init_Marketing_Seite reads back.
	t_marketing[marketing_seite].save_select 		= save;
	
	
	if (DEBUG_ON) {
		Debug.Log("Init_Marketing_Seite() SAVE: "+t_marketing[marketing_seite].save_select);
	}
	
	if (DEBUG_ON) {
		Debug.Log("t_marketing_wahl.length: "+t_marketing_wahl.Length);
	}
	
	
	
	
	// After the last page, Marketing_Weiter sends all answers.
	marketing_seite++;
	
	if (marketing_seite < t_marketing.Length) {
		
		Init_Marketing_Seite();
		
	} else {
		
		Marketing_Weiter();
		
	}
}
	
		
/// <summary>
/// Called when option index is clicked. Single-choice pages (multi "0") clear the others first;
/// multi-choice pages toggle just this option.
/// </summary>
public static void Marketing_Select (int index) {
	
	// EINFACHAUSWAHL
	if (t_marketing[marketing_seite].multi == "0") {
		for (int r = 0; r < t_marketing_wahl.Length; r++) {
			t_marketing_wahl[r].select 	= false;
		}
		
		t_marketing_wahl[index].select 		= true;
		
	}	else {
		t_marketing_wahl[index].select 		= !t_marketing_wahl[index].select;
	}

}

/// <summary>
/// Sends the answers of every survey page in one request, then continues as marketing_danach says.
/// </summary>
static void Marketing_Weiter() {
	
	if (DEBUG_ON) {
		Debug.Log("Marketing_Weiter()");
	}
	
	string my_save 				= string.Empty;
	
	for (int r = 0; r < t_marketing.Length; r++) {
		// Builds "id%choices@" for each page with the id URL-escaped. Example: id "a" with choices
		// "x y;" gives "a%x y;@" before the spaces are replaced.
		my_save 				= my_save+WWW.EscapeURL(t_marketing[r].id)+"%"+t_marketing[r].save_select+"@";
	}
	
	// Spaces become %20, which Init_Marketing_Seite turns back into spaces when it reads
	// marketing_save.
	my_save 					= my_save.Replace(" ", "%20");
	
	if (DEBUG_ON) {
		Debug.Log("my_save: "+my_save);
	}
	
	instance.StartCoroutine(network.Send("set_marketing", "quiz_marketing.php?mode=set_umfrage&thema="+marketing_thema_umfrage+"&my_save="+my_save+"&lang="+LANG.sel_language+"&user="+input_login, network.Pass(input_pass)));
	
	

	
	// Only "menu" and "save_user_profil" lead anywhere; any other value leaves the survey screen
	// open.
	switch (marketing_danach) {
		case "menu": 				Init_Menu();							break;
		case "save_user_profil": 	Save_User_Profil();						break;
	}
	
}
	
	
// CATALOG 	
	
void Init_Catalog (string danach) {
	
	// Opens the catalog screen and requests the catalog for the player's language. continue goes
	// to the main menu.
	if (DEBUG_ON) {
		Debug.Log("Init_Catalog() "+danach);
	}
	
	catalog_danach 		= danach;
	
	modus 					= 26;
	
	agui.Init_GUI_Config("_catalog", 1);
	
	instance.StartCoroutine(network.Send("get_catalog", "quiz_catalog.php?mode=get_catalog&lang="+LANG.sel_language+"&user="+input_login, network.Pass(input_pass)));
}

void Update_Catalog () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_continue") || utils.MausRect(agui.GetRect("button_continue"))) {
		utils.Init_FX();
		
		Init_Menu();
		
	}
}

void Draw_Catalog () {
	agui.Draw();
}

		

//0**************************************************************** EINSTELLUNGEN
static void Init_Einstellungen () {
	
	// Opens the settings menu. The purchase button is disabled once the purchase is owned, and the
	// account button on the facebook platform.
	if (DEBUG_ON) {
		Debug.Log("Init_Einstellungen()");
	}
	
	
	modus = 30;
	
	// manage GUI
	agui.Init_GUI_Config("_setup", 1);
	USERTRACK.TrackData("liveduell.einstellungen");
	utils.Klang("menu");
	
	if (MY_IAP.iap_purchased) {
		agui.Disable("button_iap");
	}
	
	if (my_platform == platform.facebook) {
		agui.Disable("button_account");
	}
	
	}

void Update_Einstellungen () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_account") || utils.MausRect(agui.GetRect("button_account"))) {
		utils.Init_FX();
		Init_Konto();
	}
	
	if (CONTROL.Action("button_avatar") || utils.MausRect(agui.GetRect("button_avatar"))) {
		utils.Init_FX();
		Init_Avatar();
	}
	
	
	if (CONTROL.Action("button_sound") || utils.MausRect(agui.GetRect("button_sound"))) {
		utils.Init_FX();
		Init_Sound();
	}
	
		if (CONTROL.Action("button_help") || utils.MausRect(agui.GetRect("button_help"))) {
		utils.Init_FX();
		Init_Hilfe();
	}
	
	if (CONTROL.Action("button_iap") || utils.MausRect(agui.GetRect("button_iap"))) {
		utils.Init_FX();
		
		Init_IAP("einstellungen");
	}
	
	if (CONTROL.Action("button_language") || utils.MausRect(agui.GetRect("button_language"))) {
		utils.Init_FX();
		Init_Sprache();
	}
	
	
	// GUI
	if (CONTROL.Action("button_gui_left") || utils.MausRect(agui.GetRect("button_gui_left"))) {
		
		// GUI
		if (agui.akt_gui > 0) {
			// The GUI theme index wraps around. Example: with three themes, left from 0 gives 2
			// and right from 2 gives 0.
			agui.akt_gui--;
			
		}	else {
			agui.akt_gui 	= agui.gui_string.Length-1;
		}

		agui.gui_pfad 		= agui.gui_string[agui.akt_gui];
		
		// The theme index is saved in PlayerPrefs under akt_gui.
		PlayerPrefs.SetInt("akt_gui", agui.akt_gui);
		PlayerPrefs.Save();
		
		// Reopening the settings screen reloads its layout from the newly chosen gui_pfad.
		Init_Einstellungen();
	}
	
	// GUI
	if (CONTROL.Action("button_gui_right") || utils.MausRect(agui.GetRect("button_gui_right"))) {
		
		// GUI
		if (agui.akt_gui < (agui.gui_string.Length-1)) {
			agui.akt_gui++;
			
		}	else {
			agui.akt_gui 	= 0;
		}

		agui.gui_pfad 		= agui.gui_string[agui.akt_gui];
		
		PlayerPrefs.SetInt("akt_gui", agui.akt_gui);
		PlayerPrefs.Save();
		
		Init_Einstellungen();
	}

	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		Init_Menu();
	}
}



void Draw_Einstellungen () {
	agui.Draw();
}

	
// ERFOLGE 
void Init_Erfolge () {
	
	// Opens the progress menu, which leads to statistics, highscores and achievements.
	if (DEBUG_ON) {
		Debug.Log("Init_Erfolge()");
	}
	
	modus = 31;
	
	// manage GUI
	agui.Init_GUI_Config("_menu_progress", 1);
}

void Update_Erfolge () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_statistics") || utils.MausRect(agui.GetRect("button_statistics"))) {
		utils.Init_FX();
		Init_Statistiken();
	}
	
	if (CONTROL.Action("button_highscores") || utils.MausRect(agui.GetRect("button_highscores"))) {
		utils.Init_FX();
		Init_Highscores();
	}
	
	
	if (CONTROL.Action("button_achievements") || utils.MausRect(agui.GetRect("button_achievements"))) {
		utils.Init_FX();
		Init_Achievements();
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		Init_Menu();
	}
}



void Draw_Erfolge () {
	agui.Draw();
}
	
// STATISTIKEN 
void Init_Statistiken() {
	
	// Opens the player's own statistics and requests them. Avatar, activity and skill appear once
	// the reply has filled the stat_ fields.
	if (DEBUG_ON) {
		Debug.Log("Init_Statistiken()");
	}
	
	modus = 32;
	
	// manage GUI
	agui.Init_GUI_Config("_statistics", 1);
	agui.SetText("label_statistik", LANG._LOCA("lang_statistics")+" : "+input_login);
	USERTRACK.TrackData("liveduell.statistik");
	
	txtStat 		= string.Empty;
	
	instance.StartCoroutine(network.Send("get_stat_me", "quiz_stat.php?mode=get_stat&user="+input_login+"&lang="+LANG.sel_language, network.Pass(input_pass)));
}

void Update_Statistiken () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		Init_Erfolge();
	}
}


/// <summary>
/// stat_activity and stat_skill_string are shown as they are on every pass, so they appear once a
/// reply fills them.
/// </summary>
void Draw_Statistiken () {
	agui.Draw();
	
	if (stat_avatar != null) {
		stat_avatar.Draw(agui.GetRect("img_avatar"));
	}
	
	agui.SetText("label_activity", LANG._LOCA("lang_stat_activity")+" : "+stat_activity);
	agui.SetText("label_skill", LANG._LOCA("lang_stat_skill")+" : "+stat_skill_string);
}
	
// HIGHSCORES 
void Init_Highscores() {
	
	// Opens the highscore screen and loads the list selected by hs_liste_zeiger.
	if (DEBUG_ON) {
		Debug.Log("Init_Highscores()");
	}
	
	
	modus = 34;
	
	// manage GUI
	agui.Init_GUI_Config("_highscores", 1);
	USERTRACK.TrackData("liveduell.highscore");
	
	Load_Highscores();
}

void Update_Highscores () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		Init_Erfolge();
	}
	
	if (CONTROL.Action("button_left") || utils.MausRect(agui.GetRect("button_left"))) {
		utils.Init_FX();
		
		// The left and right buttons cycle through hs_liste with wrap-around, reloading the list
		// each time.
		if (hs_liste_zeiger > 0) {
		hs_liste_zeiger--;
		}	else {
			hs_liste_zeiger = (hs_liste.Length-1);
		}
		Load_Highscores();
	}
	
	if (CONTROL.Action("button_right") || utils.MausRect(agui.GetRect("button_right"))) {
		utils.Init_FX();
		
		if (hs_liste_zeiger < (hs_liste.Length-1)) {
			hs_liste_zeiger++;
		}
		else {
			hs_liste_zeiger = 0;
		}
		
		Load_Highscores();
	}
}

void Draw_Highscores () {
	agui.Draw();
	
	agui.SetText("label_info", LANG._LOCA("lang_current_place")+" "+my_hs_place);
}

/// <summary>
/// Empties t_hs, requests the selected list and sets the title. Example: "liga_1" becomes
/// "HIGHSCORES: LIGA 1".
/// </summary>
void Load_Highscores() {
	
	// ERST LÖSCHEN
	t_hs 			= null;

	instance.StartCoroutine(network.Send("hs_show", "quiz_hiscore.php?mode=hs_show&check_name="+input_login+"&liste_name="+hs_liste[hs_liste_zeiger]+"&lang="+LANG.sel_language));
	
	// AGUI
	string my_txt 	= hs_liste[hs_liste_zeiger];
	my_txt 			= my_txt.Replace("_", " ");
	agui.SetText("label_name", "HIGHSCORES: "+my_txt.ToUpper());
	
	
	// The own-rank label is shown only for the first list, index 0.
	if (hs_liste_zeiger > 0) {
		agui.Disable("label_info");
	}	else {
		agui.Enable("label_info");
	}
	
}
			
// ACHIEVEMENTS
void Init_Achievements () {
	// Opens the achievements screen and starts a new achievement check.
	if (DEBUG_ON) {
		Debug.Log("Init_Achievements()");
	}
	
	modus = 36;	
	
	// manage GUI
	agui.Init_GUI_Config("_achievements", 1);
	
	// Hole Achievements
	ACHIEV.Init_Check_Achievements();
}

void Update_Achievements () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		Init_Erfolge();
	}
}

void Draw_Achievements () {
	agui.Draw();
}
	

// KONTO-MENU
static void Init_Konto() {
	// Opens the account menu and clears the new password entries.
	if (DEBUG_ON) {
		Debug.Log("Init_Konto()");
	}
	
	agui.Init_GUI_Config("_account_menu", 1);
	
	new_1pass 				= string.Empty;
	new_2pass 				= string.Empty;
	
	modus 					= 40;
	
	my_keyboard_string = string.Empty;
}

/// <summary>
/// Leads to the password screen in normal mode (not after a reset), the profile screen, or back to
/// settings.
/// </summary>
void Update_Konto () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_account_password") || utils.MausRect(agui.GetRect("button_account_password"))) {
		utils.Init_FX();
		Init_Konto_Passwort(false);
	}
	
	if (CONTROL.Action("button_account_profile") || utils.MausRect(agui.GetRect("button_account_profile"))) {
		utils.Init_FX();
		Init_Konto_Profil();
	}

	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		Init_Einstellungen();
	}
}

void Draw_Konto () {
	agui.Draw();
}


//KONTO
public static void Init_Konto_Passwort(bool my_new_login = false) {
	
	// my_new_login true means the screen follows a reset code: cancel is disabled, and saving
	// sends set_new_pass with that code.
	if (DEBUG_ON) {
		Debug.Log("Init_Konto_Passwort()");
	}
	
	new_login_after_password_change 				= my_new_login;
	
	agui.Init_GUI_Config("_account_password", 1);
	
	if (new_login_after_password_change) {
		agui.Disable("button_cancel");
	}
	
	new_1pass 				= string.Empty;
	new_2pass 				= string.Empty;
	
	
	modus 					= 41;
	
	my_keyboard_string = string.Empty;
}


/// <summary>
/// Validates the new password in the same order as registration, so the last failing check's
/// message is shown, and then sends it.
/// </summary>
void Update_Konto_Passwort () {
	my_keyboard.Update();
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("input_pass1")) {
		my_keyboard.Init("text", "input_pass1", new_1pass);
	}
	
	if (CONTROL.Action("input_pass2")) {
		my_keyboard.Init("text", "input_pass2", new_2pass);
	}
	
	if (CONTROL.Action("button_save") || utils.MausRect(agui.GetRect("button_save"))) {
		bool do_it = true;
		
		txtAnmeldung 		= string.Empty;
		
		if (new_1pass != new_2pass) {
			do_it 			= false;
			txtAnmeldung 	= LANG._LOCA("lang_error_pass_not_equal");
			
		}
		
		if (new_1pass == string.Empty) {
			do_it = false;
			txtAnmeldung = LANG._LOCA("lang_enter_pass");
		}
		
		if (!Korrekte_Zeichen (new_1pass)) {
			do_it = false;
			txtAnmeldung = LANG._LOCA("lang_error_use_numbers_letters");
		}
		
		if (new_1pass.Length < 5 || new_1pass.Length > 12) {
			do_it = false;
			txtAnmeldung = LANG._LOCA("lang_error_length_pass");
		}
		

		
		utils.Init_FX();
		
		// Both entries must match, and do_it must still be true after all the checks.
		if (new_1pass == new_2pass & do_it) {
			
			if (!new_login_after_password_change) {
				// A normal change sends the old and the new password. input_pass takes the new
				// value straight away, so later requests use it.
				instance.StartCoroutine(network.Send("set_pass", "quiz_user.php?mode=set_pass&user="+input_login, network.Pass(input_pass, new_1pass)));
				input_pass = new_1pass;
				
			}	else {
				
				// After a reset the mailed code takes the place of the old password, which is
				// passed as null.
				instance.StartCoroutine(network.Send("set_new_pass", "quiz_login.php?mode=set_new_pass&user="+input_login+"&code="+input_code, network.Pass(null, new_1pass)));
			}
			
			
		}	else {
			if (txtAnmeldung != string.Empty) {
			
				AMSG.Make(txtAnmeldung, Color.red, 2);
			}	
		}
		
		
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		utils.Init_FX();
		
		Init_Konto();
		
	}
}	
	
/// <summary>
/// The XboxOne is grouped with the mobile platforms here, so it also gets native keyboard buttons;
/// the others use password fields fed by my_keyboard.
/// </summary>
void Draw_Konto_Passwort () {
	agui.Draw();
	
	agui.SetText("label_name", input_login);
	
	
	if (Application.platform == RuntimePlatform.XboxOne || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
		
		GUI.skin.button.normal.textColor 		= agui.GetColor("input_pass1");
		GUI.skin.button.font 					= agui.GetFont("input_pass1");
		GUI.skin.button.fontSize 				= agui.GetFontSize("input_pass1");
		
		if (GUI.Button(agui.GetRectBorder("input_pass1"), utils.Scramble(new_1pass))) {
			my_touchkeyboard 					= TouchScreenKeyboard.Open(new_1pass, TouchScreenKeyboardType.URL, false, false, true, false, "*");
			
			my_keyboard_string 					= "new_1pass";
			
			if (DEBUG_ON) {
				Debug.Log("my_keyboard = true;");
			}
		}
		
		if (TouchScreenKeyboard.visible) {
			if (my_keyboard_string == "new_1pass") {
				new_1pass 						= my_touchkeyboard.text;
				
				if (DEBUG_ON) {
					Debug.Log("input_login: ***");
				}
				
			}
		}
		
		
		
		GUI.skin.button.normal.textColor 		= agui.GetColor("input_pass2");
		GUI.skin.button.font 					= agui.GetFont("input_pass2");
		GUI.skin.button.fontSize 				= agui.GetFontSize("input_pass2");
		
		if (GUI.Button(agui.GetRectBorder("input_pass2"), utils.Scramble(new_2pass))) {
			
			my_touchkeyboard 					= TouchScreenKeyboard.Open(new_2pass, TouchScreenKeyboardType.URL, false, false, true, false, "*");
			
			my_keyboard_string 					= "new_2pass";
			
			if (DEBUG_ON) {
				Debug.Log("my_keyboard = true;");
			}
		}
		
		if (TouchScreenKeyboard.visible) {
			if (my_keyboard_string == "new_2pass") {
				new_2pass 						= my_touchkeyboard.text;
				
				if (DEBUG_ON) {
					Debug.Log("input_login: ***");
				}
				
			}
		}
		
		
	}	else {
		
		if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_pass1") {
			new_1pass 						= my_keyboard.input_text;
		}
		
		GUI.skin.textField.normal.textColor 		= agui.GetColor("input_pass1");
		GUI.skin.textField.font 					= agui.GetFont("input_pass1");
		GUI.skin.textField.fontSize 				= agui.GetFontSize("input_pass1");
		new_1pass 									= GUI.PasswordField(agui.GetRectBorder("input_pass1"), new_1pass, "*"[0]);
		
		
		
		if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_pass2") {
			new_2pass 						= my_keyboard.input_text;
		}
		
		GUI.skin.textField.normal.textColor 		= agui.GetColor("input_pass2");
		GUI.skin.textField.font 					= agui.GetFont("input_pass2");
		GUI.skin.textField.fontSize 				= agui.GetFontSize("input_pass2");
		new_2pass 									= GUI.PasswordField(agui.GetRectBorder("input_pass2"), new_2pass, "*"[0]);
	}
	
	my_keyboard.Draw();
}


// KONTO PROFIL
public static void Init_Konto_Profil() {
	// Opens the profile form and requests the stored profile. The male button is selected
	// visually, while input_gender keeps its current value.
	if (DEBUG_ON) {
		Debug.Log("Init_Konto_Profil()");
	}
	
	
	agui.Init_GUI_Config("_account_profile", 1);
	
	modus 						= 42;
	
	agui.Select("button_gender_male");
	
	
	
	// Hole Profil
	instance.StartCoroutine(network.Send("get_profile", "quiz_user.php?mode=get_profile&user="+input_login, network.Pass(input_pass)));
	
	}

/// <summary>
/// Right starts the profil survey, which ends in Save_User_Profil. OK saves mail, birth year and
/// gender straight away and returns to the account menu.
/// </summary>
void Update_Konto_Profil () {
	my_keyboard.Update();
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("input_mail1")) {
		my_keyboard.Init("mail", "input_mail1", input_mail1);
	}
	
	if (CONTROL.Action("input_birth_year")) {
		my_keyboard.Init("text", "input_birth_year", input_birth_year);
	}
	

	if (CONTROL.Action("button_gender_male") || utils.MausRect(agui.GetRect("button_gender_male"))) {
		
		agui.Select("button_gender_male");
		
		input_gender 		= "male";
	}
	
	if (CONTROL.Action("button_gender_female") || utils.MausRect(agui.GetRect("button_gender_female"))) {
		
		agui.Select("button_gender_female");
		
		input_gender 		= "female";
	}


	
	if (CONTROL.Action("button_right") || utils.MausRect(agui.GetRect("button_right"))) {
		utils.Init_FX();

		bool do_it = true;
		
		string my_txt 		= string.Empty;
		
		if (do_it) {
			// do_it is set to true just above, so this branch always starts the survey.
			Init_Marketing("profil", "national,liga_1,liga_2", "save_user_profil");
		} else {
			AMSG.Make(my_txt, Color.red, 2);
		}
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		

		instance.StartCoroutine(network.Send("set_profile", "quiz_user.php?mode=set_profile&user="+input_login+"&mail="+input_mail1+"&birth_year="+input_birth_year+"&gender="+input_gender, network.Pass(input_pass)));
		
		Init_Konto();
	}
	
}

/// <summary>
/// Mail and birth year are plain text fields on every platform, fed by my_keyboard when it targets
/// them. The birth year is limited to 4 characters.
/// </summary>
void Draw_Konto_Profil () {
	agui.Draw();
	
	if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_mail1") {
		input_mail1 				= my_keyboard.input_text;
	}
	
	GUI.skin.textField.normal.textColor 		= agui.GetColor("input_mail1");
	GUI.skin.textField.font 					= agui.GetFont("input_mail1");
	GUI.skin.textField.fontSize 				= agui.GetFontSize("input_mail1");
	input_mail1 								= GUI.TextField(agui.GetRectBorder("input_mail1"), input_mail1);
	

	if (my_keyboard.show_keyboard && my_keyboard.active_element == "input_birth_year") {
		input_birth_year 				= my_keyboard.input_text;
	}
	
	GUI.skin.textField.normal.textColor 		= agui.GetColor("input_birth_year");
	GUI.skin.textField.font 					= agui.GetFont("input_birth_year");
	GUI.skin.textField.fontSize 				= agui.GetFontSize("input_birth_year");
	input_birth_year 							= GUI.TextField(agui.GetRectBorder("input_birth_year"), input_birth_year, 4);
	
	
	my_keyboard.Draw();

}

/// <summary>
/// Saves the profile once the profil survey is done, shows a confirmation and returns to the
/// account menu.
/// </summary>
static void Save_User_Profil() {
	instance.StartCoroutine(network.Send("set_profile", "quiz_user.php?mode=set_profile&user="+input_login+"&mail="+input_mail1+"&birth_year="+input_birth_year+"&gender="+input_gender, network.Pass(input_pass)));
	AMSG.Make(LANG._LOCA("lang_profile_saved"), Color.green, 2);
	Init_Konto();

}



//AVATAR
void Init_Avatar() {
	// Opens the avatar editor with a default look, then asks the server for the stored avatar. No
	// part is selected until a part button is pressed.
	if (DEBUG_ON) {
		Debug.Log("Init_Einstellungen()");
	}
	
	
	modus 						= 430;
	
	
	
	agui.Init_GUI_Config("_avatar", 1);
	
	
	// INIT VAR
	akt_avatar_mode = string.Empty;
	
	
	// ERSTELLE AVATAR
	my_avatar 					= new c_avatar();
	
	my_avatar.Init();
	
	
	// HOLE AKTUELLEN AVATAR AUS 
	Get_Avatar();
}

void Update_Avatar () {
	// With an external GUI the layout may not be ready during Init_Avatar, so the avatar is placed
	// again once its rect is still zero here.
	if (agui.extern_gui && my_avatar.rectAvatar == new Rect(0, 0, 0, 0)) {
		my_avatar.Make(0);
	}

	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	// Random draws a fresh look and redraws it, without saving.
	if (CONTROL.Action("button_random") || utils.MausRect(agui.GetRect("button_random"))) {
		utils.Init_FX();
		
		Zufall_Avatar();
	}
	
	

	if (CONTROL.Action("button_head") || utils.MausRect(agui.GetRect("button_head"))) {
		utils.Init_FX();
		akt_avatar_mode		= "head";
		agui.Select("button_head");
	}
	
	if (CONTROL.Action("button_hat") || utils.MausRect(agui.GetRect("button_hat"))) {
		utils.Init_FX();
		akt_avatar_mode		= "hat";
		agui.Select("button_hat");
	}
	
	if (CONTROL.Action("button_glasses") || utils.MausRect(agui.GetRect("button_glasses"))) {
		utils.Init_FX();
		akt_avatar_mode		= "glasses";
		agui.Select("button_glasses");
	}
	
	if (CONTROL.Action("button_eyes") || utils.MausRect(agui.GetRect("button_eyes"))) {
		utils.Init_FX();
		akt_avatar_mode		= "eyes";
		agui.Select("button_eyes");
	}
	
	if (CONTROL.Action("button_nose") || utils.MausRect(agui.GetRect("button_nose"))) {
		utils.Init_FX();
		akt_avatar_mode		= "nose";
		agui.Select("button_nose");
	}
	
	if (CONTROL.Action("button_mouth") || utils.MausRect(agui.GetRect("button_mouth"))) {
		utils.Init_FX();
		akt_avatar_mode		= "mouth";
		agui.Select("button_mouth");
	}
	
	if (CONTROL.Action("button_moustache") || utils.MausRect(agui.GetRect("button_moustache"))) {
		utils.Init_FX();
		akt_avatar_mode		= "moustache";
		agui.Select("button_moustache");
	}
	

	
	if (CONTROL.Action("button_hair") || utils.MausRect(agui.GetRect("button_hair"))) {
		utils.Init_FX();
		akt_avatar_mode		= "hair";
		agui.Select("button_hair");
	}
	
	if (CONTROL.Action("button_ears") || utils.MausRect(agui.GetRect("button_ears"))) {
		utils.Init_FX();
		akt_avatar_mode		= "ears";
		agui.Select("button_ears");
	}

	
	// The arrows change the part chosen with the part buttons. With none chosen, Change_Avatar
	// matches no case and only redraws.
	if (CONTROL.Action("button_left") || utils.MausRect(agui.GetRect("button_left"))) {
		utils.Init_FX();
		
		Change_Avatar(-1);
	}

	if (CONTROL.Action("button_right") || utils.MausRect(agui.GetRect("button_right"))) {
		utils.Init_FX();
		
		Change_Avatar(1);
	}
	
	// OK saves the layered look as avatar_modus 0.
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		
		Send_Avatar();
		AMSG.Make(LANG._LOCA("lang_avatar_saved"), Color.green, 2);
		Init_Einstellungen();
	}
	
	if (CONTROL.Action("button_avatar_photo") || utils.MausRect(agui.GetRect("button_avatar_photo"))) {
		utils.Init_FX();
		Init_Avatar_Photo();
	}
	 
	
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		utils.Init_FX();
		Init_Einstellungen();
	}
	
}	

/// <summary>
/// Steps the selected part by add and wraps it around. Example: ears at 8 plus 1 gives 0, and 0
/// minus 1 gives 8. Head wraps between 1 and maxHead, so it never becomes 0.
/// </summary>
void Change_Avatar (int add) {
	if (DEBUG_ON) {
		Debug.Log("Change_Avatar() "+akt_avatar_mode+" "+add);
	}
	
	switch (akt_avatar_mode) {
		case "ears": 		my_avatar.aktEars 			+= add;
							if (my_avatar.aktEars > my_avatar.maxEars) 			{
								my_avatar.aktEars 		= 0;
							}
							if (my_avatar.aktEars < 0) 							{
								my_avatar.aktEars 		= my_avatar.maxEars;
							}
							break;
		case "eyes": 		my_avatar.aktEyes 			+= add;
							if (my_avatar.aktEyes > my_avatar.maxEyes) 			{
								my_avatar.aktEyes 		= 0;
							}
							if (my_avatar.aktEyes < 0) 							{
								my_avatar.aktEyes 		= my_avatar.maxEyes;
							}
							break;
		case "glasses": 	my_avatar.aktGlasses 		+= add;
							if (my_avatar.aktGlasses > my_avatar.maxGlasses) 			{
								my_avatar.aktGlasses 	= 0;
							}
							if (my_avatar.aktGlasses < 0) 							{
								my_avatar.aktGlasses 	= my_avatar.maxGlasses;
							}
							break;
		case "hair": 		my_avatar.aktHair 			+= add;
							if (my_avatar.aktHair > my_avatar.maxHair) 			{
								my_avatar.aktHair 		= 0;
							}
							if (my_avatar.aktHair < 0) 							{
								my_avatar.aktHair 		= my_avatar.maxHair;
							}
							break;
		case "hat": 		my_avatar.aktHat 			+= add;
							if (my_avatar.aktHat > my_avatar.maxHat) 			{
								my_avatar.aktHat 		= 0;
							}
							if (my_avatar.aktHat < 0) 							{
								my_avatar.aktHat 		= my_avatar.maxHat;
							}
							break;
		case "head": 		my_avatar.aktHead 			+= add;
							if (my_avatar.aktHead > my_avatar.maxHead) 			{
								my_avatar.aktHead 		= 1;
							}
							if (my_avatar.aktHead < 1) 							{
								my_avatar.aktHead 		= my_avatar.maxHead;
							}
							break;
		case "moustache": 	my_avatar.aktMoustache 		+= add;
							if (my_avatar.aktMoustache > my_avatar.maxMoustache) 			{
								my_avatar.aktMoustache 		= 0;
							}
							if (my_avatar.aktMoustache < 0) 							{
								my_avatar.aktMoustache 	= my_avatar.maxMoustache;
							}
							break;
		case "mouth": 		my_avatar.aktMouth 			+= add;
							if (my_avatar.aktMouth > my_avatar.maxMouth) 			{
								my_avatar.aktMouth 		= 0;
							}
							if (my_avatar.aktMouth < 0) 							{
								my_avatar.aktMouth 		= my_avatar.maxMouth;
							}
							break;
		case "nose": 		my_avatar.aktNose 			+= add;
							if (my_avatar.aktNose > my_avatar.maxNose) 			{
								my_avatar.aktNose	 	= 0;
							}
							if (my_avatar.aktNose < 0) 							{
								my_avatar.aktNose 		= my_avatar.maxNose;
							}
							break;
	}
	
	Make_Avatar();
} 

void Draw_Avatar () {
	
	agui.Draw();
	
	my_avatar.Draw();
}

/// <summary>
/// Rebuilds String from the akt values, then reloads the textures and places the avatar on img_bg.
/// </summary>
void Make_Avatar () {
	my_avatar.Make_String();
	my_avatar.Make(0);
}

/// <summary>
/// Only sends the request; the reply handler has to fill my_avatar.
/// </summary>
void Get_Avatar() {
	instance.StartCoroutine(network.Send("get_avatar", "quiz_user.php?mode=get_avatar&user="+input_login, network.Pass(input_pass)));
}

/// <summary>
/// Encodes the nine parts exactly as Make_String does and stores them with avatar_modus 0, which
/// selects the layered avatar.
/// </summary>
void Send_Avatar() {
	string new_avatar 				= string.Empty;
	
	new_avatar 					= new_avatar + my_avatar.aktEars.ToString("00");
	new_avatar 					= new_avatar + my_avatar.aktEyes.ToString("00");
	new_avatar 					= new_avatar + my_avatar.aktGlasses.ToString("00");
	new_avatar 					= new_avatar + my_avatar.aktHair.ToString("00");
	new_avatar 					= new_avatar + my_avatar.aktHat.ToString("00");
	new_avatar 					= new_avatar + my_avatar.aktHead.ToString("00");
	new_avatar 					= new_avatar + my_avatar.aktMoustache.ToString("00");
	new_avatar 					= new_avatar + my_avatar.aktMouth.ToString("00");
	new_avatar 					= new_avatar + my_avatar.aktNose.ToString("00");
	
	instance.StartCoroutine(network.Send("set_avatar", "quiz_user.php?mode=set_avatar&user="+input_login+"&new_avatar="+new_avatar+"&avatar_modus=0", network.Pass(input_pass)));
}



//AVATAR ZUFALLSSCHEMA
void Zufall_Avatar() {
	// Draws a random look with c_avatar.Zufall and then reloads its textures through Make_Avatar.
	if (DEBUG_ON) {
		Debug.Log("Zufall_Avatar()");
	}
	
	my_avatar.Zufall();
	Make_Avatar();
}


//AVATAR PHOTO
public static void Init_Avatar_Photo() {
	// Opens the picture avatar chooser at the last index shown.
	if (DEBUG_ON) {
		Debug.Log("Init_Avatar_Photo()");
	}
	
	akt_avatar_mode 		= string.Empty;
	
	modus 					= 431;
	
	agui.Init_GUI_Config("_avatar_photo", 1);
	
	
	bmpAvatarPhoto 			= Resources.Load("avatar_intern/"+avatar_photo[avatar_photo_nr]) as Texture2D;
	
	}

/// <summary>
/// Arrows browse avatar_photo with wrap-around. OK stores the shown name as avatar_modus 1.
/// button_avatar_create switches to the layered editor.
/// </summary>
void Update_Avatar_Photo () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	

	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		
		string save_avatar 			= avatar_photo[avatar_photo_nr];
		// Spaces go out as %20, which c_avatar.Make turns back into spaces when loading the
		// picture.
		save_avatar 				= save_avatar.Replace(" ", "%20");
		
		instance.StartCoroutine(network.Send("set_avatar_photo", "quiz_user.php?mode=set_avatar_photo&user="+input_login+"&new_avatar_photo="+save_avatar+"&avatar_modus=1", network.Pass(input_pass)));
		
		Init_Einstellungen();
	}
	
	if (CONTROL.Action("button_left") || utils.MausRect(agui.GetRect("button_left"))) {
		utils.Init_FX();
		
		if (avatar_photo_nr > 0) {
			avatar_photo_nr--;
		}	else {
			avatar_photo_nr 		= avatar_photo.Length-1;
		}
		
		bmpAvatarPhoto 			= Resources.Load("avatar_intern/"+avatar_photo[avatar_photo_nr]) as Texture2D;
	}

	if (CONTROL.Action("button_right") || utils.MausRect(agui.GetRect("button_right"))) {
		utils.Init_FX();
		
		if (avatar_photo_nr < avatar_photo.Length-1) {
			avatar_photo_nr++;
		}	else {
			avatar_photo_nr 		= 0;
		}
		
		bmpAvatarPhoto 			= Resources.Load("avatar_intern/"+avatar_photo[avatar_photo_nr]) as Texture2D;
	}


	if (CONTROL.Action("button_avatar_create") || utils.MausRect(agui.GetRect("button_avatar_create"))) {
		utils.Init_FX();
		Init_Avatar();
	}
	 
	
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		utils.Init_FX();
		Init_Einstellungen();
	}
	
}

/// <summary>
/// The picture is drawn only when its resource exists.
/// </summary>
void Draw_Avatar_Photo () {
	agui.Draw();
	
	if (bmpAvatarPhoto != null) {
		GUI.DrawTexture(agui.GetRect("img_hg_avatar"), bmpAvatarPhoto);
	}
}





// SOUNDEINSTELLUNGEN
void Init_Sound () {
	// Reloads the sound setting before the screen opens, so the selected button matches the stored
	// value.
	if (DEBUG_ON) {
		Debug.Log("Init_Sound()");
	}
	
	
	
	// LADE SOUND EINSTELLUNG
	utils.Get_Sound();
	
	modus 				= 44;
	
	agui.Init_GUI_Config("_sound", 1);
	
	
	if (utils.sound_an) {
		agui.Select("button_sound_on");
	}	else	{
		agui.Select("button_sound_off");
	}

	}


void Update_Sound () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}

	if (CONTROL.Action("button_sound_on") || utils.MausRect(agui.GetRect("button_sound_on"))) {
		agui.Select("button_sound_on");
		
		// The choice is stored through utils.Set_Sound at once; OK only leaves the screen.
		utils.sound_an 		= true;
		utils.Set_Sound();
	}
	
	if (CONTROL.Action("button_sound_off") || utils.MausRect(agui.GetRect("button_sound_off"))) {
		agui.Select("button_sound_off");
		
		utils.sound_an 		= false;
		utils.Set_Sound();
	}
	
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		
		Init_Einstellungen();
	}

}




void Draw_Sound () {
	agui.Draw();
}
	
	
/// <summary>
/// Opens the purchase screen and asks MY_IAP for the products. my_return says where OK goes back
/// to.
/// </summary>
static void Init_IAP(string my_return) {
	if (DEBUG_ON) {
		Debug.Log("Init_IAP()");
	}
	
	modus 				= 45;
	
	agui.Init_GUI_Config("_iap", 1);
	
	MY_IAP.Get_Products();
	
	iap_return 			= my_return;
	}
	
/// <summary>
/// Buy and restore are handed to MY_IAP. A code entry screen can also unlock the purchase.
/// </summary>
void Update_IAP () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_buy") || utils.MausRect(agui.GetRect("button_buy"))) {
		Debug.Log("BUY");
		MY_IAP.BUY();
	}
	
	if (CONTROL.Action("button_restore_buy") || utils.MausRect(agui.GetRect("button_restore_buy"))) {
		Debug.Log("Restore BUY");
		MY_IAP.Restore_BUY();
	}
	
	if (CONTROL.Action("button_code") || utils.MausRect(agui.GetRect("button_code"))) {
		Debug.Log("Enter CODE");
		
		Init_IAP_Code(iap_return);
	}


	
	// Without the purchase, OK returns to the screen that opened this one. With it, OK always goes
	// to settings.
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		
		// ZURÜCK
		if (!MY_IAP.iap_purchased) {
			
			if (iap_return == "menu") {
				Init_Menu();
			}
			if (iap_return == "einstellungen") {
				Init_Einstellungen();
			}
			
		}	else {
				Init_Einstellungen();
		}
		

	}
}

void Draw_IAP () {
	agui.Draw();
}
	
	
	
	
/// <summary>
/// Opens the code screen with four empty parts.
/// </summary>
static void Init_IAP_Code(string my_return) {
	if (DEBUG_ON) {
		Debug.Log("Init_IAP_Code()");
	}
	
	modus 				= 46;
	
	agui.Init_GUI_Config("_iap_code", 1);
	
	iap_code 			= new string[4] {string.Empty, string.Empty, string.Empty, string.Empty};
	
	iap_return 			= my_return;
}
	
void Update_IAP_Code () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}

	if (CONTROL.Action("button_activate") || utils.MausRect(agui.GetRect("button_activate"))) {
		utils.Init_FX();
		
		// Example: parts A, B, C and D are sent as A-B-C-D.
		string iap_code_check 			= iap_code[0]+"-"+iap_code[1]+"-"+iap_code[2]+"-"+iap_code[3];
		
		if (DEBUG_ON) {
			Debug.Log("check_code: "+iap_code_check);
		}
		// The result comes back as BUY_IAP_CODE or ERROR_IAP_CODE.
		instance.StartCoroutine(network.Send("check_code", "codekeys_tool.php?mode=check_code&code="+iap_code_check));
	}


	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		
		if (DEBUG_ON) {
			Debug.Log("back: "+iap_return);
		}
		
		// ZURÜCK
		if (!MY_IAP.iap_purchased) {
			
			if (iap_return == "menu") {
				Init_Menu();
			}
			if (iap_return == "einstellungen") {
				Init_Einstellungen();
			}
			
			
		}	else {
			
			Init_Einstellungen();
			
		}
		
		
	}
}

void Draw_IAP_Code () {
	agui.Draw();
	
	// Each part field accepts up to 4 characters.
	iap_code[0] 			= GUI.TextField(agui.GetRectBorder("input_code1"), iap_code[0], 4);
	iap_code[1] 			= GUI.TextField(agui.GetRectBorder("input_code2"), iap_code[1], 4);
	iap_code[2] 			= GUI.TextField(agui.GetRectBorder("input_code3"), iap_code[2], 4);
	iap_code[3] 			= GUI.TextField(agui.GetRectBorder("input_code4"), iap_code[3], 4);
}



/// <summary>
/// Called when a code was accepted. It stores the purchase and returns to the screen that opened
/// the purchase flow, or to the menu for any other value.
/// </summary>
public static void BUY_IAP_CODE() {
	AMSG.Make(LANG._LOCA("lang_item_purchased"), Color.green, 2);
	MY_IAP.Save_Purchase();
	
	if (iap_return == "menu") {
		Init_Menu();
	}
	else if (iap_return == "einstellungen"){
		Init_Einstellungen();
	}
	else {
		Init_Menu();
	}
}

/// <summary>
/// 1 shows the activation error for 5 s and 2 the wrong-code error for 2 s; other values show
/// nothing.
/// </summary>
public static void ERROR_IAP_CODE(int error) {
	if (error == 1) {
		AMSG.Make(LANG._LOCA("lang_iap_code_error_activate"), Color.red, 5);
	}
	
	if (error == 2) {
		AMSG.Make(LANG._LOCA("lang_iap_code_wrong"), Color.red, 2);
	}
}









// Sprache
static void Init_Sprache () {
	// Opens the language screen. The debug line logs how many invitation games are listed.
	if (DEBUG_ON) {
		Debug.Log("Init_IAP()");
	}
	
	modus 				= 48;
	
	agui.Init_GUI_Config("_language", 1);
	
	
	
	if (DEBUG_ON) {
		print("Aktive E:D Spiele: "+ Get_Count_Inivitationspiele());
	}

}

/// <summary>
/// A language change is refused while any invitation game is listed, as counted by
/// Get_Count_Inivitationspiele.
/// </summary>
void Update_Sprache () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}

	if (CONTROL.Action("button_eng") || utils.MausRect(agui.GetRect("button_eng"))) {
	
		if (Get_Count_Inivitationspiele() > 0) {
			AMSG.Make(LANG._LOCA("lang_error_change_lang"), Color.red, 2);
		}	else {
			utils.Init_FX();
			
			// The choice is saved, LANG reloads, and the screen opens again so its texts appear in
			// the new language.
			PlayerPrefs.SetString("language", "english");
			PlayerPrefs.Save();
			
			// INIT DIE SPRACHE NEU!
			LANG.Init_Language();
			
			// INIT DIESE SEITE NEU
			Init_Sprache();
		}
		
		
	}

	if (CONTROL.Action("button_ger") || utils.MausRect(agui.GetRect("button_ger"))) {
		
		if (Get_Count_Inivitationspiele() > 0) {
			AMSG.Make(LANG._LOCA("lang_error_change_lang"), Color.red, 2);
		}	else {
			utils.Init_FX();
			
			PlayerPrefs.SetString("language", "german");
			PlayerPrefs.Save();
			
			// INIT DIE SPRACHE NEU!
			LANG.Init_Language();
			
			// INIT DIESE SEITE NEU
			Init_Sprache();
		}
		
		
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		
		Init_Einstellungen();
	}

}


void Draw_Sprache () {
	agui.Draw();
}

	
//####################################### HILFE ###############################################
static void Init_Hilfe () {
	
	// Opens the help screen.
	if (DEBUG_ON) {
		Debug.Log("Init_Hilfe()");
	}
	
	
	modus = 49;
	
	// manage GUI
	agui.Init_GUI_Config("_help", 1);
}

void Update_Hilfe () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		
		Init_Einstellungen();
	}
}

void Draw_Hilfe () {
	agui.Draw();
	
	// The OK label is drawn by hand over the button, 36 px scaled by agui.scy, in the button's
	// colour.
	GUI.skin.label.fontSize 			= (int)(36 * agui.scy);
	GUI.skin.label.alignment 			= TextAnchor.MiddleCenter;
	GUI.skin.label.normal.textColor 	= Color.white;
	
	GUI.skin.label.normal.textColor 	= agui.GetColor("button_ok");
	GUI.Label(agui.GetRectBorder("button_ok"), "OK");
}


	
	
	
	
//0**************************************************************** LIVE-DUELL
static void Reset_Game () {
	// Clears both players, their statuses, the game id and the questions, so Update_Start_Quiz
	// fetches new questions for the next game.
	host_id 		= string.Empty;
	client_id 		= string.Empty;
	
	host_name 		= string.Empty;
	client_name 	= string.Empty;
	
	host_status 	= 0;
	client_status 	= 0;
	
	game_id 		= string.Empty;
	
	t_frage 		= null;
}

//0**************************************************************** LIVE-DUELL MENU
static void Init_Live_Duell_Menu () {
	
	// Opens the live duel menu. game_typ 1 marks all following screens as a live duel, and the
	// previous game's state is cleared.
	if (DEBUG_ON) {
		Debug.Log("Init_Live_Duell_Menu()");
	}
	
	
	modus = 50;
	game_typ = 1;	
	
	// manage GUI
	agui.Init_GUI_Config("_live_duell_menu", 1);
	USERTRACK.TrackData("liveduell.game");
	
	Reset_Game();
	
	}

void Update_Live_Duell_Menu () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_start_game") || utils.MausRect(agui.GetRect("button_start_game"))) {
		if (DEBUG_ON) {
			Debug.Log("Spiel starten");
		}
		
		utils.Init_FX();
		Init_Live_Duell_Start();
	}
	
	if (CONTROL.Action("button_join_game") || utils.MausRect(agui.GetRect("button_join_game"))) {
		if (DEBUG_ON) {
			Debug.Log("An Spiel teilnehmen");
		}
		
		utils.Init_FX();
		Init_Live_Duell_Teilnahme();
	}
	
	if (CONTROL.Action("button_random_game") || utils.MausRect(agui.GetRect("button_random_game"))) {
		if (DEBUG_ON) {
			Debug.Log("RANDOM MATCH GAME");
		}
		
		utils.Init_FX();
		Init_Random_Match();	
	} 
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("Abbruch");
		}
		
		utils.Init_FX();
		Init_Menu();
	}
}

void Draw_Live_Duell_Menu () {
	agui.Draw();

}

// ############### LIVE_DUELL START
private static void Init_Live_Duell_Start () {
	
	// Opens the waiting screen for a new live duel and first resets the player's state on the
	// server.
	if (DEBUG_ON) {
		Debug.Log("Init_Live_Duell_Start()");
	}
	
	modus = 51;
	
	// manage GUI
	agui.Init_GUI_Config("_live_duell_start_wait", 1);

	clear_game 					= true;

	// den eigenen User resetten
	instance.StartCoroutine(network.Send("start_game", "quiz_connect.php?mode=reset_user&user_id="+user_id+"&user_name="+input_login));
	

	
}
	
/// <summary>
/// Polls start_game every 3 s while waiting. live_duell_start_timer is an absolute time shared by
/// the waiting screens, so the first poll goes out at once if it has already passed.
/// </summary>
void Update_Live_Duell_Start () {
	if(Time.time > live_duell_start_timer) {
		instance.StartCoroutine(network.Send("start_game", "quiz_connect.php?mode=start_game&user_id="+user_id+"&user_name="+input_login));
		
		if (clear_game) {
			clear_game = false;
			
			
		}
		
		live_duell_start_timer = Time.time + 3;
	}
	
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	// Cancel resets the player on the server before returning to the duel menu.
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("Abbruch");
		}
		
		utils.Init_FX();
		
		
		// DEN EIGENEN USER RESETTEN
		instance.StartCoroutine(network.Send("clear_games", "quiz_connect.php?mode=reset_user&user_id="+user_id+"&user_name="+input_login));
		
		// MENU
		Init_Live_Duell_Menu();
	}
}	
	
void Draw_Live_Duell_Start () {
	agui.Draw();
}
	
	
	
// ############### LIVE_DUELL TEILNAHME
static void Init_Live_Duell_Teilnahme () {
	// Opens the list of open live games, after resetting the player on the server.
	if (DEBUG_ON) {
		Debug.Log("Init_Live_Duell_Teilnahme()");
	}
	
	
	modus = 52;
	
	// manage GUI
	agui.Init_GUI_Config("_live_duell_join", 1);
	
	// den eigenen User resetten 
	instance.StartCoroutine(network.Send("start_game", "quiz_connect.php?mode=reset_user&user_id="+user_id+"&user_name="+input_login));
	
}

/// <summary>
/// Polls the open games every 3 s. The click test below runs only once t_open_game holds a list.
/// </summary>
void Update_Live_Duell_Teilnahme () {
	
	if(Time.time > live_duell_start_timer) {
		instance.StartCoroutine(network.Send("open_games", "quiz_connect.php?mode=list_games&user_id="+user_id));
		
		live_duell_start_timer = Time.time + 3;
	}
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("Abbruch");
		}
		
		utils.Init_FX();
		
		// MENU
		Init_Live_Duell_Menu();
	}
	
	if (t_open_game == null) {
		return;
	}
	
	// CLICK OFFENE SPIELE
	int my_btn_index 	= 119;
	

	// ANZ BUTTONS DRAW
	for (int r = 1; r < 7; r++) {
	
		
		// Slots button_slot1 to button_slot6 map to indexes 0-5. Only slots with an entry react,
		// so with three open games slots 4-6 do nothing.
		int my_index 	= r-1;
		
		if (my_index < t_open_game.Length) {
			
			// CLICK
			if (t_open_game.Length > 0) {
				if (utils.MausRect(agui.GetRect("button_slot"+r))) {
					Join_Open_Game(my_index);
				}
			}
		
			my_btn_index 	= my_btn_index + 56;
		}
		
	}
	
}

/// <summary>
/// Asks the server to join the open game at index, identified by its creator's user_id.
/// </summary>
public static void Join_Open_Game (int index) {
	
	if (DEBUG_ON) {
		Debug.Log("Join_Open_Game(): "+index);
	}
	
	instance.StartCoroutine(network.Send("join_game", "quiz_connect.php?mode=join_game&select_game="+t_open_game[index].user_id+"&user_id="+user_id));
}

void Draw_Live_Duell_Teilnahme () {
	
	agui.Draw();
}
	
	

//****************** LIVE EVENTS MENU
public static void Init_Live_Event_Menu () {
	
	// Opens the live event screen; its OK leaves the show and returns to the specials menu.
	if (DEBUG_ON) {
		Debug.Log("Init_Live_Event_Menu()");
	}
	
	modus 				= 54;
	
	// manage GUI
	agui.Init_GUI_Config("_live_events_menu", 1);
}
	
static void Update_Live_Event_Menu () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		
		if (DEBUG_ON) {
			Debug.Log("zurueck");
		}
		
		utils.Init_FX();
		
		
		SHOW.Exit_Show();
		Init_Menu_Specials();
	}
}
	
static void Draw_Live_Event_Menu () {
	agui.Draw();
}

// ############### RANDOM MATCH
public static void Init_Random_Match () {
	
	// Opens the waiting screen for a random match, asks the server for open games and empties
	// random_mode.
	if (DEBUG_ON) {
		Debug.Log("Init_Random_Match()");
	}
	
	modus 				= 53;
	
	// manage GUI
	agui.Init_GUI_Config("_wait_connect", 1);
	
	// SERVER: Alle Offenen Spiele holen (vorne bestätige muss auch die RANDOM-FRAGEN erzeugen
	instance.StartCoroutine(network.Send("open_random_games", "quiz_connect.php?mode=list_games&user_id="+user_id));
	
	// Resetze Random-Mode
	random_mode			= string.Empty;
	
}
	
/// <summary>
/// Polls start_game every 3 s, like the live duel waiting screen; cancel resets the player on the
/// server.
/// </summary>
static void Update_Random_Match () {
	
	if(Time.time > live_duell_start_timer) {
		instance.StartCoroutine(network.Send("start_game", "quiz_connect.php?mode=start_game&user_id="+user_id+"&user_name="+input_login));
		
		live_duell_start_timer = Time.time + 3;
	}
	

	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("Abbruch");
		}
		
		utils.Init_FX();
		
		// DEN EIGENEN USER RESETTEN
		instance.StartCoroutine(network.Send("clear_games", "quiz_connect.php?mode=reset_user&user_id="+user_id+"&user_name="+input_login));
		
		// MENU
		Init_Live_Duell_Menu();
	}
}

static void Draw_Random_Match () {
	agui.Draw();
}

// JOIN RANDOM GAME
public static void Create_Random_Game () {
	// DEN EIGENEN USER RESETTEN und Zufallsfragen erstellen
	random_mode			= "create";
	// Marks this player as the one creating the random game and resets their server state.
	instance.StartCoroutine(network.Send("start_game", "quiz_connect.php?mode=reset_user&user_id="+user_id+"&user_name="+input_login));
}

public static void Join_Random_Game (string open_user_id) {
	// DEN EIGENEN USER RESETTEN
	random_mode			= "join";
	// Marks this player as joining and joins the game opened by open_user_id.
	instance.StartCoroutine(network.Send("join_game", "quiz_connect.php?mode=join_game&select_game="+open_user_id+"&user_id="+user_id));
}


// ################ EINLADEN INIT
public static void Init_Einladung_Menu () {
	
	// Opens the invitation game list. game_typ 2 marks following screens as an invitation game,
	// and the list is polled at once.
	if (DEBUG_ON) {
		Debug.Log("Init_Einladung_Menu()");
	}
	
	game_typ = 2;
	
	
	// manage GUI
	agui.Init_GUI_Config("_invitation_duell_menu", 1);
	USERTRACK.TrackData("liveduell.einladungsduell");
	
	modus = 56;
	einladung_update_timer 		= 0;
}

/// <summary>
/// Polls the invitation games every 3 s while the screen is open.
/// </summary>
void Update_Einladung_Menu () {
	
	if(Time.time > einladung_update_timer) {
		instance.StartCoroutine(network.Send("list_invitation_games", "quiz_connect.php?mode=list_invitation_games&user_id="+user_id+"&user_name="+input_login));
		
		einladung_update_timer = Time.time + 3;
	}
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_start_game") || utils.MausRect(agui.GetRect("button_start_game"))) {
		utils.Init_FX();
		
		Init_Einladung_Start_Menu(string.Empty);
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("Abbruch");
		}
		
		utils.Init_FX();
		Init_Menu();
	}
}

void Draw_Einladung_Menu () {
	agui.Draw();
}


// ############## EINLADEN_START MENUE
public static void Init_Einladung_Start_Menu (string my_gegner_name) {
	
	
	// Opens the form for a new invitation. An empty argument takes the last invited name from
	// PlayerPrefs. The friend list is requested again.
	if (DEBUG_ON) {
		Debug.Log("Init_Einladung_Start_Menu()");
	}
	
	if (my_gegner_name == string.Empty) {
		inivite_gegner_name 			= PlayerPrefs.GetString("inivite_gegner_name", string.Empty);
	}	else {
		inivite_gegner_name = my_gegner_name;
	}
	inivite_gegner_id 			= 0;
	
	
	
	
	modus = 57;
	
	game_typ = 2;
	
	// manage GUI
	agui.Init_GUI_Config("_invitation_start_menu", 1);
	
	CONTROL.Delete("button_name");
	
	// Hole Friends Liste
	instance.StartCoroutine(network.Send("get_list_friends", "quiz_user.php?mode=get_list_friends&user="+input_login, network.Pass(input_pass)));
}

void Update_Einladung_Start_Menu () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_search") || utils.MausRect(agui.GetRect("button_search"))) {
		utils.Init_FX();
		Init_Search_Name();
	}
	
	

	
	if (CONTROL.Action("button_friends") || utils.MausRect(agui.GetRect("button_friends"))) {
		if (DEBUG_ON) {
			Debug.Log("Friends List");
		}
		
		utils.Init_FX();
		Init_Friend_List();
	}


	
	if (CONTROL.Action("button_invite") || utils.MausRect(agui.GetRect("button_invite"))) {
		
		if (DEBUG_ON) {
			Debug.Log("Invite");
		}
		utils.Init_FX();
		
		PlayerPrefs.SetString("inivite_gegner_name", inivite_gegner_name);
		PlayerPrefs.Save();
		
			
		// The player cannot invite themselves. The name is saved before this check, so it is kept
		// either way.
		if (inivite_gegner_name == input_login) {
			AMSG.Make(LANG._LOCA("lang_error_invite_myself"), Color.red, 2);
			
		}	else {
			instance.StartCoroutine(network.Send("start_invite_game", "quiz_game.php?mode=create_invite_game&host_id="+user_id+"&client_name="+inivite_gegner_name));
		}	
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("Abbruch");
		}
		
		utils.Init_FX();
		Init_Einladung_Menu();
	}
}

void Draw_Einladung_Start_Menu () {
	agui.Draw();
	
	agui.SetText("button_name", inivite_gegner_name);
}


/// <summary>
/// Opens the friend list; OK saves it and returns to the invitation form.
/// </summary>
static void Init_Friend_List () {
	if (DEBUG_ON) {
		Debug.Log("Init_Friend_List()");
	}
	
	modus = 58;
	
	// manage GUI
	agui.Init_GUI_Config("_invitation_friend_list", 1);
}

void Update_Friend_List () {
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		if (DEBUG_ON) {
			Debug.Log("Abbruch");
		}
		
		utils.Init_FX();
		
		// SAVE
		Save_Friend_List();
		
		Init_Einladung_Start_Menu(string.Empty);
	}
}

void Draw_Friend_List () {
	agui.Draw();
}

/// <summary>
/// Sends the friend ids separated by semicolons, leaving out entries with delete 2. Example: ids 5,
/// 7 and 9 with 9 flagged give "5;7;", trimmed to "5;7".
/// </summary>
void Save_Friend_List () {
	
	if (t_friend == null) {
		return;
	}
	
	string my_save 			= string.Empty;

	// The separator is added after every entry but the last in the array, so a skipped last entry
	// leaves a trailing semicolon, removed below.
	for (int r = 0; r < t_friend.Length; r++) {
		
		if (t_friend[r].delete == 2) {
			continue;
		}
		
		my_save 			= my_save + t_friend[r].user_id;
		
		if (r < (t_friend.Length-1)) {
			my_save 		= my_save + ";";
		}
	}
	my_save 				= my_save.TrimEnd(';');
		
		if (DEBUG_ON) {
			Debug.Log("New Friend List: "+my_save);
		}
	
	instance.StartCoroutine(network.Send("set_list_friends", "quiz_user.php?mode=set_list_friends&user="+input_login+"&friends="+my_save, network.Pass(input_pass)));
	

}




// ################ EINLADEN SPIEL
static void Init_Search_Name () {
	
	// Opens the name search with no hits and an empty search text.
	if (DEBUG_ON) {
		Debug.Log("Init_Search_Name()");
	}
	
	modus = 59;
	
	// manage GUI
	agui.Init_GUI_Config("_invitation_search_name", 1);
	
	// NAMENSLISTE anzeigen
	t_search_name 		= null;
	
	search_name 		= string.Empty;
}

void Update_Search_Name () {
	my_keyboard.Update();
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_name")) {
		my_keyboard.Init("text", "button_name", search_name);
	}
	
	if (CONTROL.Action("button_search") || utils.MausRect(agui.GetRect("button_search"))) {
		if (DEBUG_ON) {
			Debug.Log("Suchen "+search_name);
		}
		
		// A search needs at least 3 characters.
		if (search_name.Length >= 3) {
			instance.StartCoroutine(network.Send("search_name", "quiz_user.php?mode=search_name&search="+search_name));
			
		}	else {
			
			AMSG.Make("Suchbegriff Mindestlänge 3 Buchstaben", Color.red, 2);
		}
		
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("Abbruch");
		}
		
		utils.Init_FX();
		Init_Einladung_Start_Menu(string.Empty);
	}
}

/// <summary>
/// my_keyboard's text is copied first, so the field below draws the latest value.
/// </summary>
void Draw_Search_Name () {
	
	agui.Draw();
	
	if (my_keyboard.show_keyboard && my_keyboard.active_element == "button_name") {
		search_name 				= my_keyboard.input_text;
	}
	
	GUI.skin.label.normal.textColor 		= agui.GetColor("button_name");
	GUI.skin.label.font 					= agui.GetFont("button_name");
	GUI.skin.label.fontSize 				= agui.GetFontSize("button_name");
	search_name 								= GUI.TextField(agui.GetRectBorder("button_name"), search_name);
	
	
	// KEYBOARD
	my_keyboard.Draw();
}



// JETZT WURDE DAS SPIEL ANGEKLICKT
public static void Continue_Invitation_Game(int index) {
	
	// Continuing an invitation game first sets the game and both players, then requests its
	// questions. Start_Inivitation_Game, which needs them, runs after they arrive.
	game_id 		= t_invitation_game[index].game_id;
	host_id 		= t_invitation_game[index].p1;
	client_id 		= t_invitation_game[index].p2;
	
	// SPEICHERN
	select_invitation_game 		= index;
	
	
	instance.StartCoroutine(network.Send("get_invitation_questions", "quiz_game.php?mode=get_questions&game_id="+game_id+"&game_typ="+game_typ+"&lang="+LANG.sel_language+"&kat="+my_quiz_kat));
	
}


// Start game nach dem die fragen da sind
public static void Start_Inivitation_Game() {
	
	// Rebuilds an invitation game's state from its t_invitation_game entry: both answer arrays,
	// avatars, names, scores, the next question and the round that may be played. It then opens
	// the round summary or the finale.
	if (DEBUG_ON) {
		Debug.Log("Start_Inivitation_Game() "+select_invitation_game);
	}
	
	
	int weiter 								= select_invitation_game;
	
	host_id 								= t_invitation_game[weiter].p1;
	client_id 								= t_invitation_game[weiter].p2;
	
	// Each answer string must have at least as many semicolon-separated numbers as host_answer has
	// entries, and host_answer must already be allocated, as New_Game does.
	string[] tt								= t_invitation_game[weiter].p1_string.Split(";"[0]);
	
	for (int r = 0; r < host_answer.Length; r++) {
		host_answer[r] 						= int.Parse(tt[r]);
	}
	
	string[] tt2 							= t_invitation_game[weiter].p2_string.Split(";"[0]);
	
	for (int r = 0; r < client_answer.Length; r++) {
		client_answer[r] 					= int.Parse(tt2[r]);
	}
	
	
	host_avatar 				= new c_avatar();
	host_avatar_string 			= t_invitation_game[weiter].p1_avatar_string;
	host_avatar_modus 			= t_invitation_game[weiter].p1_avatar_modus;
	host_avatar_photo 			= t_invitation_game[weiter].p1_avatar_photo;
	
	host_avatar.String 			= host_avatar_string;
	host_avatar.modus			= host_avatar_modus;
	host_avatar.photo_url 		= host_avatar_photo;
	host_avatar.Make(1);
	
	client_avatar 				= new c_avatar();
	client_avatar_string 		= t_invitation_game[weiter].p2_avatar_string;
	client_avatar_modus 		= t_invitation_game[weiter].p2_avatar_modus;
	client_avatar_photo 		= t_invitation_game[weiter].p2_avatar_photo;
	
	client_avatar.String 		= client_avatar_string;
	client_avatar.modus			= client_avatar_modus;
	client_avatar.photo_url 	= client_avatar_photo;
	client_avatar.Make(2);
	
	host_name 								= t_invitation_game[weiter].p1_name;
	client_name 							= t_invitation_game[weiter].p2_name;
	
	// Variablen, die für die Anzeige aller Fragen aktuallisiert werden
	int host_gespielt 						= Get_Answered(t_invitation_game[weiter].p1_string);
	int client_gespielt 					= Get_Answered(t_invitation_game[weiter].p2_string);
	
	int alle_fragen 						= fragen_pro_runde * anz_runden;
	
	host_score 								= Get_Score(t_invitation_game[weiter].p1_string);
	client_score 							= Get_Score(t_invitation_game[weiter].p2_string);
	
	// The player's own entry decides where to resume: akt_frage is the stored question plus 1.
	if (int.Parse(user_id) == int.Parse(t_invitation_game[weiter].p1)) {
		akt_runde 							= t_invitation_game[weiter].p1_akt_runde;
		akt_frage 							= t_invitation_game[weiter].p1_akt_frage + 1;
		
	}	else {
		akt_runde 							= t_invitation_game[weiter].p2_akt_runde;
		akt_frage 							= t_invitation_game[weiter].p2_akt_frage + 1;
	}
	
	
	if (DEBUG_ON) {
		Debug.Log("akt_frage: "+akt_frage);
	}	
	if (DEBUG_ON) {
		Debug.Log("akt_runde: "+akt_runde);
	}

	if (DEBUG_ON) {
		Debug.Log("status: "+t_invitation_game[select_invitation_game].status);
	}
	
	// Zeige immer nur die Fragen der Spielrunde, an bei der am wenigstens Fragen beantwortet worden sind.
	
	if (t_invitation_game[weiter].p1_akt_runde < t_invitation_game[weiter].p2_akt_runde) {
		// If the rounds differ, the higher round is played, so the player behind can catch up. If
		// both finished the same round (at least 1), the next round is opened, capped at
		// anz_runden. Example with 4 rounds: 2 and 1 give 2, 2 and 2 give 3, 4 and 4 stay at 4.
		game_play_runde 							= t_invitation_game[weiter].p2_akt_runde;
		
	} else if (t_invitation_game[weiter].p2_akt_runde < t_invitation_game[weiter].p1_akt_runde){
		game_play_runde 							= t_invitation_game[weiter].p1_akt_runde;
		
	} else if (t_invitation_game[weiter].p1_akt_runde >= 1 && (t_invitation_game[weiter].p1_akt_runde == t_invitation_game[weiter].p2_akt_runde)) {
		game_play_runde 							= t_invitation_game[weiter].p1_akt_runde;
		game_play_runde++;
		
		if (game_play_runde > (anz_runden)) {
			game_play_runde 						= (anz_runden);
		}
		
	}	else {
		game_play_runde 							= t_invitation_game[weiter].p1_akt_runde;
	}
	
	
	// A game nobody has played yet (both rounds 0) starts at round 1.
	if (game_play_runde == 0) {
		game_play_runde 							= 1;
	}
	
	// auswertung oder ende
	if (t_invitation_game[weiter].my_mode == "finale") {
		// The finale opens only when Set_Flag_Status marked the game finale.
		Init_Quiz_Finale();
	}	else {
		Init_Quiz_Auswertung();
	}
}
	
	
	
// ############### STARTEN DES QUIZS
public static void Init_Start_Quiz() {
	// Opens the connecting screen for a new game. It saves the achievement state and requests the
	// stats before play, so Make_Stat_Box can later show what changed, and it sets the 20 s
	// deadline for questions.
	if (DEBUG_ON) {
		Debug.Log("Init_Start_Quiz() "+host_id+" "+client_id);
	}
	
	
	modus = 60;
	
	// manage GUI
	agui.Init_GUI_Config("_wait_connect", 1);
	
	
	AMSG.Make(LANG._LOCA("lang_generating_questions"), Color.green, 4);
	
	
	// SAVE WERTE  
	Save_Stat_Werte();
	
	// TIMEOUT ZUM STARTEN
	question_time_out 		= Time.time + 20f;
}
	
// NEUE FRAGEN WERDEN ERSTELLT VON GET_QUESTIONS gleich die Class zurücksetzen
public static void New_Game() {
	// Sizes both answer arrays for the whole game and marks every question unanswered (-1).
	// Example: 4 rounds of 4 questions give 16 entries. The first question has index 0 and lies in
	// round 1.
	host_answer 			= new int[anz_runden * fragen_pro_runde];
	client_answer 			= new int[anz_runden * fragen_pro_runde	];
	
	for (int r = 0; r < anz_runden * fragen_pro_runde; r++) {
		host_answer[r] 		= -1;
		client_answer[r] 	= -1;
	}
					
	akt_frage 				= 0;
	akt_runde 				= 1;
	
}
	
private void Update_Start_Quiz () {
	if(Time.time > live_duell_start_timer) {
		
		// SENDE USER
		if (user_id == host_id && t_frage == null) {
			
		
			// The host asks the server to create the game and its questions; the client only
			// fetches them. Both repeat every 3 s until t_frage is filled.
			if (DEBUG_ON) {
				Debug.Log("HOST startet Quiz und holt Fragen");
			}
		
			instance.StartCoroutine(network.Send("create_game", "quiz_game.php?mode=create_game&host_id="+host_id+"&client_id="+client_id+"&connect_reset=1&game_typ="+game_typ+"&lang="+LANG.sel_language+"&kat="+my_quiz_kat));
		}
		
		// EMPFÄNGT
		if (user_id == client_id && t_frage == null ) {
			
			if (DEBUG_ON) {
				Debug.Log("CLIENT holt Fragen");
			}
			
			instance.StartCoroutine(network.Send("get_questions", "quiz_game.php?mode=get_questions&host_id="+host_id+"&client_id="+client_id+"&game_typ="+game_typ+"&lang="+LANG.sel_language+"&kat="+my_quiz_kat));
			
			// Only the client gives up after the 20 s deadline; the host keeps retrying until
			// cancelled.
			if (Time.time > question_time_out) {
				AMSG.Make(LANG._LOCA("lang_game_cancel"), Color.red, 5);
				Init_Menu();
			}
		}
		
		
		
		live_duell_start_timer = Time.time + 3;
	}
	
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("Cancel Connect");
		}
		
		Init_Menu();
	}
}

void Draw_Start_Quiz () {
	agui.Draw();
}
	
	
	
	
	
// 061 INTERSTITIAL  
public static void Init_Interstitial (string was_danach) {
	
	// Decides whether an ad plays before the next screen and then continues with was_danach.
	if (DEBUG_ON) {
		Debug.Log("Init_Interstitial() "+was_danach);
	}
	
	aktion_nach_interstitial 		= was_danach;
	
	// Test auf Interstitial
	bool skip_interstitial 			= true;
	
	// The checks run in order and later ones override earlier ones. The web platform shows an ad
	// before the finale, and any player without the purchase sees one, but Android and iOS never
	// show one before the finale. Example: an Android player without the purchase going to the
	// finale skips it.
	if (my_platform == platform.web) {
		if (aktion_nach_interstitial == "finale") {
			skip_interstitial 			= false;
		}
	}
	if (!MY_IAP.iap_purchased) {
		skip_interstitial 			= false;
	}
	
	if (my_platform == platform.ios || my_platform == platform.android) {
		if (aktion_nach_interstitial == "finale") {
			skip_interstitial 		= true;
		}
	}

	if (skip_interstitial) {
		Weiter_Nach_Interstitial();
	}	else	{
		
		ende_interstitial 				= false;
		// The ad screen stays up at most 5 s.
		timer_ende_interstitial 		= Time.time + 5f;
		
		modus 							= 61;
	
		agui.Init_GUI_Config("_interstitial", 1);
		
		werbung.Init_Interstitial();
	}
}
	
static void Update_Interstitial () {
	// When the screen ends, by timeout or by ende_interstitial set elsewhere, the banner is shown
	// again and the flow continues.
	if (Time.time > timer_ende_interstitial) {
		ende_interstitial 				= true;
	}

	if (ende_interstitial) {

		// Banner wieder Anzeigen fuer WM und analoge Quiz-Sequenzen
		werbung.Show_Banner(true);

		// VERLAUF WEITER GEHEN
		Weiter_Nach_Interstitial();
	}
}
	
static void Draw_Interstitial () {
	agui.Draw();
}
	
	

/// <summary>
/// Opens the screen named by aktion_nach_interstitial.
/// </summary>
static void Weiter_Nach_Interstitial() {
	
	Debug.Log("Weiter_Nach_Interstitial");
	
	if (aktion_nach_interstitial == "quiz_frage") {
		Init_Quiz_Frage () ;
	}
	
	if (aktion_nach_interstitial == "finale") {
		Init_Quiz_Finale () ;
	}
	
	if (aktion_nach_interstitial == "auswertung") {
		Init_Quiz_Auswertung () ;
	}
	

}
	
// 062 VSS
public static void Init_VS_Screen() {
	
	// Shows both players for 2.5 s, then continues through the ad check to the first question.
	if (DEBUG_ON) {
		Debug.Log("Init_VS_Screen()");
	}
	
	
	ende_vs_screen 			= Time.time + 2.5f;
	
	modus 					= 62;
	
	// Removes any dialog left open so it cannot cover the VS screen.
	Close_Dialog();
	
	agui.Init_GUI_Config("_vs_screen", 1);

	
	
	// avatar
	host_avatar 				= new c_avatar();
	// Both avatars are rebuilt from the stored strings and placed in the host and client slots.
	host_avatar.String 			= host_avatar_string;
	host_avatar.modus 			= host_avatar_modus;
	host_avatar.photo_url 		= host_avatar_photo;
	host_avatar.Make(1);
	
	client_avatar 				= new c_avatar();
	client_avatar.String 		= client_avatar_string;
	client_avatar.modus 		= client_avatar_modus;
	client_avatar.photo_url 	= client_avatar_photo;
	client_avatar.Make(2); 
	
	
	// The skill and activity labels stay empty until the get_vs_info reply fills these fields.
	host_skill_string 		= string.Empty;
	client_skill_string 	= string.Empty;
	
	host_activity_string 	= string.Empty;
	client_activity_string 	= string.Empty;
	
	// Hole Statistik
	instance.StartCoroutine(network.Send("get_vs_info", "quiz_stat.php?mode=get_vs_info&host_name="+host_name+"&client_name="+client_name+"&lang="+LANG.sel_language));
	
}
	
static void Update_VS_Screen () {

	// Checked before the input gate, so the timeout also fires in frames without a click.
	if (Time.time > ende_vs_screen) {
		Init_Interstitial("quiz_frage");
	}
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("Cancel Connect");
		}
		
		Init_Menu();
	}
}

static void Draw_VS_Screen () {
	agui.Draw();
	
	agui.SetText("label_name_host", host_name);
	agui.SetText("label_name_client", client_name);
	
	if (host_avatar != null) {
		host_avatar.Draw(agui.GetRect("img_avatar_host"));
	}
	
	if (client_avatar != null) {
		client_avatar.Draw(agui.GetRect("img_avatar_client"));
	}
	
	// Each label is set only once its text has arrived.
	if (host_skill_string != string.Empty) {
		agui.SetText("label_skill_host", LANG._LOCA("lang_stat_skill")+" : "+host_skill_string);
	}
		
	if (client_skill_string != string.Empty) {
		agui.SetText("label_skill_client", LANG._LOCA("lang_stat_skill")+" : "+client_skill_string);
	}
		
	if (host_activity_string != string.Empty) {
		agui.SetText("label_activity_host", LANG._LOCA("lang_stat_activity")+" : "+host_activity_string);
	}
	
	if (client_activity_string != string.Empty) {
		agui.SetText("label_activity_client", LANG._LOCA("lang_stat_activity")+" : "+client_activity_string);
	}
	
}
	
	
	
	
// ############### QUIZ FRAGEN

// ############### FRAGEN INIT
public static void Init_Quiz_Frage () {
	
	// Prepares the question at akt_frage: layout, answer textures, the random slot for the correct
	// answer, the slot rectangles, the optional badge and the time bar. t_frage must already hold
	// this question.
	if (DEBUG_ON) {
		Debug.Log("Init_Quiz_Frage()");
	}
	
	
	modus = 70;
	
	// ELEMENTE LÖSCHEN
	Close_Dialog();
	
	// manage GUI
	agui.Init_GUI_Config("_question", 1);
	
	// The question element is removed from controller navigation, so only answers and cancel can
	// be selected.
	CONTROL.Delete("button_question");
	
	if (DEBUG_ON) {
		Debug.Log("Calc: "+(akt_frage % fragen_pro_runde));
	}
	
	// Allows the whistle again; Update_Zeitbalken plays it if this is the first question of a
	// round.
	start_pfiff 						= false;
	
	if (DEBUG_ON) {
		Debug.Log("agui.gui_pfad: "+agui.gui_pfad);
	}
		
	bmpAnswerNeutral 			= Resources.Load(agui.gui_pfad+"/gui_answer_white") as Texture2D;
	bmpAnswerCorrect 			= Resources.Load(agui.gui_pfad+"/gui_answer_correct") as Texture2D;
	bmpAnswerWrong 				= Resources.Load(agui.gui_pfad+"/gui_answer_wrong") as Texture2D;
	
	
	// Random.Range(1, 5) with ints gives 1 to 4, the slot of the correct answer.
	quiz_zufall 				= UnityEngine.Random.Range(1, 5);
	
	// Rect direkt nach agui
	rectFrage 					= new Rect[5];
	
	// The rectangles are cached here and used for the mouse tests in Update_Quiz_Frage.
	rectFrage[0] 				= agui.GetRect("button_question");
	rectFrage[1] 				= agui.GetRect("button_answer1");
	rectFrage[2] 				= agui.GetRect("button_answer2");
	rectFrage[3] 				= agui.GetRect("button_answer3");
	rectFrage[4] 				= agui.GetRect("button_answer4");
	
	
	show_correct_answer 		= false;
	show_correct_visible 		= false;
	
	my_click 					= 0;
	
	typZeitbalken 				= 2;
	
	
	// SPEZIAL-HINWEIS
	if (t_frage[akt_frage].spezial != string.Empty) {
		// A non-empty spezial field shows a jiggling badge at the top right.
		fx.Init_Jiggle("_LOCA/"+LANG.sel_language+"/"+"top-aktuell", 4, 3, fx.position.top_right, new Vector2(0, 0), 0);
	}
	
	// INIT ZEITBALKEN
	Init_Zeitbalken();
}

// ############### FRAGEN UPDATE
public static void Update_Quiz_Frage () {
	// NACH REINLADEN VON FILES
	if (rectFrage[4] == new Rect(0, 0, 0, 0)) {
		// If the layout was reloaded and the slot rects are still zero, they are read again. After
		// an answer, the reveal blinks the correct slot and answer clicks are ignored.
		rectFrage[0] 				= agui.GetRect("button_question");
		rectFrage[1] 				= agui.GetRect("button_answer1");
		rectFrage[2] 				= agui.GetRect("button_answer2");
		rectFrage[3] 				= agui.GetRect("button_answer3");
		rectFrage[4] 				= agui.GetRect("button_answer4");
	}
	
	// RICHTIGE ANTWORT BLINST
	if (show_correct_answer && Time.time > show_correct_timer) {
		
		// The reveal switches between visible and hidden every 0.3 s.
		if (show_correct_visible) {
			show_correct_visible 		= false;
			
		}	else {
			show_correct_visible 		= true;	
		}
		
		
		show_correct_timer 			= Time.time + 0.3f;
		
	}

	// NORMALER BLINK LEBT WEITER
	if (show_correct_answer && show_correct_visible && Time.time > answer_blink_timer) {
		// While visible, the correct slot blinks between its two textures every 0.2 s.
		if (answer_blinken) {
			answer_blinken 				= false;
		}	else {
			answer_blinken 				= true;	
		}
		
		answer_blink_timer  				= Time.time + 0.2f;
		
		
	}	
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	// Clicking the slot equal to quiz_zufall is correct. Example: with quiz_zufall 3, slot 3 shows
	// a1, so a click on it sets my_answer 1.
	if (CONTROL.Action("button_answer1") || utils.MausRect(rectFrage[1])) {
		if (!show_correct_answer) {
			utils.Init_FX();
			
			my_click 			= 1;
			
			if (quiz_zufall == 1) {
				my_answer 		= 1;	// richtig
			}	else {
				my_answer 		= 0;		// falsch
			}
			
			Action_Answer();
		}
	}
	
	if (CONTROL.Action("button_answer2") || utils.MausRect(rectFrage[2])) {
		if (!show_correct_answer) {
			utils.Init_FX();
			
			my_click 			= 2;
			
			if (quiz_zufall == 2) {
				my_answer 		= 1;	// richtig
			}	else {
				my_answer 		= 0;		// falsch
			}
			
			Action_Answer();
		}
	}
	
	if (CONTROL.Action("button_answer3") || utils.MausRect(rectFrage[3])) {
		if (!show_correct_answer) {
			utils.Init_FX();
			
			my_click 			= 3;
			
			if (quiz_zufall == 3) {
				my_answer 		= 1;	// richtig
			}	else {
				my_answer 		= 0;		// falsch
			}
			
			Action_Answer();
		}
	}

	if (CONTROL.Action("button_answer4") || utils.MausRect(rectFrage[4])) {
		if (!show_correct_answer) {
			utils.Init_FX();
			
			my_click 			= 4;
			
			if (quiz_zufall == 4) {
				my_answer 		= 1;	// richtig
			}	else {
				my_answer 		= 0;		// falsch
			}
			
			Action_Answer();
		}
	}
	
	

	if (CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		utils.Init_FX();

		Init_Dialog(1);
	}
}

/// <summary>
/// Runs the time bar check from OnGUI, which Unity may call more than once per frame. The guard at
/// the start of Action_Answer makes a repeated timeout harmless.
/// </summary>
public static void Draw_Quiz_Frage () {
	
	Update_Zeitbalken();
	
	
	agui.Draw();
		
	agui.SetText("button_question", t_frage[akt_frage].f);
	
	// Swaps a1 with the answer normally in slot quiz_zufall. Example: with 3, slot 1 shows a3 and
	// slot 3 shows a1; the other slots keep their answers.
	switch (quiz_zufall) {
		case 1:
			agui.SetText("button_answer1", t_frage[akt_frage].a1);
			agui.SetText("button_answer2", t_frage[akt_frage].a2);
			agui.SetText("button_answer3", t_frage[akt_frage].a3);
			agui.SetText("button_answer4", t_frage[akt_frage].a4);
			break;
		case 2:
			agui.SetText("button_answer1", t_frage[akt_frage].a2);
			agui.SetText("button_answer2", t_frage[akt_frage].a1);
			agui.SetText("button_answer3", t_frage[akt_frage].a3);
			agui.SetText("button_answer4", t_frage[akt_frage].a4);
			break;
		case 3:
			agui.SetText("button_answer1", t_frage[akt_frage].a3);
			agui.SetText("button_answer2", t_frage[akt_frage].a2);
			agui.SetText("button_answer3", t_frage[akt_frage].a1);
			agui.SetText("button_answer4", t_frage[akt_frage].a4);
			break;
		case 4:
			agui.SetText("button_answer1", t_frage[akt_frage].a4);
			agui.SetText("button_answer2", t_frage[akt_frage].a2);
			agui.SetText("button_answer3", t_frage[akt_frage].a3);
			agui.SetText("button_answer4", t_frage[akt_frage].a1);
			break;
	}
	
	if (show_correct_answer && show_correct_visible) {
		
		// A wrong click turns its slot red. After a timeout my_click is 0, which matches no case,
		// so nothing turns red.
		if (quiz_zufall != my_click) {			// FALSCHE ANTWORT IMMER ROT
			
			switch (my_click) {
				case 1:
					agui.SetBitmap("button_answer1", bmpAnswerWrong);
					break;
				case 2:
					agui.SetBitmap("button_answer2", bmpAnswerWrong);
					break;
				case 3:
					agui.SetBitmap("button_answer3", bmpAnswerWrong);
					break;
				case 4:
					agui.SetBitmap("button_answer4", bmpAnswerWrong);
					break;
			}
		}
		// -----------------------------------
		
		
		if (answer_blinken) {
			// The correct slot alternates between the correct and the neutral texture as
			// answer_blinken toggles.
			switch (quiz_zufall) {
				case 1:
					agui.SetBitmap("button_answer1", bmpAnswerCorrect);
					break;
				case 2:
					agui.SetBitmap("button_answer2", bmpAnswerCorrect);
					break;
				case 3:
					agui.SetBitmap("button_answer3", bmpAnswerCorrect);
					break;
				case 4:
					agui.SetBitmap("button_answer4", bmpAnswerCorrect);
					break;
			}
			
		} else {
			
			switch (quiz_zufall) {
				case 1:
					agui.SetBitmap("button_answer1", bmpAnswerNeutral);
					break;
				case 2:
					agui.SetBitmap("button_answer2", bmpAnswerNeutral);
					break;
				case 3:
					agui.SetBitmap("button_answer3", bmpAnswerNeutral);
					break;
				case 4:
					agui.SetBitmap("button_answer4", bmpAnswerNeutral);
					break;
			}
			
		}
		
		
		
		
		
	}
	Draw_Zeitbalken();
}
		
// ############### AKTION BEI ARNTWORT
static void Action_Answer() {
	
	// Only the first answer or timeout of a question counts. Later calls, including repeated
	// timeouts, return here.
	if (show_correct_answer) {
		return;
	}
	
	show_correct_answer = true;
	
	// Start and answer times are frozen for the points and for the time bar, which stops at this
	// point.
	save_timerZeitbalken 			= timerZeitbalken;
	time_click_answer 				= Time.time;
	
	
	// Next_Frage runs on the scene instance after 2.5 s, leaving time for the reveal and the
	// sound.
	instance.Invoke("Next_Frage", 2.5f);
	
	
	if (my_answer == 1) {
		if (DEBUG_ON) {
			Debug.Log("RICHTIG!");
		}
		
		utils.Klang("harp_right");
	}	else {
		if (DEBUG_ON) {
			Debug.Log("FALSCH!");
		}
		
		utils.Klang("harp_wrong");
	}
	
}
	
	
// ############ ZEITBALKEN


static void Init_Zeitbalken () {
	// Reads the time bar area and its texture, then works out the time for this question.
	rectZeitbalken 				= agui.GetRect("img_timer");
	
	// cht:extern
	if (agui.extern_gui) {
		// With an external GUI, agui loads the texture itself.
		agui.Load_Element("zeitbalken", 0, 11);
	}	else {
		if (typZeitbalken == 1) {
			bmpZeitbalken 				= Resources.Load(agui.gui_pfad+"/zeitbalken") as Texture2D;
		}
		
		if (typZeitbalken == 2) {
			bmpZeitbalken 				= Resources.Load("gfx/zeit_zahn") as Texture2D;
		}
	}
	
	float my_faktor 					= 1;
	float my_faktor_max_chars 			= 80;
	
	// Dividing by the float 80 gives a float, so longer questions get proportionally more time.
	// Example: a 120-character question gives 1.5 x 20 = 30 s; anything up to 80 characters stays
	// at 20 s.
	my_faktor 							= t_frage[akt_frage].f.Length / my_faktor_max_chars;
	
	if (my_faktor < 1) {
		my_faktor 						= 1;
	}

	antwort_zeit 						= basis_antwort_zeit * my_faktor;
	
	timerZeitbalken 					= Time.time;
	
	save_timerZeitbalken 				= timerZeitbalken;
}

/// <summary>
/// Moves the bar, plays the whistle and clock ticks, and counts an expired question as a wrong
/// answer. Nothing runs after an answer or while a dialog or ad is open.
/// </summary>
static void Update_Zeitbalken() {
	if (show_correct_answer) {
		return;
	}
	
	if (anDialog) {
		return;
	}
	
	if (werbung.show_interstitial) {
		return;
	}
	
	
	float akt 							= Time.time - timerZeitbalken;
	
	// Remaining share in percent. Example: 5 s into a 20 s question gives 100 - 25 = 75.
	float my_rest 						= 100 - akt * 100 / antwort_zeit;
	
	if (typZeitbalken == 1) {
		Rect myX 							= agui.GetRectBorder("img_timer");
		rectZeitbalken 						= new Rect(myX.x, myX.y, (myX.width * my_rest) / 100, myX.height);
	}
	
	if (typZeitbalken == 2) {
		// Erste Frage beim Pfiff durch Update verzögern
		if (!start_pfiff && Time.time > timerZeitbalken && akt_frage % fragen_pro_runde == 0) {
			// The whistle plays once on a round's first question, where akt_frage is a multiple of
			// fragen_pro_runde.
			start_pfiff 						= true;
			utils.Klang("pfiff");
		}
		
		int wie_viel 						= (int)(Time.time - timerZeitbalken);
		// A tick plays once per second: the loud tick when 5 s or less are left, the quiet one
		// from the first second on.
		if (Time.time > next_clock_tick && (antwort_zeit - wie_viel) >= 0 && Time.time > timerZeitbalken) {
			
			if ((antwort_zeit - wie_viel) <= 5) {
				utils.Klang("clock_tick");
			}	else if (wie_viel >= 1) {
				utils.Klang("clock_tick_low");
			}
			
			next_clock_tick 					= Time.time + 1;
			
		}
	}
	
	// An expired question is answered as wrong with no slot clicked.
	if (akt > antwort_zeit) {
		
		// FALSCHE ANTWORT AUTOMATISCH
		my_answer 		= 0;
		
		Action_Answer();
	}
}

/// <summary>
/// Type 1 draws the stretched bar. Type 2 draws one square per whole second, coloured by elapsed
/// time.
/// </summary>
static void Draw_Zeitbalken() {
	if (bmpZeitbalken != null) {
		
		if (typZeitbalken == 1) {
			GUI.DrawTexture(rectZeitbalken, bmpZeitbalken);
		}
		
		if (typZeitbalken == 2) {
			
			int wie_viel 						= (int)(Time.time - timerZeitbalken);
			// Example: a 300 px wide area and 20 s give 20 squares of 15 x 15 px, aligned to the
			// bottom of the area.
			float my_width 						= rectZeitbalken.width / (int)antwort_zeit;
			float my_height 					= my_width;
			
			
			if (show_correct_answer) {
				// After an answer the squares stop at the answer time instead of following the
				// clock.
				wie_viel 						= (int)(time_click_answer - save_timerZeitbalken);
			}
			
			for (int r = 0; r < (int)antwort_zeit; r++) {
				
				//unabgelaufene Zeit
				float my_x 						= rectZeitbalken.x + r * my_width;
				float my_y 						= rectZeitbalken.y + rectZeitbalken.height - my_height;

				// normalfarbe
				GUI.color 						= new Color(0.21f, 0.31f, 0.38f);
					
				// gelbfarbe
				if (r < wie_viel) {
					// Elapsed seconds are yellow, and elapsed seconds among the last five turn
					// orange. Seconds not yet used keep the base colour.
					GUI.color 						= new Color(0.91f, 0.71f, 0.17f);
					
					// orange in den letzten 5 Sekunden
					if (r >= antwort_zeit - 5) {
						GUI.color 					= new Color(1f, 0.39f, 0f);
					}
				}

				
				GUI.DrawTexture(new Rect(my_x, my_y, my_width, my_height), bmpZeitbalken);
			}
			
		}
		
		
		// GUI.color is reset so later GUI drawing is not tinted.
		GUI.color 					= Color.white;
		
	}
}
	
/// <summary>
/// Runs 2.5 s after an answer. It scores the answer and either hands over to the active single,
/// gameday or show mode, or reports the answer for a duel and opens the next question or the round
/// summary.
/// </summary>
private void Next_Frage() {
	
	my_punkte 							= 0;
	// Only a correct answer scores: 1 point plus one per 4 ms of unused time. Example: with 20 s
	// allowed and the answer after 5 s, |5 - 20| = 15 s = 15000 ms, /4 = 3750, plus 1 gives 3751
	// points.
	if (my_answer == 1) {
		
		// pro 4 Millisekunden ein Punkt
		my_punkte 						= 1 + (int)((Mathf.Abs(time_click_answer - save_timerZeitbalken - antwort_zeit)*1000)/4);
		
	}
	
	// SINGLE MODUS
	if (SingleModus.single_mode > 0) {
		// The other modes receive my_punkte already computed and handle the rest themselves.
		SingleModus.Next_Frage();
		return;
	}
	
	// GAMEDAY MODUS
	if (GAMEDAY.mode > 0) {
		GAMEDAY.Next_Frage();
		return;
	}
	
	
	// SHOW MODUS
	if (SHOW.show_mode > 0) {
		SHOW.Next_Frage();
		return;
	}
	
	
	// STATISTIK HOCHSETEN
	if (my_answer == 1) {
		if (DEBUG_ON) {
			Debug.Log("RICHTIG!");
		}
		
		// For duels the player's overall correct or wrong count is raised on the server.
		instance.StartCoroutine(network.Send("send_stat", "quiz_user.php?mode=inc_correct&user="+input_login, network.Pass(input_pass)));
	}	else {
		if (DEBUG_ON) {
			Debug.Log("FALSCH!");
		}
		
		
		// FALSCH
		instance.StartCoroutine(network.Send("send_stat", "quiz_user.php?mode=inc_wrong&user="+input_login, network.Pass(input_pass)));
	}
	
	
	if (DEBUG_ON) {
		Debug.Log("my_punkte: "+my_punkte);
	}
	
	if (DEBUG_ON) {
		Debug.Log("Next_Frage() ");	
	}
	
	// The host's answers go to file a1 and the client's to a2.
	string my_file 						= "a1";
	
	if (int.Parse(user_id) != int.Parse(host_id)) {
		my_file 						= "a2";
	}
	
	if (host_name == string.Empty && client_name == string.Empty) {
		// If both names are still empty they are requested.
		instance.StartCoroutine(network.Send("player_names", "quiz_game.php?mode=get_player_names&host_id="+host_id+"&client_id="+client_id));
	}
	
	// akt_frage is sent before it is increased, so the server gets the index of the question just
	// answered.
	instance.StartCoroutine(network.Send("send_answer", "quiz_game.php?mode=send_answer&file="+my_file+"&game_id="+game_id+"&akt_frage="+akt_frage+"&answer_string="+my_punkte));
	
	akt_frage++;
	
	// A round ends when the new index is a multiple of fragen_pro_runde. Example with 4 per round:
	// answering index 3 moves to 4 and opens the summary.
	if (akt_frage % fragen_pro_runde == 0) {
		Init_Quiz_Auswertung();
	}	else {
		Init_Quiz_Frage();
	}
}

/// <summary>
/// For a live duel, this returns to the menu with a notice when the player's own status is 3
/// (cancel). It returns at once for invitation games.
/// </summary>
public static void Check_Alive() {
	
	// NUR LIVE DUELL
	if (game_typ == 2) {
		return;
	}
	
	if (DEBUG_ON) {
		Debug.Log("Check_Alive()");
	}
	// Pruefen ob gegner noch am Leben ist
	if (int.Parse(user_id) == int.Parse(host_id)) {
		// Only the status of the side this player is on is checked.
		if (host_status == 3) {	// 0 = wartet, 1 = ok, 2=timeout, 3=cancel
			AMSG.Make(LANG._LOCA("lang_inactive_cancel"), Color.red, 5);
			Init_Menu();
		}
	}
	if (int.Parse(user_id) == int.Parse(client_id)) {
		if (client_status == 3) {	// 0 = wartet, 1 = ok, 2=timeout, 3=cancel
			AMSG.Make(LANG._LOCA("lang_inactive_cancel"), Color.red, 5);
			Init_Menu();
		}	
	}
}


// ############## AUSWERTUNG
public static void Init_Quiz_Auswertung () {
	// Opens the round summary and loads the icons for correct, wrong and unanswered questions.
	if (DEBUG_ON) {
		Debug.Log("Init_Quiz_Auswertung()");
	}
	
	modus 						= 80;

	// manage GUI
	agui.Init_GUI_Config("_round", 1);
	

	
	// cht:extern
	if (agui.extern_gui) {
		// With an external GUI, agui loads the icons itself; bmpBlanko always comes from the theme
		// folder.
		agui.Load_Element("wrong", 0, 12);
	}	else {
		bmpFalsch 				= Resources.Load(agui.gui_pfad+"/wrong") as Texture2D;
	}

	// cht:extern
	if (agui.extern_gui) {
		agui.Load_Element("correct", 0, 13);
	}	else {
		bmpRichtig1 			= Resources.Load(agui.gui_pfad+"/correct_green") as Texture2D;
	}
	
	// cht:extern
	if (agui.extern_gui) {
		agui.Load_Element("correct", 0, 14);
	}	else {
		bmpRichtig2 			= Resources.Load(agui.gui_pfad+"/correct_green") as Texture2D;
	}

	bmpBlanko 					= Resources.Load(agui.gui_pfad+"/blanko") as Texture2D;
	
	utils.Klang("auswertung");
	
	// Continue is the element controller navigation selects first.
	CONTROL.SetStart("button_continue");
}

/// <summary>
/// With an external GUI, the avatars are placed again once the layout exists. A live duel also
/// polls the game status every 3 s.
/// </summary>
private void Update_Quiz_Auswertung () {
	
	if (agui.extern_gui) {
		
		// neu nach agui init
		if (host_avatar != null && host_avatar.rectAvatar == new Rect(0, 0, 0, 0)) {
			host_avatar.Make(1);
		}
		
		if (client_avatar != null && client_avatar.rectAvatar == new Rect(0, 0, 0, 0)) {
			client_avatar.Make(2);
		}
	}
	

	
	
	// RELOAD GAME STATUS
	if(Time.time > quiz_timer) {
		if (game_typ == 1) {
			instance.StartCoroutine(network.Send("get_game_status", "quiz_game.php?mode=get_game_status&game_id="+game_id));
		}
		
		quiz_timer = Time.time + 3;
	}
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_continue") || utils.MausRect(agui.GetRect("button_continue"))) {
		if (DEBUG_ON) {
			Debug.Log("continue "+akt_runde+" "+anz_runden);
		}
		
		
		// In a live duel, continue goes to the next question while rounds remain.
		if (game_typ == 1 && akt_runde <= anz_runden) {
			
			utils.Init_FX();
			
			Init_Quiz_Frage();
		}
		
		if (game_typ == 2) {
			
			utils.Init_FX();
			
			// In an invitation game the round is taken from akt_frage. Example: with 4 per round,
			// akt_frage 8 gives round 3; if game_play_runde is 2, the player returns to the
			// invitation list.
			akt_runde = (akt_frage / fragen_pro_runde) + 1;
			
			if (DEBUG_ON) {
				Debug.Log("akt_frage: "+akt_frage);
			}
			if (DEBUG_ON) {
				Debug.Log("akt_runde: "+akt_runde);
			}
			
			if (DEBUG_ON) {
				Debug.Log("game_play_runde: "+game_play_runde);
			}
			
			if (DEBUG_ON) {
				Debug.Log("WEITER Update_Quiz_Auswertung()");
			}
			// PRÜFEN WELCHE RUNDEN SCHON GESPIELT WORDEN SIND
			if (akt_frage < (anz_runden*fragen_pro_runde) && akt_runde <= game_play_runde) {
				// Play goes on only while questions remain and the round is not beyond
				// game_play_runde.
				Init_Quiz_Frage();
			}	else {
				Init_Einladung_Menu ();
			}
			
		}
		
	} else if(CONTROL.Action("button_cancel") || utils.MausRect(agui.GetRect("button_cancel"))) {
		if (DEBUG_ON) {
			Debug.Log("cancel");
		}
		
		utils.Init_FX();
		
		
		
		// GAME BEENDEN
		if (game_typ == 1) {
			// In a live duel, cancel asks first through dialog 1; in an invitation game it returns
			// to the list at once.
			Init_Dialog(1);
		}
		
		// GAME BEENDEN
		if (game_typ == 2) {
			Init_Einladung_Menu();
		}
		
	}
}

/// <summary>
/// Draws both players' answer icons, correct counts, points, names and avatars. The continue button
/// is shown only while a live duel has rounds left, and always for invitation games.
/// </summary>
private void Draw_Quiz_Auswertung () {
	agui.Draw();
	
	// The round is recomputed on every pass from akt_frage, so akt_runde tracks progress even
	// without an Init.
	akt_runde = akt_frage / fragen_pro_runde + 1;
	
	
	bool host_hinweis_rot 				= true;
	bool client_hinweis_rot 			= true;
	
	// When the other player has cancelled (status 3), their correct count shows as "--" and their
	// icons are not drawn.
	if (int.Parse(user_id) == int.Parse(host_id) && client_status == 3) {
		client_hinweis_rot 				= false;
	}
	
	if (int.Parse(user_id) == int.Parse(client_id) && host_status == 3) {
		host_hinweis_rot 				= false;
	}
	
	
	// HOST
	if (host_hinweis_rot) {
	
		host_richtig 					= 0;
		
		for (int r = 1; r <= anz_runden*fragen_pro_runde; r++) {
			// 1 or more counts as correct, 0 as wrong, and anything else, normally -1, as
			// unanswered.
			if (host_answer[r-1] >= 1) {
				
				GUI.DrawTexture(agui.GetRect("img_host_a"+r), bmpRichtig1);
				host_richtig++;
			} else if (host_answer[r-1] == 0) {
				GUI.DrawTexture(agui.GetRect("img_host_a"+r), bmpFalsch);
				
			} else {
				GUI.DrawTexture(agui.GetRect("img_host_a"+r), bmpBlanko);
				
			}
		}
		
		agui.SetText("label_points_host", host_score.ToString());
		agui.SetText("label_score_host", host_richtig.ToString());
		agui.SetText("label_name_host", host_name);
		
		if (host_avatar != null) {
			host_avatar.Draw(agui.GetRect("img_avatar_host"));
		}
	}	else {
		agui.SetText("label_score_host", "--");
		agui.SetText("label_name_host", host_name);
		
		if (host_avatar != null) {
			host_avatar.Draw(agui.GetRect("img_avatar_host"));
		}
	}

	
	// CLIENT	
	if (client_hinweis_rot) {
	
		client_richtig 					= 0;
		
		for (int r = 1; r <= anz_runden*fragen_pro_runde; r++) {
			if (client_answer[r-1] >= 1) {
				
				GUI.DrawTexture(agui.GetRect("img_client_a"+r), bmpRichtig2);
				
				client_richtig++;
			} else if (client_answer[r-1] == 0) {
				GUI.DrawTexture(agui.GetRect("img_client_a"+r), bmpFalsch);
				
			} else {
				GUI.DrawTexture(agui.GetRect("img_client_a"+r), bmpBlanko);
				
			}
		}
		
		agui.SetText("label_points_client", client_score.ToString());
		agui.SetText("label_score_client", client_richtig.ToString());
		agui.SetText("label_name_client", client_name);
		
		if (client_avatar != null) {
			client_avatar.Draw(agui.GetRect("img_avatar_client"));
		}	
		
	}	else {
		agui.SetText("label_score_client", "--");
		agui.SetText("label_name_client", client_name);
		
		if (client_avatar != null) {
			client_avatar.Draw(agui.GetRect("img_avatar_client"));
		}	
		
	}
	
	if (game_typ == 1) {
		if (akt_runde <= anz_runden) {
			agui.SetDraw("button_continue", true);
		}	else {
			agui.SetDraw("button_continue", false);
		}
	}
	
	if (game_typ == 2) {
		agui.SetDraw("button_continue", true);
	}
	
}
	
// ############## FINALE INIT
public static void Init_Quiz_Finale () {
	// Opens the final screen with applause. The revenge offer starts hidden, and its window opens
	// 2 s later and lasts 10 s.
	if (DEBUG_ON) {
		Debug.Log("Init_Quiz_Finale()");
	}
	
	// manage GUI
	agui.Init_GUI_Config("_finale", 1);
	utils.Klang("applause");
	
	revenge_enabled 			= false;
	revenge_action 				= 0;
	
	revenge_cancel_start 		= Time.time + 2;
	revenge_cancel_timer 		= revenge_cancel_start + 10;
	
	agui.Disable("label_revenge");
	agui.Disable("button_revenge");
	
	modus = 90;

	CONTROL.SetStart("button_continue");
	
}

/// <summary>
/// A live duel polls the game status every 3 s and check_revenge every 1 s, sending revenge_action.
/// Continue leads to the game statistics in a live duel, or reports the finale as seen and returns
/// to the invitation list.
/// </summary>
private void Update_Quiz_Finale () {
	
	// CHECKE REVANCHE ANEGENOMMEN
	if(Time.time > quiz_timer && game_typ == 1) {
		instance.StartCoroutine(network.Send("get_game_status", "quiz_game.php?mode=get_game_status&game_id="+game_id));
		
		quiz_timer = Time.time + 3;
	}
	
	// REVANCHE AUSGABE CHECK
	if(Time.time > revenge_timer && game_typ == 1) {
		instance.StartCoroutine(network.Send("check_revenge", "quiz_game.php?mode=check_revenge&game_id="+game_id+"&user_id="+user_id+"&revenge_action="+revenge_action));
		
		revenge_timer = Time.time + 1;
	}
	
	// ####### INPUT LESEN
	
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_revenge") || utils.MausRect(agui.GetRect("button_revenge"))) {
		if (revenge_enabled) {
			utils.Init_FX();
			
			// Requesting revenge only sets the value; the next check_revenge poll sends it.
			revenge_action 		= 2;	// in Datenbank setzen
		}
	}
	
	if (CONTROL.Action("button_continue") || utils.MausRect(agui.GetRect("button_continue"))) {
		utils.Init_FX();
		
		if(game_typ == 1) {
			Init_Game_Statistik ();
			
		}	else {
			
			// SEE FINALE
			instance.StartCoroutine(network.Send("see_finale", "quiz_game.php?mode=see_finale&game_id="+game_id+"&user_id="+user_id));
			
			Init_Einladung_Menu();
		}
	}
}

/// <summary>
/// Shows each player's avatar, correct count and points, with "--" for a player who cancelled, plus
/// the revenge offer and its countdown while it is enabled.
/// </summary>
private void Draw_Quiz_Finale () {
	agui.Draw();
	
	bool host_hinweis_rot 			= true;
	bool client_hinweis_rot 		= true;
	
	if (int.Parse(user_id) == int.Parse(host_id) && client_status == 3) {
		client_hinweis_rot 				= false;
	}
	
	if (int.Parse(user_id) == int.Parse(client_id) && host_status == 3) {
		host_hinweis_rot 				= false;
	}
	
	if (host_hinweis_rot) {
	
		if (host_avatar != null) {
			host_avatar.Draw(agui.GetRect("img_avatar_host"));
		}
		agui.SetText("label_name_host", host_name);
		
		host_richtig 					= 0;
		for (int r = 1; r <= anz_runden*fragen_pro_runde; r++) {
			if (host_answer[r-1] >= 1) {
				host_richtig++;
			}
		}
		
		agui.SetText("label_correct_host", host_richtig.ToString());
		agui.SetText("label_score_host", host_score.ToString());
		
	}	else {
		if (host_avatar != null) {
			host_avatar.Draw(agui.GetRect("img_avatar_host"));
		}
		agui.SetBitmap("label_correct_host", null);
		agui.SetText("label_name_host", host_name);
		agui.SetText("label_score_host", "--");
	}
	
	if (client_hinweis_rot) {
		if (client_avatar != null) {
			client_avatar.Draw(agui.GetRect("img_avatar_client"));
		}	
		agui.SetText("label_name_client", client_name);
		
		client_richtig 					= 0;
		for (int r = 1; r <= anz_runden*fragen_pro_runde; r++) {
			if (client_answer[r-1] >= 1) {
				client_richtig++;
			}
		}
		
		agui.SetText("label_correct_client", client_richtig.ToString());
		agui.SetText("label_score_client", client_score.ToString());
	}	else {
		
		if (client_avatar != null) {
			client_avatar.Draw(agui.GetRect("img_avatar_client"));
		}
		agui.SetBitmap("label_correct_client", null);
		agui.SetText("label_name_client", client_name);
		agui.SetText("label_score_client", "--");
	}
	
	// REVANCHE
	// ## NUR: UPDATE TIMER sonst IMMER AN
	if (Time.time > revenge_cancel_timer) {
		// After the window ends, the offer is switched off and hidden.
		revenge_enabled 		= false;
		
		agui.Disable("label_revenge");
		agui.Disable("button_revenge");
	}
	
	// Seconds left in the window. Example: 4 s after Init_Quiz_Finale, Time.time -
	// revenge_cancel_start is 2, so |2 - 10| = 8.
	int my_count_down 			= (int)(Mathf.Abs(Time.time - revenge_cancel_start - 10));
	
	// REVANGE-BUTTON MACH ICH: OBEN BESTIMMT DAS REVANCHE-Feld geht
	if (revenge_enabled) {
	
		agui.Enable("label_revenge");
		agui.Enable("button_revenge");
		
		// Manage action
		if (revenge_action == 0) {
			// Before a choice the label invites a new duel; after a request it says the app is
			// waiting for the other player and disables the button.
			agui.SetText("label_revenge", LANG._LOCA("lang_revanche_new_duel"));
		}
		
		if (revenge_action == 2) {
			agui.SetText("label_revenge", LANG._LOCA("lang_revanche_wait_ok"));
			agui.Disable("button_revenge");
		}
		
		// Lies TIMER aus wenn ende ist
		agui.SetText("button_revenge", "Revanche ("+my_count_down+")");
		
		
		
	}	

}

// WENN MAN QUIZ SCHLIESST
private void Init_Game_Statistik () {
	
	// Opens the end-of-game statistics and requests the player's current stats. OK goes to the
	// main menu.
	if (DEBUG_ON) {
		Debug.Log("Init_Game_Statistik()");
	}

	agui.Init_GUI_Config("_game_stat", 1);
	
	// HOLE STATISTIK
	instance.StartCoroutine(network.Send("get_stat_game", "quiz_stat.php?mode=get_stat&user="+input_login+"&lang="+LANG.sel_language, network.Pass(input_pass)));
	
	modus 					= 92;
}

static void Update_Game_Statistik () {
	if (!CONTROL.ACTIVE) {
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
	}
	
	if (CONTROL.Action("button_ok") || utils.MausRect(agui.GetRect("button_ok"))) {
		utils.Init_FX();
		
		Init_Menu();
	}
}

void Draw_Game_Statistik () {
	agui.Draw();
}
	
	
/// <summary>
/// Stores the achievement state before a game and requests the current stats; Make_Stat_Box later
/// compares against what is stored here.
/// </summary>
static void Save_Stat_Werte () {
	if (DEBUG_ON) {
		Debug.Log("Save_Stat_Werte() - "+ACHIEV.my_achievements);
	}
	
	ACHIEV.old_achievements 		= ACHIEV.my_achievements;
	
	
	instance.StartCoroutine(network.Send("get_stat_me", "quiz_stat.php?mode=get_stat&user="+input_login+"&lang="+LANG.sel_language, network.Pass(input_pass)));
}	

/// <summary>
/// Fills the statistics box: a rating icon from the skill change, the progress percentage, one line
/// per achievement gained since Save_Stat_Werte, then activity, skill and the general statistics.
/// </summary>
public static void Make_Stat_Box () {

	// STAT neu machen
	t_stat 			= new c_stat[40];
	t_stat_cnt 		= 0;
	
	// STATISCTIK ACHIEVEMENT
	if (DEBUG_ON) {
		Debug.Log("Stat_Werte: "+ACHIEV.my_achievements);
	}

	// Only achievements in the new list and not in the stored old one are shown.
	string my_string_diff 		= Berechne_String_Diff(ACHIEV.my_achievements, ACHIEV.old_achievements);
	
	string[] my_string_array	= my_string_diff.Split(";"[0]);

	if (DEBUG_ON) {
		Debug.Log("achiev_diff_string: "+my_string_diff);
	
		
	}
	
	// Skill-Punkte
	string my_tic 				= "daumen_quer";
	// Thumb up when skill rose, down when it fell, sideways when unchanged.
	if (stat_skill > me_stat_old_skill) {
		my_tic 					= "daumen_hoch";
	}
	if (stat_skill < me_stat_old_skill) {
		my_tic 					= "daumen_runter";
	}
	
	network.Make_Stat_Zeile(LANG._LOCA("lang_stat_evaluation"), my_tic);
	
	// STUFE
	network.Make_Stat_Zeile(LANG._LOCA("lang_stat_progress_climb"), stat_activity_percent + "%");
	
	
	// LEERZEILE
	network.Make_Stat_Zeile("*leer_halb*", string.Empty);
	
	// ACHIEVEMENTS
	for (int r = 0; r < my_string_array.Length; r++) {
		// Empty items, such as the one after the trailing semicolon, are skipped; each gained
		// achievement looks up the text lang_b_<id>.
		if (my_string_array[r].Length > 0) {
			network.Make_Stat_Zeile(LANG._LOCA("lang_b_"+my_string_array[r]), "haken");
			
		}
	}
	
	// ACHIEVEMENT FX DARSTELLEN
	fx.Init_Kombi(my_string_diff);
	
	// LEERZEILE
	network.Make_Stat_Zeile("*leer_halb*", string.Empty);
	
	network.Make_Stat_Zeile(LANG._LOCA("lang_stat_activity"), stat_activity);
	network.Make_Stat_Zeile(LANG._LOCA("lang_stat_skill"), stat_skill_string);

	
	// HOLE STATISTIK AUSERDEM
	network.Make_Stat(false, false, false);
	
}	
	
/// <summary>
/// Returns the items of w1 not found in w2, each followed by a semicolon. Example: "a1;b2;c3"
/// against "a1;c3" gives "b2;". Items of 0 or 1 characters are dropped.
/// </summary>
static string Berechne_String_Diff(string w1, string w2) {
	string return_var 			= string.Empty;
	
	string[] array1				= w1.Split(";"[0]);
	string[] array2				= w2.Split(";"[0]);
	
	for (int a = 0; a < array1.Length; a++) {
		
		bool match 				= false;
		
		for (int b = 0; b < array2.Length; b++) {
			if (array1[a] == array2[b]) {
				match 			= true;
			}
		}
		
		// KORREKTUR array1[a] == "" ==> Length kleiner 2
		if (!match && array1[a].Length > 1) {
			return_var 			= return_var + array1[a]+";";
		}
	}
	
	return return_var;
}
	
	
	
	
//######### FREUND hinzu

public static void Add_Friend (string wer) {
	// Sends the new friend's name to be added on the server; the local t_friend is not changed
	// here.
	instance.StartCoroutine(network.Send("add_friend", "quiz_user.php?mode=add_friend&user="+input_login+"&new_friend="+wer, network.Pass(input_pass)));
}

// ######### FREUND GEFUNDEN
public static bool Check_Friend (string wer) {
	// True for the player's own name and for every name in t_friend; with no list loaded, only the
	// own name counts.
	bool return_var 			= false;
	
	// ICH
	if (wer == input_login) {
		return_var 				= true;	
	}
	
	// NULL
	if (t_friend == null) {
		return return_var;
	}
	
	// ARRAY
	for (int r = 0; r < t_friend.Length; r++) {
		if (t_friend[r].user_name == wer) {
			return_var 			= true;
		}
	}
	
	return return_var;
}



// ############# EINLADE SPIELE GET_COUNT_INIVITATIONSPIELE
public static int Get_Count_Inivitationspiele() {
	// Counts the invitation games that are shown (zeigen) and not flagged delete 2; 0 when no list
	// is loaded.
	int return_var 					= 0;
	
	if (t_invitation_game == null) {
		return 0;
	}
	
	for (int r = 0; r < t_invitation_game.Length; r++) {
		
		// BEKOMMT DIES SPIEL ZEIGEN
		if (!t_invitation_game[r].zeigen) {
			continue;
		}
		
		// Ist rot und nicht ladbar
		if (t_invitation_game[r].delete == 2) {
			continue;
		}
		
		return_var ++;
	}
	
	return return_var;
}


// ############### SET INVITATION FLAG
public static void Set_Flag_Status(int index) {
	// MODE
	t_invitation_game[index].my_mode 	= "wait";			// wait, go, finale
	
	
	// FLAG
	t_invitation_game[index].zeigen 	= true;
	
	
	// game_status ist teil vom Array
	int my_host_runde_spielt_el 		= 0;
	// Works out the display state of invitation game index from the player's point of view: the
	// four locals hold this player's (host_) and the opponent's (client_) round and question. It
	// marks the game go when it is the player's turn, hidden when the player's status character is
	// 9, and finale when both sides have answered every question.
	int my_host_frage_spielt_el 		= 0;
	
	int my_client_runde_spielt_el 		= 0;
	int my_client_frage_spielt_el 		= 0;
	
	// The first status character belongs to p1 and the second to p2. Either way, the player's own
	// progress goes into the host_ locals.
	if (int.Parse(user_id) == int.Parse(t_invitation_game[index].p1)) {
		
		// Anzeige erst nach Veröffentlichung Rangliste, aus Connect
		if (t_invitation_game[index].status.Length == 2 && t_invitation_game[index].status.Substring(0, 1) == "9") {
			// A two-character status with 9 in the player's position hides the game from the list.
			t_invitation_game[index].zeigen 	= false;
		}
		
		my_host_runde_spielt_el 			= t_invitation_game[index].p1_akt_runde;
		my_host_frage_spielt_el 			= t_invitation_game[index].p1_akt_frage;
		
		my_client_runde_spielt_el 			= t_invitation_game[index].p2_akt_runde;
		my_client_frage_spielt_el 			= t_invitation_game[index].p2_akt_frage;
		
	}	else {
		
		// Anzeige erst nach Veröffentlichung Rangliste, aus Connect
		if (t_invitation_game[index].status.Length == 2 && t_invitation_game[index].status.Substring(1, 1) == "9") {
			t_invitation_game[index].zeigen 	= false;
		}
		
		my_host_runde_spielt_el 			= t_invitation_game[index].p2_akt_runde;
		my_host_frage_spielt_el 			= t_invitation_game[index].p2_akt_frage;
		
		my_client_runde_spielt_el 			= t_invitation_game[index].p1_akt_runde;
		my_client_frage_spielt_el 			= t_invitation_game[index].p1_akt_frage;
		
	}
	
	
	// Runde errechnen für das Anzeigen
	int	my_game_runde_spielt		= t_invitation_game[index].p1_akt_runde;
	
	// The round to show is the higher of both, moved one ahead when both finished the same round,
	// like game_play_runde in Start_Inivitation_Game.
	if (t_invitation_game[index].p2_akt_runde > my_game_runde_spielt) {
		my_game_runde_spielt 		= t_invitation_game[index].p2_akt_runde;
	}
	
	// The step to the next round is capped at anz_runden, and a game not yet started counts as
	// round 1.
	if (t_invitation_game[index].p1_akt_runde >= 1 && (t_invitation_game[index].p1_akt_runde == t_invitation_game[index].p2_akt_runde)) {
		my_game_runde_spielt 		= my_game_runde_spielt + 1;
		
		if (my_game_runde_spielt > (anz_runden)) {
			my_game_runde_spielt 	= (anz_runden);
		}
		
	}
	
	if (my_game_runde_spielt == 0) {
		my_game_runde_spielt 			= 1;
	}
	

	
	
	if (DEBUG_ON) {
		Debug.Log("STATUS "+index+" akt_game_runde: "+my_game_runde_spielt+": meine_runde: "+my_host_runde_spielt_el+" meine_fragen: "+my_host_frage_spielt_el+" max_fragen: "+(anz_runden*fragen_pro_runde)+" status: "+t_invitation_game[index].status);
	}
	
	// WENN MEINE ANTWORTEN KLEINER ALS DIE ANZUZEIGENE RUNDE AN FRAGEN IST!
	if (my_host_frage_spielt_el < (my_game_runde_spielt*fragen_pro_runde)-1) {
		// akt_frage is the index of the last answered question, so the round ends at index round x
		// fragen_pro_runde - 1. Example with 4 per round in round 2: a player at 5 is below 7, and
		// the game is marked go and counted for the menu sticker.
		t_invitation_game[index].my_mode 	= "go";
		
		info_invitation_aktionen++;
		
	}
	
	// FINALE IST WENN GEGNER AUCH BEENDET HAT
	if ((my_host_frage_spielt_el)+1 == (anz_runden*fragen_pro_runde)
		&& (my_client_frage_spielt_el)+1 == (anz_runden*fragen_pro_runde)) {
		
		// Finale requires both players at the last index. Example: 16 questions need 15 on both
		// sides.
		t_invitation_game[index].my_mode 	= "finale";
	}
}



// ############### GET_SCORE BERECHNEN
public static int Get_Score(string was) {
	// Sums the non-negative numbers of a semicolon-separated answer string. Example:
	// "120;0;-1;85;" gives 205. Empty items are skipped, and text that int.Parse rejects throws.
	if (DEBUG_ON) {
		Debug.Log("Get_Score: "+was);
	}
	
	int return_var 					= 0;
	
	string[] my_game_string_array	= was.Split(";"[0]);
	for (int r = 0; r < my_game_string_array.Length; r++) {
		if (my_game_string_array[r] == string.Empty) {
			continue;
		}
		if (int.Parse(my_game_string_array[r]) >= 0) {
			
			return_var 				= return_var+int.Parse(my_game_string_array[r]);
		}
	}
	
	return return_var;
}

public static int Get_Correct (string was) {
	int return_var 					= 0;
	
	string[] my_game_string_array 	= was.Split(";"[0]);
	
	for (int r = 0; r < my_game_string_array.Length; r++) {
		if (my_game_string_array[r] == string.Empty) {
			continue;
		}
		
		// Counts items above 0, the correct answers. Example: "120;0;-1;85;" gives 2.
		if (int.Parse(my_game_string_array[r]) > 0) {
			return_var++;
		}
	}
	
	return return_var;
}

public static int Get_Runde (string was) {
	int return_var 					= Get_Answered(was);
	
	// Integer division turns the last answered index into a zero-based round. Example with 4 per
	// round: index 4 gives 1, returned as round 2. An empty string returns 0.
	int return_var2 				= return_var / fragen_pro_runde;
	
	
	if (return_var == -1) {
		return 0;
	}	else {
		return return_var2+1;
	}
}

// ############### GET_GESPIELT BERECHNEN
public static int Get_Answered(string was) {
	// Returns the number of answered items (0 or more) minus 1, the index of the last answered
	// question when answers are contiguous. Example: "120;0;-1;85;" has three and returns 2; an
	// empty string returns -1.
	int return_var 					= 0;
	
	string[] my_game_string_array	= was.Split(";"[0]);
	for (int r = 0; r < my_game_string_array.Length; r++) {
		if (my_game_string_array[r] == string.Empty) {
			continue;
		}
		if (int.Parse(my_game_string_array[r]) >= 0) {
			
			return_var 				= return_var+1;
		}
	}
	
	return (return_var - 1);
}


}
