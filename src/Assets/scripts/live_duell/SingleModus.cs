/*
 * Runs a single-player quiz career as a state machine over static fields, where single_mode
 * chooses what Update and Draw handle: 10 menu, 20 level map, 30 question, 40 result, other values
 * nothing. Start_WM or the menu button asks the server for the saved per-level status, and
 * Network_React parses the reply into level_status and opens the map. Clicking an unlocked ball on
 * the map requests ten questions for that level. quiz_main reports each answer through Next_Frage,
 * which after the last question scores the round, keeps the better status, sends it to the server
 * and shows the result screen. Its continue button returns to the map.
 */
using UnityEngine;

public class SingleModus : MonoBehaviour {

	public static SingleModus			instance;
	/// <summary>
	/// Screen selector read by Update and Draw; Awake resets it to 0, so nothing runs until a
	/// method sets a mode.
	/// </summary>
	public static int					single_mode=0;
	public static int single_game_typ=1;
	
	/// <summary>
	/// One status per level (15 entries for game type 1), filled from the server reply and sent
	/// back by Set_Status.
	/// </summary>
	static int[]	level_status;
	/// <summary>
	/// The answer given to each question of the current round; Next_Frage counts entries of 1 or
	/// more as correct.
	/// </summary>
	static int[]	level_answer;
	static int		akt_level;
	static int		akt_frage;
	
	static Texture2D ball_t;
	static Texture2D ball_w;
	static Texture2D ball_g;
	static Texture2D ball_s;
	static Texture2D ball_b;
	
	
	//----------
	
	void Awake () {
		// The static methods need this MonoBehaviour to start their network coroutines, so none of
		// them can send a request before Awake has run.
		instance=this; 
		single_mode=0;
		
	}
	
	//----------
	
	void Start () {
		// One texture per status value; Setze_Ball_Status assigns them to the map balls.
		ball_t=Resources.Load("STEAM/ball_t") as Texture2D;
		ball_w=Resources.Load("STEAM/ball_w") as Texture2D;
		ball_g=Resources.Load("STEAM/ball_g") as Texture2D;
		ball_s=Resources.Load("STEAM/ball_s") as Texture2D;
		ball_b=Resources.Load("STEAM/ball_b") as Texture2D;
	}

	//----------
	
	public static void Update () {
	
		// Any mode not listed, including 0, does nothing here.
		switch (single_mode){
		case 10:Update_Single_Menu();break;
		case 20:Update_MAP_Quiz();break;
		case 30:Update_Question();break;
		case 40:Update_Auswertung();break;
		}		
		
	}
	//----------
	
	public static void Draw(){
		
		switch (single_mode){
		case 10:Draw_Single_Menu();break;
		case 20:Draw_MAP_Quiz();break;
		case 30:Draw_Question();break;
		case 40:Draw_Auswertung();break;
		}
		
	}
	
	//----------
	
