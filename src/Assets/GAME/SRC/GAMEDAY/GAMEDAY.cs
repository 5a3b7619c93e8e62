/*
 * Runs the match-day mode of the quiz as a set of screens chosen by the static mode field. Update
 * and Draw call the handler for the current mode. Most Init_ methods set the mode, load a GUI
 * layout through agui and, where needed, start a server request. Requests go through network.Send
 * on the instance stored in Awake, and replies come back into Network_React under the same modus
 * string, which fills the static tables and labels. A match runs from league button to match list,
 * team choice on the versus screen, question download, ten quiz questions counted in Next_Frage,
 * then a result screen that posts the totals. Plans, tables and top players are browse screens
 * that cycle through the leagues in liga_liste and liga_mode.
 */
using UnityEngine;
using System.Collections;

public class GAMEDAY : MonoBehaviour  {
	/// <summary>
	/// Set in Awake and used only to start coroutines, so every static method that sends a request
	/// needs Awake to have run first.
	/// </summary>
	static private GAMEDAY instance;

	/// <summary>
	/// League code taken from button_matches_mode when a league button is clicked; it is sent as
	/// the liga parameter of the team and match requests.
	/// </summary>
	public static string akt_liga;
	/// <summary>
	/// Index into t_select of the match picked in Select_Match, read by the versus screen.
	/// </summary>
	public static int akt_match;
	/// <summary>
	/// Team the player plays for; it is set from the versus screen button text, shown on the result
	/// screen and sent with the result.
	/// </summary>
	public static string akt_team;
	/// <summary>
	/// Taken from the plan or match-list reply and sent back with the result in Send_Finale_Daten.
	/// </summary>
	static private string gameday_id;
	/// <summary>
	/// Starts at 0 from Awake; replies overwrite it, and the day buttons on the plan screen move it
	/// between 1 and max_gameday.
	/// </summary>
	static private int gameday;
	/// <summary>
	/// Only the plan reply sets it.
	/// </summary>
	static private int max_gameday;
	static private string season;

	/// <summary>
	/// Totals built by Next_Frage once the last question is answered.
	/// </summary>
	static private int finale_correct;
	static private int finale_score;
	static private int[] level_status;
	/// <summary>
	/// One slot per question, written by Next_Frage at the index quiz_main.akt_frage.
	/// </summary>
	static private int[] level_answer;
	static private int[] level_punkte;
	static private int akt_level;
	static private int akt_frage;

	/// <summary>
	/// Filled from server replies in Network_React; the classes at the end hold every value as a
	/// string, as received.
	/// </summary>
	public static c_liga_table[] t_liga_table;
	public static c_liga_plan[] t_liga_plan;
	public static c_player_table[] t_player_table;
	public static c_select[] t_select;

	/// <summary>
	/// Parallel arrays from the league-button reply, one entry per league; Start_Match_Liga reads
	/// them with the clicked button number minus one.
	/// </summary>
	static private string[] button_matches_liga;
	static private string[] button_matches_mode;
	static private int[] button_matches_played;

	/// <summary>
	/// Selects the active screen: 10 menu, 20 league buttons, 30 team choice, 40 match list, 44
	/// versus screen, 50 quiz, 55 result, 60 plans, 70 tables, 80 top players; 0 or any other value
	/// makes Update and Draw do nothing.
	/// </summary>
	public static int mode = 0;

	/// <summary>
	/// Display names and the codes sent as the liga parameter are parallel arrays, both indexed by
	/// liga_index.
	/// </summary>
	public static string[] liga_liste = new string[]{"1. Bundesliga", "2. Bundesliga"};
	public static string[] liga_mode = new string[]{"BL1", "BL2"};
	/// <summary>
	/// Shared by the plan, table and top-player screens, so the league chosen on one is kept when
	/// another opens.
	/// </summary>
	static private int liga_index = 0;

