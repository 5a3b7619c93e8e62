/*
 * Builds the player's achievement list from the statistics held in quiz_main and turns it into a
 * display table. Check_Achievements compares each counter with fixed thresholds and collects the
 * earned tokens into a ";"-separated string. It stores that string in my_achievements and passes
 * it to Make_Achievements. Make_Achievements rebuilds quiz_main.t_achievement with one entry per
 * possible_achiev token, giving each a localized text, an unlocked flag and a picture.
 * Init_Check_Achievements only starts the stats request through network.Send, so it needs the
 * component's Awake to have set instance first.
 */
using UnityEngine;

public class ACHIEV : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the static methods use it to start coroutines, so they fail before an ACHEV
    /// component has woken.
    /// </summary>
    public static ACHIEV instance = null;

    public static string old_achievements = string.Empty;
    /// <summary>
    /// Last result of Check_Achievements: earned tokens, each prefixed with ";", for example
    /// ";CG;SL_40;SL_50", and empty when nothing is earned.
    /// </summary>
    public static string my_achievements = string.Empty;
    
    /// <summary>
    /// The order of this array fixes the index of every entry in quiz_main.t_achievement. Each
    /// token also forms the localization key "lang_a_" + token and the texture paths under
    /// STEAM/true and STEAM/false, so a new token needs all three.
    /// </summary>
    public static string[] possible_achiev = new string[]{        
        "CA",       // User hat Avatar
        "CG",       // Canceln eimal
        "SL_40",    // skill 40
        "SL_50",    // skill 50
        "SL_60",    // skill 60
        "SL_75",    // skill 75
        "GT_5",     // 5 unentschieden
        "GT_10",    // 10 unentschieden 
        "GT_25",    // 25 unentschieden 
        "GT_50",    // 50 unentschieden

        "GW_5",     // GW games won
        "GW_10",     
        "GW_25", 
        "GW_50", 
        "GW_100", 
        "GW_250", 
        "GW_500", 
        "GW_1000", 

        "PG_1",     // 1 Perfect Game
        "PG_5",     
        "PG_10",
        "PG_25",
        "PG_50",

        "CA_10",    // 10 richtige Antworen
        "CA_50",     
        "CA_100",
        "CA_250",
        "CA_500",
        "CA_1000",
        "CA_5000",
        "CA_10000",

        "WCB_5",    // WM-Quiz: 5 Stufen mit Bronze oder besser
        "WCB_10",
        "WCB_15",
        "WCS_5",    // Silber oder besser
        "WCS_10",
        "WCS_15",
        "WCG_5",    // Gold
        "WCG_10",
        "WCG_15"
    }; 


    private void Awake()
    {
        instance = this;
        
        // Both strings are static and would otherwise keep the value from an earlier instance.
        old_achievements = string.Empty;
        my_achievements = string.Empty;
    }

    private void Update()
    {

    }

    //  Zertifikate
    public static void Make_Achievements(string achiev_string)
    {
        // The leading ";" that Check_Achievements writes gives an empty first element, which
        // matches no token. A token that appears twice does no harm, because only membership is
        // tested.
        string[] t_achiev = achiev_string.Split(';');

        // The whole table is replaced on every call, so references to the old entries stop being
        // updated.
        quiz_main.t_achievement = new quiz_main.c_achievement[possible_achiev.Length];
        
        for (int n = 0; n < quiz_main.t_achievement.Length; n++)
        {
            quiz_main.t_achievement[n] = new quiz_main.c_achievement();
            quiz_main.t_achievement[n].info = LANG._LOCA("lang_a_" + possible_achiev[n]);

            quiz_main.t_achievement[n].typ = possible_achiev[n];

            // Exact string equality, so "CA" is not matched by "CA_10" even though both start with
            // "CA".
            bool gefunden = false;
            for (int i = 0; i < t_achiev.Length; i++)
            {
                if (t_achiev[i] == quiz_main.t_achievement[n].typ) gefunden = true;
            }
            if (gefunden)
            {
                // Earned and unearned entries load the same file name from different folders;
                // Resources.Load gives null for a missing file, and bmp is then null.
                quiz_main.t_achievement[n].bmp = Resources.Load("STEAM/true/" + possible_achiev[n]) as Texture2D;
            }
            else
            {
                quiz_main.t_achievement[n].bmp = Resources.Load("STEAM/false/" + possible_achiev[n]) as Texture2D;
            }

            quiz_main.t_achievement[n].unlocked = gefunden;
        }
    }

    public static void Init_Check_Achievements()
    {
        instance.StartCoroutine(network.Send("get_stat_achievements", "quiz_achievements.php?mode=get_achievements_stat&user=" +
            quiz_main.input_login, network.Pass(quiz_main.input_pass)));
    }

    public static void Check_Achievements()
    {
        // Tiers add up: every threshold that is met appends its token, so stat_won = 120 yields
        // GW_5, GW_10, GW_25, GW_50 and GW_100.
        string my_achiev_string = string.Empty;

        if (quiz_main.stat_avatar_string != "000100000001000700") { my_achiev_string += ";CA"; Make_Steam_Achievement("CA"); }
        if (quiz_main.stat_cancel >= 1 )   { my_achiev_string += ";CG";  Make_Steam_Achievement("CG"); }

        if (quiz_main.stat_skill >= 40)    { my_achiev_string += ";SL_40";  Make_Steam_Achievement("SL_40"); }
        if (quiz_main.stat_skill >= 50)    { my_achiev_string += ";SL_50";  Make_Steam_Achievement("SL_50"); }
        if (quiz_main.stat_skill >= 60)    { my_achiev_string += ";SL_60";  Make_Steam_Achievement("SL_60"); }
        if (quiz_main.stat_skill >= 75)    { my_achiev_string += ";SL_75";  Make_Steam_Achievement("SL_75"); }

        if (quiz_main.stat_perfect >= 1)  { my_achiev_string += ";PG_1";  Make_Steam_Achievement("PG_1"); }
        if (quiz_main.stat_perfect >= 5)  { my_achiev_string += ";PG_5";  Make_Steam_Achievement("PG_5"); }
        if (quiz_main.stat_perfect >= 10) { my_achiev_string += ";PG_10";  Make_Steam_Achievement("PG_10"); }
        if (quiz_main.stat_perfect >= 25) { my_achiev_string += ";PG_25";  Make_Steam_Achievement("PG_25"); }
        if (quiz_main.stat_perfect >= 50) { my_achiev_string += ";PG_50";  Make_Steam_Achievement("PG_50"); }


        if (quiz_main.stat_drawn >= 5)     { my_achiev_string += ";GT_5";  Make_Steam_Achievement("GT_5"); }
        if (quiz_main.stat_drawn >= 10)    { my_achiev_string += ";GT_10";  Make_Steam_Achievement("GT_10"); }
        if (quiz_main.stat_drawn >= 25)    { my_achiev_string += ";GT_25";  Make_Steam_Achievement("GT_25"); }
        if (quiz_main.stat_drawn >= 50)    { my_achiev_string += ";GT_50";  Make_Steam_Achievement("GT_50"); }

        if (quiz_main.stat_won >= 5)   { my_achiev_string += ";GW_5";  Make_Steam_Achievement("GW_5"); }
        if (quiz_main.stat_won >= 10)  { my_achiev_string += ";GW_10";  Make_Steam_Achievement("GW_10"); }
        if (quiz_main.stat_won >= 25)  { my_achiev_string += ";GW_25";  Make_Steam_Achievement("GW_25"); }
        if (quiz_main.stat_won >= 50)  { my_achiev_string += ";GW_50";  Make_Steam_Achievement("GW_50"); }
        if (quiz_main.stat_won >= 100) { my_achiev_string += ";GW_100";  Make_Steam_Achievement("GW_100"); }
        if (quiz_main.stat_won >= 250) { my_achiev_string += ";GW_250";  Make_Steam_Achievement("GW_250"); }
        if (quiz_main.stat_won >= 500) { my_achiev_string += ";GW_500";  Make_Steam_Achievement("GW_500"); }
        if (quiz_main.stat_won >= 1000){ my_achiev_string += ";GW_1000";  Make_Steam_Achievement("GW_1000"); }

        if (quiz_main.stat_correct >= 10)    { my_achiev_string += ";CA_10";  Make_Steam_Achievement("CA_10"); }
        if (quiz_main.stat_correct >= 50)    { my_achiev_string += ";CA_50";  Make_Steam_Achievement("CA_50"); }
        if (quiz_main.stat_correct >= 100)   { my_achiev_string += ";CA_100";  Make_Steam_Achievement("CA_100"); }
        if (quiz_main.stat_correct >= 250)   { my_achiev_string += ";CA_250";  Make_Steam_Achievement("CA_250"); }
        if (quiz_main.stat_correct >= 500)   { my_achiev_string += ";CA_500"; Make_Steam_Achievement("CA_500"); }
        if (quiz_main.stat_correct >= 1000)  { my_achiev_string += ";CA_1000"; Make_Steam_Achievement("CA_1000"); }
        if (quiz_main.stat_correct >= 5000)  { my_achiev_string += ";CA_5000"; Make_Steam_Achievement("CA_5000"); }
        if (quiz_main.stat_correct >= 10000) { my_achiev_string += ";CA_10000"; Make_Steam_Achievement("CA_10000"); }

        // Each ";"-separated value of stat_wm_quiz is one WM-quiz stage; "4", "3" and "2" are
        // counted as gold, silver and bronze, and any other value is ignored.
        string[] t_lauf = quiz_main.stat_wm_quiz.Split(';');
        int anz_gold = 0;
        int anz_silber = 0;
        int anz_bronze = 0;
        for (int n = 0; n < t_lauf.Length; n++)
        { if (t_lauf[n] == "4") anz_gold++; if (t_lauf[n] == "3") anz_silber++; if (t_lauf[n] == "2") anz_bronze++; }
        if (quiz_main.DEBUG_ON) Debug.Log("gold silber bronze " + anz_gold + "/" + anz_silber + "/" + anz_bronze);
  
        if (anz_bronze >= 5) { my_achiev_string += ";WCB_5"; Make_Steam_Achievement("WCB_5");}
        if (anz_bronze >= 10) { my_achiev_string += ";WCB_10"; Make_Steam_Achievement("WCB_10"); }
        if (anz_bronze >= 15) { my_achiev_string += ";WCB_15"; Make_Steam_Achievement("WCB_15"); }

        // A better medal also grants the lower tiers, but each medal count is checked on its own.
        // 6 gold gives WCB_5, WCS_5 and WCG_5, while 3 gold + 3 silver + 3 bronze gives nothing.
        // Overlaps such as 5 bronze + 5 silver write WCB_5 twice, which Make_Achievements ignores.
        if (anz_silber >= 5)  { my_achiev_string += ";WCB_5"; Make_Steam_Achievement("WCB_5"); my_achiev_string += ";WCS_5"; Make_Steam_Achievement("WCS_5"); }
        if (anz_silber >= 10) { my_achiev_string += ";WCB_10"; Make_Steam_Achievement("WCB_10"); my_achiev_string += ";WCS_10"; Make_Steam_Achievement("WCS_10"); }
        if (anz_silber >= 15) { my_achiev_string += ";WCB_15"; Make_Steam_Achievement("WCB_15"); my_achiev_string += ";WCS_15"; Make_Steam_Achievement("WCS_15"); }
        
        if (anz_gold >= 5) { my_achiev_string += ";WCB_5"; Make_Steam_Achievement("WCB_5"); my_achiev_string += ";WCS_5"; Make_Steam_Achievement("WCS_5"); my_achiev_string += ";WCG_5"; Make_Steam_Achievement("WCG_5"); }
        if (anz_gold >= 10) { my_achiev_string += ";WCB_10"; Make_Steam_Achievement("WCB_10"); my_achiev_string += ";WCS_10"; Make_Steam_Achievement("WCS_10"); my_achiev_string += ";WCG_10"; Make_Steam_Achievement("WCG_10"); }
        if (anz_gold >= 15) { my_achiev_string += ";WCB_15"; Make_Steam_Achievement("WCB_15"); my_achiev_string += ";WCS_15"; Make_Steam_Achievement("WCS_15"); my_achiev_string += ";WCG_15"; Make_Steam_Achievement("WCG_15"); }

        if (quiz_main.DEBUG_ON) Debug.Log("Check_Achievements() " + my_achiev_string);

        // Stored before the table is rebuilt, and it is the same string that Make_Achievements
        // receives.
        my_achievements = my_achiev_string;

        Make_Achievements(my_achiev_string);
    }

    /// <summary>
    /// Receives every earned token in the order checked; it does something only when
    /// quiz_main.my_platform is steam.
    /// </summary>
    private static void Make_Steam_Achievement(string was)
    {
        if (quiz_main.my_platform == quiz_main.platform.steam)
        {
        }
    }
    
}