	public static void Network_React(string modus, string data_return){
		
		if (quiz_main.DEBUG_ON){ Debug.Log("SingleModus.Network_React() "+modus+" "+data_return); }

		// Each branch reads from the reply through network.Get_Data and acts only when it carries
		// ok=1.
		if (modus=="get_status"){
			if (network.Get_Data("ok=")=="1"){ // erfolg
				string teil=network.Get_Data("status=");
				if (quiz_main.DEBUG_ON){ Debug.Log("status: "+teil); }
				// Missing or empty entries become 0 and entries past 15 are ignored; for example
				// "2;3;;1" gives 2, 3, 0, 1, then zeros. A non-numeric entry makes int.Parse
				// throw.
				string[] split=teil.Split(';');
				if (single_game_typ==1){
						level_status=new int[15];
					for (int i=0; i<level_status.Length; i++){
						if (split.Length>i && split[i].Length>0){ 
							level_status[i]=int.Parse(split[i]);	
						}else{
							level_status[i]=0;
						}
					}
					for (int i=0; i<level_status.Length; i++){
						if (quiz_main.DEBUG_ON){ Debug.Log(i+" level_status: "+level_status[i]); }
					}
					// Other game types parse nothing and stay on the current screen.
					Init_MAP_Quiz();
				}
			}
		}
		if (modus=="set_status"){
			if (network.Get_Data("ok=")=="1"){ // erfolg
				if (quiz_main.DEBUG_ON){ Debug.Log("Neuer Status gesetzt!"); }
			}
		}

		
		if (modus=="get_questions"){
			if (network.Get_Data("ok=")=="1"){ // erfolg
				
				// Each frageN value is "question;a1;a2;a3;a4"; absent answers become empty
				// strings, and teile[0] always exists because Split returns at least one element.
				int anzahl_fragen=10;

				quiz_main.t_frage=new quiz_main.c_frage[anzahl_fragen];
				
				for (int i=0; i<anzahl_fragen; i++){
					quiz_main.t_frage[i]=new quiz_main.c_frage();
					string[] teile=network.Get_Data("frage"+i+"=").Split(';');
					quiz_main.t_frage[i].f=teile[0];
					if (teile.Length>1) quiz_main.t_frage[i].a1=teile[1]; else quiz_main.t_frage[i].a1=string.Empty;
					if (teile.Length>2) quiz_main.t_frage[i].a2=teile[2]; else quiz_main.t_frage[i].a2=string.Empty;
					if (teile.Length>3) quiz_main.t_frage[i].a3=teile[3]; else quiz_main.t_frage[i].a3=string.Empty;
					if (teile.Length>4) quiz_main.t_frage[i].a4=teile[4]; else quiz_main.t_frage[i].a4=string.Empty;

					quiz_main.t_frage[i].f =quiz_main.t_frage[i].f.Replace("%23","&");
					quiz_main.t_frage[i].a1=quiz_main.t_frage[i].a1.Replace("%23","&");
					quiz_main.t_frage[i].a2=quiz_main.t_frage[i].a2.Replace("%23","&");
					quiz_main.t_frage[i].a3=quiz_main.t_frage[i].a3.Replace("%23","&");
					quiz_main.t_frage[i].a4=quiz_main.t_frage[i].a4.Replace("%23","&");
				}
				
				// Round setup follows New_Game: one round of ten questions starting at index 0,
				// with level_answer cleared to match.
				quiz_main.New_Game();
				
				quiz_main.anz_runden=1;
				quiz_main.akt_frage=0;
				
				quiz_main.fragen_pro_runde=10;
				level_answer=new int[10];
				for (int i=0; i<10; i++) level_answer[i]=0;
				
				quiz_main.Init_Quiz_Frage();
				
				// From here quiz_main's question screen runs, and it hands each answer back to
				// Next_Frage.
				single_mode=30;
				
				
			}
		}
		
	}
	
	//----------
	
	public static void Start_WM(){
		
		// Shows the menu mode until the status reply arrives and Network_React switches to the
		// map.
		single_mode=10;
		single_game_typ=1;
		Get_Status();
		
	}
	
	//----------
	
	public static void Init_Single_Menu(){
		
		if (quiz_main.DEBUG_ON){ Debug.Log("Init_Single_Menu()"); }
		
		agui.Init_GUI_Config("_single_menu",1);	
		single_mode=10;
		
	}
	//----------
	
	static void Update_Single_Menu(){
		
		// Acts only in the frame the left button goes down; both button checks are independent.
		if (Input.GetMouseButtonDown(0)==false) return;

		if (utils.MausRect(agui.GetRect("button_wm"))){
			utils.Init_FX();
			single_game_typ=1;
			Get_Status();
		}

		if (utils.MausRect(agui.GetRect("button_cancel"))){ 
			if (quiz_main.DEBUG_ON){ Debug.Log("Abbruch"); }
			utils.Init_FX();
			single_mode=0;
			quiz_main.Init_Menu_Specials();
		}
	}
	
