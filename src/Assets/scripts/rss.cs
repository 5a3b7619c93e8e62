/*
 * Shows a scrolling ticker of RSS headlines in a coloured banner. Init_RSS sets up the banner and
 * starts Get_RSS, which fetches the feed through the quiz server's rss_reader.php. Make_RSS joins
 * the titles from the reply into my_xml_string and switches the ticker on. Update moves the
 * visible window of text forward over time, and Draw cuts that window out of the string and draws
 * it over the banner.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class ARSS : MonoBehaviour
{
    public static ARSS instance = null;
    private static string data_return;

    private static rssreader rdr;
    private static string rss_url;
    private static int feed_anzahl; 

    public static Rect rectRSS;
    private static Texture2D bmpRSS;

    private static string txtRSS;
    private static Font fntRSS;
    /// <summary>
    /// Character offset where the visible part of the ticker starts.
    /// </summary>
    private static int posRSS;
    private static float timerRSS;
    public static string my_xml_string = string.Empty;
    private static bool showRSS = false;

    public static bool RSS_OK = false;

    private void Awake()
    {
        instance = this;
        my_xml_string = string.Empty;
        RSS_OK = false;
        fntRSS = Resources.Load("fonts/Arial") as Font;
    }

    /// <summary>
    /// Moves the ticker forward one character every 0.2 s, which is 5 characters per second. A
    /// click on the banner hides it until Show(true) is called or a new feed loads.
    /// </summary>
    public static void Update()
    {
        if (!RSS_OK) return;

        if (!showRSS) return;

        if (Input.GetKeyDown("mouse 0") && utils.MausRect(rectRSS)) showRSS = false;

        if (Time.time > timerRSS)
        {
            posRSS++;
            timerRSS = Time.time + 0.2f;
        }
    }

    public static void Draw() 
    {
        if (!RSS_OK) return;

        if (!showRSS) return;

        GUI.skin.label.alignment = TextAnchor.MiddleCenter; 
        if (quiz_main.my_vendor == quiz_main.vendor.heute_at)  GUI.skin.label.normal.textColor = Color.white;
        else GUI.skin.label.normal.textColor = Color.black;

        GUI.skin.label.font = fntRSS;
        GUI.skin.label.fontSize = (int)(rectRSS.height * 0.4f);

        GUI.DrawTexture(rectRSS, bmpRSS);

        // Estimated number of visible characters: a width of 800 and a height of 50 give a font
        // size of 20 and 800 / 20 × 1.5 = 60 characters.
        int leng = (int)(rectRSS.width / GUI.skin.label.fontSize * 1.5f);
        // Near the end the window shrinks to the remaining text. Once posRSS passes the end, one
        // empty frame is drawn and the ticker restarts at 0.
        if (posRSS + leng > my_xml_string.Length)
        {
            leng = my_xml_string.Length - posRSS;
            if (leng < 0)
            {
                leng = 0;
                posRSS = 0;
            }
        }

        txtRSS = my_xml_string.Substring(posRSS, leng);

        GUI.Label(rectRSS, txtRSS);
    }

    public static void Show(bool zustand) 
    {
        if (quiz_main.DEBUG_ON) Debug.Log("SHOW_RSS: " + zustand);
        showRSS = zustand;
    }

    public static void Init_RSS(string url, Rect my_rect) 
    {
        rectRSS = new Rect(my_rect);
       
        bmpRSS = new Texture2D(1, 1);

        if (quiz_main.my_vendor == quiz_main.vendor.heute_at)
        {
            bmpRSS.SetPixel(0, 0, new Color(0.92f, 0.10f, 0.26f, 0.9f));
        }
        else bmpRSS.SetPixel(0, 0, new Color(1f, 1f, 0, 0.9f));
        bmpRSS.Apply();

        if (quiz_main.DEBUG_ON) Debug.Log("rectRSS: " + rectRSS);

        posRSS = 0;
        timerRSS = 0;
        RSS_OK = false;

        // The feed URL is passed to the quiz server's rss_reader.php as the link parameter,
        // without escaping.
        string url_vo = quiz_main.quiz_url + "rss_reader.php?link=" + url;
        if(quiz_main.DEBUG_ON) Debug.Log("Init_RSS: " + url_vo);

        instance.StartCoroutine(Get_RSS(url_vo));
    }

    private static void Make_RSS()
    {
        // Titles are numbered from 1 to count in the reply.
        int anz = int.Parse(Get_Data("count="));
        if(quiz_main.DEBUG_ON) Debug.Log("RSS Count: " + anz);

        my_xml_string = string.Empty;
        for (int n = 1; n <= anz; n++)
        {
            // Every title, including the first, is preceded by " * * * ".
            my_xml_string += " * * * " + Get_Data("title"+n+"=");
        }
        RSS_OK = true;
        showRSS = true;
        if(quiz_main.DEBUG_ON) Debug.Log("xml: " + my_xml_string);
        
    }

    public static IEnumerator Get_RSS(string url)
    {
        data_return = string.Empty;
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/html; charset=ISO-8859-1");
        postHeader.Add("Access-Control-Allow-Origin", "*");
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            if (quiz_main.DEBUG_ON) Debug.Log("RSS ERROR " + www.error + "  " + www.text);
            yield break;
        }

        // The reply is decoded as ISO-8859-1, and line breaks and backslashes are removed before
        // parsing.
        data_return = Encoding.GetEncoding("ISO-8859-1").GetString(www.bytes);
        data_return = data_return.Replace("\n", string.Empty);
        data_return = data_return.Replace("\r", string.Empty);
        data_return = data_return.Replace("\\", string.Empty);
        if (quiz_main.DEBUG_ON) Debug.Log("GET_RSS: " + data_return);

        if (Get_Data("ok=") == "1")
        {
            Make_RSS();
        }

    }

    /// <summary>
    /// Splits the reply on "&amp;" and takes the first field that contains the key anywhere. It
    /// returns the text between that field's first and second "=", or an empty string when no field
    /// matches.
    /// </summary>
    public static string Get_Data(string was)
    {
        string zurueck = string.Empty;

        string[] t_feld = data_return.Split('&');

        for (int n = 0; n < t_feld.Length; n++)
        {
            if (t_feld[n].IndexOf(was) >= 0)
            {
                string[] t_lauf = t_feld[n].Split('=');
                return t_lauf[1];
            }
        }

        return zurueck;
    }
        

}