	/*** BASICS *******************************************************************/
	void Awake()
	{
		// Mode 0 keeps Update and Draw idle until Init_GD_Menu or another Init_ method is called.
		mode = 0;
		instance = this;
		gameday = 0;

	}
	//--------------------------------------------------------------------------------------
	// UPDATE 
	//--------------------------------------------------------------------------------------
	public static void Update()
	{
		// Only the handler for the current mode runs; when a handler calls an Init_ method the
		// mode changes and the new screen's handler runs from the next call.
		switch(mode)
		{
			case 10: Update_GD_Menu();  	    break;
			case 20: Update_GD_Matches();       break;
			case 30: Update_GD_Select_Team();   break;
			case 40: Update_GD_Select_Match();  break;
			case 44: Update_GD_VS_Screen();  	break;
			case 50: Update_GD_Game();         	break;
			case 55: Update_GD_Finale();       	break;
			case 60: Update_GD_Plans();       	break;
			case 70: Update_GD_Tables();      	break;
			case 80: Update_GD_TopPlayers();    break;
		}
	}
	//--------------------------------------------------------------------------------------
	// DRAW 
	//--------------------------------------------------------------------------------------
	public static void Draw()
	{
		// Uses the same mode numbers as Update, so each screen's update and draw handlers must
		// stay paired under one number.
		switch(mode)
		{
			case 10: Draw_GD_Menu();			break;
			case 20: Draw_GD_Matches();			break;
			case 30: Draw_GD_Select_Team();		break;
			case 40: Draw_GD_Select_Match();	break;
			case 44: Draw_GD_VS_Screen();		break;
			case 50: Draw_GD_Game();			break;
			case 55: Draw_GD_Finale();			break;
			case 60: Draw_GD_Plans();			break;
			case 70: Draw_GD_Tables();			break;
			case 80: Draw_GD_TopPlayers();      break;
		}
	}