	//----------
	
	static void Draw_Single_Menu(){
		agui.Draw();
	}
	
	//----------
	
	public static void Get_Status(){
		// The reply comes back to Network_React under "get_status".
		instance.StartCoroutine(network.Send("get_status","quiz_single.php?mode=get_status"
		                                                  +"&user="+quiz_main.input_login
		                                                  +"&single_game_typ="+single_game_typ, network.Pass(quiz_main.input_pass)));
		
	}
	
	//----------

	static void Set_Status(){
		
		// Builds a list with a trailing semicolon, e.g. "2;1;0;...;0;"; the parser in
		// Network_React ignores the empty sixteenth piece.
		string s=string.Empty;
		for (int i=0; i<level_status.Length; i++){
			s=s+level_status[i]+";";
		}
		instance.StartCoroutine(network.Send("set_status","quiz_single.php?mode=set_status"
		                                                  +"&user="+quiz_main.input_login
		                                                  +"&single_game_typ="+single_game_typ+"&new_status="+s, network.Pass(quiz_main.input_pass)));
	}

	//----------
	
	public static void Init_MAP_Quiz(){
		
		// The map screen is set up only for game type 1, but the mode becomes 20 for every type.
		if (single_game_typ==1){
			if (quiz_main.DEBUG_ON){ Debug.Log("Init_WM_Quiz()"); }
			agui.Init_GUI_Config("_single_wm_quiz",1);	
			Setze_Ball_Status();
		}
		
		single_mode=20;
		
	}
	
	//----------
	
	static void Update_MAP_Quiz(){
		
		if (Input.GetMouseButtonDown(0)==false) return;

		// Ball rects img_ball_1 to img_ball_15 map to level indices 0 to 14; if several match, the
		// last one wins.
		int clickLevel=-1;
		for (int i=0; i<level_status.Length; i++){
			if (utils.MausRect(agui.GetRect("img_ball_"+(i+1)))){
				clickLevel=i;
			}
		}
		if (clickLevel>=0){ 
			if (quiz_main.DEBUG_ON){ Debug.Log("Klick Ball: "+clickLevel); }
			// Start_Level may refuse a locked level, in which case the click has no effect.
			Start_Level(clickLevel);
		}
		
		if (utils.MausRect(agui.GetRect("button_cancel"))){ 
			if (quiz_main.DEBUG_ON){ Debug.Log("Abbruch"); }
			utils.Init_FX();
			single_mode=0;
			quiz_main.Init_Menu_Specials();
		}
	}
	
	//----------
	
	static void Draw_MAP_Quiz(){
		agui.Draw();
	}
	//----------
	
	
	//-----
	
	static void Update_Question(){
		quiz_main.Update_Quiz_Frage();
	}
	
	static void Draw_Question(){
		quiz_main.Draw_Quiz_Frage();
	}
	
	//----------
	
