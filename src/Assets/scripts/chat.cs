/*
 * Runs an in-game chat for the current game id by polling a web script and drawing the messages
 * with immediate-mode GUI. Init_Chat sets up the icon, the badge rectangle and the message buffer
 * and switches the chat on. From then on Update polls every three seconds and handles clicks on
 * the icon and the buttons. Send fetches the replies into the shared data_return, and
 * Make_Chat_Texte reads them through Get_Data into t_chat. Draw_Chat, called from an OnGUI pass,
 * shows either the icon with its unread count or the chat window with its input field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACHAT : MonoBehaviour
{
    public static ACHAT instance = null;
    /// <summary>
    /// Taken from quiz_main.quiz_url on each Send, so a changed server URL applies to the next
    /// request.
    /// </summary>
    private static string chat_url;

    private static string gfx_path = "gfx_chat/";


    private static Rect rectIcon;
    private static Texture2D bmpIcon;
    private static Rect rectInfo;
    private static Texture2D bmpInfo;

    /// <summary>
    /// Bound to the text field on every GUI pass and cleared after each send.
    /// </summary>
    private static string inputField = string.Empty;
    private static int view_mode = 0;

    private static string data_return;

    private static Rect rectWindow;
    private static Vector2 scrollPosition = new Vector2();
    private static Texture2D bgChat;
    private static Color bgColor;
    /// <summary>
    /// Text colours for the player's own messages and for everyone else's, chosen per line in
    /// Draw_Chat_Box.
    /// </summary>
    private static Color myTextColor = new Color(0.29101562f, 0.41015625f, 0.49804688f);
    private static Color otherTextColor = new Color(0.45507812f, 0.35546875f, 0.0859375f);
        
    private static Rect rectDunkel;
    private static Texture2D bmpDunkel;
    /// <summary>
    /// Time of the next poll; it starts at 0, so the first Update_Chat after Init_Chat polls at
    /// once.
    /// </summary>
    private static float chat_timer = 0f;

    public static bool chat_an = false;                     // on/off
    public static bool chat_visible = false;

    /// <summary>
    /// Replaced by quiz_main.game_id in Init_Chat.
    /// </summary>
    private static string chat_id = "1";
    private static string my_name = "Player"; 
    private static string my_id = string.Empty;
    /// <summary>
    /// Unread count shown on the info badge; it grows by each response's count while the window is
    /// hidden and is reset to 0 when a response arrives while it is open.
    /// </summary>
    private static int chat_notify = 0; 

    /// <summary>
    /// Index sent to the server as "pointer" with every poll and send; after each successful
    /// response it equals chat_pointer.
    /// </summary>
    private static int my_pointer = 0;
    /// <summary>
    /// Highest filled index in t_chat, or -1 when empty; Draw_Chat_Box draws indices 0 through
    /// chat_pointer inclusive.
    /// </summary>
    private static int chat_pointer = 0; 
    private static c_chat[] t_chat;

    private void Awake()
    {
        instance = this;
        view_mode = 0;
        my_id = string.Empty;
        chat_an = false;
        chat_visible = false;
    }
    
    private void Update()
    {
        // Editor-only shortcuts: "c" starts the chat or toggles the window, and "1" fills the
        // buffer with 50 test lines.
        if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown("c")) 
            {
                if (!chat_an)
                {
                    Init_Chat(new Rect(10, 10, 200, 200));
                }
                else
                {
                    if (!chat_visible)
                    {
                        chat_visible = true;
                    }
                    else 
                    {
                        chat_visible = false;
                    }
                }
            }
            if (Input.GetKeyDown("1")) 
            {
                t_chat = new c_chat[50];
                chat_pointer = 49;
                for (int n = 0; n < t_chat.Length; n++)
                {
                    t_chat[n] = new c_chat();
                    t_chat[n].text = ":Hallo " + n;
                }
            }
        }
        
        // Polling happens before the click handling; while the chat is off, no clicks are read
        // either.
        if (chat_an) Update_Chat();
        else return;

        if (Input.GetMouseButtonDown(0))
        {
            // Cancel hides the window even when it is already hidden; Send works only when the
            // window is open, and the icon opens it only when it is closed.
            if (utils.MausRect(agui.GetRect("button_cancel"))) chat_visible = false;
            if (chat_visible && utils.MausRect(agui.GetRect("button_send")))
            {
                Send_Chat_Msg(inputField);
                inputField = string.Empty;
            }

            if (utils.MausRect(rectIcon) && !chat_visible)
            {
                Show_Chat(true);
            }
        }

    }

    /// <summary>
    /// Uses GUI calls, so it only works inside an OnGUI pass. When the chat is hidden, the icon and
    /// the badge are drawn instead of the window.
    /// </summary>
    public static void Draw_Chat()
    {
        if (!chat_an) return;

        if (!chat_visible) 
        {
            Draw_Icon();
            Draw_Info();
        }

        if (chat_visible)
        {
            agui.DrawOverlay();
            
            // Changes the shared skin, so windows drawn afterwards also lose their background.
            GUI.skin.window.normal.background = null;
            GUI.skin.window.onNormal.background = null;

            // Window id 1 is the same id that Draw_Chat_Box brings to the front.
            GUI.Window(1, rectWindow, Draw_Chat_Box, string.Empty);
            GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
            GUI.skin.textField.normal.textColor = Color.black;
            // The maximum length scales with agui.scy; for example, a scy of 1.5 allows 120
            // characters.
            inputField = GUI.TextField(agui.GetRect("input_chat_text"), inputField, (int)(80 * agui.scy));

        }
    }

    /// <summary>
    /// Clears only the flags and the user id; t_chat and the pointers keep their values until the
    /// next Init_Chat.
    /// </summary>
    public static void Reset()
    {
        view_mode = 0;
        my_id = string.Empty;
        chat_an = false;
        chat_visible = false;
    }

    public static void Init_Chat(Rect my_icon_rect) 
    {
        chat_id = quiz_main.game_id;
        agui.Init_GUI_Config("_chat", 2);
  
        rectWindow = agui.GetRect("input_chat_box"); 
        
        bmpIcon = Resources.Load(gfx_path + "chat_icon") as Texture2D;
        rectIcon = my_icon_rect;
        if(quiz_main.DEBUG_ON) Debug.Log("rectIcon: " + rectIcon);

        bmpInfo = Resources.Load(gfx_path + "info_icon") as Texture2D;
        float scf = 0.8f;
        // The badge is 80% of the icon size and aligned to the icon's top-right corner: an icon at
        // (10,10,200,200) gives a badge at (50,10,160,160).
        rectInfo = new Rect(rectIcon.x + rectIcon.width - rectIcon.width * scf, rectIcon.y,
            rectIcon.width * scf, rectIcon.height * scf);

        // Starts with 500 slots; Make_Chat_Texte enlarges it when the server reports higher
        // indices.
        t_chat = new c_chat[500];
        my_pointer = 0;

        my_id = quiz_main.user_id; 

        chat_notify = 0;
        chat_pointer = -1; 

        chat_an = true;
        chat_visible = false;
    }

    private void Update_Chat()
    {
        if (Time.time > chat_timer)
        {
            if (quiz_main.DEBUG_ON) Debug.Log("GET CHAT TEXT");

            instance.StartCoroutine( Send("get_chat", 
                "quiz_chat.php?mode=get_chat&id=" +  chat_id + "&pointer=" + my_pointer) );

            // Polls every 3 seconds, measured from the poll that was just started.
            chat_timer = Time.time + 3;
        }
    }

    private static void Draw_Icon() 
    {
        if (bmpIcon != null)
        {
            GUI.DrawTexture(rectIcon, bmpIcon);
        }
    }

    private static void Draw_Info()
    {
        if (bmpInfo != null)
        {
            GUI.DrawTexture(rectInfo, bmpInfo);
            GUI.skin.label.normal.textColor = Color.white;
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.skin.label.fontSize = (int)(rectInfo.height * 0.7f);
            GUI.Label(rectInfo, "" + chat_notify);
        }        
    }
    
    private void Draw_Chat_HG(int id)
    {
        GUI.color = new Color(0f, 0f, 0f, 0.5f);
        GUI.DrawTexture(rectDunkel, bmpDunkel);
        GUI.color = new Color(1f, 1f, 1f, 1f);
        GUI.skin.label.normal.textColor = Color.white;
        GUI.skin.label.alignment = TextAnchor.LowerCenter;
        GUI.skin.label.fontSize = (int)(Screen.height / 35f);
        GUI.Label(rectDunkel, "Klicke auf das Icon zum schliessen.");
    }

    private static void Draw_Chat_Box(int id)
    {
        // Every stored line becomes one layout label inside this scroll view, so scrollPosition
        // controls which lines are visible.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, false, new GUILayoutOption[]{ });

        if (t_chat == null) return;

        GUI.skin.label.fontSize = agui.GetFontSize("input_chat_box");
        GUI.skin.label.font = agui.GetFont("input_chat_box");
        GUI.skin.label.normal.textColor = agui.GetColor("input_chat_box");

        for (int n = 0; n <= chat_pointer; n++)
        {
            GUI.skin.label.border = new RectOffset(4, 4, 0, 0);
            GUI.skin.label.padding = new RectOffset(4, 4, 0, 0);
            GUI.skin.label.overflow = new RectOffset(0, 0, 0, 0);
            GUI.skin.label.margin = new RectOffset(4, 4, 0, 0);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            if (t_chat[n] == null) continue;

            string zeile = string.Empty;
            // Lines are stored as "userId:text" and split only at the first colon, so the message
            // text may itself contain colons.
            string[] anteile = t_chat[n].text.Split(new char[] { ':' }, 2);

            // The user id is read again for every line; while it is empty, every line is drawn as
            // an empty label.
            my_id = quiz_main.user_id;
            if (my_id != string.Empty)
            {
                if (anteile[0] != string.Empty)
                {
                    // A user id part that is not a number makes int.Parse throw here.
                    int remote_uid = int.Parse(anteile[0]);

                    // The player's own lines are aligned left in myTextColor, and other players'
                    // lines are aligned right in otherTextColor.
                    if (remote_uid == int.Parse(my_id))
                    {
                        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                        GUI.skin.label.normal.textColor = myTextColor;
                    }
                    else
                    {
                        GUI.skin.label.alignment = TextAnchor.MiddleRight;
                        GUI.skin.label.normal.textColor = otherTextColor;
                    }
                    if (anteile.Length > 1) zeile = anteile[1];
                }
            }
            
            GUILayout.Label(zeile, new GUILayoutOption[] {   });
        }
        GUILayout.EndScrollView();
        GUI.BringWindowToFront(1);
    }
    
    private static void Show_Chat(bool zustand) 
    {
        chat_visible = zustand;
        // Infinity scrolls the view to the last line; GUILayout clamps it to the real content
        // height.
        if (zustand) scrollPosition.y = Mathf.Infinity;           
    }

    private static void Send_Chat_Msg(string was) 
    {
        // "#" and ";" are removed before URL-escaping the text.
        was = was.Replace("#", string.Empty);
        was = was.Replace(";", string.Empty);
        my_id = quiz_main.user_id;

        string urltxt = WWW.EscapeURL(was);

        // The reply is handled in Send, which reads new lines into t_chat when it reports ok=1.
        instance.StartCoroutine( Send("chat_msg", "quiz_chat.php?mode=chat_msg&id=" +  
            chat_id + "&user_id=" + my_id + "&pointer=" + my_pointer + "&text=" + urltxt) );

        scrollPosition.y = Mathf.Infinity;
    }

    /// <summary>
    /// Downloads quiz_url + was, joins the reply into one line in the shared data_return and then
    /// dispatches on modus. A network error only ends the coroutine, leaving data_return empty and
    /// t_chat unchanged.
    /// </summary>
    public static IEnumerator Send(string modus, string was)
    {
        chat_url = quiz_main.quiz_url;
        string url = chat_url + was;
        if (quiz_main.DEBUG_ON) Debug.Log(modus + "  url: " + url);
        data_return = string.Empty;
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/html; charset=utf-8");
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            if (quiz_main.DEBUG_ON) Debug.Log("WWW ERROR " + www.error + "  " + www.text + " modus: " + modus + " - " + was);
            yield break;
        }

        data_return = System.Text.UTF8Encoding.UTF8.GetString(www.bytes);
        data_return = data_return.Replace("\n", string.Empty);
        data_return = data_return.Replace("\r", string.Empty);
        if (quiz_main.DEBUG_ON) Debug.Log("return: " + data_return);

        // Both modes read new lines from the reply; a successful send also scrolls to the bottom.
        if (modus == "chat_msg" && Get_Data("ok=") == "1")
        {
            Make_Chat_Texte();
            scrollPosition.y = Mathf.Infinity;
        }

        if (modus == "get_chat" && Get_Data("ok=") == "1")
        {
            Make_Chat_Texte();
        }
    }

    private static void Make_Chat_Texte()
    {
        // A reply without start= or count= gives an empty string, which int.Parse rejects.
        int sta = int.Parse(Get_Data("start="));
        int anz = int.Parse(Get_Data("count="));
        if (sta < 0) sta = 0;
        if (anz < 0) anz = 0;
        // Enlarged so that index sta + anz fits: with start 600 and count 5 the buffer grows to
        // 606 slots.
        if (sta + anz >= t_chat.Length) System.Array.Resize(ref t_chat, sta + anz + 1);

        // The range is inclusive: start 10 and count 3 read txt10 through txt13, which is four
        // lines, and set chat_pointer to 13.
        for (int n = sta; n <= sta + anz; n++)
        {
            t_chat[n] = new c_chat();
            t_chat[n].text = Get_Data("txt" + n + "=");
        }
        chat_pointer = sta + anz;
        my_pointer = chat_pointer;

        // Adds count, not the number of lines read, which is one higher.
        if (!chat_visible) chat_notify += anz;
        else 
        {
            chat_notify = 0;
            scrollPosition.y = Mathf.Infinity;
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

    public class c_chat
    {
        public string text;
    }

 }