	//--------------------------------------------------------------------------------------
	// NETWORK 
	//--------------------------------------------------------------------------------------
	public static void Network_React(string modus, string data_return)
	{
		if (quiz_main.DEBUG_ON) Debug.Log("GAMEDAY.Network_React() " + modus + " " + data_return);

		// Each branch handles the reply to one network.Send call whose first argument matches
		// modus, and acts only when the reply's ok value is "1"; otherwise the tables and labels
		// from earlier replies stay as they were.
		if (modus == "get_button_matches_liga")
		{
			if (network.Get_Data("ok=") == "1")
			{
				// int.Parse throws on a non-numeric count, and then none of the arrays below are
				// replaced.
				int count = int.Parse(network.Get_Data("count="));
				button_matches_liga = new string[count];
				button_matches_mode = new string[count];
				button_matches_played = new int[count];

				for (int i=0; i<count; i++)
				{
					// The reply keys count from 1 (button_1, mode_1, played_1) while the arrays
					// count from 0.
					button_matches_liga[i] = network.Get_Data("button_" + (i+1) + "=");
					button_matches_mode[i] = network.Get_Data("mode_" + (i+1) + "=");
					button_matches_played[i] =  int.Parse(network.Get_Data("played_" + (i+1) + "="));

					// A league already played gets a suffix on its label; Start_Match_Liga reads
					// the same flag and refuses to start it.
					if (button_matches_played[i] == 1) 
					{
						button_matches_liga[i] = button_matches_liga[i] + " (gespielt)";
					}
				}
				// The league buttons can only be labelled here, once the reply has arrived.
				Make_Matches_Buttons();
			}
		}

		if (modus == "get_gameday_plan")
		{
			if (network.Get_Data("ok=") == "1")
			{
				// Both lists are split on ';' and the last piece is dropped: "A#B;C#D;" splits
				// into three pieces and yields two matches. The score list is indexed with the
				// same i, so it needs at least as many pieces as the match list.
				string[] s_match = network.Get_Data("matches=").Split (';');
				string[] s_score = network.Get_Data("score=").Split (';');
				t_liga_plan = new c_liga_plan[s_match.Length - 1];
				for (int i=0; i<s_match.Length-1; i++)
				{
					t_liga_plan[i] = new c_liga_plan();
					// Each match is the two team names joined by '#'.
					string[] s = s_match[i].Split ('#');
					t_liga_plan[i].team1 = s[0];
					t_liga_plan[i].team2 = s[1];
					t_liga_plan[i].score =  s_score[i];
				}
				gameday_id = network.Get_Data("gameday_id=");
				// These replace the local day, so after the first plan request, sent with Awake's
				// gameday 0, the server's day and max_gameday set the range the day buttons move
				// in.
				gameday = int.Parse(network.Get_Data("gameday="));
				max_gameday = int.Parse(network.Get_Data("max_gameday="));
				season = network.Get_Data("season=");
				// infos
				agui.SetText("label_name", liga_liste[liga_index]);
				agui.SetText("label_gameday", "Spieltag: " + gameday);

			}
		}

		if (modus == "get_teams_liga")
		{
			if (network.Get_Data("ok=") == "1")
			{
				// As with the plan lists, the last piece after splitting is dropped.
				string[] s_teams = network.Get_Data("teams=").Split (';');
				t_select = new c_select[s_teams.Length - 1];
				for (int i=0; i<t_select.Length; i++)
				{
					t_select[i] = new c_select();
					t_select[i].data =  s_teams[i];
				}
			}
		}

		// t_select is shared with the team-list reply; whichever of the two arrived last is what
		// the versus screen reads.
		if (modus == "get_matches_liga")
		{
			if (network.Get_Data("ok=") == "1")
			{
				string[] s_match = network.Get_Data("matches=").Split (';');
				string[] s_score = network.Get_Data("score=").Split (';');
				t_select = new c_select[s_match.Length - 1];
				for (int i=0; i<t_select.Length; i++)
				{
					t_select[i] = new c_select();
					// save_data keeps the raw "A#B" form for the versus screen to split, while
					// data is the display text: "A#B" with score "2:1" becomes "A - B" with "2:1"
					// on a second line.
					t_select[i].save_data =  s_match[i];
					t_select[i].data = s_match[i].Replace("#", " - ");
					t_select[i].data = t_select[i].data + "\n" +  s_score[i];
				}

				gameday_id = network.Get_Data("gameday_id=");
				gameday = int.Parse(network.Get_Data("gameday="));
				season = network.Get_Data("season=");
				// infos
				agui.SetText("label_name", "Spieltag " + gameday + " / Saison " + season);
			}
		}

		if (modus == "get_liga_table")
		{
			if (network.Get_Data("ok=") == "1")
			{
				// Here the keys count from 0 (team_0, points_0), unlike the league buttons.
				int count = int.Parse(network.Get_Data("count="));

				t_liga_table = new c_liga_table[count];
				for (int i=0; i<count; i++)
				{
					t_liga_table[i] = new c_liga_table();
					t_liga_table[i].team = 		network.Get_Data("team_" + i + "=");
					t_liga_table[i].points = 	network.Get_Data("points_" + i + "=");
					t_liga_table[i].goals = 	network.Get_Data("goals_" + i + "=");
					t_liga_table[i].a_goals = 	network.Get_Data("a_goals_" + i + "=");
				}
				// infos
				agui.SetText("label_name", liga_liste[liga_index]);
			}
		}

		// Arrives after START_GAME; it builds the question set in quiz_main and starts the quiz.
		if (modus == "get_questions")
		{
			if (network.Get_Data("ok=") == "1")
			{
				//Spiel läuft
				int anzahl = 10;

				// Exactly ten questions are read, matching the ten slots of level_answer and
				// level_punkte and the fragen_pro_runde set below.
				quiz_main.t_frage = new quiz_main.c_frage[anzahl];
				for (int i=0; i<anzahl; i++)
				{
					quiz_main.t_frage[i] = new quiz_main.c_frage();
					// A question line is split on ';' into the question and up to four answers;
					// missing answers become empty strings, so the Replace calls below never run
					// on null.
					string[] s = network.Get_Data("frage" + i + "=").Split(';');
					quiz_main.t_frage[i].f 	= 	s[0];
					if (s.Length>1) quiz_main.t_frage[i].a1 	= 	s[1]; else quiz_main.t_frage[i].a1 = string.Empty;
					if (s.Length>2) quiz_main.t_frage[i].a2 	= 	s[2]; else quiz_main.t_frage[i].a2 = string.Empty;
					if (s.Length>3)	quiz_main.t_frage[i].a3 	= 	s[3]; else quiz_main.t_frage[i].a3 = string.Empty;
					if (s.Length>4)	quiz_main.t_frage[i].a4 	= 	s[4]; else quiz_main.t_frage[i].a4 = string.Empty;

					quiz_main.t_frage[i].f 	 = quiz_main.t_frage[i].f.Replace("%23", "&");
					quiz_main.t_frage[i].a1  = quiz_main.t_frage[i].a1.Replace("%23", "&");
					quiz_main.t_frage[i].a2  = quiz_main.t_frage[i].a2.Replace("%23", "&");
					quiz_main.t_frage[i].a3  = quiz_main.t_frage[i].a3.Replace("%23", "&");
					quiz_main.t_frage[i].a4  = quiz_main.t_frage[i].a4.Replace("%23", "&");

					quiz_main.t_frage[i].spezial =	network.Get_Data("spezial" + i + "=");
				}

				// New_Game runs first and the round settings are assigned after it, so the values
				// below replace whatever New_Game leaves in these fields.
				quiz_main.New_Game();
			

				// Quiz anpassen:
				quiz_main.anz_runden = 1;
				quiz_main.akt_frage = 0;
				quiz_main.fragen_pro_runde 	= 10;

				// Results are reset for every new match; Next_Frage writes one slot per question.
				level_answer = new int[10];
				level_punkte = new int[10];
				for (int i=0; i<10; i++)
				{
					level_answer[i] = 0;	
					level_punkte[i] = 0;
				}

				// The first question is set up before mode 50 routes Update and Draw to the quiz
				// handlers.
				quiz_main.Init_Quiz_Frage();
				mode = 50;
			}
		}

		if (modus == "get_top_player")
		{
			if (network.Get_Data("ok=") == "1")
			{
				// Same 0-based keys as the table reply.
				int count = int.Parse(network.Get_Data("count="));

				t_player_table = new c_player_table[count];
				for (int i=0; i<count; i++)
				{
					t_player_table[i] = new c_player_table();
					t_player_table[i].name = 		network.Get_Data("name_" + i + "=");
					t_player_table[i].correct = 	network.Get_Data("correct_" + i + "=");
					t_player_table[i].score = 		network.Get_Data("score_" + i + "=");
				}
				// infos
				agui.SetText("label_name", liga_liste[liga_index]);
			}
		}

	}// NETWORK_REACTION

