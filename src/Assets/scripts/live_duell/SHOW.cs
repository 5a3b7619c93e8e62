/*
 * Runs the live quiz "show" mode as a small state machine on show_mode: 0 idle, 1 waiting for the
 * server to create the show, 10 playing a question through quiz_main, 50 finale, 99 waiting for
 * the server to release more questions. While quiz_main.modus is 20, it polls quiz_show.php every
 * 5 seconds for live events. Start_Show sends make_show, and its reply triggers get_questions, in
 * that order. Once a show game id exists, show_max (how many questions may be played so far) is
 * polled every 3 seconds. Replies all come back through Network_React, keyed by the request's mode
 * string.
 */
using UnityEngine;

public class SHOW : MonoBehaviour {

	/// <summary>
	/// Set in Awake; the static methods start their coroutines on it, so a SHOW object must exist
	/// before any request is sent.
	/// </summary>
	public static SHOW			instance;
	public static int			show_mode=0;
	
	/// <summary>
	/// Filled from each check_shows reply, so it is replaced about every 5 seconds while polling
	/// runs.
	/// </summary>
	public static c_live_event[]	t_live_event;						
	/// <summary>
	/// Time.time after which the next check_shows request may be sent.
	/// </summary>
	public static float				check_event_timer=0f;
	static float					check_intervall=5f;
	/// <summary>
	/// Index into t_live_event of the event being played; Network_React uses it for make_show
	/// replies.
	/// </summary>
	static int						sel_event_index=-1;
	
	static Texture2D  bmpEventSticker;
	
	/// <summary>
	/// Number of questions the server has released so far; play pauses on the wait screen whenever
	/// akt_frage reaches it.
	/// </summary>
	static int		show_max;
	/// <summary>
	/// Empty means no show is running, which stops the get_max polling.
	/// </summary>
	static string	show_game_id=string.Empty;
	
	static float time_check_max=0f;
	static float	wait_timer;
	
	/// <summary>
	/// Score recorded after each question, indexed by question number, later joined and sent as
	/// send_answers.
	/// </summary>
	static int[]	show_answer;
	
	//----------
	
	void Awake () {
		instance=this; 
	}
	
	//----------
	
	void Start () {
		
	}
	
	//----------
	
	void Update () {
		
		Check_Live_Event();
		
		Get_Show_Max();
		
		// Only modes 10, 50 and 99 have per-frame work; in mode 1 only the polling above runs
		// while the make_show reply is pending.
		switch (show_mode){
			case 10: Update_Question();break;
			case 50: Update_Show_Finale();break;
			case 99: Update_Wait_Screen();break;
			
		}

	}

	
	//----------
	
	public static void Draw(){
	
		switch (show_mode){
		case 10: Draw_Question();break;	
		case 50: Draw_Show_Finale();break;
		case 99:Draw_Wait_Screen();break;
		}
		
	}
	
	//----------
	
	public static void Exit_Show(){
		
		show_mode=0;
		// Clearing the id also stops Get_Show_Max from polling.
		show_game_id=string.Empty;
		
	}
	
	//----------

	public static void Start_Show(int index){
		
		if (quiz_main.DEBUG_ON){ Debug.Log("Start_Show() "+index);	}

		show_mode=1;
		
		sel_event_index=index;
		
		string id=t_live_event[index].id;
		quiz_main.host_id="0";
		
		// Sized by the event's anz_fragen, while Next_Frage writes up to fragen_pro_runde entries,
		// so anz_fragen must be at least the question count the server returns.
		show_answer=new int[t_live_event[index].anz_fragen];

		instance.StartCoroutine(network.Send("make_show","quiz_show.php?mode=make_show&game_id="+id
		                                                  +"&user_id="+quiz_main.user_id
		                                                  +"&lang="+LANG.sel_language));

	}
	
	//----------
	
