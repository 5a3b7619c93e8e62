/*
 * Runs a local multiplayer quiz in which each input device connected at game start is one player,
 * and all players answer the same question at once. A static mode value drives the flow. Init
 * opens a question-count screen (20), and the chosen count is requested from a server.
 * Network_React fills the shared question table and starts play (30). Finish_Round then schedules,
 * through Invoke, the next question, a standings screen (40) or the final ranking (50). Update and
 * Draw are public static dispatchers, and the answer timer advances inside Draw. All state is
 * static; instance is kept for coroutines and Invoke.
 */
using UnityEngine;
using System.Linq;

using InControl;

public class MULTIPLAYER : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake. The static code uses it to start coroutines and to Invoke instance methods by
    /// name, so the component must exist before Init.
    /// </summary>
    public static MULTIPLAYER instance;
    /// <summary>
    /// Screen state read by Update and Draw: 0 off, 1 set by Init just before 20 (question count),
    /// 30 question, 40 interim standings, 50 final ranking.
    /// </summary>
    public static int mode; // 0:OFF

    /// <summary>
    /// Per-player data; nr is 1-based and equals the device index plus one.
    /// </summary>
    [System.Serializable]
    public class c_player
    {
        public string name;
        public int nr;
        public int ctrl;
        public int avatar;
        public int total_correct;
        public int total_score;
        /// <summary>
        /// round_answer is 0 until the player answers this question, then the chosen slot 1–4.
        /// round_score stays 0 for a wrong answer, so a score above 0 marks a correct one.
        /// </summary>
        public int round_answer;
        public int round_score;
    }
    /// <summary>
    /// One entry per input device found in Reset_Game.
    /// </summary>
    static c_player[] t_player;

    /// <summary>
    /// Index 0 holds the question box and 1–4 the answer buttons in screen order.
    /// </summary>
    static Rect[] rectFrage;
    /// <summary>
    /// The answer slot (1–4) that shows the correct text a1; a player is right when the chosen slot
    /// equals it.
    /// </summary>
    static int quiz_zufall;
    /// <summary>
    /// 0-based index into quiz_main.t_frage of the current question.
    /// </summary>
    static int akt_frage;
    /// <summary>
    /// True from Finish_Round until the next question; while it is set, the timer freezes and the
    /// correct slot blinks.
    /// </summary>
    static bool show_correct_answer;
    static float show_correct_timer;
    static bool show_correct_visible;
    static float answer_blink_timer;
    static bool answer_blinken;
    static Texture2D bmpAnswerWrong;
    static Texture2D bmpAnswerCorrect;
    static Texture2D bmpAnswerNeutral;
    static Texture2D[] bmpPlayerWait;
    static Texture2D[] bmpPlayerDone;
    /// <summary>
    /// Next time Check_Action tests whether every player has answered.
    /// </summary>
    static float action_check_timer;

    static int anz_runden = 1;
    /// <summary>
    /// Questions per block; each block ends with the standings or the finale.
    /// </summary>
    static int fragen_pro_runde = 2;
    static bool play_round;
    static Rect rectZeitbalken;
    static int typZeitbalken = 2; // 1: NORMAL, 2: ZAHNRAD
    static Texture2D bmpZeitbalken;
    /// <summary>
    /// Minimum answer time in seconds, scaled up for long questions in Init_Zeitbalken.
    /// </summary>
    static float basis_antwort_zeit = 20f;
    static float antwort_zeit;
    static float timerZeitbalken; // Zeit des ANTWORT_START
    static float save_timerZeitbalken; // Für Score-Berechnung benötigt
    static bool start_pfiff; 
    /// <summary>
    /// Earliest time at which the next clock tick may sound.
    /// </summary>
    static float next_clock_tick;
    /// <summary>
    /// Moment Finish_Round ran; it freezes the drawn tick count.
    /// </summary>
    static float time_click_answer;
    /// <summary>
    /// Device answers are ignored until this time, 0.5 s after a question starts.
    /// </summary>
    static float click_start_timer;

    /// <summary>
    /// True while the quit dialog is open. time_pause then holds the pause start plus 120 s, and
    /// after resuming it holds the end of a short input block.
    /// </summary>
    static bool game_pause;
    static float time_pause;

    void Awake()
    {
        instance = this;
        mode = 0;
    }

    /// <summary>
    /// Runs one frame of logic for the current screen; modes 0 and 1 do nothing.
    /// </summary>
    public static void Update()
    {       
        switch(mode)
        {
            case 20: Update_Question_Number(); break;
            case 30: Update_Quiz_Frage(); break;
            case 40: Update_Auswertung(); break;
            case 50: Update_Finale(); break;
        }
    }

    public static void Draw()
    {       
        switch(mode)
        {
            case 20: Draw_Question_Number(); break;
            case 30: Draw_Quiz_Frage(); break;
            case 40: Draw_Auswertung(); break;
            case 50: Draw_Finale(); break;
        }
    }

    /// <summary>
    /// Loads the three answer-button textures shared by all questions and opens the question-count
    /// screen.
    /// </summary>
    public static void Init()
    {
        if (quiz_main.DEBUG_ON) Debug.Log("MULTIPLAYER.Init()");

        mode = 1;
        bmpAnswerNeutral = Resources.Load(agui.gui_pfad + "/gui_answer_white") as Texture2D;
        bmpAnswerCorrect = Resources.Load(agui.gui_pfad + "/gui_answer_correct") as Texture2D;
        bmpAnswerWrong = Resources.Load(agui.gui_pfad + "/gui_answer_wrong") as Texture2D;

        Init_Question_Number();
    }

    /// <summary>
    /// The 120 s offset blocks quiz input while the dialog is open and lets Cancel_Exit_Game
    /// recover the pause start as time_pause minus 120.
    /// </summary>
    static void Quit_To_Menu()
    {
        time_pause = Time.time + 120f; // Verzögerung, damit kein Button-Klick aus diesem Spiel auftritt
        game_pause = true;
        quiz_main.Init_Dialog(1, string.Empty);
    }

    public static void Exit_Game()
    {
        mode = 0;
        game_pause = false;
        time_pause = Time.time;
        // Drops any pending Next_Question, Init_Auswertung or Init_Finale scheduled by
        // Finish_Round, so no screen appears after leaving.
        instance.CancelInvoke();
        quiz_main.Init_Game_Mode();
    }

    public static void Cancel_Exit_Game()
    {
        // Example: the timer started at 10 s, the pause began at 15 s and play resumes at 25 s.
        // Then 25 − max(15, 10) = 10 is added, the timer becomes 20, and elapsed time is 5 s, as
        // it was before the pause.
        if (play_round) timerZeitbalken += Time.time - Mathf.Max(time_pause - 120f, timerZeitbalken); // Pause zählt nicht als Antwortzeit
        save_timerZeitbalken = timerZeitbalken;
        // Update_Quiz_Frage ignores input for the next 0.3 s.
        time_pause = Time.time + 0.3f;
        game_pause = false;
    }

    /// <summary>
    /// Fills four players with random totals and ten empty question entries, then opens the final
    /// ranking without any play.
    /// </summary>
    static void Test()
    {
        if (quiz_main.DEBUG_ON) Debug.Log("Init_Auswertung() " + fragen_pro_runde);

        t_player = new c_player[4];

        for (int p=0; p < t_player.Length; p++)
        {
            t_player[p] = new c_player();
            t_player[p].total_correct = Random.Range(1,10);
            t_player[p].total_score = Random.Range(10000, 99999);
        }

        akt_frage = 9; 
        quiz_main.t_frage = new quiz_main.c_frage[akt_frage+1];

        instance.Init_Finale();
    }

    /// <summary>
    /// Creates one player per currently connected input device and loads that player's wait and
    /// done icons by player number; the question counter restarts at 0.
    /// </summary>
    static void Reset_Game()
    {
        int count = InputManager.Devices.Count;
        bmpPlayerWait = new Texture2D[count];
        bmpPlayerDone = new Texture2D[count];

        t_player = new c_player[count];

        for (int n=0; n < count; n++)
        {
            t_player[n] = new c_player();
            t_player[n].name = "Player " + (n+1);
            t_player[n].nr = n+1;
            t_player[n].total_correct = 0;
            t_player[n].total_score = 0; 

            bmpPlayerWait[n] = Resources.Load(agui.gui_pfad + "/player_" + (n+1) + "_wait") as Texture2D;
            bmpPlayerDone[n] = Resources.Load(agui.gui_pfad + "/player_" + (n+1) + "_done") as Texture2D;
        }
            
        play_round = false;
        anz_runden = 1;
        akt_frage = 0;
    }

    ///////////////////////////////////////////// SELECT PLAYER ////////////////////////////////////////

    static void Init_Select_Player()
    {
    }

    static void Update_Select_Player()
    {
    }

    static void Draw_Select_Player()
    {
    }

    ///////////////////////////////////////////// QUESTIONS ////////////////////////////////////////

    static void Init_Question_Number()
    {
        // The loaded layout provides button_10 to button_50, which Update_Question_Number reads.
        agui.Init_GUI_Config("_mp_question_number", 1);
        mode = 20;
    }

    static void Update_Question_Number()
    {
        // Skips all checks unless a controller action is pending or the mouse was pressed this
        // frame.
        if (!CONTROL.ACTIVE && !Input.GetMouseButtonDown(0)) return;

        // Each button requests that many questions; play continues only once Network_React gets
        // the reply.
        if (CONTROL.Action("button_10") || utils.MausRect(agui.GetRect("button_10")))
        {
            utils.Init_FX();
            Get_Questions(10);
        }
        if (CONTROL.Action("button_20") || utils.MausRect(agui.GetRect("button_20")))
        {
            utils.Init_FX();
            Get_Questions(20);
        }
        if (CONTROL.Action("button_30") || utils.MausRect(agui.GetRect("button_30")))
        {
            utils.Init_FX();
            Get_Questions(30);
        }
        if (CONTROL.Action("button_40") || utils.MausRect(agui.GetRect("button_40")))
        {
            utils.Init_FX();
            Get_Questions(40);
        }
        if (CONTROL.Action("button_50") || utils.MausRect(agui.GetRect("button_50")))
        {
            utils.Init_FX();
            Get_Questions(50);
        }
    }

    static void Draw_Question_Number()
    {
        agui.Draw();
    }

    //////////////// NETWORK MODUS ///////////////

    static void Get_Questions(int count)
    {
        // The reply arrives in Network_React with modus "get_questions"; the count and selected
        // language travel as query parameters.
        instance.StartCoroutine(network.Send("get_questions", "quiz_mp.php?mode=get_questions&count="+count+"&lang="+LANG.sel_language));
    }

    //////////////////////////////////// QUIZ //////////////////////////////////

    static void Init_GUI_Quiz_Frage()
    {
        // Removes controller bindings of the question and answer buttons; mode 30 routes Update
        // and Draw to the question screen.
        agui.Init_GUI_Config("_mp_question", 1);

        CONTROL.Delete("button_question");
        CONTROL.Delete("button_answer1");
        CONTROL.Delete("button_answer2");
        CONTROL.Delete("button_answer3");
        CONTROL.Delete("button_answer4");

        mode = 30;
    }

    static void Init_Quiz_Frage()
    {  
        // Random.Range with ints excludes the upper bound, so this yields 1 to 4.
        quiz_zufall = Random.Range(1, 5);

        // Rects can still be empty if the layout has not been measured yet; Update_Quiz_Frage
        // fetches them again while slot 4 is zero.
        rectFrage = new Rect[5];
        rectFrage[0] = agui.GetRect("button_question");
        rectFrage[1] = agui.GetRect("button_answer1");
        rectFrage[2] = agui.GetRect("button_answer2");
        rectFrage[3] = agui.GetRect("button_answer3");
        rectFrage[4] = agui.GetRect("button_answer4");

        // A non-empty spezial shows a jiggling marker at the top right.
        if (quiz_main.t_frage[akt_frage].spezial != string.Empty)
        {
            fx.Init_Jiggle("_LOCA/"+LANG.sel_language+"/top-aktuell", 4, 3f, fx.position.top_right, new Vector2(0f,0f), 0f);
        }

        show_correct_answer = false;
        show_correct_visible = false;
        answer_blinken = false;

        // Resets all four buttons to neutral, because the blinking in Draw_Quiz_Frage may have
        // left one marked correct.
        for (int n=1; n <= 4; n++)
            agui.SetBitmap("button_answer"+n, bmpAnswerNeutral);

        Init_Zeitbalken();
    }

    /// <summary>
    /// Order matters: pause checks first, then device answers, then blink timers, then mouse or
    /// button input.
    /// </summary>
    static void Update_Quiz_Frage()
    {       
        if (game_pause) return;
        if (Time.time < time_pause) return;

        Check_Action();

        if (rectFrage[4] == new Rect(0f,0f,0f,0f))
        {
            rectFrage[0] = agui.GetRect("button_question");
            rectFrage[1] = agui.GetRect("button_answer1");
            rectFrage[2] = agui.GetRect("button_answer2");
            rectFrage[3] = agui.GetRect("button_answer3");
            rectFrage[4] = agui.GetRect("button_answer4");
        }

        // While the solution is shown, visibility flips every 0.3 s. Only while visible does the
        // highlight flip every 0.2 s, which gives a blinking correct button.
        if (show_correct_answer && Time.time > show_correct_timer)
        {
            if (show_correct_visible) show_correct_visible = false;
            else show_correct_visible = true;

            show_correct_timer = Time.time + 0.3f;
        }

        if (show_correct_answer && show_correct_visible && Time.time > answer_blink_timer)
        {
            if (answer_blinken) answer_blinken = false;
            else answer_blinken = true;

            answer_blink_timer = Time.time + 0.2f;
        }

        // Clicks and button actions on answers only play a sound here; player answers come from
        // Check_Action.
        if (!CONTROL.ACTIVE && !Input.GetMouseButtonDown(0)) return; // Touch in Drawphase

        if (CONTROL.Action("button_answer1") || utils.MausRect(rectFrage[1]))
        {
            if (!show_correct_answer) utils.Init_FX();
        }
        if (CONTROL.Action("button_answer2") || utils.MausRect(rectFrage[2]))
        {
            if (!show_correct_answer) utils.Init_FX();
        }    
        if (CONTROL.Action("button_answer3") || utils.MausRect(rectFrage[3]))
        {
            if (!show_correct_answer) utils.Init_FX();
        }  
        if (CONTROL.Action("button_answer4") || utils.MausRect(rectFrage[4]))
        {
            if (!show_correct_answer) 
            {
                utils.Init_FX();
            }
        }
        if (CONTROL.Get_Command_Button() || utils.MausRect(agui.GetRect("button_cancel")))
        {
            Debug.Log("MP Quit()");
            utils.Init_FX();
            Quit_To_Menu();
        }
    }

    static void Draw_Quiz_Frage()
    {          
        // The timer advances here, so time-out and Finish_Round run during the GUI pass.
        Update_Zeitbalken();

        agui.Draw();

        GUI.skin.label.normal.textColor = Color.white;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.fontSize = 18;

        agui.SetText("button_question", quiz_main.t_frage[akt_frage].f);

        // Text a1 is the correct answer. It goes to slot quiz_zufall, and the text that slot would
        // hold moves to slot 1. Example: quiz_zufall 3 puts a3 in slot 1, a2 in 2, a1 in 3 and a4
        // in 4.
        switch (quiz_zufall)
        {
            case 1: 
                agui.SetText("button_answer1", quiz_main.t_frage[akt_frage].a1);
                agui.SetText("button_answer2", quiz_main.t_frage[akt_frage].a2);
                agui.SetText("button_answer3", quiz_main.t_frage[akt_frage].a3);
                agui.SetText("button_answer4", quiz_main.t_frage[akt_frage].a4);
                break;

            case 2: 
                agui.SetText("button_answer1", quiz_main.t_frage[akt_frage].a2);
                agui.SetText("button_answer2", quiz_main.t_frage[akt_frage].a1);
                agui.SetText("button_answer3", quiz_main.t_frage[akt_frage].a3);
                agui.SetText("button_answer4", quiz_main.t_frage[akt_frage].a4);
                break;

            case 3: 
                agui.SetText("button_answer1", quiz_main.t_frage[akt_frage].a3);
                agui.SetText("button_answer2", quiz_main.t_frage[akt_frage].a2);
                agui.SetText("button_answer3", quiz_main.t_frage[akt_frage].a1);
                agui.SetText("button_answer4", quiz_main.t_frage[akt_frage].a4);
                break;

            case 4: 
                agui.SetText("button_answer1", quiz_main.t_frage[akt_frage].a4);
                agui.SetText("button_answer2", quiz_main.t_frage[akt_frage].a2);
                agui.SetText("button_answer3", quiz_main.t_frage[akt_frage].a3);
                agui.SetText("button_answer4", quiz_main.t_frage[akt_frage].a1);
                break;                                               
        }

        // Only the correct slot changes bitmap; the others stay neutral from Init_Quiz_Frage.
        if (show_correct_answer && show_correct_visible)
        {
            if (answer_blinken)
            {               
                switch (quiz_zufall)
                {
                    case 1: agui.SetBitmap("button_answer1", bmpAnswerCorrect); break;
                    case 2: agui.SetBitmap("button_answer2", bmpAnswerCorrect); break;
                    case 3: agui.SetBitmap("button_answer3", bmpAnswerCorrect); break;
                    case 4: agui.SetBitmap("button_answer4", bmpAnswerCorrect); break;
                }
            }
            else
            {
                switch (quiz_zufall)
                {
                    case 1: agui.SetBitmap("button_answer1", bmpAnswerNeutral); break;
                    case 2: agui.SetBitmap("button_answer2", bmpAnswerNeutral); break;
                    case 3: agui.SetBitmap("button_answer3", bmpAnswerNeutral); break;
                    case 4: agui.SetBitmap("button_answer4", bmpAnswerNeutral); break;
                }
            }
        }

        Draw_Zeitbalken();
    }

    ////////////////////////////// ZEITBALKEN ///////////////////////////////

    static void Init_Zeitbalken()
    {
        // Under an external GUI the bar is loaded as an element, and bmpZeitbalken keeps its
        // earlier value.
        rectZeitbalken = agui.GetRect("img_timer");

        if (agui.extern_gui)
        {
            agui.Load_Element("zeitbalken", 0, 11);
        }
        else
        {
            if (typZeitbalken == 1) bmpZeitbalken = Resources.Load(agui.gui_pfad + "/zeitbalken") as Texture2D;
            if (typZeitbalken == 2) bmpZeitbalken = Resources.Load("gfx/zeit_zahn") as Texture2D;
        }

        // Lese Frage als Basis für Zeit
        float f = 1;
        // Answer time grows with question length beyond 80 characters. A 40-character question
        // gives 0.5, raised to 1, so 20 s; a 120-character one gives 1.5, so 30 s.
        float laenge = 80f;
        f = quiz_main.t_frage[akt_frage].f.Length / laenge;
        if (f < 1f) f = 1f;
        antwort_zeit = basis_antwort_zeit * f;

        // Both timer copies start now; Make_Action measures from save_timerZeitbalken.
        timerZeitbalken = Time.time;
        save_timerZeitbalken = timerZeitbalken;
        start_pfiff = false;
    }

    static void Update_Zeitbalken()
    {
        // Stops while the solution is shown, so Finish_Round is not raised again after a time-out.
        if (show_correct_answer) return;
        if (game_pause) return;

        float my_Time = Time.time - timerZeitbalken;
        // Remaining time in percent, used by bar style 1 to shrink its width.
        float ergebnis = 100f - (my_Time*100f / antwort_zeit);

        if (typZeitbalken == 1)
        {
            Rect rectBalkenBorder = agui.GetRectBorder("img_timer");
            rectZeitbalken = new Rect(rectBalkenBorder.x, rectBalkenBorder.y, rectBalkenBorder.width * ergebnis / 100f, rectBalkenBorder.height);
        }

        if (typZeitbalken == 2)
        {  
            // The whistle plays once at the start of each block: with two questions per block, on
            // question indexes 0, 2, 4 and so on.
            if (!start_pfiff && Time.time > timerZeitbalken && akt_frage % fragen_pro_runde == 0) 
            {
                start_pfiff = true;
                utils.Klang("pfiff");
            }   

            // Whole seconds elapsed. At most one tick sounds per second: a sharp tick in the last
            // five seconds, a low tick otherwise, and silence during the first second.
            int zeit_tick = (int)(Time.time - timerZeitbalken);

            // Clock Ticken
            if (Time.time > next_clock_tick) 
            if (antwort_zeit-zeit_tick >= 0) 
            if (Time.time > timerZeitbalken)               
            {
                if (antwort_zeit-zeit_tick <= 5)
                {
                    utils.Klang("clock_tick");
                }
                else if (zeit_tick >= 1) // Low Tick
                {
                    utils.Klang("clock_tick_low"); 
                }

                next_clock_tick = Time.time + 1f;
            }
        }

        // Time-out ends the round with whatever answers exist; unanswered players score nothing.
        if (my_Time > antwort_zeit)
        {
            Finish_Round(); // Zeit Alles ist Falsch
        }
    }
      
    static void Draw_Zeitbalken()
    {
        if (bmpZeitbalken != null) 
        {         
            if (typZeitbalken == 1) GUI.DrawTexture(rectZeitbalken, bmpZeitbalken);

            if (typZeitbalken == 2)
            {                
                int zeit_tick = (int)(Time.time - timerZeitbalken);

                // One tooth per whole second of answer time, laid side by side across the bar and
                // bottom-aligned. Example: 20 s on a 400 px bar gives teeth 20 px wide and about
                // 13 px high.
                float breite = rectZeitbalken.width / (int)antwort_zeit;
                float hoehe = breite / 1.54f;

                // Freezes the display at the seconds that had passed when the round ended.
                if (show_correct_answer) zeit_tick = (int)(time_click_answer - save_timerZeitbalken); //  5.5 - 5.0 = 0.5
           
                for (int n=0; n < (int)antwort_zeit; n++)
                {
                    float bal_x = rectZeitbalken.x + (n * breite);
                    float bal_y = rectZeitbalken.y + rectZeitbalken.height - hoehe;

                    // ZAHN
                    GUI.color = new Color(0.21f, 0.31f, 0.38f);
                    // Elapsed seconds are coloured, and the last five seconds use a warning
                    // colour.
                    if (n < zeit_tick)
                    {
                        GUI.color =  new Color(0.91f, 0.71f, 0.17f);
                        if (n >= antwort_zeit - 5f) GUI.color = new Color(1f, 0.39f, 0f);
                    }

                    GUI.DrawTexture(new Rect(bal_x, bal_y, breite, hoehe), bmpZeitbalken);
                }
            }

            // Resets the tint so later GUI drawing is not coloured.
            GUI.color = Color.white;
        }
    }

    /// <summary>
    /// Invoked by name after each block except the last. It writes one score line per player and
    /// hides label and image slots beyond the player count, up to four.
    /// </summary>
    void Init_Auswertung()
    {
        if (quiz_main.DEBUG_ON) Debug.Log("Init_Auswertung() " + fragen_pro_runde);

        agui.Init_GUI_Config("_mp_auswertung", 1);

        string s = string.Empty;

        for (int p = 0; p < t_player.Length; p++)
        {
            s = "Punkte : " + t_player[p].total_score + " / Richtig: " +t_player[p].total_correct + "\n";
            agui.SetText("label_"+(p+1), s);
        }

        // akt_frage is still the index of the last answered question, so after index 1 of ten this
        // reads round 2 of 10.
        s = "Runde " + (akt_frage+1) + " von " + quiz_main.t_frage.Length + " Fragen"; 
        agui.SetText("label_info", s);

        for (int n=t_player.Length+1; n <= 4; n++)
        {
            agui.Disable("label_"+n);
            agui.Disable("img_"+n);
        }

        CONTROL.SetStart("button_continue");

        mode = 40;
    }

    static void Update_Auswertung()
    {    
        if (!CONTROL.ACTIVE && !Input.GetMouseButtonDown(0)) return; // Touch in Drawphase

        if (CONTROL.Action("button_continue") || utils.MausRect(agui.GetRect("button_continue")))
        {
            // Restores the question layout and mode 30 before Next_Question advances the index.
            Init_GUI_Quiz_Frage(); 
            instance.Next_Question();
        }
    }

    static void Draw_Auswertung()
    {
        agui.Draw();
    }

    /// <summary>
    /// Invoked by name after the last question. Labels are filled from highest to lowest total
    /// score, so label_1 shows the leader.
    /// </summary>
    void Init_Finale()
    {
        agui.Init_GUI_Config("_mp_finale", 1);

        var itemsSortedByTotalScore = t_player.OrderByDescending(item => item.total_score);

        string s = string.Empty;
        int n = 1;
        foreach (var item in itemsSortedByTotalScore)
        {
            s = "Player " + item.nr + "\n" + item.total_score;
            agui.SetText("label_"+n, s);
            n++;
        }

        for (int i=t_player.Length+1; i <= 4; i++)
        {
            agui.Disable("label_"+i);
        }

        CONTROL.SetStart("button_continue");

        mode = 50;
    }

    static void Update_Finale()
    {
        if (!CONTROL.ACTIVE && !Input.GetMouseButtonDown(0)) return; // Touch in Drawphase

        if (CONTROL.Action("button_continue") || utils.MausRect(agui.GetRect("button_continue")))
        {
            Quit_To_Menu();
        } 
    }

    static void Draw_Finale()
    {
        agui.Draw();
    }

    /// <summary>
    /// Clears every player's answer and score, shows wait icons and hides slots of missing players;
    /// answers count from 0.5 s later.
    /// </summary>
    static void Start_Round()
    {
        for (int n=t_player.Length+1; n <= 4; n++)
            agui.Disable("img_player"+n);

        for (int n=0; n < t_player.Length; n++)
        {
            t_player[n].round_answer = 0;
            t_player[n].round_score = 0;       
            agui.SetBitmap("img_player"+(n+1), bmpPlayerWait[n]);
        }
        show_correct_answer = false;
        answer_blinken = false;
        play_round = true;
        click_start_timer = Time.time + 0.5f;
        Init_Quiz_Frage();
    }

    /// <summary>
    /// Ends a question on time-out or once all players have answered, and adds round scores to
    /// totals. After 2.5 s, while the solution blinks, the next step runs.
    /// </summary>
    static void Finish_Round()
    {
        if (quiz_main.DEBUG_ON) Debug.Log("Finish_Round()");

        show_correct_answer = true;
        play_round = false;
        time_click_answer = Time.time;

        for (int p = 0; p < t_player.Length; p++)
        {
            t_player[p].total_score += t_player[p].round_score;
            if (t_player[p].round_score > 0) t_player[p].total_correct += 1;
        }

        // With two questions per block and ten questions: index 0 goes to the next question, index
        // 1 to the standings, index 9 to the finale.
        if ((akt_frage+1) % fragen_pro_runde == 0) 
        {
            if (akt_frage+1 == quiz_main.t_frage.Length) instance.Invoke("Init_Finale", 2.5f);
            else instance.Invoke("Init_Auswertung", 2.5f);
        }
        else instance.Invoke("Next_Question", 2.5f);
    }

    /// <summary>
    /// Past the last question it returns to the question-count screen; otherwise it starts the next
    /// round.
    /// </summary>
    void Next_Question()
    {
        if (quiz_main.DEBUG_ON) Debug.Log("Next_Question()");

        mode = 30;
        show_correct_answer = false;
        akt_frage += 1;

        if (akt_frage >= quiz_main.t_frage.Length) Init_Question_Number();
        else Start_Round();
    }

    /// <summary>
    /// p is the 1-based player number; answer is the screen slot 1–4.
    /// </summary>
    static void Make_Action(int p, int answer)
    {
        agui.SetBitmap("img_player"+p, bmpPlayerDone[p-1]);
        t_player[p-1].round_answer = answer;

        if (quiz_main.DEBUG_ON) Debug.Log(agui.GetText("button_answer"+answer) + " " + quiz_zufall);

        debug_antwort = agui.GetText("button_answer"+answer);

        int pkt = 0;
        if (answer == quiz_zufall) 
        {
            // Faster answers score more, 250 points per remaining second plus 1. With 20 s and an
            // answer after 5 s: 15 × 250 + 1 = 3751.
            pkt = 1 + (int)(Mathf.Abs((Time.time - save_timerZeitbalken) - antwort_zeit) * 1000f / 4f);
            if (quiz_main.DEBUG_ON) Debug.Log("RICHTIG");
            // A short vibration on the player's device confirms a correct answer.
            InputManager.Devices[(p-1)].Vibrate(0.1f);
        }
        t_player[p-1].round_score = pkt;
    }

    static string debug_antwort = string.Empty;

    /// <summary>
    /// Polls each device every frame while a round runs; players who have already answered are
    /// skipped.
    /// </summary>
    static void Check_Action()
    {
        if (!play_round) return; // Vorrausetzung für Spielmodus
        if (Time.time < click_start_timer) return;

        int control_count = InputManager.Devices.Count;

        for (int n=0; n < control_count; n++)
        {
            if (InputManager.Devices[n] != null && n < t_player.Length && t_player[n].round_answer == 0) 
            {
                var inputDevice = InputManager.Devices[n];

                // Face buttons map to slots 3, 2, 4 and 1 in this order.
                if (inputDevice.Action1) { Debug.Log(n+" Action1 > 3"); Make_Action(n+1, 3); }
                if (inputDevice.Action2) { Debug.Log(n+" Action2 > 2"); Make_Action(n+1, 2); }
                if (inputDevice.Action3) { Debug.Log(n+" Action3 > 4"); Make_Action(n+1, 4); }
                if (inputDevice.Action4) { Debug.Log(n+" Action4 > 1"); Make_Action(n+1, 1); }           
            }
        }

        // At most once per second, ends the round early once every player has answered.
        if (Time.time > action_check_timer) 
        {
            bool alle = true;

            for (int p = 0; p < t_player.Length; p++)
            {
                if (t_player[p].round_answer == 0) alle = false;
            }
            if (alle)
            {
                if (quiz_main.DEBUG_ON) Debug.Log("ALLE GEANTWORTET");
                Finish_Round();
            }
            action_check_timer = Time.time + 1f;
        }
    }

    /// <summary>
    /// Receives the server reply; only a successful get_questions reply is handled.
    /// </summary>
    public static void Network_React(string modus, string data_return)
    {
        if (quiz_main.DEBUG_ON) Debug.Log("MULTIPLAYER.Network_React() " + modus + " " + data_return);

        if (modus == "get_questions" && network.Get_Data("ok=") == "1")
        {
            // count sets how many fields frage0, frage1 and so on are read.
            int count = int.Parse(network.Get_Data("count="));
            if (quiz_main.DEBUG_ON) Debug.Log("count: " + count);

            quiz_main.t_frage = new quiz_main.c_frage[count];

            for (int n=0; n < count; n++)
            {
                quiz_main.t_frage[n] = new quiz_main.c_frage();

                // Each field splits on ';' into the question text and up to four answers, the
                // first answer being correct; missing answers become empty strings.
                string[] data = network.Get_Data("frage" + n + "=").Split(";" [0]);

                quiz_main.t_frage[n].f = data[0];
                if (data.Length > 1)
                    quiz_main.t_frage[n].a1 = data[1];
                else quiz_main.t_frage[n].a1 = string.Empty;

                if (data.Length > 2)
                    quiz_main.t_frage[n].a2 = data[2];
                else quiz_main.t_frage[n].a2 = string.Empty;

                if (data.Length > 3)
                    quiz_main.t_frage[n].a3 = data[3];
                else quiz_main.t_frage[n].a3 = string.Empty;

                if (data.Length > 4)
                    quiz_main.t_frage[n].a4 = data[4];
                else quiz_main.t_frage[n].a4 = string.Empty;

                // The replacement runs after splitting, so it cannot move field boundaries.
                quiz_main.t_frage[n].f = quiz_main.t_frage[n].f.Replace("%23", "&");
                quiz_main.t_frage[n].a1 = quiz_main.t_frage[n].a1.Replace("%23", "&");
                quiz_main.t_frage[n].a2 = quiz_main.t_frage[n].a2.Replace("%23", "&");
                quiz_main.t_frage[n].a3 = quiz_main.t_frage[n].a3.Replace("%23", "&");
                quiz_main.t_frage[n].a4 = quiz_main.t_frage[n].a4.Replace("%23", "&");
            }

            // Players are rebuilt from the current devices only now that questions exist, and then
            // the first question starts.
            Reset_Game();

            // Start Gui Quiz Elements
            Init_GUI_Quiz_Frage(); 
            Start_Round();
        }
    }
}