	//--------------------------------------------------------------------------------------
	// GAMEDAY MENU 
	//--------------------------------------------------------------------------------------
	public static void Init_GD_Menu()
	{
		// Every screen's ok or back path to the menu comes through here, so the menu layout is
		// reloaded each time it is shown.
		mode = 10;
		agui.Init_GUI_Config("_gameday_menu", 1);
	}
	//--------------------------------------------------------------------------------------
	private static void Update_GD_Menu()
	{
		// Each button is tested on its own, so a click runs the handler of whichever button
		// rectangle holds the mouse.
		if (Input.GetMouseButtonDown(0)) 
		{
			if (utils.MausRect(agui.GetRect("button_matches"))) 
			{
				utils.Init_FX();
				Init_GD_Matches();
			}
			if (utils.MausRect(agui.GetRect("button_plans"))) 
			{
				utils.Init_FX();
				Init_GD_Plans();
			}
			if (utils.MausRect(agui.GetRect("button_tables"))) 
			{
				utils.Init_FX();
				Init_GD_Tables();
			}
			if (utils.MausRect(agui.GetRect("button_top_players"))) 
			{
				utils.Init_FX();
				Init_GD_TopPlayers();
			}

			// Leaves match-day mode: mode 0 stops this class's screens and quiz_main takes over
			// with its specials menu.
			if (utils.MausRect(agui.GetRect("button_ok"))) 
			{
				utils.Init_FX();
				mode = 0;
				quiz_main.Init_Menu_Specials();
			}
		}
	}//_Update
	//--------------------------------------------------------------------------------------
	private static void Draw_GD_Menu()
	{
		agui.Draw();
	}//_Draw

	//--------------------------------------------------------------------------------------
	public static void Init_GD_Matches()
	{
		mode = 20;
		agui.Init_GUI_Config("_gameday_matches", 1);
		// The five league buttons are labelled only when this reply reaches Network_React, which
		// calls Make_Matches_Buttons.
		instance.StartCoroutine(network.Send("get_button_matches_liga", "quiz_gameday.php?mode=get_button_matches_liga&user_id=" + quiz_main.user_id));
	}
	//--------------------------------------------------------------------------------------
	private static void Update_GD_Matches()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			// Button numbers 1 to 5 are passed to Start_Match_Liga, which turns them into array
			// indexes.
			if (utils.MausRect(agui.GetRect("button_match1"))) 
			{
				utils.Init_FX();
				if (quiz_main.DEBUG_ON) Debug.Log("button_match1");
				Start_Match_Liga (1);
			}
			if (utils.MausRect(agui.GetRect("button_match2"))) 
			{
				utils.Init_FX();
				if (quiz_main.DEBUG_ON) Debug.Log("button_match2");
				Start_Match_Liga (2);
			}
			if (utils.MausRect(agui.GetRect("button_match3"))) 
			{
				utils.Init_FX();
				if (quiz_main.DEBUG_ON) Debug.Log("button_match3");
				Start_Match_Liga (3);
			}
			if (utils.MausRect(agui.GetRect("button_match4"))) 
			{
				utils.Init_FX();
				if (quiz_main.DEBUG_ON) Debug.Log("button_match4");
				Start_Match_Liga (4);
			}
			if (utils.MausRect(agui.GetRect("button_match5"))) 
			{
				utils.Init_FX();
				if (quiz_main.DEBUG_ON) Debug.Log("button_match5");
				Start_Match_Liga (5);
			}