	public static void Next_Frage(){
	
		if (quiz_main.DEBUG_ON){ Debug.Log("SingleModus.Next_Frage() "+quiz_main.akt_frage+" -> "+quiz_main.my_answer); }

		
		// Stores the answer at the current index before advancing, so level_answer must hold at
		// least fragen_pro_runde entries.
		level_answer[quiz_main.akt_frage]=quiz_main.my_answer;	
		
		quiz_main.akt_frage++;
		// Until the round ends, only the next question is set up.
		if (quiz_main.akt_frage<quiz_main.fragen_pro_runde){
			quiz_main.Init_Quiz_Frage();
			return;
		}
	
		if (quiz_main.DEBUG_ON){ Debug.Log("Spiel ENDE -> Auswertung"); }

		int mode_richtig=0;
		for (int i=0; i<quiz_main.fragen_pro_runde; i++){
			if (level_answer[i]>=1) mode_richtig++;
		}
		
		int mode_new=1;
		
		// Thresholds rise with level. Example: level 4 with 5 correct reaches 2 at 4 and 3 at 5
		// but not 4 at 6, giving silver. Below the first threshold, or for levels outside 0 to 14,
		// the status stays 1.
		switch (akt_level){
		case 0: if (mode_richtig>=3) mode_new=2; if (mode_richtig>=4) mode_new=3; if (mode_richtig>=5) mode_new=4; break;
		case 1: if (mode_richtig>=3) mode_new=2; if (mode_richtig>=4) mode_new=3; if (mode_richtig>=5) mode_new=4; break;
		case 2: if (mode_richtig>=3) mode_new=2; if (mode_richtig>=4) mode_new=3; if (mode_richtig>=5) mode_new=4; break;
		case 3: if (mode_richtig>=3) mode_new=2; if (mode_richtig>=5) mode_new=3; if (mode_richtig>=6) mode_new=4; break;
		case 4: if (mode_richtig>=4) mode_new=2; if (mode_richtig>=5) mode_new=3; if (mode_richtig>=6) mode_new=4; break;
		case 5: if (mode_richtig>=4) mode_new=2; if (mode_richtig>=5) mode_new=3; if (mode_richtig>=6) mode_new=4; break;
		case 6: if (mode_richtig>=4) mode_new=2; if (mode_richtig>=5) mode_new=3; if (mode_richtig>=6) mode_new=4; break;
		case 7: if (mode_richtig>=4) mode_new=2; if (mode_richtig>=5) mode_new=3; if (mode_richtig>=6) mode_new=4; break;
		case 8: if (mode_richtig>=4) mode_new=2; if (mode_richtig>=5) mode_new=3; if (mode_richtig>=6) mode_new=4; break;
		case 9: if (mode_richtig>=5) mode_new=2; if (mode_richtig>=6) mode_new=3; if (mode_richtig>=7) mode_new=4; break;
		case 10: if (mode_richtig>=5) mode_new=2; if (mode_richtig>=6) mode_new=3; if (mode_richtig>=7) mode_new=4; break;
		case 11: if (mode_richtig>=5) mode_new=2; if (mode_richtig>=6) mode_new=3; if (mode_richtig>=8) mode_new=4; break;
		case 12: if (mode_richtig>=5) mode_new=2; if (mode_richtig>=6) mode_new=3; if (mode_richtig>=8) mode_new=4; break;
		case 13: if (mode_richtig>=6) mode_new=2; if (mode_richtig>=7) mode_new=3; if (mode_richtig>=8) mode_new=4; break;
		case 14: if (mode_richtig>=7) mode_new=2; if (mode_richtig>=8) mode_new=3; if (mode_richtig>=9) mode_new=4; break;
		}
		
		// immer gewonnenen status speichern
		if (mode_new<level_status[akt_level]){ mode_new=level_status[akt_level]; }
		
		if (quiz_main.DEBUG_ON){ Debug.Log("RICHTIG: "+mode_richtig+" new_status: "+mode_new);	}
		
		// The result is stored locally and sent to the server before the result screen opens.
		level_status[akt_level]=mode_new;
		Set_Status();
		
		Init_Auswertung(mode_richtig,mode_new);

	}
	
	//----------
	
	static void Init_Auswertung(int richtig, int status){
		agui.Init_GUI_Config("_single_finale",1);
		single_mode=40;
		
		string s=string.Empty;
		// Status here is always 1 to 4, since mode_new starts at 1 and only rises.
		switch (status){
		case 1:s=LANG._LOCA("lang_career_played");break;
		case 2:s=LANG._LOCA("lang_career_bronze");break;
		case 3:s=LANG._LOCA("lang_career_silver");break;
		case 4:s=LANG._LOCA("lang_career_gold");break;
		}
		

		string text=LANG._LOCA("lang_career_finale")+"\n\n";
		
		text=text+LANG._LOCA("lang_career_status")+" "+s;
		
		// Replaces %1 anywhere in the combined text with the number of correct answers.
		text=text.Replace("%1",richtig.ToString());
		
		agui.SetText("button_info",text);
	}
	
