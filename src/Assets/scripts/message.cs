/*
 * Shows a coloured banner across the top of the screen that slides down, holds, and slides back
 * up. Init sizes the banner to the screen width and one fifteenth of the screen height. Make sets
 * the text, the colour and the duration and starts the slide-in. Update moves the banner each
 * frame according to modus, and Draw renders it from an OnGUI pass.
 */
using UnityEngine;

public class AMSG : MonoBehaviour
{
    private static UnityEngine.Rect rectMsg;
    private static UnityEngine.Texture2D bmpMsg;

    private static string txtMsg;
    /// <summary>
    /// Absolute end time counted from Make, so the slide-in time is part of dauer.
    /// </summary>
    private static float show_timer;
    private static float roll_speed = 100f;
    /// <summary>
    /// 0 = hidden, 1 = sliding in or holding, 2 = sliding out.
    /// </summary>
    private static int modus;

    private static UnityEngine.Font fntMsg;
    
    private void Start()
    {
        fntMsg = Resources.Load("fonts/Impact") as Font;
    }

    private void Update()
    {
        // At 100 pixels per second, a banner 72 pixels high (on a 1080-pixel screen) takes 0.72 s
        // to slide in.
        if (modus == 1 && rectMsg.y < 0)
        {
            rectMsg.y += Time.deltaTime * roll_speed;
            if (rectMsg.y > 0) rectMsg.y = 0;
        }

        if (modus == 2 && rectMsg.y > -rectMsg.height)
        {
            rectMsg.y -= Time.deltaTime * roll_speed;
            if (rectMsg.y <= -rectMsg.height) 
            { 
                rectMsg.y = -rectMsg.height;
                modus = 0;
            }
        }

        if (Time.time > show_timer && modus == 1)
        {
            modus = 2;
        }
    }

    public static void Draw()
    {
        if (modus > 0)
        {
            // Font, size and colour are restored afterwards, but the label alignment stays at
            // MiddleCenter.
            Font old_font = GUI.skin.label.font;
            int old_size = GUI.skin.label.fontSize;
            Color old_color = GUI.skin.label.normal.textColor;
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.skin.label.normal.textColor = UnityEngine.Color.white;
            GUI.skin.label.font = fntMsg;
            GUI.skin.label.fontSize = (int)(rectMsg.height * 0.3f);
            GUI.DrawTexture(rectMsg, bmpMsg);
            GUI.Label(rectMsg, txtMsg);
            GUI.skin.label.font = old_font;
            GUI.skin.label.fontSize = old_size;
            GUI.skin.label.normal.textColor = old_color;
        }
    }

    public static void Init()
    {
        // AMSG
        float msgh = Screen.height / 15f;
        rectMsg = new Rect(0, 0, Screen.width, msgh);

        bmpMsg = new Texture2D(1, 1);
        bmpMsg.SetPixel(0, 0, new UnityEngine.Color(1f, 0f, 0f, 0.9f));
        bmpMsg.Apply();

    }

    /// <summary>
    /// "#" in the text becomes a line break; this relies on Init having set the banner height.
    /// </summary>
    public static void Make(string was, UnityEngine.Color col, float dauer=2f)
    {
        if (bmpMsg == null) bmpMsg = new Texture2D(1, 1);
        bmpMsg.SetPixel(0, 0, new Color(col.r, col.g, col.b, 0.9f));
        bmpMsg.Apply();

        rectMsg.y = -rectMsg.height;
        txtMsg = was;
        txtMsg = txtMsg.Replace("#", "\n");
        show_timer = UnityEngine.Time.time + dauer;
        modus = 1;
    }

}