	static void Get_Questions(){
		
		instance.StartCoroutine(network.Send("get_questions","quiz_show.php?mode=get_questions&game_id="+quiz_main.game_id
		                                                  +"&lang="+LANG.sel_language));
		
	}
	
	//----------
	
	public static void Next_Frage(){
	
		if (quiz_main.DEBUG_ON){ Debug.Log("SHOW.Next_Frage() "+quiz_main.akt_frage+" -> "+quiz_main.my_punkte+" max: "+show_max); }

		// Stores quiz_main.my_punkte as it stands when the question ends.
		show_answer[quiz_main.akt_frage]=quiz_main.my_punkte;
		
		// Example with 5 questions and show_max 3: after question 2, akt_frage becomes 3, so the
		// wait screen opens until show_max exceeds 3; after question 4, akt_frage becomes 5 and
		// the finale starts.
		quiz_main.akt_frage++;
		if (quiz_main.akt_frage>=quiz_main.fragen_pro_runde){
			Debug.Log("FERTIG!!!");
			Init_Show_Finale();
			return;
		}
		
		if (show_max>quiz_main.akt_frage && quiz_main.akt_frage<quiz_main.fragen_pro_runde){
			quiz_main.Init_Quiz_Frage();
			return;
		}
		
	
		Init_Wait_Screen();
		
	}
	
	//----------
	
	static void Get_Show_Max(){

		if (show_game_id==string.Empty) return;
		if (show_mode==0) return;

		if (Time.time>time_check_max){
			instance.StartCoroutine(network.Send("get_max","quiz_show.php?mode=get_max&game_id="+show_game_id));

			// Throttles get_max requests to one per 3 seconds.
			time_check_max=Time.time+3f; //3
		}
		
	}
	
	//----------
	
	static void Init_Show_Finale(){
		if (quiz_main.DEBUG_ON){ Debug.Log("SHOW.Init_Wait_Screen()"); }

		agui.Init_GUI_Config("_show_finale",1);
		show_mode=50;
		
		Send_Finale_To_Server();
		
	}
	
	//----------
	
	static void Update_Show_Finale(){

		if (Input.GetMouseButtonDown(0)==false) return;

		if (utils.MausRect(agui.GetRect("button_continue"))){ 
			if (quiz_main.DEBUG_ON){ Debug.Log("weiter"); }
			utils.Init_FX();
			Exit_Show();
			quiz_main.Init_Live_Event_Menu();
			return;
		}
		
	}
	
	//----------
	
	static void Draw_Show_Finale(){
		agui.Draw();
	}
	
	//----------
	
	static void Send_Finale_To_Server(){
		if (quiz_main.DEBUG_ON){ Debug.Log("Send_Finale_To_Server()"); }

		// x counts the questions that scored above zero; for answers 2,0,3 the loop builds
		// "2;0;3;" and x is 2.
		int x=0;
		int p=0;
		string teile=string.Empty;
		for (int i=0; i<quiz_main.fragen_pro_runde; i++){
			if (quiz_main.DEBUG_ON){ Debug.Log(i+" - "+show_answer[i]); }
			teile=teile+show_answer[i]+";";
			if (show_answer[i]>0) x++;
			p=p+show_answer[i];
		}
		
		
		string info=LANG._LOCA("lang_event_finale")+"\n\n";
		// %1 becomes the count of questions that scored, %2 the total number of questions.
		info=info.Replace("%1",x.ToString());
		info=info.Replace("%2",quiz_main.fragen_pro_runde.ToString());
		
		agui.SetText("button_info",info);
		
		instance.StartCoroutine(network.Send("send_answers","quiz_show.php?mode=send_answers&game_id="+quiz_main.game_id
		                                                  +"&answers="+teile));

	}
	
	//----------
	
	static void Init_Wait_Screen(){
		
		if (quiz_main.DEBUG_ON){ Debug.Log("SHOW.Init_Wait_Screen()"); }
		
		agui.Init_GUI_Config("_wait_connect",1);	
		show_mode=99;
		
	}
	