	//----------
	
	static void Update_Auswertung(){
		
		if (Input.GetMouseButtonDown(0)==false) return;
		
		if (utils.MausRect(agui.GetRect("button_continue"))){ 
			if (quiz_main.DEBUG_ON){ Debug.Log("Abbruch"); }
			utils.Init_FX();
			// Reopening the map reruns Setze_Ball_Status, so the new status and any newly unlocked
			// ball appear.
			Init_MAP_Quiz();
		}

	}
	
	//----------
	
	static void Draw_Auswertung(){
		agui.Draw();
	}
	
	//----------
	
	static void Start_Level(int nr){
		
		// Answer images come from the current GUI path and are reloaded on each level start.
		quiz_main.bmpAnswerNeutral=Resources.Load(agui.gui_pfad+"/gui_answer_white") as Texture2D;
		quiz_main.bmpAnswerCorrect=Resources.Load(agui.gui_pfad+"/gui_answer_correct") as Texture2D;
		quiz_main.bmpAnswerWrong  =Resources.Load(agui.gui_pfad+"/gui_answer_wrong") as Texture2D;

			
		bool wAllow=false;
		if (nr==0) wAllow=true;

		int max_possible=0; // erhöht sich immer wenn man eine Stufe bronze oder besser hat
		// The highest unlocked level is one past the last level with bronze or better. For
		// example, statuses 3, 2, 1, 0… give max_possible 2, so levels 0 to 2 can be played.
		for (int i=0; i<level_status.Length; i++){
			if (level_status[i]>=2){ max_possible=i+1; }				
		}

		// Capped so the value stays a valid index when the last level already has bronze.
		if (max_possible>level_status.Length-1){
			max_possible=level_status.Length-1;
		}
		if (quiz_main.DEBUG_ON){ Debug.Log("max_possible: "+max_possible); }

		if (nr<=max_possible){
			wAllow=true;
		}
		
		if (wAllow){
			akt_level=nr;
			// Unlike the status requests, this one carries no user or password; level and language
			// select the questions, and the reply returns under "get_questions".
			instance.StartCoroutine(network.Send("get_questions","quiz_single.php?mode=get_questions"
		                                                  +"&level="+nr
		                                                  +"&single_game_typ="+single_game_typ
		                                                  +"&lang="+LANG.sel_language));

		}

	}
	
	//----------
	
	static void Setze_Ball_Status(){
		
		// freies Level suchen
		int max_possible=0; // erhöht sich immer wenn man eine Stufe bronze oder besser hat
		// Same unlock rule as in Start_Level; the change below alters level_status locally, and
		// Set_Status later sends it with the rest.
		for (int i=0; i<level_status.Length; i++){
			if (level_status[i]>=2){ max_possible=i+1; }				
		}
		
		if (max_possible>level_status.Length-1){ 
			max_possible=level_status.Length-1; 
		}
		
		// falls freier Ball auf gray, dann auf new setzen
		if (level_status[max_possible]==0) level_status[max_possible]=1;
		
		// Values outside 0 to 4 leave that ball's image unchanged.
		for (int i=0; i<level_status.Length; i++){

		// intern: 0: gray, 1: white, 2: bronze, 3: silber, 4: gold 
		switch (level_status[i]){
			case 0: agui.SetBitmap("img_ball_"+(i+1),ball_t);break;	
			case 1: agui.SetBitmap("img_ball_"+(i+1),ball_w);break;	
			case 2: agui.SetBitmap("img_ball_"+(i+1),ball_b);break;	
			case 3: agui.SetBitmap("img_ball_"+(i+1),ball_s);break;	
			case 4: agui.SetBitmap("img_ball_"+(i+1),ball_g);break;
			
		}

		}
		
	}
}
