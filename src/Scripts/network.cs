/*
 * Sends query-string requests to the quiz server as Unity coroutines and turns each text reply
 * into updates of the shared static state in quiz_main and the mode handlers. Send builds the URL
 * from quiz_main.quiz_url plus the escaped query and waits for the WWW request, which is a POST
 * when a WWWForm such as one from Pass is given. It then decodes HTML entities and stores the
 * reply in the static data_return. The reply goes to the first active mode handler; otherwise Send
 * matches the modus string against its own branches, which read values with Get_Data and call into
 * quiz_main, AMSG, ACHIEV or the UI. Get_Data, Read_Quiz_Block, Read_Friends and Make_Stat all
 * parse whatever reply data_return holds at that moment, so they must run after Send has stored it
 * and before another Send clears it. Get_Avatar_Photo is a separate coroutine that downloads a
 * photo texture into an avatar.
 */
using UnityEngine;
using System;
using System.Security;
using System.Collections;

/// <summary>
/// Holds only static members, so its coroutines must be started through some MonoBehaviour's
/// StartCoroutine, and every caller shares one reply buffer.
/// </summary>
public class network : MonoBehaviour
{
/// <summary>
/// The most recent decoded server reply, shared by every Send and read by Get_Data; each Send
/// empties it before its request and fills it once a reply has arrived, so a reader sees whichever
/// request last reached one of those two points.
/// </summary>
static string data_return;
/// <summary>
/// Remembers the modus of the first request that failed with a connection error, so the error
/// screen can repeat it; an empty value means no failure is pending, and the next successful Send
/// empties it again.
/// </summary>
public static string www_last_modus = "";
/// <summary>
/// The query of that failed request, stored after the vendor and version pairs were appended to it.
/// </summary>
public static string www_last_data = "";
/// <summary>
/// The form of that failed request, or null when it was sent as a GET.
/// </summary>
public static WWWForm www_last_form = null;


//=====================================================
public static IEnumerator Send(string modus, string was, WWWForm form = null)
{

// Spaces are removed from the whole query, so no value sent this way can contain a space; for
// example "name=Max Mustermann&x=1" goes out as "name=MaxMustermann&x=1".
was = was.Replace(" ","");
string url;
// The vendor and version pairs are appended after the spaces were stripped, so any spaces in those
// two values reach EscapeUriString and are sent as %20.
was = was + "&vendor=" + quiz_main.my_vendor.ToString();
was = was + "&version=" + quiz_main.version_nr;


// The escaped query is appended to quiz_url with no separator added, and EscapeUriString leaves
// '&', '=' and '?' unescaped, so they still work as pair separators on the server side.
url = quiz_main.quiz_url + System.Uri.EscapeUriString(was);

if(quiz_main.DEBUG_ON)Debug.Log("SEND: " + modus + "  url: " + url);

// Emptied before waiting, so a Get_Data call made while this request is in flight returns empty
// strings for every key.
data_return = "";

Hashtable postHeader = new Hashtable();
postHeader.Add("Content-Type", "text/html; charset=utf-8");

using WWW www = form == null ? new WWW(url) : new WWW(url, form);
// Suspends the coroutine until the download has finished or failed; everything below runs on a
// later frame.
yield return www;

try
	{
	// A failed request never reaches the parsing below: every error path ends the coroutine, and
	// data_return stays empty.
	if(www.error != null)
		{
		if(quiz_main.DEBUG_ON)Debug.Log("WWW ERROR error:" + www.error + "  text:" + www.text);

		// ... Keine Verbindung ....
		if(www.error.IndexOf("Could not resolve") > -1  || www.error.IndexOf("couldn't connect to host") > -1 )       
				{
				// Only the first connection failure is recorded; further failures while one is
				// pending change nothing and show no message, until a successful Send clears the
				// record.
				if(www_last_modus == "")
					{
					AMSG.Make(www.error,Color.red);
					Debug.Log("*** WWW ERROR! ***");

					www_last_modus = modus;
					www_last_data = was;
					www_last_form = form;


					// Called once per pending failure, after the failed request has been stored,
					// so the error screen can use www_last_modus, www_last_data and www_last_form.
					quiz_main.Init_WWW_Error();
					}
				}


		// Errors other than the two connection texts matched above, such as HTTP status errors,
		// end here without a message or a stored request.
		yield break;
		}

	}
catch(Exception e)
	{
	if(quiz_main.DEBUG_ON)Debug.Log("ERROR: "+e.ToString());
	yield break;
	}



// Reaching this point means the request succeeded, so any pending connection failure is forgotten.
www_last_modus = "";
www_last_data = "";
www_last_form = null;

if(quiz_main.DEBUG_ON)Debug.Log(modus + ": www.text: " + www.text);

data_return = www.text;
// Line breaks are removed so the reply is one continuous run of key=value pairs joined by '&', as
// Get_Data expects.
data_return = data_return.Replace("\n", "");
data_return = data_return.Replace("\r", "");
// Entities are replaced one after another in this order; the '&' that comes from "&amp;" is
// produced only after all the umlaut entities have run, so a reply text "&amp;uuml;" ends as
// "&uuml;" and not as "ü".
data_return = data_return.Replace("&auml;", "ä");
data_return = data_return.Replace("&ouml;", "ö");
data_return = data_return.Replace("&uuml;", "ü");
data_return = data_return.Replace("&Auml;", "Ä");
data_return = data_return.Replace("&Ouml;", "Ö");
data_return = data_return.Replace("&Uuml;", "Ü");
data_return = data_return.Replace("&szlig;", "ß");
data_return = data_return.Replace("&oacute;", "ó");
data_return = data_return.Replace("&eacute;", "é");

data_return = data_return.Replace("&Auml;", "Ä");
data_return = data_return.Replace("&auml;", "ä");
data_return = data_return.Replace("&Euml;", "Ë");
data_return = data_return.Replace("&euml;", "ë");
data_return = data_return.Replace("&Iuml;", "Ï");
data_return = data_return.Replace("&iuml;", "ï");
data_return = data_return.Replace("&Ouml;", "Ö");
data_return = data_return.Replace("&ouml;", "ö");
data_return = data_return.Replace("&Uuml;", "Ü");
data_return = data_return.Replace("&uuml;", "ü");
data_return = data_return.Replace("&Yuml;", "Ÿ");
data_return = data_return.Replace("&yuml;", "ÿ");
data_return = data_return.Replace("&nbsp;", " ");
// A literal '&' made here becomes a pair separator for Get_Data, which splits the decoded reply on
// '&'; question text carries ampersands as %23 instead, and Read_Quiz_Block restores them after
// the split.
data_return = data_return.Replace("&amp;", "&");
data_return = data_return.Replace("&szlig;", "ß");
data_return = data_return.Replace("&copy;", "©");
data_return = data_return.Replace("&reg;", "®");
data_return = data_return.Replace("&trade;", "™");
data_return = data_return.Replace("&laquo;", "«");
data_return = data_return.Replace("&raquo;", "»");
data_return = data_return.Replace("&bull;", "•");
data_return = data_return.Replace("&middot;", "·");
data_return = data_return.Replace("&uml;", "¨");
data_return = data_return.Replace("&hellip;", "…");
data_return = data_return.Replace("&iexcl;", "¡");
data_return = data_return.Replace("&iquest;", "¿");
data_return = data_return.Replace("&brvbar;", "¦");
data_return = data_return.Replace("&sect;", "§");
data_return = data_return.Replace("&ordm;", "º");
data_return = data_return.Replace("&ordf;", "ª");
// A soft hyphen is dropped entirely, not turned into a visible character.
data_return = data_return.Replace("&shy;", "");
data_return = data_return.Replace("&macr;", "¯");
data_return = data_return.Replace("&para;", "¶");
data_return = data_return.Replace("&dagger;", "†");
data_return = data_return.Replace("&Dagger;", "‡");
data_return = data_return.Replace("&deg;", "°");
data_return = data_return.Replace("&cent;", "¢");
data_return = data_return.Replace("&euro;", "€");
data_return = data_return.Replace("&pound;", "£");
data_return = data_return.Replace("&curren;", "¤");
data_return = data_return.Replace("&yen;", "¥");
data_return = data_return.Replace("&fnof;", "ƒ");
data_return = data_return.Replace("&plusmn;", "±");
data_return = data_return.Replace("&divide;", "÷");
data_return = data_return.Replace("&times;", "×");
data_return = data_return.Replace("&radic;", "√");
data_return = data_return.Replace("&int;", "∫");
data_return = data_return.Replace("&sup1;", "¹");
data_return = data_return.Replace("&sup2;", "²");
data_return = data_return.Replace("&sup3;", "³");
data_return = data_return.Replace("&acute;", "´");
data_return = data_return.Replace("&cedil;", "¸");
data_return = data_return.Replace("&permill;", "‰");
data_return = data_return.Replace("&micro;", "µ");
data_return = data_return.Replace("&not;", "¬");
data_return = data_return.Replace("&frac12;", "½");
data_return = data_return.Replace("&frac14;", "¼");
data_return = data_return.Replace("&frac34;", "¾");
data_return = data_return.Replace("&Agrave;", "À");
data_return = data_return.Replace("&Aacute;", "Á");
data_return = data_return.Replace("&Acirc;", "Â");
data_return = data_return.Replace("&Atilde;", "Ã");
data_return = data_return.Replace("&Aring;", "Å");
data_return = data_return.Replace("&AElig;", "Æ");
data_return = data_return.Replace("&Ccedil;", "Ç");
data_return = data_return.Replace("&Egrave;", "È");
data_return = data_return.Replace("&Eacute;", "É");
data_return = data_return.Replace("&Ecirc;", "Ê");
data_return = data_return.Replace("&Igrave;", "Ì");
data_return = data_return.Replace("&Iacute;", "Í");
data_return = data_return.Replace("&Icirc;", "Î");
data_return = data_return.Replace("&ETH;", "Ð");
data_return = data_return.Replace("&Ntilde;", "Ñ");
data_return = data_return.Replace("&Ograve;", "Ò");
data_return = data_return.Replace("&Oacute;", "Ó");
data_return = data_return.Replace("&Ocirc;", "Ô");
data_return = data_return.Replace("&Otilde;", "Õ");
data_return = data_return.Replace("&Oslash;", "Ø");
data_return = data_return.Replace("&OElig;", "Œ");
data_return = data_return.Replace("&Ugrave;", "Ù");
data_return = data_return.Replace("&Uacute;", "Ú");
data_return = data_return.Replace("&Ucirc;", "Û");
data_return = data_return.Replace("&Yacute;", "Ý");
data_return = data_return.Replace("&THORN;", "Þ");
data_return = data_return.Replace("&agrave;", "à");
data_return = data_return.Replace("&aacute;", "á");
data_return = data_return.Replace("&acirc;", "â");
data_return = data_return.Replace("&atilde;", "ã");
data_return = data_return.Replace("&aring;", "å");
data_return = data_return.Replace("&aelig;", "æ");
data_return = data_return.Replace("&ccedil;", "ç");
data_return = data_return.Replace("&egrave;", "è");
data_return = data_return.Replace("&eacute;", "é");
data_return = data_return.Replace("&ecirc;", "ê");
data_return = data_return.Replace("&ndash;", "–");
data_return = data_return.Replace("&mdash;", "—");
data_return = data_return.Replace("&ldquo;", "“");
data_return = data_return.Replace("&rdquo;", "”");



if(	quiz_main.DEBUG_ON)Debug.Log("return: " + data_return);

// Single-Spieler ---------
if(SingleModus.single_mode > 0)
	{
	SingleModus.Network_React(modus,data_return);
	yield break;
	}

// Multi-Spieler ---------
if(MULTIPLAYER.mode > 0)
	{
	MULTIPLAYER.Network_React(modus,data_return);
	yield break;
	}

// Gameday ---------
if(GAMEDAY.mode > 0)
	{
	GAMEDAY.Network_React(modus,data_return);
	yield break;
	}


// Show-Spieler ---------
if(SHOW.show_mode > 0 || modus == "check_shows")
	{
	SHOW.Network_React(modus,data_return);
	yield break;
	}


//-------------------- UTILITY ---------------------------------
if(	modus == "service" && Get_Data("ok=") == "1")
	{
	string new_url = Get_Data("new_url=");
	// An empty or missing new_url keeps the current server address; a non-empty value is used as
	// the base URL for every later Send and Get_Avatar_Photo.
	if(new_url != "")
		{
		quiz_main.quiz_url = new_url;
		if(quiz_main.DEBUG_ON)Debug.Log("new_url: " + new_url);
		}

	// Facebook für IOS?
	if(Get_Data("fb_ios=") == "true")
		{
		quiz_main.facebook_ios = true;
		}
	else{
		quiz_main.facebook_ios = false;
		}

	// Facebook für Android?
	if(Get_Data("fb_android=") == "true")
		{
		quiz_main.facebook_android = true;
		}
	else{
		quiz_main.facebook_android= false;
		}

	// Facebook für Web?
	if(Get_Data("fb_web=") == "true")
		{
		quiz_main.facebook_web = true;
		}
	else{
		quiz_main.facebook_web= false;
		}

	

	// Runs only after the URL and the platform flags have been updated from this reply.
	quiz_main.Init_Start();
	}

//-------------------- LOGIN ---------------------------------
if(	modus == "login")
	{
	// The ok and error keys are checked separately, so a reply carrying both would open the menu
	// and also show the error.
	if(Get_Data("ok=") == "1")
		{
		string user_id = Get_Data("user_id=");
		if(quiz_main.DEBUG_ON)Debug.Log("user_id: " + user_id);
		// An ok reply with an empty user_id leaves the current user and screen unchanged.
		if(user_id != "")
			{
			quiz_main.user_id = user_id;
			quiz_main.Init_Menu();
			}
		}
	if(Get_Data("error=") == "1")
		{
		AMSG.Make(LANG._LOCA("lang_error_wrong_login"),Color.red);
		}
	}


if(	modus == "forgot_pass")
	{
	if(Get_Data("ok=") == "1")
		{
		AMSG.Make(LANG._LOCA("lang_mail_was_sent"),Color.green);
		// Recorded only when the server reports that the mail was sent.
		quiz_main.code_sent_per_mail = true;
		}
	if(Get_Data("error=") == "1")
		{
		AMSG.Make(LANG._LOCA("lang_unknown_user"),Color.red);
		}
	if(Get_Data("error=") == "2")
		{
		AMSG.Make(LANG._LOCA("lang_no_saved_mail"),Color.red);
		}
	if(Get_Data("error=") == "3")
		{
		AMSG.Make(LANG._LOCA("lang_wrong_mail"),Color.red);
		}
	}

if(	modus == "verify_code")
	{
	if(Get_Data("ok=") == "1")
		{
		if(quiz_main.DEBUG_ON)Debug.Log("Verification OK");
		// Only an ok reply moves on; both error codes fall through without any reaction here.
		quiz_main.Init_Konto_Passwort(true);
		}
	if(Get_Data("error=") == "1")
		{
		
		}
	if(Get_Data("error=") == "2")
		{
		
		}
	}


if(	modus == "set_new_pass" && Get_Data("ok=") == "1")
	{
	// The entered password is cleared before returning to the login screen.
	quiz_main.input_pass = "";
	quiz_main.Init_Login(true);
	}


//-------------------- REGISTRATION ---------------------------------
if(	modus == "register")
	{
	if(Get_Data("ok=") == "1")
		{
		// Registration reads the new id from "new_id=" rather than "user_id=", then follows the
		// same path as a successful login.
		string user_id = Get_Data("new_id=");
		if(quiz_main.DEBUG_ON)Debug.Log("user_id: " + user_id);
		if(user_id != "")
			{
			quiz_main.user_id = user_id;
			quiz_main.Init_Menu();
			}
		}
	if(Get_Data("error=") == "90")
		{
		if(quiz_main.DEBUG_ON)Debug.Log("ERROR Register 90");
		// The localized message is also kept in txtAnmeldung as well as shown by AMSG.
		quiz_main.txtAnmeldung = LANG._LOCA("lang_error_name_exists");
		AMSG.Make(quiz_main.txtAnmeldung,Color.red);
		}
	}

//-------------------- FRIENDS ---------------------------------
if(	modus == "get_list_friends")
	{
	if(Get_Data("ok=") == "1")
		{
		if(quiz_main.DEBUG_ON)Debug.Log("get_list_friends");
		Read_Friends();
		}
	}

//-------------------- SEARCH ---------------------------------
if(	modus == "search_name")
	{
	if(Get_Data("ok=") == "1")
		{
		if(quiz_main.DEBUG_ON)Debug.Log("search_name");
		// int.Parse throws on an empty string, so an ok reply without a count ends the coroutine
		// with an exception before the list is replaced.
		int count = int.Parse(Get_Data("count="));
		if(quiz_main.DEBUG_ON)Debug.Log("count: " + count);

		// The previous search result is replaced by a fresh array sized to count; rows use the
		// zero-based keys s0, id0, av0 and so on.
		quiz_main.t_search_name = new quiz_main.c_search_name[count];
		for(int i = 0;i < count;i++)
			{
			quiz_main.t_search_name[i] = new quiz_main.c_search_name();
			quiz_main.t_search_name[i].name = Get_Data("s" + i + "=");
			quiz_main.t_search_name[i].id = Get_Data("id" + i + "=");

			quiz_main.t_search_name[i].avatar = new quiz_main.c_avatar();
			quiz_main.t_search_name[i].avatar.String = Get_Data("av" + i + "=");
			quiz_main.t_search_name[i].avatar.modus = int.Parse(Get_Data("avm" + i + "="));
			quiz_main.t_search_name[i].avatar.photo_url = Get_Data("avp" + i + "=");
			quiz_main.t_search_name[i].avatar.Make();

			// The friend flag is worked out on the client by player name, so it reflects the
			// friend list loaded at the time of the search.
			quiz_main.t_search_name[i].isFriend = quiz_main.Check_Friend(quiz_main.t_search_name[i].name);
			}
		}
		

	}

//-------------------- Einladung ---------------------------------
if(	modus == "list_invitation_games")
	{

	if(Get_Data("ok=") == "1")
		{
		if(quiz_main.DEBUG_ON)Debug.Log("list_invitation_games");
	
		// Reset before the list is rebuilt; Set_Flag_Status is then called for each row.
		quiz_main.info_invitation_aktionen = 0;


		// The round layout comes from this reply and overwrites the values used by the current
		// game.
		quiz_main.anz_runden = int.Parse(Get_Data("anz_runden="));
		quiz_main.fragen_pro_runde = int.Parse(Get_Data("fragen_pro_runde="));

		int count = int.Parse(Get_Data("count="));
		if(quiz_main.DEBUG_ON)Debug.Log("count: " + count);

		// Invitation rows use keys with an underscore before the index, such as id_0 and p1_0,
		// unlike the search and friend lists.
		quiz_main.t_invitation_game = new quiz_main.c_invitation_game[count];
		for(int i = 0;i < count;i++)
			{
			quiz_main.t_invitation_game[i] = new quiz_main.c_invitation_game();
			quiz_main.t_invitation_game[i].game_id = Get_Data("id_" + i + "=");
			quiz_main.t_invitation_game[i].p1 = Get_Data("p1_" + i + "=");
			quiz_main.t_invitation_game[i].p2 = Get_Data("p2_" + i + "=");
			quiz_main.t_invitation_game[i].p1_name = Get_Data("p1n_" + i + "=");
			quiz_main.t_invitation_game[i].p2_name = Get_Data("p2n_" + i + "=");
			quiz_main.t_invitation_game[i].p1_avatar_string = Get_Data("p1av_" + i + "=");
			quiz_main.t_invitation_game[i].p2_avatar_string = Get_Data("p2av_" + i + "=");
			quiz_main.t_invitation_game[i].p1_avatar_modus = int.Parse(Get_Data("p1avm_" + i + "="));
			quiz_main.t_invitation_game[i].p2_avatar_modus = int.Parse(Get_Data("p2avm_" + i + "="));
			quiz_main.t_invitation_game[i].p1_avatar_photo = Get_Data("p1avp_" + i + "=");
			quiz_main.t_invitation_game[i].p2_avatar_photo = Get_Data("p2avp_" + i + "=");

			quiz_main.t_invitation_game[i].p1_string = Get_Data("p1a_" + i + "=");
			quiz_main.t_invitation_game[i].p2_string = Get_Data("p2a_" + i + "=");
			quiz_main.t_invitation_game[i].status = Get_Data("status_" + i + "=");


			// Score, current round and answered count are derived on the client from each player's
			// answer string rather than sent by the server.
			quiz_main.t_invitation_game[i].p1_score = quiz_main.Get_Correct(quiz_main.t_invitation_game[i].p1_string);
			quiz_main.t_invitation_game[i].p2_score = quiz_main.Get_Correct(quiz_main.t_invitation_game[i].p2_string);
			quiz_main.t_invitation_game[i].p1_akt_runde = quiz_main.Get_Runde(quiz_main.t_invitation_game[i].p1_string);
			quiz_main.t_invitation_game[i].p2_akt_runde = quiz_main.Get_Runde(quiz_main.t_invitation_game[i].p2_string);
			quiz_main.t_invitation_game[i].p1_akt_frage = quiz_main.Get_Answered(quiz_main.t_invitation_game[i].p1_string);
			quiz_main.t_invitation_game[i].p2_akt_frage = quiz_main.Get_Answered(quiz_main.t_invitation_game[i].p2_string);	


			quiz_main.t_invitation_game[i].delete = 0;
			// Called after the row is fully filled, including scores and rounds, so it works on a
			// complete entry.
			quiz_main.Set_Flag_Status(i);
			}

		}
	}




if(	modus == "delete_invite_game")
	{
	if(Get_Data("ok=") == "1")
		{
		// A successful delete only logs; the local invitation list is not changed by this branch.
		if(quiz_main.DEBUG_ON)Debug.Log("delete_invite_game");
		}
	}

if(	modus == "start_invite_game")
	{
	if(Get_Data("ok=") == "1")
		{
		if(quiz_main.DEBUG_ON)Debug.Log("OK : start_invite_game");
		quiz_main.Init_Einladung_Menu();
		}

	// Error 1 and error 2 each map to their own localized message; an ok reply opens the
	// invitation menu instead.
	if(Get_Data("error=") == "1")
		{
		AMSG.Make(LANG._LOCA("lang_error_unknown_enemy"),Color.red);
		}
	if(Get_Data("error=") == "2")
		{
		AMSG.Make(LANG._LOCA("lang_error_game_enemy_active"),Color.red);
		}
	}






//-------------------- GET AVATAR ---------------------------------
if(	modus == "get_avatar")
	{
	if(Get_Data("ok=") == "1")
		{
		string s_avatar = Get_Data("avatar=");
		if(quiz_main.DEBUG_ON)Debug.Log("Load Online Avatar: " + s_avatar);

		// Replaces the player's own avatar with a new object built from the reply string.
		quiz_main.my_avatar = new quiz_main.c_avatar();
		quiz_main.my_avatar.String = s_avatar;
		quiz_main.my_avatar.Init();
		quiz_main.my_avatar.Make(0);
		}
	}

// Reacts only to error 10; an ok reply to check_profile does nothing in this branch.
if(	modus == "check_profile" && Get_Data("error=") == "10")
	{
	quiz_main.seen_profile_notice = true;
	AMSG.Make(LANG._LOCA("lang_check_profile_notice"),Color.red);
	}

if(	modus == "get_profile")
	{
	if(Get_Data("ok=") == "1")
		{

		// Gender "0" selects male; any other value, including a missing key, selects female.
		if(Get_Data("gender=") == "0")
			{
			quiz_main.input_gender = "male";
			agui.Select("button_gender_male");
			}
		else{
			quiz_main.input_gender = "female";
			agui.Select("button_gender_female");
			}
		

		// Missing keys leave these input fields as empty strings.
		quiz_main.input_birth_year = Get_Data("birth_year=");
		quiz_main.input_mail1 = Get_Data("mail=");

		}
	}


//-------------------- PLAYER-NAMES ---------------------------------
if(modus == "player_names" && Get_Data("ok=") == "1")
	{
	quiz_main.host_name 	= Get_Data("host_name=");

	quiz_main.host_avatar_string 	= Get_Data("host_avatar=");
	// The avatar mode is required: an empty host_avm or client_avm makes int.Parse throw, and
	// nothing after that point runs.
	quiz_main.host_avatar_modus 	= int.Parse(Get_Data("host_avm="));
	quiz_main.host_avatar_photo 	= Get_Data("host_avp=");

	quiz_main.client_name 	= Get_Data("client_name=");
	
	quiz_main.client_avatar_string		= Get_Data("client_avatar=");
	quiz_main.client_avatar_modus		= int.Parse(Get_Data("client_avm="));
	quiz_main.client_avatar_photo		= Get_Data("client_avp=");

	if(	quiz_main.DEBUG_ON)Debug.Log("Data received player_names. Avatar: " + quiz_main.host_avatar_string + " " + quiz_main.client_avatar_string);

	// Both avatars are rebuilt from the values just stored, host first with Make(1), then client
	// with Make(2).
	quiz_main.host_avatar = new quiz_main.c_avatar();
	quiz_main.host_avatar.String = quiz_main.host_avatar_string;
	quiz_main.host_avatar.modus = quiz_main.host_avatar_modus;
	quiz_main.host_avatar.photo_url = quiz_main.host_avatar_photo;
	quiz_main.host_avatar.Make(1);

	quiz_main.client_avatar = new quiz_main.c_avatar();
	quiz_main.client_avatar.String = quiz_main.client_avatar_string;
	quiz_main.client_avatar.modus = quiz_main.client_avatar_modus;
	quiz_main.client_avatar.photo_url = quiz_main.client_avatar_photo;
	quiz_main.client_avatar.Make(2);
	}

if(	modus == "reset_user" && Get_Data("ok=") == "1")
	{
	if(	quiz_main.DEBUG_ON)Debug.Log("USER : players, game_id RESET");
	}

//-------------------- START-QUIZ ---------------------------------
if(	modus == "start_game" && Get_Data("ok=") == "1" && Get_Data("start_game=") == "true")
	{
	// The device that started the game is the host, so its own user id becomes host_id and the
	// opponent comes from the reply.
	quiz_main.host_id = quiz_main.user_id;
	quiz_main.client_id = Get_Data("client_id=");
	if(quiz_main.DEBUG_ON)Debug.Log("Ein Mitspieler ist gefunden " + quiz_main.client_id);
	quiz_main.Init_Start_Quiz();
	}

if(	modus == "open_games" && Get_Data("ok=") == "1")
	{
	if(quiz_main.DEBUG_ON)Debug.Log("open_games");

	int count = int.Parse(Get_Data("count="));
	if(quiz_main.DEBUG_ON)Debug.Log("count: " + count);

	quiz_main.t_open_game = new quiz_main.c_open_game[count];
	for(int i = 0;i < count;i++)
		{
		quiz_main.t_open_game[i] = new quiz_main.c_open_game();
		// The open game's owner id is read from "file" keys and the name from "user" keys, with a
		// zero-based index.
		quiz_main.t_open_game[i].user_id = Get_Data("file" + i + "=");
		quiz_main.t_open_game[i].user_name = Get_Data("user" + i + "=");

		// A row without an avatar string gets no avatar object from this code.
		if(Get_Data("avatar" + i + "=") != "")
			{
			quiz_main.t_open_game[i].avatar  = new quiz_main.c_avatar();
			quiz_main.t_open_game[i].avatar.String = Get_Data("avatar" + i + "=");
			quiz_main.t_open_game[i].avatar.Make();
			}


		}
	}

if(	modus == "open_random_games" && Get_Data("ok=") == "1")
	{
	if(quiz_main.DEBUG_ON)Debug.Log("open_random_games");

	int count = int.Parse(Get_Data("count="));
	if(quiz_main.DEBUG_ON)Debug.Log("count: " + count);

	// The first entry, file0, is joined when at least one open game exists; with count 0 a new
	// game is created, and a negative count does neither.
	if(count > 0)
		{
		string open_user_id = Get_Data("file0=");
		string open_user_name = Get_Data("user0=");
		if(quiz_main.DEBUG_ON)Debug.Log("YEAH ... OPEN GAME!!! " + open_user_id + " " + open_user_name);
		quiz_main.Join_Random_Game(open_user_id);
		}

	if(count == 0)
		{
		if(quiz_main.DEBUG_ON)Debug.Log("NO OPEN_GAMES ... CREATE ONE SELF!!!");
		quiz_main.Create_Random_Game();
		}
	}

if(	modus == "join_game")
	{
	if(Get_Data("ok=") == "1")
		{
		if(quiz_main.DEBUG_ON)Debug.Log("Mitspieler nimmt an Spiel teil");
		// The joining device is the client, so its own user id becomes client_id and the host
		// comes from the reply.
		quiz_main.host_id = Get_Data("host_id=");
		quiz_main.client_id = quiz_main.user_id;

		quiz_main.Init_Start_Quiz();	
		}
	// Error 10 is only logged, and only while a random mode is set.
	if(Get_Data("error=") == "10" && quiz_main.random_mode != "")
		{
		UnityEngine.Debug.Log("Kann GAME nicht JOINEN!!!");
		}
	}



if(	modus == "create_game" && Get_Data("ok=") == "1")
	{
	// The game id is stored before the questions are read, then the game state is set up and the
	// names and avatar data are copied before the versus screen opens.
	quiz_main.game_id = Get_Data("game_id=");
	if(quiz_main.DEBUG_ON)Debug.Log("game_id: " + quiz_main.game_id);
	Read_Quiz_Block();

	quiz_main.New_Game();
	quiz_main.host_name = Get_Data("host_name=");
	quiz_main.client_name = Get_Data("client_name=");

	quiz_main.host_avatar_string = Get_Data("p1av=");
	// The avatar keys here are p1_avm and p1_avp with an underscore, while the avatar string key
	// is p1av without one.
	quiz_main.host_avatar_modus 	= int.Parse(Get_Data("p1_avm="));
	quiz_main.host_avatar_photo 	= Get_Data("p1_avp=");

	quiz_main.client_avatar_string = Get_Data("p2av=");
	quiz_main.client_avatar_modus 	= int.Parse(Get_Data("p2_avm="));
	quiz_main.client_avatar_photo 	= Get_Data("p2_avp=");

	quiz_main.Init_VS_Screen();
	}


if(	modus == "get_questions" )
	{
	if(quiz_main.DEBUG_ON)Debug.Log("get_questions");
	if(Get_Data("ok=") == "1")
		{
		int count = int.Parse(Get_Data("count="));
		if(quiz_main.DEBUG_ON)Debug.Log("count: " + count);

		// A reply with zero questions clears t_frage and ends the coroutine without starting a
		// game.
		if(count == 0)
			{
			quiz_main.t_frage = null;
			yield break;
			}

		quiz_main.game_id = Get_Data("game_id=");
		if(quiz_main.DEBUG_ON)Debug.Log("game_id: " + quiz_main.game_id);
		Read_Quiz_Block();

		quiz_main.New_Game();
		quiz_main.host_name = Get_Data("host_name=");
		quiz_main.client_name = Get_Data("client_name=");
		quiz_main.host_avatar_string = Get_Data("p1av=");
		quiz_main.host_avatar_modus 	= int.Parse(Get_Data("p1_avm="));
		quiz_main.host_avatar_photo 	= Get_Data("p1_avp=");
		
		quiz_main.client_avatar_string = Get_Data("p2av=");
		quiz_main.client_avatar_modus 	= int.Parse(Get_Data("p2_avm="));
		quiz_main.client_avatar_photo 	= Get_Data("p2_avp=");

		quiz_main.Init_VS_Screen();
		}
	}


if(	modus == "get_invitation_questions" )
	{
	if(quiz_main.DEBUG_ON)Debug.Log("get_invitation_questions");
	if(Get_Data("ok=") == "1")
		{
		// The count is only logged here; Read_Quiz_Block reads it again itself.
		int count = int.Parse(Get_Data("count="));
		if(quiz_main.DEBUG_ON)Debug.Log("count: " + count);

		quiz_main.game_id = Get_Data("game_id=");

		if(quiz_main.DEBUG_ON)Debug.Log("game_id: " + quiz_main.game_id);
		Read_Quiz_Block();

		quiz_main.New_Game();
		quiz_main.Start_Inivitation_Game();
		}
	}

//---------------------- ANTWORTET -----------------------------------------
if(	modus == "send_answer" && Get_Data("ok=") == "1")
	{
	string host_string 		= Get_Data("host_string=");
	string client_string 	= Get_Data("client_string=");

	// Split(";"[0]) splits on the ';' character; the loop runs to the length of the existing
	// host_answer array, so the reply must supply at least that many fields, each a valid integer.
	string[] host_answer = host_string.Split(";"[0]);
	for(int i=0;i < quiz_main.host_answer.Length;i++)
		{
		quiz_main.host_answer[i] = int.Parse(host_answer[i]);
		}
	string[] client_answer = client_string.Split(";"[0]);
	for(int i=0;i < quiz_main.client_answer.Length;i++)
		{
		quiz_main.client_answer[i] = int.Parse(client_answer[i]);
		}
	// After sending an answer the scores are computed on the client from the answer strings;
	// get_game_status instead takes them directly from the server.
	quiz_main.host_score	 	= quiz_main.Get_Score(host_string);
	quiz_main.client_score	 	= quiz_main.Get_Score(client_string);

 	int new_host_status 	= int.Parse(Get_Data("host_status="));
	int new_client_status 	= int.Parse(Get_Data("client_status="));

	// Statuses only move upward: a stored status 3 with a reply of 2 stays 3, while a reply of 4
	// raises it.
	if(new_host_status > quiz_main.host_status)
		{
		quiz_main.host_status = new_host_status;
		}

	if(new_client_status > quiz_main.client_status)

		{
		quiz_main.client_status = new_client_status;
		}

	// Runs after answers, scores and statuses have been updated, so it sees the new values.
	quiz_main.Check_Alive();
	}


//---------------- ZWISCHENSTNAD ------------------------
if(	modus == "get_game_status" && Get_Data("ok=") == "1")
	{

	// falls gerade das Finale anliegt, dann keine weitere Auswertung des gekommenen Status!
	// sonst gibts Probleme wie den doppelten Punkt 
	if(quiz_main.modus == 92)yield break;

	string host_string 		= Get_Data("host_string=");
	string client_string 	= Get_Data("client_string=");

	string[] host_answer = host_string.Split(";"[0]);
	for(int i=0;i < quiz_main.host_answer.Length;i++)
		{
		quiz_main.host_answer[i] = int.Parse(host_answer[i]);
		}
	string[] client_answer = client_string.Split(";"[0]);
	for(int i=0;i < quiz_main.client_answer.Length;i++)
		{
		quiz_main.client_answer[i] = int.Parse(client_answer[i]);
		}


	// Here the scores come from the server as numbers rather than being computed from the answer
	// strings.
	quiz_main.host_score	 	= int.Parse(Get_Data("host_score="));
	quiz_main.client_score	 	= int.Parse(Get_Data("client_score="));



	int new_host_status 	= int.Parse(Get_Data("host_status="));
	int new_client_status 	= int.Parse(Get_Data("client_status="));

	
	if(new_host_status > quiz_main.host_status)
		{
		quiz_main.host_status = new_host_status;

		}

	if(new_client_status > quiz_main.client_status)
		{
		quiz_main.client_status = new_client_status;

		}

	quiz_main.Check_Alive();

	// The finale interstitial starts only when the server reports finale 1 and quiz_main.modus is
	// not already 90.
	if(Get_Data("finale=") == "1" && quiz_main.modus != 90)
		{
		quiz_main.Init_Interstitial("finale");

		}
	}

//---------------- server-CHECK revnege ------------------------
if(	modus == "check_revenge" && Get_Data("ok=") == "1")
	{
	// other_status must be a number; any value of 1 or more enables revenge, and this branch never
	// turns it off again.
	if(int.Parse(Get_Data("other_status=")) >= 1)
		{
		quiz_main.revenge_enabled = true;

		}
	// On a restart the game state is set up again before the new question block is read, then the
	// versus screen opens.
	if(Get_Data("neu_start=") == "true")
		{
		quiz_main.New_Game();
		Read_Quiz_Block();
		quiz_main.Init_VS_Screen();
		}
	}

if(	modus == "cancel_game" && Get_Data("ok=") == "1")
	{
	AMSG.Make(LANG._LOCA("lang_game_cancelled"),Color.red);
	}



if(	modus == "hs_show" && Get_Data("ok=") == "1")
	{
	int count = int.Parse(Get_Data("count="));
	if(quiz_main.DEBUG_ON)Debug.Log("count: " + count);

	// The high-score list is cut to at most 100 rows, whatever count the server sends.
	if(count > 100)count = 100;

	quiz_main.t_hs = new quiz_main.c_hs[count];
	for(int i = 0;i < count;i++)
		{
		quiz_main.t_hs[i] = new quiz_main.c_hs();
		// High-score keys are one-based: row i reads n(i+1), p(i+1), d(i+1), so the first row
		// comes from n1, p1 and d1.
		quiz_main.t_hs[i].name = Get_Data("n" + (i + 1) + "=");
		quiz_main.t_hs[i].punkte = Get_Data("p" + (i + 1) + "=");
		quiz_main.t_hs[i].datum = Get_Data("d" + (i + 1) + "=");

		// The avatar, photo and avatar mode are read only when the row has an avatar string; a row
		// without one keeps no avatar from this code.
		if(Get_Data("a" + (i + 1) + "=") != "")
			{
			quiz_main.t_hs[i].avatar = new quiz_main.c_avatar();
			quiz_main.t_hs[i].avatar.String = Get_Data("a" + (i + 1) + "=");
			quiz_main.t_hs[i].avatar.photo_url = Get_Data("ph" + (i + 1) + "=");
			quiz_main.t_hs[i].avatar.modus = int.Parse(Get_Data("avm" + (i + 1) + "="));

			quiz_main.t_hs[i].avatar.Make();

			}
		}
	// A new list always starts display on page 1.
	quiz_main.hs_akt_seite = 1;

	quiz_main.my_hs_place	= int.Parse(Get_Data("my_place="));
	Debug.Log("my_hs_place: " + quiz_main.my_hs_place);

	// Liste
	int cnt_liste = int.Parse(Get_Data("cnt_liste="));
	// Slot 0 is fixed to "quiz" and slots 1 to cnt_liste come from liste_1 onward; for example
	// cnt_liste 3 gives an array of 4 entries.
	quiz_main.hs_liste = new string[cnt_liste + 1];
	quiz_main.hs_liste[0] = "quiz";
	for(int i = 1;i <= cnt_liste;i++)
		{
		quiz_main.hs_liste[i] = Get_Data("liste_" + i + "=");
		}
	}


if(	modus == "get_vs_info" && Get_Data("ok=") == "1")
	{
	// Stores the four strings as they are; nothing here parses or displays them.
	quiz_main.host_skill_string 		= Get_Data("host_skill_string=");
	quiz_main.client_skill_string 		= Get_Data("client_skill_string=");
	quiz_main.host_activity_string		= Get_Data("host_activity=");
	quiz_main.client_activity_string	= Get_Data("client_activity=");
	}



if(	modus == "get_stat_other" && Get_Data("ok=") == "1")
	{
	// Both statistic replies use the same parser; only the me flag differs, which decides whether
	// the old skill value is remembered.
	Make_Stat(false);
	}

if(	modus == "get_stat_me" && Get_Data("ok=") == "1")
	{
	Make_Stat(true);
	}

if(	modus == "get_stat_game" && Get_Data("ok=") == "1")
	{
	quiz_main.stat_skill = int.Parse(Get_Data("skill="));
	quiz_main.stat_activity = Get_Data("activity=");
	quiz_main.stat_activity_steps = int.Parse(Get_Data("activity_steps="));
	quiz_main.stat_activity_points = int.Parse(Get_Data("activity_points="));
	// The guard avoids dividing by zero when both counts are 0; otherwise integer division rounds
	// down, for example 3 steps and 5 points give 300 / 8 = 37.
	if((quiz_main.stat_activity_steps + quiz_main.stat_activity_points) > 0)
		{
		quiz_main.stat_activity_percent = quiz_main.stat_activity_steps * 100 / (quiz_main.stat_activity_steps + quiz_main.stat_activity_points);
		}
	else{
		quiz_main.stat_activity_percent = 0;
		}

	quiz_main.stat_skill_string = Get_Data("skill_string=");
	quiz_main.Make_Stat_Box();
	}

if(	modus == "get_stat_achievements" && Get_Data("ok=") == "1")
	{
	// Reads the same counters as Make_Stat but builds neither a stat avatar nor the display rows.
	quiz_main.stat_correct = int.Parse(Get_Data("correct="));
	quiz_main.stat_wrong = int.Parse(Get_Data("wrong="));
	quiz_main.stat_won = int.Parse(Get_Data("won="));
	quiz_main.stat_lost = int.Parse(Get_Data("lost="));
	quiz_main.stat_drawn = int.Parse(Get_Data("drawn="));
	quiz_main.stat_cancel = int.Parse(Get_Data("cancel="));
	quiz_main.stat_perfect = int.Parse(Get_Data("perfect="));
	quiz_main.stat_best_game = int.Parse(Get_Data("best="));
	quiz_main.stat_skill = int.Parse(Get_Data("skill="));
	quiz_main.stat_avatar_string = Get_Data("avatar=");
	quiz_main.stat_wm_quiz 		 = Get_Data("wm_quiz=");

	ACHIEV.Check_Achievements(); // hier findet der ACHIEV-CHECK statt!
	}

if(	modus == "get_achievements" && Get_Data("ok=") == "1")
	{
	if(quiz_main.DEBUG_ON)Debug.Log("get_achievements");
	// The whole achievement string is passed on as it is, without being split here.
	string achiev_string = Get_Data("achiev_string=");
	ACHIEV.Make_Achievements(achiev_string);
	}


//------------------------------------------------------------
if(	modus == "check_code")
	{
	// The ok and error checks are separate, and each error code gets its own call with that code.
	if(Get_Data("ok=") == "1")
		{
		if(quiz_main.DEBUG_ON)Debug.Log("check_code OK");
		quiz_main.BUY_IAP_CODE();
		}
	
	if(Get_Data("error=") == "1")
		{
		if(quiz_main.DEBUG_ON)Debug.Log("ERROR 1");
		quiz_main.ERROR_IAP_CODE(1);
		}

	if(Get_Data("error=") == "2")
		{
		if(quiz_main.DEBUG_ON)Debug.Log("ERROR 2");
		quiz_main.ERROR_IAP_CODE(2);
		}
	}


if(	modus == "get_marketing" && Get_Data("ok=") == "1")
	{
	if(quiz_main.DEBUG_ON)Debug.Log("get_marketing OK");
	int count = int.Parse(Get_Data("count="));

	// Marketing rows use the keys um_id0, um_text0 and so on, and each row's must flag has to be
	// an integer.
	quiz_main.t_marketing = new quiz_main.c_marketing[count];
	for(int i = 0;i < count;i++)
		{
		quiz_main.t_marketing[i] = new quiz_main.c_marketing();

		quiz_main.t_marketing[i].id 	= Get_Data("um_id"+i+"=");
		quiz_main.t_marketing[i].text 	= Get_Data("um_text"+i+"=");
		quiz_main.t_marketing[i].wahl 	= Get_Data("um_wahl"+i+"=");
		quiz_main.t_marketing[i].multi 	= Get_Data("um_multi"+i+"=");
		quiz_main.t_marketing[i].must 	= int.Parse(Get_Data("um_must"+i+"="));

		quiz_main.t_marketing[i].save_select = ""; // initial

		quiz_main.t_marketing[i].text = quiz_main.t_marketing[i].text.Replace("\n","");
		quiz_main.t_marketing[i].text = quiz_main.t_marketing[i].text.Replace("\r","");
		}

	// The saved selection and page 0 are set before the first marketing page is built.
	quiz_main.marketing_save = Get_Data("my_save=");
	quiz_main.marketing_seite = 0;
	quiz_main.Init_Marketing_Seite();

	}

if(	modus == "set_marketing" && Get_Data("ok=") == "1")
	{
	if(quiz_main.DEBUG_ON)Debug.Log("set_marketing OK");
	}

if(	modus == "get_catalog" && Get_Data("ok=") == "1")
	{
	if(quiz_main.DEBUG_ON)Debug.Log("get_catalog OK");
	int count = int.Parse(Get_Data("count="));

	// Catalog rows use underscore keys such as id_0 and title_0, and each active value must parse
	// as an integer.
	quiz_main.t_catalog = new quiz_main.c_catalog[count];
	for(int i = 0;i < count;i++)
		{
		quiz_main.t_catalog[i] = new quiz_main.c_catalog();

		quiz_main.t_catalog[i].id 		= Get_Data("id_"+i+"=");
		quiz_main.t_catalog[i].title 	= Get_Data("title_"+i+"=");
		quiz_main.t_catalog[i].text 	= Get_Data("text_"+i+"=");
		quiz_main.t_catalog[i].active 	= int.Parse(Get_Data("active_"+i+"="));
		quiz_main.t_catalog[i].select	= false; // init
		}


	}

// the WWW object is destroyed by its using when the conversation is over, at every exit

} // Ende Send www

//============================================================
public static void Make_Stat(bool is_me, bool mit_avatar = true, bool reset_c_stat = true)
	{

	if(mit_avatar)
		{
		string s_avatar 		= Get_Data("avatar=");
		// avatar_mode must be present whenever mit_avatar is true, since int.Parse throws on an
		// empty string.
		int s_avatar_modus		= int.Parse(Get_Data("avatar_mode="));
		string s_avatar_photo	= Get_Data("avatar_photo=");

		quiz_main.stat_avatar = new quiz_main.c_avatar();
		quiz_main.stat_avatar.String = s_avatar;
		quiz_main.stat_avatar.modus = s_avatar_modus;
		quiz_main.stat_avatar.photo_url = s_avatar_photo;
		quiz_main.stat_avatar.Make();
		}

	quiz_main.stat_correct = int.Parse(Get_Data("correct="));
	quiz_main.stat_wrong = int.Parse(Get_Data("wrong="));
	quiz_main.stat_won = int.Parse(Get_Data("won="));
	quiz_main.stat_lost = int.Parse(Get_Data("lost="));
	quiz_main.stat_drawn = int.Parse(Get_Data("drawn="));
	quiz_main.stat_cancel = int.Parse(Get_Data("cancel="));
	quiz_main.stat_perfect = int.Parse(Get_Data("perfect="));
	quiz_main.stat_best_game = int.Parse(Get_Data("best="));
	quiz_main.stat_skill = int.Parse(Get_Data("skill="));
	quiz_main.stat_skill_string = Get_Data("skill_string=");
	quiz_main.stat_activity = Get_Data("activity=");
	quiz_main.stat_activity_steps = int.Parse(Get_Data("activity_steps="));
	quiz_main.stat_activity_points = int.Parse(Get_Data("activity_points="));
	if((quiz_main.stat_activity_steps + quiz_main.stat_activity_points) > 0)
		{
		// Same rounding as for get_stat_game: for example 10 steps and 30 points give 1000 / 40 =
		// 25 percent.
		quiz_main.stat_activity_percent = quiz_main.stat_activity_steps * 100 / (quiz_main.stat_activity_steps + quiz_main.stat_activity_points);
		}
	else{
		quiz_main.stat_activity_percent = 0;
		}

	if(is_me)
		{
		// Only the player's own statistics update the remembered skill value; an opponent's never
		// overwrite it.
		quiz_main.me_stat_old_skill = quiz_main.stat_skill;
		}
	
	// Liste machen
	if(reset_c_stat)
		{
		// Space for 20 rows; each call adds 9, so without a reset a second call fills up to row 18
		// and a third one would run past the end of the array.
		quiz_main.t_stat = new quiz_main.c_stat[20];
		quiz_main.t_stat_cnt = 0;
		}

	Make_Stat_Zeile(LANG._LOCA("lang_stat_correct"),quiz_main.stat_correct.ToString());
	Make_Stat_Zeile(LANG._LOCA("lang_stat_wrong"),quiz_main.stat_wrong.ToString());
	Make_Stat_Zeile(LANG._LOCA("lang_stat_won"),quiz_main.stat_won.ToString());
	Make_Stat_Zeile(LANG._LOCA("lang_stat_lost"),quiz_main.stat_lost.ToString());
	Make_Stat_Zeile(LANG._LOCA("lang_stat_drawn"),quiz_main.stat_drawn.ToString());
	Make_Stat_Zeile(LANG._LOCA("lang_stat_cancel"),quiz_main.stat_cancel.ToString());
	// A row whose text is the marker "*leer_halb*" and whose value is empty.
	Make_Stat_Zeile("*leer_halb*","");
	Make_Stat_Zeile(LANG._LOCA("lang_stat_perfect"),quiz_main.stat_perfect.ToString());
	Make_Stat_Zeile(LANG._LOCA("lang_stat_best_score"),quiz_main.stat_best_game.ToString());


	} // ende Make_Stat

//============================================================
public static void Make_Stat_Zeile(string info,string wert)
	{
	quiz_main.t_stat[quiz_main.t_stat_cnt] = new quiz_main.c_stat();
	quiz_main.t_stat[quiz_main.t_stat_cnt].info = info;
	quiz_main.t_stat[quiz_main.t_stat_cnt].wert = wert;
	quiz_main.t_stat_cnt++;
	}

//============================================================
public static IEnumerator Get_Avatar_Photo(string woher, quiz_main.c_avatar my_avatar)
{
string url = quiz_main.quiz_url + "fotos/" + woher;

if(quiz_main.DEBUG_ON)Debug.Log("Lade Avatar-Photo: " + url);

// A blank 512 by 512 texture is assigned first, so photo is not null while the download runs, and
// it stays in place if the download fails.
my_avatar.photo = new Texture2D(512,512);

using WWW www = new WWW(url);
yield return www;

if(www.error == null)
	{
	// On success the blank texture is replaced by the downloaded one.
	my_avatar.photo = www.texture;
	if(quiz_main.DEBUG_ON)Debug.Log("Photo OK!");
	}
else{
	if(quiz_main.DEBUG_ON)Debug.Log("ERROR: Photo");
	}
}



//============================================================
private static void Read_Friends()
	{
	int count = int.Parse(Get_Data("count="));
	if(quiz_main.DEBUG_ON)Debug.Log("count: " + count);

	quiz_main.t_friend = new quiz_main.c_friend[count];
	for(int i = 0;i < count;i++)
		{
		quiz_main.t_friend[i] = new quiz_main.c_friend();
		quiz_main.t_friend[i].user_id = Get_Data("fid" + i + "=");
		quiz_main.t_friend[i].user_name = Get_Data("nick" + i + "=");

		quiz_main.t_friend[i].avatar = new quiz_main.c_avatar();
		quiz_main.t_friend[i].avatar.String = Get_Data("av" + i + "=");
		// Every friend gets an avatar object, even when the av key is missing and its string is
		// empty.
		quiz_main.t_friend[i].avatar.Make();

		quiz_main.t_friend[i].delete = 0;

		}


	// Runs only after the whole list has been built, and only logs.
	for(int i = 0;i < count;i++)
		{
		if(quiz_main.DEBUG_ON)Debug.Log(quiz_main.t_friend[i].user_id + " " + quiz_main.t_friend[i].user_name);
		}


	} // ende Read_Friend
//============================================================
private static void Read_Quiz_Block()
	{
	int count = int.Parse(Get_Data("count="));
	quiz_main.anz_runden = int.Parse(Get_Data("anz_runden="));
	quiz_main.fragen_pro_runde = int.Parse(Get_Data("fragen_pro_runde="));

	// Falls nicht ganze Runde angezeigt bekommen zB 4 statt 5 Fragen pro Runde dann stimmt die Anzahl nicht
	if(count > (quiz_main.anz_runden * quiz_main.fragen_pro_runde))
		{
		count = quiz_main.anz_runden * quiz_main.fragen_pro_runde;
		}


	quiz_main.t_frage = new quiz_main.c_frage[count];
	for(int i = 0;i < count;i++)
		{
		quiz_main.t_frage[i] = new quiz_main.c_frage();

		// Each question arrives as question;answer1;answer2;answer3;answer4, so no part of it can
		// contain ';'; parts that are missing become empty strings.
		string[] sTemp	= Get_Data("frage" + i + "=").Split(";"[0]);
		quiz_main.t_frage[i].f = sTemp[0];
		if(sTemp.Length > 1)
			{
			quiz_main.t_frage[i].a1 = sTemp[1];
			}
		else{
			quiz_main.t_frage[i].a1 = "";
			}
		if(sTemp.Length > 2)
			{
			quiz_main.t_frage[i].a2 = sTemp[2];
			}
		else{
			quiz_main.t_frage[i].a2 = "";
			}
		if(sTemp.Length > 3)
			{
			quiz_main.t_frage[i].a3 = sTemp[3];
			}
		else{
			quiz_main.t_frage[i].a3 = "";
			}
		if(sTemp.Length > 4)
			{
			quiz_main.t_frage[i].a4 = sTemp[4];
			}
		else{
			quiz_main.t_frage[i].a4 = "";
			}

		// "&" im Text ersetzen
		quiz_main.t_frage[i].f = quiz_main.t_frage[i].f.Replace("%23","&");
		quiz_main.t_frage[i].a1 = quiz_main.t_frage[i].a1.Replace("%23","&");
		quiz_main.t_frage[i].a2 = quiz_main.t_frage[i].a2.Replace("%23","&");
		quiz_main.t_frage[i].a3 = quiz_main.t_frage[i].a3.Replace("%23","&");
		quiz_main.t_frage[i].a4 = quiz_main.t_frage[i].a4.Replace("%23","&");
		// The spezial value is copied as it is, without the %23 replacement.
		quiz_main.t_frage[i].spezial = Get_Data("spezial" + i + "=");
		}

	} // Ende Read_Quiz_Block

//============================================================
public static void Test()
{
// Logs a sample text after the same %23 to '&' replacement that Read_Quiz_Block applies.
string was = "Tom ist %23 ein Idiot";
was = was.Replace("%23","&");
if(quiz_main.DEBUG_ON)Debug.Log("new: " + was);
}

//============================================================
// the passwords go in the request's body, not in its URL; without spaces, as Send sends the URL
public static WWWForm Pass(string pass, string new_pass = null)
{
// A field is added only for a non-null argument, so calling Pass with just the old password sends
// a form with a single field.
WWWForm form = new WWWForm();
if(pass != null) form.AddField("pass", pass.Replace(" ",""));
if(new_pass != null) form.AddField("new_pass", new_pass.Replace(" ",""));
return form;
}

//============================================================
public static string Get_Data(string was)
	{
	string return_wert = "";

	// A split on '&' gives one entry per key=value pair; a value that contains '&' would be cut at
	// that point.
	string[] Ret = data_return.Split(new string[] { "&" }, System.StringSplitOptions.None );

	for(int i=0;i < Ret.Length;i++)
		{
		// A pair matches when its text contains the key anywhere, not only at its start, so the
		// first pair in reply order that contains the key wins.
		if(Ret[i].IndexOf(was) >= 0)
			{
	 		// Splitting into at most two parts keeps any further '=' inside the value; since the
	 		// key ends with '=', a matching pair always has a second part.
	 		string[] Ret2 = Ret[i].Split(new string[] { "=" }, 2, System.StringSplitOptions.None );
			return Ret2[1];
			}
		}

	return return_wert;
	} // ENde Get_Data

} // ende class