	//----------
	
	static void Update_Wait_Screen(){
		
		// wait_timer starts at 0, so the first check runs right away and then every 2 seconds.
		if (Time.time>wait_timer){
			
			// Play resumes only when the server has released a question past the current index.
			if ( show_max>0 && show_max > quiz_main.akt_frage){
				show_mode=10; 
				quiz_main.Init_Quiz_Frage();
			}
			wait_timer=Time.time+2f;
		}
		
		if (Input.GetMouseButtonDown(0)==false) return;

		if (utils.MausRect(agui.GetRect("button_cancel"))){ 
			if (quiz_main.DEBUG_ON){ Debug.Log("Abbruch"); }
			utils.Init_FX();
			Exit_Show();
			quiz_main.Init_Live_Event_Menu();
			return;
		}
		
		
	}
	
	//----------
	
	static void Draw_Wait_Screen(){
		
		agui.Draw();
		
	}
	
	//-----
	
	static void Update_Question(){
		quiz_main.Update_Quiz_Frage();
	}
	
	static void Draw_Question(){
		quiz_main.Draw_Quiz_Frage();
	}	
	
	//----------
	
	public static void Network_React(string modus, string data_return){
		
		if (quiz_main.DEBUG_ON){ Debug.Log("SHOW.Network_React() "+modus+" "+data_return); }

		// All values are read through network.Get_Data, not from data_return.
		if (modus=="get_max"){
			if (network.Get_Data("ok=")=="1"){ // erfolg
				if (network.Get_Data("show_max=")!=string.Empty){
					// An empty show_max keeps the last value instead of failing in int.Parse.
					show_max=int.Parse(network.Get_Data("show_max="));
				}
			}
		}
		
		if (modus=="check_shows"){
			if (network.Get_Data("ok=")=="1"){ // erfolg

				int m=int.Parse(network.Get_Data("count="));

				// The whole list is rebuilt, so a reply with count 0 leaves an empty array and
				// hides the event sticker.
				t_live_event=new c_live_event[m];
				
				for (int i=0; i<m; i++){

					t_live_event[i]=new c_live_event();

					t_live_event[i].id=network.Get_Data("id_"+i+"=");	
					t_live_event[i].info=network.Get_Data("info_"+i+"=");		
					t_live_event[i].typ=network.Get_Data("typ_"+i+"=");
					t_live_event[i].time_start=network.Get_Data("start_"+i+"=");
					t_live_event[i].time_end=network.Get_Data("end_"+i+"=");
					t_live_event[i].my_status=network.Get_Data("my_status_"+i+"=");
					t_live_event[i].anz_fragen=int.Parse(network.Get_Data("anz_fragen"+i+"="));
				
				}
				
				Init_Live_Event();
				
			}
		}		

		if (modus=="make_show"){
			if (network.Get_Data("ok=")=="1"){ // erfolg
				
				// Storing the new game id in show_game_id is what turns on get_max polling.
				t_live_event[sel_event_index].game_id=network.Get_Data("new_game_id=");
				if (quiz_main.DEBUG_ON){ Debug.Log("SHOW wird neu angelegt: "+t_live_event[sel_event_index].game_id); }
				
				quiz_main.game_id=t_live_event[sel_event_index].game_id; 
				show_game_id=t_live_event[sel_event_index].game_id;
				
				Get_Questions();
			}
			if (network.Get_Data("error=")=="1"){
				// An error reply drops back to idle without requesting questions.
				AMSG.Make("GAME bereits gespielt!",Color.red,2f);
				show_mode=0;
			}
		}
		
		// Veranstaltung spielen -> wird aus make_show aufgerufen !
		if (modus=="get_questions"){
			if (network.Get_Data("ok=")=="1"){ // erfolg
				
				int anzahl_fragen=int.Parse(network.Get_Data("count="));

				quiz_main.t_frage=new quiz_main.c_frage[anzahl_fragen];
				
				for (int i=0; i<anzahl_fragen; i++){
					quiz_main.t_frage[i]=new quiz_main.c_frage();
					// Each entry is "question;answer1;...;answer4"; for "Q;A;B", f is Q, a1 A, a2
					// B, and a3 and a4 stay empty.
					string[] teile=network.Get_Data("frage"+i+"=").Split(';');
					quiz_main.t_frage[i].f=teile[0];
					if (teile.Length>1) quiz_main.t_frage[i].a1=teile[1]; else quiz_main.t_frage[i].a1=string.Empty;
					if (teile.Length>2) quiz_main.t_frage[i].a2=teile[2]; else quiz_main.t_frage[i].a2=string.Empty;
					if (teile.Length>3) quiz_main.t_frage[i].a3=teile[3]; else quiz_main.t_frage[i].a3=string.Empty;
					if (teile.Length>4) quiz_main.t_frage[i].a4=teile[4]; else quiz_main.t_frage[i].a4=string.Empty;

					// "%23" in the server text is turned into "&" in the question and in all four
					// answers.
					quiz_main.t_frage[i].f =quiz_main.t_frage[i].f.Replace("%23","&");
					quiz_main.t_frage[i].a1=quiz_main.t_frage[i].a1.Replace("%23","&");
					quiz_main.t_frage[i].a2=quiz_main.t_frage[i].a2.Replace("%23","&");
					quiz_main.t_frage[i].a3=quiz_main.t_frage[i].a3.Replace("%23","&");
					quiz_main.t_frage[i].a4=quiz_main.t_frage[i].a4.Replace("%23","&");
				}

				quiz_main.New_Game();
				
				quiz_main.anz_runden=1;
				quiz_main.akt_frage=0;
				quiz_main.fragen_pro_runde=anzahl_fragen;
				
				show_max=0;
				// Init_Wait_Screen then sets show_mode to 99, so the first question starts only
				// once show_max is above 0.
				show_mode=10;
			
				Init_Wait_Screen();
				
			}
		}
		
		

	}
	