			if (utils.MausRect(agui.GetRect("button_ok"))) 
			{
				utils.Init_FX();
				mode = 0;
				Init_GD_Menu();
			}
		}
	}
	//--------------------------------------------------------------------------------------
	private static void Draw_GD_Matches()
	{
		agui.Draw();
	}
	//--------------------------------------------------------------------------------------
	private static void Start_Match_Liga(int nr)
	{
		if (button_matches_mode == null) return;   // the league buttons' reply has not come yet
		// nr is 1-based: button_match3 reads entry 2 of the league arrays.
		if (quiz_main.DEBUG_ON) Debug.Log("Start Liga " + button_matches_mode[nr-1]);
		akt_liga = button_matches_mode[nr-1];

		// Only an unplayed league opens the match list; a played one shows a red message for two
		// seconds and stays on this screen.
		if (button_matches_played[nr-1] == 0) 
		{
			Init_GD_Select_Match();
		}
		else
		{
			AMSG.Make ("Partie dieser Liga bereits gespielt", Color.red, 2.0f);
		}
	}
	//--------------------------------------------------------------------------------------
	private static void Make_Matches_Buttons()
	{
		for (int i=1; i<=5; i++)
		{
			// i is at most the league count: with three leagues, buttons 1 to 3 get labels and 4
			// and 5 are disabled; leagues past the fifth get no button.
			if (i < button_matches_liga.Length+1)
			{
				agui.SetText ("button_match" + i, button_matches_liga[i-1]);
			} 
			else 
			{
				agui.Disable ("button_match" + i);
			}
		}
	}
	//--------------------------------------------------------------------------------------
	private static void Init_GD_Select_Team()
	{
		mode = 30;
		agui.Init_GUI_Config("_gameday_select_team", 1);
		instance.StartCoroutine(network.Send("get_teams_liga", "quiz_gameday.php?mode=get_teams_liga&liga=" + akt_liga));
	}
	//--------------------------------------------------------------------------------------
	private static void Update_GD_Select_Team()
	{
		if (Input.GetMouseButtonDown(0)) 
		{

		}
	}
	//--------------------------------------------------------------------------------------
	private static void Draw_GD_Select_Team()
	{
		agui.Draw();
	}
	//--------------------------------------------------------------------------------------
	public static void Select_Team(int index, string team)
	{
		if (quiz_main.DEBUG_ON) Debug.Log("GAMEDAY.Select_Team() " + index + " " + team);
		// Only records the team; it changes no screen.
		akt_team = team;
	}

	//--------------------------------------------------------------------------------------
	private static void Init_GD_Select_Match()
	{
		mode = 40;
		agui.Init_GUI_Config("_gameday_select_match", 1);
		// The list arrives in the get_matches_liga branch, which fills t_select and the header
		// label.
		instance.StartCoroutine(network.Send("get_matches_liga", "quiz_gameday.php?mode=get_matches_liga&liga=" + akt_liga));

	}
	//--------------------------------------------------------------------------------------
	private static void Update_GD_Select_Match()
	{
		// Only the back button is handled here; a match is chosen through Select_Match.
		if (Input.GetMouseButtonDown(0)) 
		{
			if (utils.MausRect(agui.GetRect("button_back"))) 
			{
				utils.Init_FX();
				Init_GD_Matches();
			}
		}
	}
	//--------------------------------------------------------------------------------------
	private static void Draw_GD_Select_Match()
	{
		agui.Draw();
	}
	//--------------------------------------------------------------------------------------
	public static IEnumerator Select_Match(int index)
	{
		if (quiz_main.DEBUG_ON) Debug.Log("GAMEDAY.Select_Match() " + index);
		// The index is stored at once, and the versus screen opens after half a second.
		akt_match = index;

		yield return new WaitForSeconds(0.5f);
		Init_GD_VS_Screen();
	}
	//--------------------------------------------------------------------------------------
	private static void Init_GD_VS_Screen()
	{
		mode = 44;
		agui.Init_GUI_Config("_gameday_vs_screen", 1);

		// Reads save_data, so t_select must hold the get_matches_liga result; "A#B" puts A on the
		// first button and B on the second.
		string[] s = t_select[akt_match].save_data.Split('#');
		agui.SetText("button_team1", s[0]);
		agui.SetText("button_team2", s[1]);
		agui.SetText("label_info", "Bitte wähle Deine Mannschaft aus:");
		agui.SetText("label_vs", "gegen");
	}
	//--------------------------------------------------------------------------------------
	private static void Update_GD_VS_Screen()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			if (utils.MausRect(agui.GetRect("button_team1"))) 
			{
				utils.Init_FX();
				if (quiz_main.DEBUG_ON) Debug.Log("Select Team 1" + agui.GetText("button_team1"));
				// The team name is read back from the button label, so START_GAME gets exactly the
				// name shown.
				START_GAME(agui.GetText("button_team1"));
			}
			if (utils.MausRect(agui.GetRect("button_team2"))) 
			{
				utils.Init_FX();
				if (quiz_main.DEBUG_ON) Debug.Log("Select Team 2" + agui.GetText("button_team2"));
				START_GAME(agui.GetText("button_team2"));
			}

			if (utils.MausRect(agui.GetRect("button_back"))) 
			{
				utils.Init_FX();
				Init_GD_Select_Match();
			}
		}
	}
	//--------------------------------------------------------------------------------------
	private static void Draw_GD_VS_Screen()
	{
		agui.Draw();
	}
	//--------------------------------------------------------------------------------------
	private static void START_GAME(string my_team)
	{
		if (quiz_main.DEBUG_ON) Debug.Log("START_GAME " + gameday_id + " " + my_team);
		akt_team = my_team;
		// Only the request is sent here; the quiz starts when the get_questions reply arrives and
		// Network_React sets mode 50, and until then the versus screen stays active.
		instance.StartCoroutine(network.Send("get_questions", "quiz_gameday.php?mode=get_questions&lang=" + LANG.sel_language));
	}
	//--------------------------------------------------------------------------------------
	public static void CANCEL_GAME()
	{
		if (quiz_main.DEBUG_ON) Debug.Log("CANCEL_GAME");
		// Goes back to the menu without computing or sending a result.
		Init_GD_Menu();
	}

	//--------------------------------------------------------------------------------------
	private static void Init_GD_Game()
	{
		mode = 50;
	}
	//--------------------------------------------------------------------------------------
	private static void Update_GD_Game()
	{
		quiz_main.Update_Quiz_Frage();
	}
	//--------------------------------------------------------------------------------------
	private static void Draw_GD_Game()
	{
		quiz_main.Draw_Quiz_Frage();
	}
	//--------------------------------------------------------------------------------------
	public static void Next_Frage()
	{
		if (quiz_main.DEBUG_ON) Debug.Log("SingleModus.Next_Frage() " + quiz_main.akt_frage + " -> " + quiz_main.my_answer);
		// The answer and points are stored at the current index before akt_frage moves on.
		level_answer[quiz_main.akt_frage] = quiz_main.my_answer;
		level_punkte[quiz_main.akt_frage] = quiz_main.my_punkte;

		quiz_main.akt_frage++;
		// With fragen_pro_runde 10, questions 0 to 9 are played and the tenth call goes to the
		// result branch.
		if (quiz_main.akt_frage < quiz_main.fragen_pro_runde)
		{
			quiz_main.Init_Quiz_Frage();	
		}
		else
		{
			if (quiz_main.DEBUG_ON) Debug.Log("Spiel ENDE -> Auswertung");
			finale_correct = 0;
			finale_score = 0;
			for (int i=0; i<quiz_main.fragen_pro_runde; i++)
			{
				// Only answers of 1 or more count: if seven answers are 1 or more and each scored
				// 100, finale_correct is 7 and finale_score 700; points stored for answers of 0
				// are not added.
				if (level_answer[i] >= 1) 
				{
					finale_correct++;
					finale_score = finale_score + level_punkte[i];
				}
			}

			Init_GD_Finale();
		}
	}

	//--------------------------------------------------------------------------------------
	private static void Init_GD_Finale()
	{
		mode = 55;
		agui.Init_GUI_Config("_gameday_finale", 1);
		agui.SetText("label_name", "AUSWERTUNG");
		// The text is built before Send_Finale_Daten, which rewrites akt_team with %20 in place of
		// spaces; in the other order the label would show the encoded name.
		agui.SetText("button_info", "Du hast für das Team '" + akt_team +
		             "' erspielt:\n\nRichtige Antworten: " + finale_correct + 
		             "\nPunkte: " + finale_score );
		Send_Finale_Daten();
	}

	//--------------------------------------------------------------------------------------
	private static void Update_GD_Finale()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			if (utils.MausRect(agui.GetRect("button_ok"))) 
			{
				utils.Init_FX();
				Init_GD_Menu();
			}
		}
	}
	//--------------------------------------------------------------------------------------
	private static void Draw_GD_Finale()
	{
		agui.Draw();
	}
	//--------------------------------------------------------------------------------------
	private static void Send_Finale_Daten()
	{
		// Only spaces are replaced, and akt_team keeps this form until the next versus screen sets
		// it.
		akt_team = akt_team.Replace(" ", "%20");

		// Network_React has no send_finale branch, so the reply changes nothing in this class.
		instance.StartCoroutine(network.Send("send_finale", "quiz_gameday.php?mode=send_finale" +
		                                     "&user_id=" + quiz_main.user_id +
		                                     "&gameday_id=" + gameday_id +
		                                     "&team=" + akt_team +
		                                     "&correct=" + finale_correct +
		                                     "&score=" + finale_score +
		                                     "&lang=" + LANG.sel_language));
	}
	//--------------------------------------------------------------------------------------
	private static void Init_GD_Plans()
	{
		mode = 60;
		agui.Init_GUI_Config("_gameday_plans", 1);
		// The league code is shown until the plan reply replaces it with the display name from
		// liga_liste.
		agui.SetText("label_name", liga_mode[liga_index]);
		Get_Plans();
	}
	//--------------------------------------------------------------------------------------
	private static void Update_GD_Plans()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			if (utils.MausRect(agui.GetRect("button_left"))) 
			{
				utils.Init_FX();
				// The league wraps: with two leagues, left from index 0 goes to 1 and right from 1
				// goes to 0. Each change sends a new request.
				if (liga_index > 0)
				{
					liga_index--;
				}
				else
				{
					liga_index = liga_liste.Length-1;
				}
				Get_Plans();
			}
			if (utils.MausRect(agui.GetRect("button_right"))) 
			{
				utils.Init_FX();
				if (liga_index < liga_liste.Length-1)
				{
					liga_index++;
				}
				else
				{
					liga_index = 0;
				}
				Get_Plans();
			}
			if (utils.MausRect(agui.GetRect("button_day_left"))) 
			{
				utils.Init_FX();
				// The day wraps between 1 and max_gameday: with max_gameday 5, left from 1 goes to
				// 5 and right from 5 goes to 1. Before any plan reply max_gameday is 0, so left
				// gives day 0 and right gives day 1.
				if (gameday > 1)
				{
					gameday--;
				}
				else
				{
					gameday = max_gameday;
				}
				Get_Plans();
			}
			if (utils.MausRect(agui.GetRect("button_day_right"))) 
			{
				utils.Init_FX();
				if (gameday < max_gameday)
				{
					gameday++;
				}
				else
				{
					gameday = 1;
				}
				Get_Plans();
			}
			if (utils.MausRect(agui.GetRect("button_ok"))) 
			{
				utils.Init_FX();
				// Plans Hide
				mode = 0;
			    Init_GD_Menu();
			}
		}
	}
	//--------------------------------------------------------------------------------------
	private static void Draw_GD_Plans()
	{
		agui.Draw();
	}
	//--------------------------------------------------------------------------------------
	private static void Get_Plans()
	{
		// The reply is handled in the get_gameday_plan branch, which also overwrites gameday and
		// max_gameday.
		instance.StartCoroutine(network.Send("get_gameday_plan", "quiz_gameday.php?mode=get_gameday_plan" +
		                                    "&liga=" + liga_mode[liga_index] +
		                                    "&day=" + gameday + 
		                                    "&lang=" + LANG.sel_language));
	}
	//--------------------------------------------------------------------------------------
	private static void Make_Plan_Seite()
	{
		string s = liga_liste[liga_index];
		s = s.Replace ("_", " ");
		s = s.ToUpper();
		agui.SetText("label_name", s);
	}
	//--------------------------------------------------------------------------------------
	private static void Init_GD_Tables()
	{
		mode = 70;
		agui.Init_GUI_Config("_gameday_tables", 1);
		agui.SetText("label_table", "LIVE Tabelle");
		Get_Table();
	}
	//--------------------------------------------------------------------------------------
	private static void Update_GD_Tables()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			// Same league wrapping as on the plan screen; each change requests the table for the
			// new league.
			if (utils.MausRect(agui.GetRect("button_left"))) 
			{
				utils.Init_FX();
				if (liga_index > 0)
				{
					liga_index--;
				}
				else
				{
					liga_index = liga_liste.Length-1;
				}
				Get_Table();
			}
			if (utils.MausRect(agui.GetRect("button_right"))) 
			{
				utils.Init_FX();
				if (liga_index < liga_liste.Length-1)
				{
					liga_index++;
				}
				else
				{
					liga_index = 0;
				}
				Get_Table();
			}
			if (utils.MausRect(agui.GetRect("button_ok"))) 
			{
				utils.Init_FX();
				mode = 0;
				Init_GD_Menu();
			}
		}
	}
	//--------------------------------------------------------------------------------------
	private static void Draw_GD_Tables()
	{
		agui.Draw();
	}
	//--------------------------------------------------------------------------------------
	private static void Get_Table()
	{
		// Filled in the get_liga_table branch, which shows the league's display name.
		instance.StartCoroutine(network.Send("get_liga_table", "quiz_gameday.php?mode=get_liga_table" +
		                                     "&liga=" + liga_mode[liga_index] +
		                                     "&lang=" + LANG.sel_language));
	}
	//--------------------------------------------------------------------------------------
	private static void Make_Table_Seite()
	{
		string s = liga_liste[liga_index];
		s = s.Replace ("_", " ");
		s = s.ToUpper();
		agui.SetText("label_name", s);


		t_liga_table = new c_liga_table[10];

		for (int i=0; i<10; i++)
		{
			t_liga_table[i] = new c_liga_table();
			t_liga_table[i].team = 		"TEAM " + (i+1);
			t_liga_table[i].points = 	(Mathf.Abs(i*3-30)).ToString();
			t_liga_table[i].goals = 	Random.Range(1, 10) + ":" + Random.Range(1, 10);
		}

	}
	//--------------------------------------------------------------------------------------
	private static void Init_GD_TopPlayers()
	{
		// Loads the top-player list for the league chosen last on any browse screen.
		mode = 80;
		agui.Init_GUI_Config("_gameday_top_players", 1);
		Get_Top_Players();
	}
	//--------------------------------------------------------------------------------------
	private static void Update_GD_TopPlayers()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			// Same league wrapping as on the plan and table screens, each change sending a new
			// request.
			if (utils.MausRect(agui.GetRect("button_left"))) 
			{
				utils.Init_FX();
				if (liga_index > 0)
				{
					liga_index--;
				}
				else
				{
					liga_index = liga_liste.Length-1;
				}
				Get_Top_Players();
			}
			if (utils.MausRect(agui.GetRect("button_right"))) 
			{
				utils.Init_FX();
				if (liga_index < liga_liste.Length-1)
				{
					liga_index++;
				}
				else
				{
					liga_index = 0;
				}
				Get_Top_Players();
			}
			if (utils.MausRect(agui.GetRect("button_ok"))) 
			{
				utils.Init_FX();
				mode = 0;
				Init_GD_Menu();
			}
		}
	}
	//--------------------------------------------------------------------------------------
	private static void Draw_GD_TopPlayers()
	{
		agui.Draw();
	}
	//--------------------------------------------------------------------------------------
	private static void Get_Top_Players()
	{
		// Filled in the get_top_player branch.
		instance.StartCoroutine(network.Send("get_top_player", "quiz_gameday.php?mode=get_top_player" +
		                                     "&liga=" + liga_mode[liga_index] +
		                                     "&lang=" + LANG.sel_language));
	}
	//--------------------------------------------------------------------------------------
	private static void Make_Player_Seite()
	{
		string s = liga_liste[liga_index];
		s = s.Replace ("_", " ");
		s = s.ToUpper();
		agui.SetText("label_name", s);


		t_player_table = new c_player_table[11];
		
		for (int i=0; i<11; i++)
		{
			t_player_table[i] = new c_player_table();
			t_player_table[i].name = 		"PLAYER " + (i+1);
			t_player_table[i].correct = 	Random.Range(5, 10).ToString();
			t_player_table[i].score = 		Random.Range(1, 5).ToString();
		}
	}



	/*** class **********************************************/
	public class c_liga_table
	{
		public string team;
		public string points;
		public string goals;
		public string a_goals;
	}
	/*** class **********************************************/
	public class c_liga_plan
	{
		public string team1;
		public string team2;
		public string score;
	}
	/*** class **********************************************/
	public class c_player_table
	{
		public string name;
		public string correct;
		public string score;
	}

	/*** class **********************************************/
	public class c_select
	{
		/// <summary>
		/// data is the text shown for an entry; save_data is set only for match entries and keeps
		/// the raw "A#B" pair.
		/// </summary>
		public string data;
		public string save_data;
	}

}// CLASS