	//----------
	
	public static void Check_Live_Event(){
		
		// Polling needs a logged-in user, quiz_main.modus 20, and no running GAMEDAY mode.
		if (quiz_main.user_id==string.Empty) return;
		if (quiz_main.modus!=20) return;
		if (GAMEDAY.mode>0) return;

		if (Time.time>check_event_timer){
			if (quiz_main.DEBUG_ON){ Debug.Log("Check_Live_Event()"); }
			instance.StartCoroutine(network.Send("check_shows","quiz_show.php?mode=check_shows&user_id="+quiz_main.user_id));
			check_event_timer=Time.time+check_intervall;
		}
		
	}
	
	//----------

	public static void Init_Live_Event(){
		
		for (int i=0; i<t_live_event.Length; i++){
			if (quiz_main.DEBUG_ON){ Debug.Log("Check_Live_Event - "+t_live_event[i].id+" "+t_live_event[i].info); }
		}
		// Loaded again on every check_shows reply, from the agui.gui_pfad folder.
		bmpEventSticker=Resources.Load(agui.gui_pfad+"/gui_event_sticker") as Texture2D;
			
	}
	
	//----------
	
	public static void Draw_Live_Event_Sticker(){

		// The sticker is drawn only while at least one live event is listed.
		if (t_live_event==null || t_live_event.Length==0) return; 
		GUI.DrawTexture(agui.GetRect("button_specials"),bmpEventSticker);
	
	}
	
	//----------
	
	public static bool isEvent(){
		if (t_live_event==null || t_live_event.Length==0) return false;
		return true;
	}

	//----------
	
	public class c_live_event{
		
		public string	id;
		public string	info;
		public string	typ;
		
		public string	time_start;
		public string	time_end;
		
		public string	game_id;
		public string	my_status;
		
		public int		anz_fragen;
	}

}
