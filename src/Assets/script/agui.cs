/*
 * Builds an immediate-mode Unity GUI from comma-separated layout text and draws it every frame.
 * Init_GUI_Config finds a layout under the folder chosen in Awake, either as a Resources text
 * asset or as an external file read by coroutine. Make_GUI_Config then parses it line by line into
 * the shared static t_element array, scaling design coordinates to screen pixels and registering
 * buttons, inputs and scroll boxes with CONTROL. Layer 1 holds the base screen and layer 2 an
 * overlay dialog: Draw paints layer 1 only while no dialog is open, and DrawOverlay paints layer
 * 2. Update rebuilds both layers when the window size changes, steps frame animations and routes
 * mouse clicks. The lookup helpers at the end change or read elements by id after a layout is
 * built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// All layout state is static and shared; the one component instance exists so static code can
/// start coroutines through it.
/// </summary>
public class agui : MonoBehaviour {

	/// <summary>
	/// Set in Awake; the external-file loaders, the invite deletion request and match selection
	/// start their coroutines through it, so those paths need Awake to have run first.
	/// </summary>
	public static agui instance;

	/// <summary>
	/// Slot of the most recently parsed line in t_element. Make_GUI_Config increments it before
	/// every write, so the parser fills slots from 1 upward and slot 0 stays empty.
	/// </summary>
	static int gui_index;
	/// <summary>
	/// Screen size at the last check; Update compares it with the live size and rebuilds the layout
	/// when they differ.
	/// </summary>
	static Vector2 cur_resolution;

	/// <summary>
	/// Mouse delta of the latest mouse event Draw has seen.
	/// </summary>
	public static Vector2 mouse_move;

	/// <summary>
	/// Design-unit to pixel factors. Make_GUI_Config sets both to the same value per line: a
	/// portrait design uses the height factor and a landscape design the width factor, so elements
	/// keep their proportions.
	/// </summary>
	public static float scx, scy;
	/// <summary>
	/// Running content height, in pixels, of the scroll box Draw_ScrollBox is drawing; reset to
	/// zero at the start of each box and grown by every row.
	/// </summary>
	public static int 	h_scroll;

	/// <summary>
	/// When true, layout text and element images are read with WWW from an EXTERN/gui folder beside
	/// the application data instead of from Resources.
	/// </summary>
	public static bool extern_gui;
	static Texture2D extern_bmp;
	static string extern_text; 


	/// <summary>
	/// Name of the last requested layout with ".txt" appended; the help action strips the extension
	/// again to find the matching help text.
	/// </summary>
	public static string config_datei;
	/// <summary>
	/// Remembered by Init_GUI_Config for layer 1 so Update can reload the base screen after a
	/// resize.
	/// </summary>
	public static string last_config_datei;
	/// <summary>
	/// Remembered for layer 2 so Update can reload an open dialog on top of the rebuilt base
	/// screen.
	/// </summary>
	static string last_overlay_datei;


	/// <summary>
	/// Set by "font" layout lines; Draw puts them back on the label and text field skin after
	/// drawing its elements, so CONTROL.Draw and later GUI code use them.
	/// </summary>
	public static Font my_font_label, my_font_input;

	/// <summary>
	/// Badge texture and font for Draw_Info_Sticker, loaded in Awake; without the texture the
	/// sticker draws nothing.
	/// </summary>
	public static Texture2D	 bmpSticker;
	public static Font fntSticker;

	/// <summary>
	/// 1x1 textures built in Create_ScrollBox and stretched as cell backgrounds in scroll box rows.
	/// </summary>
	public static Texture2D bg_avatar;
	public static Texture2D bg_box;
	public static Texture2D bg_delete;
	public static Texture2D bg_add;

	/// <summary>
	/// Default font for scroll box boxes and buttons; an element's own font replaces it when the
	/// layout line gives one.
	/// </summary>
	public static Font fntScrollBox;
	public static int fntSizeScrollBox;

	/// <summary>
	/// Row background textures loaded in Start and shared by all scroll box lists; bg_empty reuses
	/// the grey row image.
	/// </summary>
	public static Texture2D	bg_zeile_weiss;
	public static Texture2D	bg_zeile_blau;
	public static Texture2D	bg_zeile_grau;
	public static Texture2D	bg_zeile_rot;
	public static Texture2D	bg_zeile_gruen;
	public static Texture2D	bg_empty;
	public static Texture2D	bg_pokal;
	public static Texture2D	bg_haken;
	public static Texture2D	bg_daumen_quer;
	public static Texture2D	bg_daumen_hoch;
	public static Texture2D	bg_daumen_runter;



	/// <summary>
	/// Scrollbar thumb image, shown only when a box's content is taller than the box.
	/// </summary>
	static Texture2D bmpSlider;

	/// <summary>
	/// Help elements (typ 101) are drawn and react to clicks only while this is true.
	/// </summary>
	static bool show_help=false;

	/// <summary>
	/// Resources folder prefix for layout files and element images, decided in Awake from platform
	/// and vendor.
	/// </summary>
	public static string 		gui_pfad="";
	/// <summary>
	/// akt_gui picks the entry of gui_string used as the starting folder name before the platform
	/// and vendor rules in Awake replace it; values past the end fall back to entry 0.
	/// </summary>
	public static string[]	gui_string=new string[] {"gui_mirevik","gui_1","gui_2"};
	public static int 			akt_gui=0;

	//##########################################

	// pro Gui-Layer 1000
	static int maxGUIElemente=1000;

	/// <summary>
	/// 100 rows with random avatars, recreated each time a scrollbox line is parsed.
	/// </summary>
	public static c_scrollbox[] t_scrollbox;

	/// <summary>
	/// Row record for t_scrollbox; this class fills only the avatar.
	/// </summary>
	public class c_scrollbox {
		public string 			data1;
		public string 			data2;
		public quiz_main.c_avatar 	avatar;
	}

	/// <summary>
	/// One slot per parsed layout line, shared by both layers; null slots are skipped everywhere.
	/// Drawing walks the slots in index order, so later lines paint over earlier ones. Combined
	/// lines of both layers, comment lines included, must fit within the array length or the write
	/// throws.
	/// </summary>
	public static c_element[] 		t_element;

	/// <summary>
	/// One parsed layout line. typ decides drawing and input: 1 button, 2 input, 3 image, 4 cover
	/// background, 5 label, 6 text, 10 font colour, 20 to 33 scroll lists, 99 particle effect, 100
	/// RSS toggle, 101 help, 110 frame animation, 120 Facebook action, and 0 for lines that only
	/// change settings.
	/// </summary>
	public class c_element {
		public string		id;

		/// <summary>
		/// Stays 0 for lines that only change settings (screen, resolution, GUI, bgcolor, font,
		/// groups) and for scrollbox kinds the parser doesn't know, so no draw branch matches them.
		/// </summary>
		public int			typ;			// 1=button 
		/// <summary>
		/// 1 for the base screen, 2 for the overlay dialog; Draw and DrawOverlay each draw only
		/// their own layer, and Destroy_Elemente clears one layer.
		/// </summary>
		public int			layer;

		/// <summary>
		/// Pixel rect after scaling and margin offset; click tests, images and scroll areas use it.
		/// </summary>
		public Rect			rect;
		public Texture2D	bmp1;
		public Texture2D	bmp2;

		/// <summary>
		/// Inner text rect: rect inset by left, top, right and bottom margins from the layout line.
		/// RSS elements instead use it as the feed area.
		/// </summary>
		public Rect			border;
		public Color		col;
		/// <summary>
		/// Alignment keyword read by Draw_Label and Draw_Text.
		/// </summary>
		public string		hor_pos;
		public string		text;
		/// <summary>
		/// Hides buttons, images, backgrounds and labels in Draw when false; Enable, Disable and
		/// SetDraw switch it.
		/// </summary>
		public bool			draw;
		/// <summary>
		/// Name from the enclosing begin_group line, or empty outside a group; Select uses it to
		/// deselect the other members.
		/// </summary>
		public string		group;
		public bool			selected;
		/// <summary>
		/// Already in pixels: the parser multiplies the layout's font size by scy.
		/// </summary>
		public int			fntSize;
		public Font			fnt;

		/// <summary>
		/// Scroll offset held across frames, because immediate-mode GUI returns the new position
		/// each draw.
		/// </summary>
		public Vector2		scrollPosition;
		/// <summary>
		/// Row height in design units; Draw_ScrollBox scales it by scy every frame.
		/// </summary>
		public float		h_zeile;
		/// <summary>
		/// Frame animation state for typ 110: current frame number 1..frames and the Time.time of
		/// the next step.
		/// </summary>
		public int			cur_frame, frames;
		public float		timer;
		/// <summary>
		/// Total content height of this box from the last draw, used to turn touch movement into
		/// scroll distance.
		/// </summary>
		public int			h_scroll;
	}

	// Start 

	static float 	base_width=480.0f, base_height=800.0f;
	/// <summary>
	/// Pixel margin that centres the design area on the other axis. With the default 480x800 design
	/// on a 1080x1920 screen: scy is 2.4, so randx = (1080 - 480*2.4)/2 = -36.
	/// </summary>
	public static float randx=0.0f;
	public static float randy=0.0f;

	/// <summary>
	/// Extra vertical pixel offset added to most elements parsed after a GUI line; each
	/// Make_GUI_Config call starts it at 0.
	/// </summary>
	public static float GUI_POS_Y=0.0f;

	/// <summary>
	/// Picks the layout folder through a chain of rules in which any later match replaces the
	/// earlier result, then allocates the element array and loads sticker assets. Example: web
	/// platform with vendor nerd first gets "gui_web" and is then replaced by "gui_mobile_nerd".
	/// </summary>
	void Awake() {

		instance=this;

		// Back to the default design size, since a "resolution" line in a previous layout may have
		// changed it.
		base_width=480.0f;
		base_height=800.0f;

		// NEU App kann mit GUI überschrieben werden
		akt_gui=PlayerPrefs.GetInt("akt_gui",0);
		akt_gui=0;
		if (akt_gui>gui_string.Length-1) akt_gui=0;
		gui_pfad=gui_string[akt_gui];


		// mobile ist default
		if 			(Screen.width>Screen.height) gui_pfad=gui_pfad+"_quer";

		// mach platform_specific
		if 			(quiz_main.my_platform==quiz_main.platform.steam) gui_pfad="STEAM_GUI";
		// The landscape "_quer" suffix added above survives only if none of the platform or vendor
		// rules below matches, because each of them replaces the whole path.
		if 			(quiz_main.my_platform==quiz_main.platform.web) gui_pfad="gui_web";

		// iOS, Android and Xbox start from the plain mobile folder; vendor rules below may refine
		// it.
		if 			(quiz_main.my_platform==quiz_main.platform.ios) gui_pfad="gui_mobile";
		if 			(quiz_main.my_platform==quiz_main.platform.android) gui_pfad="gui_mobile";
		if 			(quiz_main.my_platform==quiz_main.platform.xbox) gui_pfad="gui_mobile";

		// Web Sellania
		if 			(quiz_main.my_platform==quiz_main.platform.web && quiz_main.my_vendor==quiz_main.vendor.sellania) gui_pfad="gui_mobile_sellania";

		// MOBILE SellaNia
		if 			(quiz_main.my_platform==quiz_main.platform.ios || quiz_main.my_platform==quiz_main.platform.android) {
			// On iOS and Android the mirevik, xoxo and nerd rules below come later in the chain,
			// so for those vendors they decide the result.
			if 		(quiz_main.my_vendor==quiz_main.vendor.sellania) gui_pfad="gui_mobile_sellania";
		}
			

		// IOS Default
		if (quiz_main.my_platform==quiz_main.platform.ios || 
			quiz_main.my_platform==quiz_main.platform.android || 
			quiz_main.my_platform==quiz_main.platform.facebook) {
			// Facebook is included here, so this vendor also gets the mobile folder on that
			// platform.
			if 	(quiz_main.my_vendor==quiz_main.vendor.mirevik) gui_pfad="gui_mobile_mirevik";
		}

		// IOS XOXO
		if (quiz_main.my_platform==quiz_main.platform.ios || quiz_main.my_platform==quiz_main.platform.android) {
			if 		 (quiz_main.my_vendor==quiz_main.vendor.xoxo) gui_pfad="gui_mobile_xoxo";
		}

		// IOS NERD
		if (quiz_main.my_platform==quiz_main.platform.ios || quiz_main.my_platform==quiz_main.platform.android) {
			if 		 (quiz_main.my_vendor==quiz_main.vendor.nerd) gui_pfad="gui_mobile_nerd";
		}

		// XBOX SellaNia
		if (quiz_main.my_platform==quiz_main.platform.xbox && quiz_main.my_vendor==quiz_main.vendor.sellania) gui_pfad="gui_xbox_sellania";


		// Web Nerd
		if (quiz_main.my_platform==quiz_main.platform.web && quiz_main.my_vendor==quiz_main.vendor.nerd) gui_pfad="gui_mobile_nerd";
		// Vendor-only rules come last and ignore the platform, so these two vendors get their own
		// folder everywhere.
		if (quiz_main.my_vendor==quiz_main.vendor.heute_at) gui_pfad="gui_heute.at";
		if (quiz_main.my_vendor==quiz_main.vendor.history) gui_pfad="gui_history";


		if (quiz_main.DEBUG_ON) Debug.Log("aguiAwake() "+gui_pfad);

		// Stores the index so the next start and Init_GUI_Config read the same value.
		PlayerPrefs.SetInt("akt_gui",akt_gui);

		// Allocated here so Update and Draw can walk the array before the first layout is loaded.
		t_element=new c_element[maxGUIElemente];

		bmpSticker=Resources.Load("gfx/info_sticker") as Texture2D;
		bmpSlider=Resources.Load("gfx/slider") as Texture2D;
		fntSticker=Resources.Load("fonts/KBold") as Font;

		// Stores the current size so Update's resize check stays quiet until the window really
		// changes.
		cur_resolution=new Vector2(Screen.width,Screen.height);
	}

	/// <summary>
	/// Loads the row textures used by the scroll box lists, then initialises CONTROL.
	/// </summary>
	void Start() {

		if (quiz_main.DEBUG_ON) Debug.Log("agui Start() BEGIN");

		bg_zeile_weiss	=Resources.Load("gfx/gui_zeile_weiss") as Texture2D;
		bg_zeile_blau		=Resources.Load("gfx/gui_zeile_blau") as Texture2D;
		bg_zeile_grau		=Resources.Load("gfx/gui_zeile_grau") as Texture2D;
		bg_zeile_rot		=Resources.Load("gfx/gui_zeile_rot") as Texture2D;
		bg_zeile_gruen	=Resources.Load("gfx/gui_zeile_gruen") as Texture2D;
		bg_pokal				=Resources.Load("fx/flag_finale") as Texture2D;
		bg_haken				=Resources.Load("gfx/haken") as Texture2D;
		bg_daumen_quer	=Resources.Load("gfx/daumen_quer") as Texture2D;
		bg_daumen_hoch	=Resources.Load("gfx/daumen_hoch") as Texture2D;
		bg_daumen_runter=Resources.Load("gfx/daumen_runter") as Texture2D;
		bg_empty				=Resources.Load("gfx/gui_zeile_grau") as Texture2D;

		// Runs after the textures are set, so CONTROL can be initialised with the GUI assets in
		// place.
		CONTROL.Init();
		if (quiz_main.DEBUG_ON) Debug.Log("agui Start() END");
	}
	
	/// <summary>
	/// Per frame: rebuild on resize, advance frame animations, apply touch scrolling, let CONTROL
	/// update, then handle a left click on the action elements.
	/// </summary>
	public static void Update() {
	
		// Debug aid: pressing r zeroes the stored size, which forces the rebuild below on the same
		// frame.
		if (quiz_main.DEBUG_ON && Input.GetKeyDown("r")) cur_resolution=Vector2.zero;
		if (cur_resolution!=new Vector2(Screen.width,Screen.height)) {
			if (quiz_main.DEBUG_ON) Debug.Log("RESIZE WINDOW: "+Screen.width+" "+Screen.height);
			cur_resolution=new Vector2(Screen.width,Screen.height);
			// die Basis als Ebene 1, ein offener Dialog darüber als Ebene 2 (die Basis kann _chat laden)
			string overlay=last_overlay_datei;
			// A layer-1 load allocates a fresh t_element, dropping the dialog's slots, so the
			// dialog layout remembered before is loaded again on top when a dialog is open.
			Init_GUI_Config(last_config_datei);
			if (quiz_main.anDialog) Init_GUI_Config(overlay,2);
		}

		if (t_element==null) return;

		for (int i=0;i<t_element.Length;i++) {

			if (t_element[i]==null) continue;

			// Steps a frame animation every 0.1 s through frames 1..frames. Example: frames 3
			// shows 1, 2, 3, 1, and so on.
			if (t_element[i].typ==110) {
				if (Time.time>t_element[i].timer) {
					t_element[i].cur_frame++;
					if (t_element[i].cur_frame>t_element[i].frames) t_element[i].cur_frame=1;
					// Each step loads its frame from Resources by name: text "spin" with frame 2
					// loads "gfx/spin2".
					t_element[i].bmp1=Resources.Load("gfx/"+t_element[i].text+t_element[i].cur_frame) as Texture2D;
					t_element[i].timer=Time.time+0.1f;
				}
			}


			// Called for every element; it returns at once for types outside the scroll lists.
			Update_ScrollBox(i);
		}

		CONTROL.Update();


		// Only RSS (100), help (101) and Facebook (120) elements take clicks here, and the first
		// one under the mouse in slot order wins. Buttons, inputs and lists handle their own input
		// through GUI controls and CONTROL.
		if (Input.GetKeyDown("mouse 0")) {
			int auswahl=-1;

			for (int i=0;i<t_element.Length;i++) {

				if (t_element[i]==null) continue;

				if (utils.MausRect(t_element[i].rect)) {
					if (t_element[i].typ==100 || t_element[i].typ==101 || t_element[i].typ==120) {
						auswahl=i;
						if (quiz_main.DEBUG_ON) Debug.Log("auswahl: "+auswahl);
						break;
					}
				}
			}


			if (auswahl>=0) {

				// RSS 
				if (t_element[auswahl].typ==100) {
					if (quiz_main.DEBUG_ON) Debug.Log("Select RSS Klick");
					// Flips the toggle: off hides the feed; on loads the feed into the element's
					// border the first time and afterwards just shows it again.
					t_element[auswahl].selected=!t_element[auswahl].selected;
					if (!t_element[auswahl].selected) {
						ARSS.Show(false);
					}
					else if (!ARSS.RSS_OK) {
						// Only these two vendors have a feed; for any other vendor switching on
						// loads nothing.
						if (quiz_main.my_vendor==quiz_main.vendor.mirevik) ARSS.Init_RSS("www.feed-one.example/de_1/fussball/rss.xml",t_element[auswahl].border);
						if (quiz_main.my_vendor==quiz_main.vendor.heute_at) ARSS.Init_RSS("www.feed-two.example/storage/rss/rss/news.xml",t_element[auswahl].border);
					}
					else {
						ARSS.Show(true);
					}
				}


				// HELP
				if (t_element[auswahl].typ==101 && show_help) {
					if (quiz_main.DEBUG_ON) Debug.Log("HELP");
					// Opens dialog 100 with the help name stored in text, which is the layout file
					// name.
					if (!t_element[auswahl].selected) {
						quiz_main.Init_Dialog(100,t_element[auswahl].text);
					}
				}

				// FACEBOOK
				if (t_element[auswahl].typ==120) {
					if (quiz_main.DEBUG_ON) Debug.Log("FACEBOOK Action");
				}

                // Scroll
				if (t_element[auswahl].typ>=20 && t_element[auswahl].typ<=29) {
					if (quiz_main.DEBUG_ON) Debug.Log("Klick: ScrollBox");
					Update_ScrollBox(auswahl);
				}
			}
		}		
	}

	/// <summary>
	/// GUI.skin is global, and Draw_Label changes the label border and padding, so each draw pass
	/// first zeroes the label offsets.
	/// </summary>
	static void GUI_Reset () {
		GUI.skin.label.border=new RectOffset(0,0,0,0);
		GUI.skin.label.margin=new RectOffset(0,0,0,0);
		GUI.skin.label.padding=new RectOffset(0,0,0,0);
		GUI.skin.label.overflow=new RectOffset(0,0,0,0);
	}

	public static void Draw() {

		Event e=Event.current;
		// Captured before the early returns so the delta is updated even while a dialog hides the
		// base layer.
		if (e.isMouse) mouse_move=e.delta;

		if (t_element==null) return;

		// While a dialog is open the base layer is not drawn at all; DrawOverlay draws the
		// dialog's layer 2 elements.
		if (quiz_main.anDialog) return;

		GUI_Reset();

		for (int i=0;i<t_element.Length;i++)   {
			if (t_element[i]==null) continue;

			if (t_element[i].layer!=1) continue;

			// BUTTON 1
			if (t_element[i].typ==1 && t_element[i].draw==true)	{
				// The "_on" image appears only while selected and only if that image was found.
				if (t_element[i].selected==true && t_element[i].bmp2!=null) {
					GUI.DrawTexture(t_element[i].rect,t_element[i].bmp2);
				}
				else {
					GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
				}

				// Colour, size and font are written to the shared label skin per button, so each
				// button overrides whatever the previous element left.
				GUI.skin.label.normal.textColor=t_element[i].col;
				GUI.skin.label.fontSize=t_element[i].fntSize;
				GUI.skin.label.font=t_element[i].fnt;
				GUI.skin.label.alignment=TextAnchor.MiddleCenter;
				GUI.Label(t_element[i].border,t_element[i].text);
			}

			// BACKGROUND 2
			if (t_element[i].typ==2 && t_element[i].draw==true)	{
				GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
			}

			// IMAGE 
			if (t_element[i].typ==3 && t_element[i].draw==true && t_element[i].bmp1!=null)	{
				GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
			}

			// BACKGROUND YT
			if (t_element[i].typ==4 && t_element[i].draw==true)	{
				GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
			}


			// TEXT COLOR
			if (t_element[i].typ==10) {
				// Font colour elements also draw their own text, which is empty unless SetText has
				// filled it.
				GUI.skin.label.normal.textColor=t_element[i].col;
				GUI.skin.label.fontSize=t_element[i].fntSize;
				GUI.skin.label.font=t_element[i].fnt;
				GUI.Label(t_element[i].border,t_element[i].text);
			}

			// LABEL
			if (t_element[i].typ==5 && t_element[i].draw==true)	{
				Draw_Label(i);	
			}

			// Textfield
			if (t_element[i].typ==6 && t_element[i].draw==true)	{
				Draw_Text(i);	
			}
			
			// ScrollBox
			if (t_element[i].typ>=20 && t_element[i].typ<=40)	Draw_ScrollBox(i);


			// ANIM 
			if (t_element[i].typ==99) {
				// The particle background is drawn at the point of this line in slot order, so
				// elements from earlier lines end up under it.
				fx.Draw_HG();
			}


			// RSS
			if (t_element[i].typ==100) 	{
				GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
			}

			// HELP
			if (t_element[i].typ==101 && show_help) 	{
				GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
			}

			// FACEBOOK
			if (t_element[i].typ==120) 	{
				GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
			}

			// ANIM BUTTON
			if (t_element[i].typ==110 && t_element[i].bmp1!=null) 	{
				GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
			}


		}


		// Restores the fonts from "font" lines, which per-element drawing may have replaced on the
		// skin.
		if (my_font_label!=null) 	GUI.skin.label.font=my_font_label;
		if (my_font_input!=null) 	GUI.skin.textField.font=my_font_input;

		CONTROL.Draw();
	}

	/// <summary>
	/// Draws layer 2 in the same way as Draw, except that labels and text fields ignore the draw
	/// flag and font colour elements only set the label colour. Unlike Draw, it does not check for
	/// a null array.
	/// </summary>
	public static void DrawOverlay() {

		GUI_Reset();

		for (int i=0;i<t_element.Length;i++)   {
			if (t_element[i]==null) continue;

			if (t_element[i].layer!=2) continue;

			// BUTTON 1
			if (t_element[i].typ==1 && t_element[i].draw==true)	{
				if (t_element[i].selected==true && t_element[i].bmp2!=null) {
					GUI.DrawTexture(t_element[i].rect,t_element[i].bmp2);
				}
				else {
					GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
				}
				GUI.skin.label.normal.textColor=t_element[i].col;
				GUI.skin.label.fontSize=t_element[i].fntSize;
				GUI.skin.label.font=t_element[i].fnt;
				GUI.skin.label.alignment=TextAnchor.MiddleCenter;
				GUI.Label(t_element[i].border,t_element[i].text);
			}

			// BACKGROUND 2
			if (t_element[i].typ==2 && t_element[i].draw==true)	{
				GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
			}

			// IMAGE 
			if (t_element[i].typ==3 && t_element[i].draw==true && t_element[i].bmp1!=null)	{
				GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
			}

			// BACKGROUND YT
			if (t_element[i].typ==4 && t_element[i].draw==true)	{
				GUI.DrawTexture(t_element[i].rect,t_element[i].bmp1);
			}

			// LABEL
			if (t_element[i].typ==5)	{
				Draw_Label(i);	
			}

			// Textfield
			if (t_element[i].typ==6)	{
				Draw_Text(i);	
			}


			// TEXT COLOR
			if (t_element[i].typ==10) {
				// Only sets the shared label colour; later labels in this pass set their own
				// colour.
				GUI.skin.label.normal.textColor=t_element[i].col;
			}

			// ScrollBox
			if (t_element[i].typ>=20 && t_element[i].typ<=40)	Draw_ScrollBox(i);

			// ANIM 
			if (t_element[i].typ==99) {
				fx.Draw_HG();
			}

		}
		CONTROL.Draw();

	}

	/// <summary>
	/// Loads the layout named datei into layer ebene (1 base, 2 overlay), preferring a
	/// device-specific variant, from Resources or from the external folder.
	/// </summary>
	static public void Init_GUI_Config(string datei,int ebene=1) {
		if (quiz_main.DEBUG_ON) Debug.Log("Init_GUI_Config() "+datei+" "+ebene);

		// Remembered so Update can rebuild after a resize.
		if (ebene==1) last_config_datei=datei; else last_overlay_datei=datei;
		config_datei=datei+".txt";

		akt_gui=PlayerPrefs.GetInt("akt_gui",0);

		string txt="";

		// With device string D, the variant "datei_D" in the GUI folder is used when it exists,
		// otherwise the plain name is used.
		string tmp=datei+"_"+quiz_main.DEVICE_STRING;
		// Siehe ob es device_specific config gibt
		TextAsset bindata=Resources.Load(gui_pfad+"/"+tmp) as TextAsset;
		if (bindata!=null) {
			datei=tmp;
		}

		// Resources Ordner muss am Ende sein
        if(gui_pfad.Substring(gui_pfad.Length-1,1)=="/")
        {
            gui_pfad=gui_pfad.Substring(0,gui_pfad.Length);
        }

		// Siehe ob Extern
		if (extern_gui==true) {
			// The external load runs as a coroutine, so elements appear only after the file has
			// arrived, not on return.
			instance.StartCoroutine(Load_Extern_Text(datei+".txt",ebene));
		}
		else {
			// When the resource is missing nothing is parsed and the existing elements stay in
			// place.
			bindata=Resources.Load(gui_pfad+"/"+datei) as TextAsset;
			if (bindata!=null) {
				txt=bindata.text;
				Make_GUI_Config(txt,ebene);
			}
		}
	}


	/// <summary>
	/// Parses layout text into elements. Layer 1 restarts at slot 0, recomputes scale and margins
	/// and clears effects and chat. Layer 2 continues after the current elements, first stepping
	/// gui_index back over trailing empty slots, so slots freed by Destroy_Elemente for a closed
	/// overlay are reused.
	/// </summary>
	static public void Make_GUI_Config(string txt,int ebene=1)	{

		if (ebene==1) {
			gui_index=0;
			scx=Screen.width/base_width;
			scy=Screen.height/base_height;
			randx=0.0f;
			randy=0.0f;
			if (quiz_main.DEBUG_ON) Debug.Log("base_width: "+base_width+" base_height: "+base_height);
			// Margins centre the design area along the longer screen axis. Example: 480x800 design
			// on 960x1600 gives scx and scy 2, so randx = (960 - 960)/2 = 0.
			if (base_width<base_height) 
				randx=(Screen.width-(base_width*scy))/2.0f;
			else 
				randy=(Screen.height-(base_height*scx))/2.0f;
				
			// Particle effects and chat are reset only for a base load; a dialog keeps them.
			fx.Reset();
			ACHAT.Reset();
		}
		// Overlay: die Plätze eines geschlossenen Overlays wieder nutzen
		else while (gui_index>0 && t_element[gui_index]==null) gui_index--;

		string group="";

		GUI_POS_Y=0.0f;

		// MAKRO HIN	//
		if (ebene==1) {
			// The "_makro" text is appended only to base layouts.
			TextAsset mybin=Resources.Load(gui_pfad+"/"+"_makro") as TextAsset;
			if (mybin!=null) {
				txt=txt+mybin;
			}
		}
		// Every line is one element; fields are comma-separated with no quoting, so values cannot
		// contain commas.
		string[] txtzeile=txt.Split('\n');

		//##########################################################

		if (ebene==1) {
			// A new array per base load discards every element of both layers.
			t_element=new c_element[maxGUIElemente];
		}

		if (ebene==1) {
			// CONTROL gets the line count as an upper bound for the elements it will register.
			CONTROL.Reset_Elements(txtzeile.Length);
		}


		for (int i=0;i<txtzeile.Length;i++) {

			// Incremented before the comment check, so a comment line still uses up a slot, which
			// stays empty.
			gui_index++;
			// The switch key is the first field up to its first underscore, while the id is the
			// whole first field: "button_ok" is parsed as a button with id "button_ok".
			string[] wert=txtzeile[i].Split(',');
			string[] teilwert=wert[0].Split('_');

			// A line with "//" anywhere in it is skipped entirely, not just its tail.
			if (txtzeile[i].IndexOf("//")>=0) continue;

			// Runs per line because a "resolution" line can switch the design orientation part way
			// through the file.
			if (base_width<base_height) scx=scy; else scy=scx;


			// Every non-comment line gets an element, including settings lines, which keep typ 0
			// and are never drawn.
			t_element[gui_index]=new c_element();
			t_element[gui_index].layer=ebene;

			switch (teilwert[0]) {

			// Bildschirm
			case "screen":
				// "screen,w,h" resizes the desktop window; other platforms ignore it.
				int w=int.Parse(wert[1]);
				int h=int.Parse(wert[2]);
				Set_App_Resolution(w,h);
				break;

			case "resolution":
				// Changes the design size and margins only for the lines that follow.
				base_width=int.Parse(wert[1]);
				base_height=int.Parse(wert[2]);
				scx=Screen.width/base_width;
				scy=Screen.height/base_height;
				randx=0.0f;
				randy=0.0f;
				if (base_width<base_height) 
					randx=(Screen.width-(base_width*scy))/2.0f;
				else 
					randy=(Screen.height-(base_height*scx))/2.0f;
				break;

			// TOP cancels the vertical margin, so following elements are positioned from the real
			// top edge; BOTTOM doubles it; MOVE_Y sets an offset in design units.
			case "GUI":
				switch (wert[1]) {
				case "RESET":
					GUI_POS_Y=0.0f;
					break;
				case "TOP":
					GUI_POS_Y=-1.0f*randy;
					break;
				case "BOTTOM":
					GUI_POS_Y=1.0f*randy;
					break;
				case "MOVE_Y":
					// Example: MOVE_Y,50 with scy 2 shifts the following elements down 100 pixels.
					GUI_POS_Y=((int)(float.Parse(wert[2])*scy));
					break;

				}
				break;


			// ACTION 
			case "action":
				// Action lines carry a sub-kind in field 1 and, except for anim, x, y, width and
				// height in fields 2 to 5 and an image name in field 6.
				switch(wert[1]) {

				// RSS
				case "rss":
					t_element[gui_index].rect=new Rect((int.Parse(wert[2])*scx)+randx,(int.Parse(wert[3])*scy)+randy+GUI_POS_Y,int.Parse(wert[4])*scx,int.Parse(wert[5])*scy);
					t_element[gui_index].bmp1=Load_Element(wert[6],gui_index,1);
					// BOTTOM sets the feed area to a full-width strip 100 design units high at the
					// screen bottom; otherwise the area stays an empty rect.
					if (wert[7]=="BOTTOM") {
						t_element[gui_index].border=new Rect(0,Screen.height-100.0f*scy,Screen.width,100.0f*scy);
					}
					t_element[gui_index].typ=100;
					t_element[gui_index].draw=true;
					t_element[gui_index].group=group;
					t_element[gui_index].selected=false;
					// Moves an already loaded feed to the new layout's area.
					if (ARSS.RSS_OK) ARSS.rectRSS=t_element[gui_index].border;
					// ON starts the toggle selected and loads the feed right away.
					if (wert[8]=="ON") {
						ARSS.Show(false);
						t_element[gui_index].selected=true;
						if (quiz_main.my_vendor==quiz_main.vendor.mirevik) ARSS.Init_RSS("www.feed-one.example/de_1/fussball/rss.xml",t_element[gui_index].border);
						if (quiz_main.my_vendor==quiz_main.vendor.heute_at) ARSS.Init_RSS("www.feed-two.example/storage/rss/rss/news.xml",t_element[gui_index].border);
					}
					break;

				// HELP
				case "help":
					// The help text is looked up under the current language by layout name,
					// without ".txt".
					t_element[gui_index].text=config_datei;
					t_element[gui_index].text=t_element[gui_index].text.Replace(".txt","");

					TextAsset mydata=Resources.Load("_LOCA/"+LANG.lang_pfad+"/help/"+t_element[gui_index].text) as TextAsset;
					// Without help text the element is hidden and the rest of the line is skipped,
					// leaving typ 0.
					if (mydata==null) {
						t_element[gui_index].draw=false;
						continue;
					}

					t_element[gui_index].rect=new Rect((int.Parse(wert[2])*scx)+randx,(int.Parse(wert[3])*scy)+randy+GUI_POS_Y,int.Parse(wert[4])*scx,int.Parse(wert[5])*scy);
					t_element[gui_index].bmp1=Load_Element(wert[6],gui_index,1);
					t_element[gui_index].typ=101;
					t_element[gui_index].draw=true;
					t_element[gui_index].group=group;
					t_element[gui_index].selected=false;
					break;

				// CHAT
				case "chat":
					// Only passes the scaled rect to the chat; no element is drawn for it here.
					Rect mycrect=new Rect((int.Parse(wert[2])*scx)+randx,(int.Parse(wert[3])*scy)+randy+GUI_POS_Y,int.Parse(wert[4])*scx,int.Parse(wert[5])*scy);
					ACHAT.Init_Chat(mycrect);
					break;

				// AD
				case "ad":
					Rect mydrect=new Rect((int.Parse(wert[2])*scx)+randx,(int.Parse(wert[3])*scy)+randy+GUI_POS_Y,int.Parse(wert[4])*scx,int.Parse(wert[5])*scy);
					break;

				// ANIM
				case "anim":
					// Format: anim name, x, y, w, h, frame count; frames load as "gfx/" + name +
					// number in Update.
					t_element[gui_index].text=wert[2];
					t_element[gui_index].rect=new Rect((int.Parse(wert[3])*scx)+randx,(int.Parse(wert[4])*scy)+randy+GUI_POS_Y,int.Parse(wert[5])*scx,int.Parse(wert[6])*scy);
					t_element[gui_index].frames=int.Parse(wert[7]);
					t_element[gui_index].typ=110;
					t_element[gui_index].cur_frame=1;
					break;
					

				// FACEBOOK
				case "facebook_stat":
					t_element[gui_index].rect=new Rect((int.Parse(wert[2])*scx)+randx,(int.Parse(wert[3])*scy)+randy+GUI_POS_Y,int.Parse(wert[4])*scx,int.Parse(wert[5])*scy);
					t_element[gui_index].bmp1=Load_Element(wert[6],gui_index,1);
					// Clicks on either Facebook element are only logged by Update; the stored text
					// tells them apart.
					t_element[gui_index].text	="stat";
					t_element[gui_index].typ	=120;
					t_element[gui_index].draw	=true;
					t_element[gui_index].group	=group;
					t_element[gui_index].selected=false;
					break;

				case "facebook_achievements":
					t_element[gui_index].rect	=new Rect((int.Parse(wert[2])*scx)+randx,(int.Parse(wert[3])*scy)+randy+GUI_POS_Y,int.Parse(wert[4])*scx,int.Parse(wert[5])*scy);
					t_element[gui_index].bmp1	=Load_Element(wert[6],gui_index,1);
					t_element[gui_index].text	="achievements";
					t_element[gui_index].typ	=120;
					t_element[gui_index].draw	=true;
					t_element[gui_index].group	=group;
					t_element[gui_index].selected=false;
					break;
					
				}
				break;


			// BUTTON 
			case "button":
				// Format: id, x, y, w, h, image, left, top, right, bottom insets, then optional
				// hex colour, font size, font and localisation key.
				t_element[gui_index].id=wert[0];
				t_element[gui_index].typ=1;						// 1 für button 
				t_element[gui_index].rect=new Rect((int.Parse(wert[1])*scx)+randx,(int.Parse(wert[2])*scy)+randy+GUI_POS_Y,int.Parse(wert[3])*scx,int.Parse(wert[4])*scy);
				t_element[gui_index].bmp1=Load_Element(wert[5],gui_index,1);
				// The "_on" image is loaded from the same name plus "_on" and shown while
				// selected.
				t_element[gui_index].bmp2=Load_Element(wert[5]+"_on",gui_index,2);
				// Inset example at scale 1: rect x 10, width 100 with insets 5, 2, 5, 2 gives
				// border x 15, y + 2, width 90, height reduced by 4.
				t_element[gui_index].border=t_element[gui_index].rect;	
				t_element[gui_index].border.x+=int.Parse(wert[6])*scx;
				t_element[gui_index].border.y+=int.Parse(wert[7])*scy;
				t_element[gui_index].border.width-=(int.Parse(wert[8])*scx)+(int.Parse(wert[6])*scx);
				t_element[gui_index].border.height-=(int.Parse(wert[9])*scy)+(int.Parse(wert[7])*scy);
				// Colour, size, font and text are read only if the line has that many fields; '#'
				// in the localised text becomes a line break.
				if (wert.Length>10) t_element[gui_index].col=HexToColor(wert[10]);
				if (wert.Length>11) t_element[gui_index].fntSize=(int)(float.Parse(wert[11])*scy);
				if (wert.Length>12) t_element[gui_index].fnt=Resources.Load("fonts/"+wert[12]) as Font;
				if (wert.Length>13) {
					t_element[gui_index].text=LANG._LOCA(wert[13]);
					t_element[gui_index].text=t_element[gui_index].text.Replace("#","\n");
				}
				t_element[gui_index].draw=true;
				t_element[gui_index].group=group;
				t_element[gui_index].selected=false;
				// Registers the button with CONTROL under its layer.
				CONTROL.Init_Element("button",t_element[gui_index].id,t_element[gui_index].rect,ebene);
				break;

			// INPUT 
			case "input":
				t_element[gui_index].id=wert[0];
				t_element[gui_index].typ=2;						// 2 für input
				// Input rects take no GUI_POS_Y offset, unlike most other element types.
				t_element[gui_index].rect=new Rect((int.Parse(wert[1])*scx)+randx,(int.Parse(wert[2])*scy)+randy,int.Parse(wert[3])*scx,int.Parse(wert[4])*scy);
				t_element[gui_index].bmp1=Load_Element(wert[5],gui_index,1);
				t_element[gui_index].border=new Rect(0,0,0,0);
				if (wert.Length>6) {
					t_element[gui_index].border=t_element[gui_index].rect;	
					t_element[gui_index].border.x+=int.Parse(wert[6])*scx;
					t_element[gui_index].border.y+=int.Parse(wert[7])*scy;
					t_element[gui_index].border.width-=(int.Parse(wert[8])*scx)+(int.Parse(wert[6])*scx);
					t_element[gui_index].border.height-=(int.Parse(wert[9])*scy)+(int.Parse(wert[7])*scy);
				}
				if (wert.Length>10) t_element[gui_index].col=HexToColor(wert[10]);
				// Fields 11 and 12 are read without a length check, so an input line needs at
				// least 13 fields.
				t_element[gui_index].fntSize=(int)(float.Parse(wert[11])*scy);
				t_element[gui_index].fnt=Resources.Load("fonts/"+wert[12]) as Font;
				t_element[gui_index].draw=true;
				t_element[gui_index].group=group;
				t_element[gui_index].selected=false;
				CONTROL.Init_Element("input",t_element[gui_index].id,t_element[gui_index].rect,ebene);
				break;

			// IMAGE 
			case "img":
				t_element[gui_index].id=wert[0];
				t_element[gui_index].typ=3;						// 3 für Background mit gegebener Auflösung
				// Format: id, x, y, w, h, image, then either a SCALE keyword or four text insets.
				t_element[gui_index].rect=new Rect(int.Parse(wert[1])*scx+randx,int.Parse(wert[2])*scy+randy+GUI_POS_Y,int.Parse(wert[3])*scx,int.Parse(wert[4])*scy);
				t_element[gui_index].bmp1=Load_Element(wert[5],gui_index,1);
				t_element[gui_index].border=new Rect(0,0,0,0);
				if (wert.Length>6) {

					// Keeps the design aspect at full screen width: a 480x240 design rect on a
					// 1080 wide screen becomes 1080x540 at the top.
					if (wert[6]=="SCALE_WIDTH_TOP") {
						float bg=t_element[gui_index].rect.width/t_element[gui_index].rect.height;
						t_element[gui_index].rect.width=Screen.width;
						t_element[gui_index].rect.height=Screen.width/bg;
						t_element[gui_index].rect.x=0;
						t_element[gui_index].rect.y=0;
					}
					else if (wert[6]=="SCALE_WIDTH_BOTTOM") {
						float bg=t_element[gui_index].rect.width/t_element[gui_index].rect.height;
						t_element[gui_index].rect.width=Screen.width;
						t_element[gui_index].rect.height=Screen.width/bg;
						t_element[gui_index].rect.x=0;
						t_element[gui_index].rect.y=Screen.height-t_element[gui_index].rect.height;
					}
					else {
						// Any other field 6 is taken as the left inset of four.
						t_element[gui_index].border=t_element[gui_index].rect;	
						t_element[gui_index].border.x+=int.Parse(wert[6])*scx;
						t_element[gui_index].border.y+=int.Parse(wert[7])*scy;
						t_element[gui_index].border.width-=(int.Parse(wert[8])*scx)+(int.Parse(wert[6])*scx);
						t_element[gui_index].border.height-=(int.Parse(wert[9])*scy)+(int.Parse(wert[7])*scy);
					}
				}
				t_element[gui_index].draw=true;
				t_element[gui_index].group=group;
				t_element[gui_index].selected=false;
				break;

			// BACKGROUND YT
			case "background":
				t_element[gui_index].id=wert[0];
				t_element[gui_index].typ=4;						// 4 für Background mit festem Moovie-Format
				t_element[gui_index].bmp1=Load_Element(wert[1],gui_index,1);
				// Cover fit: the image fills the screen on both axes, keeping the aspect from
				// fields 2 and 3.
				float wid=float.Parse(wert[2]);
				float he=float.Parse(wert[3]);
				float wim=wid/he;

				string align_hor=wert[4];
				string align_vert=wert[5];

				float x=0.0f,y=0.0f,tmp1,tmp2;
				// Starts at full width; if the height falls short of the screen, height is raised
				// to full height instead. Example 16:9 on 1080x1920: 1080x607.5 is too short, so
				// 3413x1920.
				tmp1=Screen.width;
				tmp2=Screen.width/wim;

				if (tmp2<Screen.height) {
					tmp2=Screen.height;
					tmp1=tmp2*wim;
				}

				// Unknown alignment keywords leave the offset at 0; centre on that 3413 wide image
				// gives x = (1080 - 3413.3)/2, about -1167.
				switch (align_hor) {
				case "left":
					x=0.0f;
					break;
				case "center":
					x=(Screen.width-tmp1)/2.0f;
					break;
				case "right":
					x=Screen.width-tmp1;
					break;
				}
				switch (align_vert) {
				case "top":
					y=0.0f;
					break;
				case "middle":
					y=(Screen.height-tmp2)/2.0f;
					break;
				case "bottom":
					y=Screen.height-tmp2;
					break;
				}

				// Position and size are truncated to whole pixels.
				t_element[gui_index].rect=new Rect ((int)x,(int)y,(int)tmp1,(int)tmp2);
				t_element[gui_index].border=new Rect(0,0,0,0);
				t_element[gui_index].draw=true;
				t_element[gui_index].group=group;
				t_element[gui_index].selected=false;
				break;

			// LABEL 
			case "label":
				t_element[gui_index].id=wert[0];
				t_element[gui_index].typ=5;						// 5 für Label
				// Format: id, x, y, w, h, image, alignment, hex colour, font size, font, optional
				// localisation key.
				t_element[gui_index].rect=new Rect((int.Parse(wert[1])*scx)+randx,(int.Parse(wert[2])*scy)+randy+GUI_POS_Y,int.Parse(wert[3])*scx,int.Parse(wert[4])*scy);
				t_element[gui_index].bmp1=Load_Element(wert[5],gui_index,1);
				t_element[gui_index].hor_pos=wert[6];					// LEFT_UPPER, LEFT_LOWER, MIDDLE, RIGHT
				t_element[gui_index].col=HexToColor(wert[7]);
				// Font size is in design units scaled by scy.
				t_element[gui_index].fntSize=(int)(float.Parse(wert[8])*scy);
				t_element[gui_index].fnt=Resources.Load("fonts/"+wert[9]) as Font;
				if (wert.Length>10) {
					t_element[gui_index].text=LANG._LOCA(wert[10]);
					t_element[gui_index].text=t_element[gui_index].text.Replace("#","\n");
				}
				else {
					t_element[gui_index].text="";
				}
				t_element[gui_index].draw=true;
				t_element[gui_index].group=group;
				t_element[gui_index].selected=false;
				break;

			// TESTFIELD 
			case "text":
				t_element[gui_index].id=wert[0];
				t_element[gui_index].typ=6;						// 6 für Text
				// Format: id, x, y, w, h, image, four insets, alignment, colour, size, font, text;
				// all 15 fields are required.
				t_element[gui_index].rect=new Rect((int.Parse(wert[1])*scx)+randx,(int.Parse(wert[2])*scy)+randy+GUI_POS_Y,int.Parse(wert[3])*scx,int.Parse(wert[4])*scy);
				t_element[gui_index].bmp1=Load_Element(wert[5],gui_index,1);
				t_element[gui_index].border=new Rect ();
				t_element[gui_index].border=t_element[gui_index].rect;	
				t_element[gui_index].border.x+=int.Parse( wert[6])*scx;
				t_element[gui_index].border.y+=int.Parse(wert[7])*scy;
				t_element[gui_index].border.width-=(int.Parse(wert[8])*scx)+(int.Parse(wert[6])*scx);
				t_element[gui_index].border.height-=(int.Parse(wert[9])*scy)+(int.Parse(wert[7])*scy);
				t_element[gui_index].hor_pos=wert[10];					// LEFT_UPPER, LEFT_LOWER, MIDDLE, RIGHT
				t_element[gui_index].col=HexToColor(wert[11]);
				t_element[gui_index].fntSize=(int)(float.Parse(wert[12])*scy);
				t_element[gui_index].fnt=Resources.Load("fonts/"+wert[13]) as Font;
				// The text is taken as written, without localisation or '#' line breaks.
				t_element[gui_index].text=wert[14];
				t_element[gui_index].draw=true;
				t_element[gui_index].group=group;
				t_element[gui_index].selected=false;
				break;


			// ScrollBox 
			case "scrollbox":
				t_element[gui_index].id=wert[0];
				// Format: id, kind, x, y, w, h, row height, optional font and size. Unknown kinds
				// leave typ 0, so nothing is drawn for them.
				switch (wert[1]) {
				case "highscore":
					t_element[gui_index].typ=20;
					break;
				case "open_games":
					t_element[gui_index].typ=21;
					break;
				case "current_games":
					t_element[gui_index].typ=22;
					break;
				case "live_events":
					t_element[gui_index].typ=23;
					break;
				case "search_list":
					t_element[gui_index].typ=24;
					break;
				case "list_friends":
					t_element[gui_index].typ=25;
					break;
				case "achievements":
					t_element[gui_index].typ=26;
					break;
				case "statistic":
					t_element[gui_index].typ=27;
					break;
				case "marketing":
					t_element[gui_index].typ=28;
					break;
				case "catalog":
					t_element[gui_index].typ=29;
					break;
				case "liga_table":
					t_element[gui_index].typ=30;
					break;
				case "liga_plan":
					t_element[gui_index].typ=31;
					break;
				case "player_table":
					t_element[gui_index].typ=32;
					break;
				case "select_team":
					t_element[gui_index].typ=33;
					break;
				}

				t_element[gui_index].rect=new Rect((int.Parse(wert[2])*scx)+randx,(int.Parse(wert[3])*scy)+randy+GUI_POS_Y,int.Parse(wert[4])*scx,int.Parse(wert[5])*scy);

				// Breiter für den Vertical Scrollbar 
				t_element[gui_index].border=t_element[gui_index].rect;	
				// The text area is 80 design units narrower than the box to leave room for the
				// vertical scrollbar.
				t_element[gui_index].border.width-=80*scx;
				// Kept in design units; Draw_ScrollBox scales it each frame.
				t_element[gui_index].h_zeile=float.Parse(wert[6]);

				if (wert.Length>7) t_element[gui_index].fnt=Resources.Load("fonts/"+wert[7]) as Font;
				if (wert.Length>8) t_element[gui_index].fntSize=(int)(int.Parse(wert[8])*scy);

				t_element[gui_index].draw=true;
				t_element[gui_index].group=group;
				t_element[gui_index].selected=false;
				CONTROL.Init_Element("scrollbox",t_element[gui_index].id,t_element[gui_index].rect,ebene);
				// Clears the list data in quiz_main and rebuilds the placeholder rows, so each
				// scrollbox line resets the lists it shows.
				Create_ScrollBox(gui_index);
				break;
 
			// Hintergrundfarbe
			case "bgcolor":
				float r=int.Parse(wert[1]);
				float g=int.Parse(wert[2]);
				float b=int.Parse(wert[3]);
				if (quiz_main.DEBUG_ON) Debug.Log("BG RGB: "+r+" "+g+" "+b);
				// Red, green and blue are given as 0 to 255 and divided into Unity's 0 to 1 range.
				Camera.main.backgroundColor=new Color(r/255.0f,g/255.0f,b/255.0f);
				break;

			// Font
			case "font":
				// Sets the default label or text field font used for text drawn outside the
				// elements.
				switch (wert[1]) {
				case "text":
					my_font_label=Resources.Load("fonts/"+wert[2]) as Font;
					break;
				case "input":
					my_font_input=Resources.Load("fonts/"+wert[2]) as Font;
					break;
				}
				break;

			// Font Color 
			case "fntcolor":
				t_element[gui_index].id=wert[0];
				t_element[gui_index].typ=10;
				// The first font colour element is what GetFontColor returns.
				t_element[gui_index].col=HexToColor(wert[1]);
				break;

			case "begin_group":
				// Elements parsed until end_group share this name, making them one radio group for
				// Select.
				group=wert[1];
				break;

			case "end_group":
				group="";
				break;

			// Anim 
			case "anim":
				t_element[gui_index].typ=99;
				// Count defaults to 3; unknown effect names start no particles but the element
				// still becomes typ 99.
				int count=3;
				if (wert.Length>2) count=int.Parse(wert[2]);
				switch (wert[1]) {
				case "wolken":
					fx.Init_Particle("wolke",count);
					break;
				case "question":
					fx.Init_Particle("question",count);
					break;
				case "ball":
					fx.Init_Particle("ball",count);
					break;
				}
				break;
			}
		}

		// Called after all lines so CONTROL can finish its element list.
		CONTROL.Clean();

	}

	//##########################################################

	public static void Destroy_Elemente(int ebene) {
		// Empties every slot of one layer, for example when a dialog closes; the next overlay
		// parse reuses those slots.
		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].layer==ebene) t_element[i]=null;
		}
	}

	//##########################################################

	static void Draw_Text(int index) {

		// Draws the text into border with zero padding; Draw_Label below draws into the full rect
		// with a scaled left padding.
		if (t_element[index].bmp1!=null)
			GUI.DrawTexture(t_element[index].rect,t_element[index].bmp1);

		GUI.skin.label.border=new RectOffset(0,0,0,0);
		GUI.skin.label.padding=new RectOffset(0,0,0,0);
		GUI.skin.label.overflow=new RectOffset(0,0,0,0);
		GUI.skin.label.margin=new RectOffset(0,0,0,0);

		GUI.skin.label.normal.textColor=t_element[index].col;
		GUI.skin.label.font=t_element[index].fnt;
		GUI.skin.label.fontSize=t_element[index].fntSize;

		// Recognised keywords are LEFT, UPPER_LEFT, CENTER, LOWER_CENTER and RIGHT; any other
		// value keeps whatever alignment the shared skin already holds.
		switch (t_element[index].hor_pos) {
		case "LEFT":
			GUI.skin.label.alignment=TextAnchor.MiddleLeft;
			break;
		case "UPPER_LEFT":
			GUI.skin.label.alignment=TextAnchor.UpperLeft;
			break;
		case "CENTER":
			GUI.skin.label.alignment=TextAnchor.MiddleCenter;
			break;
		case "LOWER_CENTER":
			GUI.skin.label.alignment=TextAnchor.LowerCenter;
			break;
		case "RIGHT":
			GUI.skin.label.alignment=TextAnchor.MiddleRight;
			break;
		}

		GUI.Label(t_element[index].border,t_element[index].text);
	}

	static void Draw_Label(int index) {

		if (t_element[index].bmp1!=null)
			GUI.DrawTexture(t_element[index].rect,t_element[index].bmp1);

		// 20 design units of left padding: at scx 2 the text starts 40 pixels in.
		int padding=(int)(20*scx);
		GUI.skin.label.border=new RectOffset(padding,0,0,0);
		GUI.skin.label.padding=new RectOffset(padding,0,0,0);
		GUI.skin.label.overflow=new RectOffset(0,0,0,0);
		GUI.skin.label.margin=new RectOffset(0,0,0,0);

		GUI.skin.label.normal.textColor=t_element[index].col;
		GUI.skin.label.font=t_element[index].fnt;
		GUI.skin.label.fontSize=t_element[index].fntSize;

		switch (t_element[index].hor_pos) {
		case "LEFT":
			GUI.skin.label.alignment=TextAnchor.MiddleLeft;
			break;
		case "UPPER_LEFT":
			GUI.skin.label.alignment=TextAnchor.UpperLeft;
			break;
		case "CENTER":
			GUI.skin.label.alignment=TextAnchor.MiddleCenter;
			break;
		case "LOWER_CENTER":
			GUI.skin.label.alignment=TextAnchor.LowerCenter;
			break;
		case "RIGHT":
			GUI.skin.label.alignment=TextAnchor.MiddleRight;
			break;
		}

		GUI.Label(t_element[index].rect,t_element[index].text);
	}

	//##########################################################

	static public void Draw_Info_Sticker(Rect wo,string wert) {

		// Draws a square badge in the upper-right corner of wo with the value centred on it.
		GUI_Reset();

		// Badge side is half of wo's height. Example: wo 200x80 at 0,0 gives a 40x40 badge at x
		// 160 with font size 20.
		float bar_h=wo.height/2.0f;

		float lef_w=bar_h;
		float lef_x=wo.x+wo.width-(lef_w*1.0f);
		float lef_y=wo.y;
		Rect lef_r=new Rect(lef_x,lef_y,lef_w,bar_h);
		if (bmpSticker!=null) {
			GUI.DrawTexture(lef_r,bmpSticker);	
			GUI.skin.label.normal.textColor=Color.white;
			GUI.skin.label.alignment=TextAnchor.MiddleCenter;
			GUI.skin.label.font=fntSticker;
			GUI.skin.label.fontSize=(int)(lef_r.height*0.5f);
			GUI.Label(lef_r,wert);
		}
	}

	//##########################################################


	static void Create_ScrollBox(int index) {
		
		// Clears the quiz_main lists first, so stale rows from an earlier screen are not shown
		// while new data loads.
		Clear_ScrollBox();
		t_scrollbox=new c_scrollbox[100];
		for (int i = 0; i < 100; ++i) {
			t_scrollbox[i]=new c_scrollbox();
			t_scrollbox[i].avatar			=new quiz_main.c_avatar();
			t_scrollbox[i].avatar.Zufall();
			t_scrollbox[i].avatar.Make(-1);
		}
		bg_avatar				=new Texture2D (1, 1);
		bg_avatar.SetPixel(0,0,new Color (1,1,1,0.9f));
		bg_avatar.Apply();

		bg_box					=new Texture2D (1, 1);
		bg_box.SetPixel(0,0,new Color (1,1,1,0.9f));
		bg_box.Apply();

		bg_delete				=new Texture2D (1, 1);
		bg_delete.SetPixel(0,0,new Color (1,0,0,0.9f));
		bg_delete.Apply();

		bg_add					=new Texture2D (1, 1);
		bg_add.SetPixel(0,0,new Color (0,0,1,0.9f));
		bg_add.Apply();

		fntScrollBox=Resources.Load("fonts/KBold") as Font;

	}


	static void Clear_ScrollBox() {
		// Shared with quiz_main; the list types that test these arrays for null skip drawing until
		// new data arrives.
		quiz_main.t_invitation_game=null;
		quiz_main.t_search_name=null;
		quiz_main.t_achievement=null;
		quiz_main.t_stat=null;
	}


	static void Update_ScrollBox(int index) {

		// Only list types 20 to 33 respond to touch scrolling.
		if (t_element[index].typ<20) return;
		if (t_element[index].typ>33) return;

		// IOS SHIT 
		if (Input.touchCount>0) {
			Touch aktTouch = Input.touches[0];

			// Move 
			if (aktTouch.phase == TouchPhase.Moved) {
				Debug.Log("TouchPhase.Moved");

				// Ratio of content height to box height: with 1000 pixels of content in a 500
				// pixel box each pixel of finger movement scrolls 2 pixels.
				float scy=t_element[index].h_scroll/t_element[index].rect.height;
				t_element[index].scrollPosition.y+=aktTouch.deltaPosition.y*scy;
			}
		}
	}
	

	static void Draw_ScrollBox(int index) {

		// Sets the shared box and button skin once, then draws the list matching typ inside a
		// scroll area; each list sums its row heights into h_scroll so Stop_ScrollBox_Area knows
		// the content height.
		int typ=t_element[index].typ;

		int h_zeile;
		// Row height in pixels: 40 design units at scy 2 gives 80.
		h_zeile=(int)(t_element[index].h_zeile*scy);


		GUI.skin.verticalScrollbar.stretchWidth=true;

		// Portrait and landscape get the same scrollbar width, 50 design units.
		if (Screen.width<Screen.height) {
			GUI.skin.verticalScrollbar.fixedWidth=50.0f*scx;
		}
		else {
			GUI.skin.verticalScrollbar.fixedWidth=50.0f*scx;
		}


		// default:
		GUI.skin.box.border=new RectOffset(20,0,0,0);

		GUI.skin.box.padding=new RectOffset(0,0,0,0);
		GUI.skin.box.overflow=new RectOffset(0,0,0,0);
		GUI.skin.box.margin=new RectOffset(0,0,0,0);
		GUI.skin.box.alignment=TextAnchor.MiddleCenter;
		GUI.skin.box.font=fntScrollBox;
		// Text fills half the row height unless the element has its own font and size.
		GUI.skin.box.fontSize=(int)(h_zeile*0.5f);
		if (t_element[index].fnt!=null) {
			GUI.skin.box.font=t_element[index].fnt;
			GUI.skin.box.fontSize=t_element[index].fntSize;
		}


		// Clearing hover and active backgrounds keeps list buttons looking the same under the
		// mouse and while pressed.
		GUI.skin.button.hover.background=null;
		GUI.skin.button.active.background=null;

		GUI.skin.button.border=new RectOffset(0,0,0,0);
		GUI.skin.button.padding=new RectOffset(0,0,0,0);
		GUI.skin.button.overflow=new RectOffset(0,0,0,0);
		GUI.skin.button.margin=new RectOffset(0,0,0,0);
		GUI.skin.button.alignment=TextAnchor.MiddleCenter;
		GUI.skin.button.font=fntScrollBox;
		GUI.skin.button.fontSize=(int)(h_zeile*0.5f);
		if (t_element[index].fnt!=null) {
			GUI.skin.button.font=t_element[index].fnt;
			GUI.skin.button.fontSize=t_element[index].fntSize;
		}

		// Reset per box, since every list draws its rows into this shared total.
		h_scroll=0;

		if (typ==20 && quiz_main.t_hs!=null) {

			// hs_liste_zeiger 0 shows rank, avatar, name, points and date; any other value shows
			// rank, name and a percentage.
			int i_anzahl=quiz_main.t_hs.Length;

			// Normal: Rank,avatar,NAME,Punkte,Datum;
			if (quiz_main.hs_liste_zeiger==0) {

				// Column widths are percentages of the box: a 400 pixel box gives 40, 152, 60 and
				// 80 pixels, plus a square avatar cell one row high.
				int w_p=(int)((t_element[index].rect.width*10.0f)/100.0f);
				int h_p=h_zeile;
				int w_m=(int)(t_element[index].rect.width*38.0f)/100;
				int w_n=(int)(t_element[index].rect.width*15.0f)/100;
				int w_d=(int)(t_element[index].rect.width*20.0f)/100;


				// CONTROL gets the row geometry so it can move between rows and cells.
				CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,1,new float[]{w_p,h_p,w_m,w_n,w_d});

				Start_ScrollBox_Area(index);

				for (int i=0;i<i_anzahl;i++) {

					if (quiz_main.t_hs==null) continue;

					h_scroll+=h_zeile;

					// Zeilenumbruch
					GUI.skin.box.normal.background=null;
					GUILayout.BeginHorizontal ("box",GUILayout.Height(h_zeile));

					GUI.skin.box.normal.background=bg_zeile_blau;
					GUI.skin.box.normal.textColor=Color.white;
					GUILayout.Box((i+1).ToString(),GUILayout.Width(w_p),GUILayout.Height(h_zeile));

					GUI.skin.box.normal.textColor=Color.black;
					GUI.skin.box.normal.background=bg_zeile_grau;
					if (quiz_main.t_hs[i].avatar!=null) {
						// DrawBox returns true on a click, which opens the player dialog (50) for
						// that name.
						if (quiz_main.t_hs[i].avatar.DrawBox(h_p,h_p,bg_zeile_weiss)) {
							quiz_main.Init_Dialog(50,quiz_main.t_hs[i].name);
						}
					}
					else {
						GUI.skin.button.normal.background=bg_zeile_grau;
						// The "?" placeholder opens the dialog only when no dialog is open yet.
						if (GUILayout.Button("?",GUILayout.Width(h_p),GUILayout.Height(h_p)) && !quiz_main.anDialog) {
							quiz_main.Init_Dialog(50,quiz_main.t_hs[i].name);
						}
					}

					GUI.skin.box.normal.background=bg_zeile_weiss;
					GUI.skin.box.normal.textColor=Color.black;
					if (quiz_main.t_hs!=null) GUILayout.Box(quiz_main.t_hs[i].name,GUILayout.Width(w_m),GUILayout.Height(h_zeile));

					GUI.skin.box.normal.background=bg_zeile_blau;
					GUI.skin.box.normal.textColor=Color.white;
					if (quiz_main.t_hs!=null) GUILayout.Box(quiz_main.t_hs[i].punkte,GUILayout.Width(w_n),GUILayout.Height(h_zeile));

					GUI.skin.box.normal.background=bg_zeile_blau;
					GUI.skin.box.normal.textColor=Color.white;
					if (quiz_main.t_hs!=null) GUILayout.Box(quiz_main.t_hs[i].datum,GUILayout.Width(w_d),GUILayout.Height(h_zeile));

					CONTROL.Draw_Element_ScrollBox(i,1);
					GUILayout.EndHorizontal();
				}

				Stop_ScrollBox_Area(index,h_scroll);

			}

			// NEU Highscore Freunde
			else {		// Friends: Rank, NAME, Punkte ;
				// Friends layout uses 10, 70 and 15 percent columns.
				int w_an=(int)((t_element[index].rect.width*10.0f)/100.0f);
				int w_am=(int)(t_element[index].rect.width*70.0f)/100;
				int w_ap=(int)(t_element[index].rect.width*15.0f)/100;

				CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,1,new float[]{w_an,w_am,w_ap});

				Start_ScrollBox_Area(index);

				for (int i=0;i<i_anzahl;i++) {

					if (quiz_main.t_hs==null) continue;

					h_scroll+=h_zeile;

					// Zeilenumbruch
					GUI.skin.box.normal.background=null;
					GUILayout.BeginHorizontal ("box",GUILayout.Height(h_zeile));

					GUI.skin.box.normal.background=bg_zeile_blau;
					GUI.skin.box.normal.textColor=Color.white;
					GUILayout.Box((i+1).ToString(),GUILayout.Width(w_an),GUILayout.Height(h_zeile));

					GUI.skin.box.normal.background=bg_zeile_weiss;
					GUI.skin.box.normal.textColor=Color.black;
					if (quiz_main.t_hs!=null) GUILayout.Box(quiz_main.t_hs[i].name,GUILayout.Width(w_am),GUILayout.Height(h_zeile));

					GUI.skin.box.normal.background=bg_zeile_blau;
					GUI.skin.box.normal.textColor=Color.white;
					// Friends' scores are shown as percentages.
					if (quiz_main.t_hs!=null) GUILayout.Box(quiz_main.t_hs[i].punkte+"%",GUILayout.Width(w_ap),GUILayout.Height(h_zeile));

					CONTROL.Draw_Element_ScrollBox(i,1);
					GUILayout.EndHorizontal();
				}

				Stop_ScrollBox_Area(index,h_scroll);

			}

		}		


		if (typ==22 && quiz_main.t_invitation_game!=null) {

			// Invitations: number, state flag, players with score, and a two-step delete button.
			int i_anzahl=quiz_main.t_invitation_game.Length;
			int w1=(int)((t_element[index].rect.width*10.0f)/100.0f);
			int w2=h_zeile;
			int w3=(int)((t_element[index].rect.width*55.0f)/100.0f);
			int w4=(int)((t_element[index].rect.width*20.0f)/100.0f);


			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,4,new float[]{w1,w2,w3,w4});

			// Counts only shown rows, so numbering skips hidden games.
			int zeige=0;

			for (int i=0;i<i_anzahl;i++) {

				// Games hidden by the server or already deleted (state 2) take no row.
				if (!quiz_main.t_invitation_game[i].zeigen || quiz_main.t_invitation_game[i].delete==2)
				{
					continue;
				}


				h_scroll+=h_zeile;

				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box",GUILayout.Height(h_zeile));

				GUI.skin.box.normal.background=bg_zeile_blau;
				GUI.skin.box.normal.textColor=Color.white;


				zeige++;
				GUILayout.Box((zeige).ToString(),GUILayout.Width(w1),GUILayout.Height(h_zeile));

				CONTROL.Draw_Element_ScrollBox(i,1);

				// Flagge
				GUI.skin.box.normal.background=bg_zeile_grau;
				// An empty grey square is laid out first; its rect is then redrawn with the flag
				// for the game's mode.
				GUILayout.Box("",GUILayout.Width(w2),GUILayout.Height(w2));

				switch (quiz_main.t_invitation_game[i].my_mode) {
				case "go":
					GUI.skin.box.normal.background=quiz_main.flagGreen;
					break;
				case "wait":
					GUI.skin.box.normal.background=quiz_main.flagYellow;
					break;
				case "finale":
					GUI.skin.box.normal.background=quiz_main.flagFinale;
					break;
				}
				GUI.Box(GUILayoutUtility.GetLastRect(),"");

				CONTROL.Draw_Element_ScrollBox(i,2);
				GUI.skin.button.normal.background=bg_zeile_weiss;
				GUI.skin.button.normal.textColor=Color.black;
				string gegner;

				gegner=quiz_main.t_invitation_game[i].p1_name+" vs. "+quiz_main.t_invitation_game[i].p2_name+"\n";
				string wert=gegner+quiz_main.t_invitation_game[i].p1_score+" - "+quiz_main.t_invitation_game[i].p2_score;




				// A row is activated either by CONTROL or by a click on the button.
				if (CONTROL.ScrollBox_Action(i,3) || GUILayout.Button(wert,GUILayout.Width(w3),GUILayout.Height(h_zeile))) {
					if (quiz_main.DEBUG_ON) Debug.Log("Continue GAME "+quiz_main.t_invitation_game[i].game_id);
					quiz_main.Continue_Invitation_Game(i);
				}

				CONTROL.Draw_Element_ScrollBox(i,3);

				// DELETE
				GUI.skin.button.normal.background=bg_zeile_rot;
				GUI.skin.button.normal.textColor=Color.white;

				// Delete is two-step: "-" arms it (1), the localised confirm label deletes (2),
				// which hides the row and sends the delete request.
				switch(quiz_main.t_invitation_game[i].delete) {
				case 0:
					if (CONTROL.ScrollBox_Action(i,4) || GUILayout.Button("-",GUILayout.Width(w4),GUILayout.Height(h_zeile))) {
						quiz_main.t_invitation_game[i].delete=1;
					}
					break;
				case 1:
					if (CONTROL.ScrollBox_Action(i,4) || GUILayout.Button(LANG._LOCA("lang_delete"),GUILayout.Width(w4),GUILayout.Height(h_zeile))) {
						quiz_main.t_invitation_game[i].delete=2;
						// The request runs as a coroutine on the component instance; the row is
						// already hidden before it completes.
						instance.StartCoroutine(
							network.Send("delete_invite_game","quiz_game.php?mode=delete_invite_game&game_id="+quiz_main.t_invitation_game[i].game_id)
						);
					}
					break;
				}

				CONTROL.Draw_Element_ScrollBox(i,4);




				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}

		// OPEN GAMES
		if (typ==21 && quiz_main.t_open_game!=null) {

			// Open games: number, avatar, and a name button that joins the game.
			int i_anzahl=quiz_main.t_open_game.Length;

			int w1=(int)((t_element[index].rect.width*10.0f)/100.0f);
			int w2=h_zeile;
			int w3=(int)((t_element[index].rect.width*65.0f)/100.0f);


			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,3,new float[]{w1,w2,w3});

			for (int i=0;i<i_anzahl;i++) {

				h_scroll+=h_zeile;

				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box",GUILayout.Height(h_zeile));

				GUI.skin.box.normal.background=bg_box;
				GUI.skin.box.normal.textColor=Color.black;

				GUILayout.Box((i+1).ToString(),GUILayout.Width(w1),GUILayout.Height(h_zeile));

				// The avatar or "?" opens the player dialog; the name button joins.
				if (quiz_main.t_open_game[i].avatar!=null) {
					if (quiz_main.t_open_game[i].avatar.DrawBox(w2,w2,bg_avatar)) {
						quiz_main.Init_Dialog(50,quiz_main.t_open_game[i].user_name);
					}
				}
				else if (GUILayout.Button("?",GUILayout.Width(w2),GUILayout.Height(w2)) && !quiz_main.anDialog) {
					quiz_main.Init_Dialog(50,quiz_main.t_open_game[i].user_name);
				}


				GUI.skin.button.normal.background=bg_box;
				GUI.skin.button.normal.textColor=Color.black;
				// Joins the open game at this index.
				if (CONTROL.ScrollBox_Action(i,1) || GUILayout.Button(quiz_main.t_open_game[i].user_name,GUILayout.Width(w3),GUILayout.Height(h_zeile))) {
					quiz_main.Join_Open_Game(i);
				}
				CONTROL.Draw_Element_ScrollBox(i,1);

				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}

		//  LIVE EVENTS 
		if (typ==23 && SHOW.t_live_event!=null) {

			// Live events: status flag, info button that starts the show, and end time.
			int i_anzahl=SHOW.t_live_event.Length;
			int w1=h_zeile;
			int w2=(int)(t_element[index].rect.width*50.0f)/100;
			int w3=(int)(t_element[index].rect.width*30.0f)/100;

			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,3,new float[]{w1,w2,w3});

			for (int i=0;i<i_anzahl;i++) {

				h_scroll+=h_zeile;

				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box",GUILayout.Height(h_zeile));

				GUI.skin.box.normal.background=bg_zeile_grau;
				GUILayout.Box("",GUILayout.Width(w1),GUILayout.Height(w1));

				// Status "0" shows the green flag; any other value shows red.
				if (SHOW.t_live_event[i].my_status=="0"){
					GUI.skin.box.normal.background=quiz_main.flagGreen;
				}
				else {
					GUI.skin.box.normal.background=quiz_main.flagRed;
				}
				GUI.Box(GUILayoutUtility.GetLastRect(),"");

				GUI.skin.button.normal.background=bg_zeile_weiss;
				GUI.skin.button.normal.textColor=Color.black;
				if (GUILayout.Button(SHOW.t_live_event[i].info,GUILayout.Width(w2),GUILayout.Height(h_zeile))) {
					SHOW.Start_Show(i);
				}

				GUI.skin.button.normal.background=bg_zeile_blau;
				GUI.skin.button.normal.textColor=new Color(0.99f,0.71f,0.0f);
				// The end time is drawn as a button only for its look; its click is ignored.
				GUILayout.Button(SHOW.t_live_event[i].time_end,GUILayout.Width(w3),GUILayout.Height(h_zeile));

				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}

		// SEARCH LIST 
		if (typ==24 && quiz_main.t_search_name!=null) {

			// Search results: avatar, name that opens an invitation, and "+" to add a friend
			// unless the player is one already.
			int i_anzahl=quiz_main.t_search_name.Length;
			int w1=h_zeile;
			int w2=(int)((t_element[index].rect.width*65.0f)/100.0f);
			int w2_breit=(int)((t_element[index].rect.width*85.0f)/100.0f);
			int w3=(int)((t_element[index].rect.width*20.0f)/100.0f);


			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,3,new float[]{w1,w2,w3});

			for (int i=0;i<i_anzahl;i++) {

				h_scroll+=h_zeile;

				// Zeilenumbruch
				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box",GUILayout.Height(h_zeile));

				if (quiz_main.t_search_name[i].avatar!=null) {
					if (quiz_main.t_search_name[i].avatar.DrawBox(w1,w1,bg_zeile_grau)) {
						quiz_main.Init_Dialog(50,quiz_main.t_search_name[i].name);
					}
				}
				else if (CONTROL.ScrollBox_Action(i,1) || GUILayout.Button("?",GUILayout.Width(w1),GUILayout.Height(w1))) {
					if (!quiz_main.anDialog) quiz_main.Init_Dialog(50,quiz_main.t_search_name[i].name);
				}

				CONTROL.Draw_Element_ScrollBox(i,1);

				// Friends get no "+" and a wider name button of 85 instead of 65 percent.
				if (!quiz_main.t_search_name[i].isFriend) {
					GUI.skin.button.normal.background=bg_zeile_weiss;
					GUI.skin.button.normal.textColor=Color.black;
					if (CONTROL.ScrollBox_Action(i,2) || GUILayout.Button(quiz_main.t_search_name[i].name,GUILayout.Width(w2),GUILayout.Height(h_zeile))) {
						quiz_main.Init_Einladung_Start_Menu(quiz_main.t_search_name[i].name);
					}
					CONTROL.Draw_Element_ScrollBox(i,2);

					GUI.skin.button.normal.background=bg_zeile_blau;
					GUI.skin.button.normal.textColor=new Color(0.99f,0.71f,0.0f);
					if (CONTROL.ScrollBox_Action(i,3) || GUILayout.Button("+",GUILayout.Width(w3),GUILayout.Height(h_zeile))) {
						if (quiz_main.DEBUG_ON) Debug.Log("Add Friend "+quiz_main.t_search_name[i].name);


						// Set before the request so the row switches to the friend layout on the
						// next frame.
						quiz_main.t_search_name[i].isFriend=true;
						quiz_main.Add_Friend(quiz_main.t_search_name[i].id);
					}
					CONTROL.Draw_Element_ScrollBox(i,3);
				}
				else {
					GUI.skin.button.normal.background=bg_zeile_weiss;
					GUI.skin.button.normal.textColor=Color.black;
					if (CONTROL.ScrollBox_Action(i,2) || GUILayout.Button(quiz_main.t_search_name[i].name,GUILayout.Width(w2_breit),GUILayout.Height(h_zeile))) {
						quiz_main.Init_Einladung_Start_Menu(quiz_main.t_search_name[i].name);
					}
					CONTROL.Draw_Element_ScrollBox(i,2);
				}

				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}

		// FRIENDS 
		if (typ==25 && quiz_main.t_friend!=null) {

			// Friends: avatar, name that opens an invitation, and a two-step delete.
			int i_anzahl=quiz_main.t_friend.Length;
			int w1=h_zeile;

			int w2=(int)((t_element[index].rect.width*70.0f)/100.0f);
			int w3=(int)((t_element[index].rect.width*18.0f)/100.0f);


			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,3,new float[]{w1,w2,w3});

			for (int i=0;i<i_anzahl;i++) {

				// Rows confirmed for deletion (2) are no longer shown.
				if (quiz_main.t_friend[i].delete==2) continue;

				h_scroll+=h_zeile;

				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box",GUILayout.Height(h_zeile));


				if (quiz_main.t_friend[i].avatar!=null) {
					if (quiz_main.t_friend[i].avatar.DrawBox(w1,w1,bg_zeile_grau)) {
						quiz_main.Init_Dialog(50,quiz_main.t_friend[i].user_name);
					}
				}
				else if (CONTROL.ScrollBox_Action(i,1) || GUILayout.Button("?",GUILayout.Width(w1),GUILayout.Height(w1))) {
					if (!quiz_main.anDialog) quiz_main.Init_Dialog(50,quiz_main.t_friend[i].user_name);
				}

				CONTROL.Draw_Element_ScrollBox(i,1);

				GUI.skin.button.normal.background=bg_zeile_weiss;
				GUI.skin.button.normal.textColor=Color.black;
				if (CONTROL.ScrollBox_Action(i,2) || GUILayout.Button(quiz_main.t_friend[i].user_name,GUILayout.Width(w2),GUILayout.Height(h_zeile))) {
					// Clicking the name while delete is armed cancels it instead of starting an
					// invitation.
					if (quiz_main.t_friend[i].delete>0) {
						quiz_main.t_friend[i].delete=0;
					}
					else {
						quiz_main.Init_Einladung_Start_Menu(quiz_main.t_friend[i].user_name);
					}
				}

				CONTROL.Draw_Element_ScrollBox(i,2);


				GUI.skin.button.normal.background=bg_zeile_rot;
				GUI.skin.button.normal.textColor=Color.white;
				// 0 shows "-", 1 shows the localised confirm label; confirming sets 2, which hides
				// the row.
				switch(quiz_main.t_friend[i].delete) {
				case 0:
					if (CONTROL.ScrollBox_Action(i,3) || GUILayout.Button("-",GUILayout.Width(w3),GUILayout.Height(h_zeile))) {
						quiz_main.t_friend[i].delete=1;
					}
					break;
				case 1:
					if (CONTROL.ScrollBox_Action(i,3) || GUILayout.Button(LANG._LOCA("lang_delete"),GUILayout.Width(w3),GUILayout.Height(h_zeile))) {
						quiz_main.t_friend[i].delete=2;
					}
					break;
				}
				CONTROL.Draw_Element_ScrollBox(i,3);


				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}

		// ACHIEVEMENT
		if (typ==26 && quiz_main.t_achievement!=null) {

			// Achievements: wrapped info text and an image, each row 1.5 row heights tall.
			int i_anzahl=quiz_main.t_achievement.Length;
			int w2=(int)((t_element[index].rect.width*77.0f)/100.0f);
			int h=(int)(h_zeile*1.5f);

			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h,i_anzahl,1,new float[]{w2});

			for (int i=0;i<i_anzahl;i++) {

				h_scroll+=h;

				// Zeilenumbruch
				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box");

				GUI.skin.box.normal.background=bg_zeile_weiss;
				GUI.skin.box.normal.textColor=Color.black;
				GUI.skin.box.alignment=TextAnchor.MiddleLeft;
				GUI.skin.box.wordWrap=true;
				GUILayout.Box("  "+quiz_main.t_achievement[i].info,GUILayout.Width(w2),GUILayout.Height(h));


				GUI.skin.box.normal.background=bg_zeile_weiss;
				GUI.skin.box.alignment=TextAnchor.MiddleCenter;
				GUI.skin.box.normal.textColor=Color.white;
				GUILayout.Box(quiz_main.t_achievement[i].bmp,GUILayout.Width(h),GUILayout.Height(h));

				CONTROL.Draw_Element_ScrollBox(i,1);

				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}


		// STATISTIK
		if (typ==27 && quiz_main.t_stat!=null) {

			// Statistics rows: text with a value, or marker rows for the avatar, a percent bar and
			// spacers.
			int i_anzahl=quiz_main.t_stat.Length;
			int w1=(int)((t_element[index].rect.width*70.0f)/100.0f);
			int w2=(int)((t_element[index].rect.width*24.0f)/100.0f);

			// Content height starts with a third of the box height, reserved for the avatar row.
			int hh=(int)((t_element[index].rect.height/3.0f));
			h_scroll+=hh;

			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,1,new float[]{w1,w2});

			for (int i=0;i<i_anzahl;i++) {

				if (quiz_main.t_stat[i]==null) continue;

				// The avatar row is centred and sized to that reserved third.
				if (quiz_main.t_stat[i].info=="*avatar*") {
					GUILayout.BeginHorizontal ("",new GUILayoutOption[]{});
						GUILayout.FlexibleSpace();
						if (quiz_main.stat_avatar!=null) {
							quiz_main.stat_avatar.DrawBox(hh,hh,bg_zeile_grau);
						}
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();

				}
				else {

					h_scroll+=h_zeile;

					// Balken
					if (quiz_main.t_stat[i].info=="*balken*") {
						// The value is a percentage; with a 400 pixel box and 75 the red part is
						// 100 pixels and the green part 300.
						int pro=int.Parse(quiz_main.t_stat[i].wert);
						int b_h=h_zeile;
						GUI.skin.box.normal.background=null;
						GUILayout.BeginHorizontal ("box");

						GUI.skin.box.normal.background=bg_zeile_weiss;
						GUI.skin.box.normal.textColor=Color.black;
						GUI.skin.box.alignment=TextAnchor.MiddleLeft;

						float rot=t_element[index].rect.width*(100-pro)/100.0f;
						float gruen=t_element[index].rect.width*(pro)/100.0f;

						GUI.skin.box.normal.background=bg_zeile_rot;
						GUILayout.Box(" ",GUILayout.Width(rot),GUILayout.Height(b_h/4));

						GUI.skin.box.normal.background=bg_zeile_gruen;
						GUILayout.Box(" ",GUILayout.Width(gruen),GUILayout.Height(b_h/4));

						GUILayout.EndHorizontal();
					}
					else if (quiz_main.t_stat[i].info=="*leer*") {
						// Spacer rows: "*leer*" is one row high, "*leer_halb*" half a row.
						GUI.skin.box.normal.background=null;
						GUILayout.BeginHorizontal ("box");
						GUI.skin.box.normal.background=null;
						GUI.skin.box.normal.textColor=Color.black;
						GUI.skin.box.alignment=TextAnchor.MiddleLeft;
						GUILayout.Box(" ",GUILayout.Height(h_zeile));

						GUILayout.EndHorizontal();
					}
					else if (quiz_main.t_stat[i].info=="*leer_halb*") {
						GUI.skin.box.normal.background=null;
						GUILayout.BeginHorizontal ("box");
						GUI.skin.box.normal.background=null;
						GUI.skin.box.normal.textColor=Color.black;
						GUI.skin.box.alignment=TextAnchor.MiddleLeft;
						GUILayout.Box(" ",GUILayout.Height(h_zeile/2));

						GUILayout.EndHorizontal();
					}
					else {
						GUI.skin.box.normal.background=null;
						GUILayout.BeginHorizontal ("box");

						GUI.skin.box.normal.background=bg_zeile_weiss;
						GUI.skin.box.normal.textColor=Color.black;
						GUI.skin.box.alignment=TextAnchor.MiddleLeft;
						GUILayout.Box("  "+quiz_main.t_stat[i].info,GUILayout.Width(w1),GUILayout.Height(h_zeile));

						// The value cell shows empty, a trophy, a tick or a thumb image for these
						// keywords, otherwise the value text.
						if (quiz_main.t_stat[i].wert=="") {
							GUI.skin.box.normal.background=bg_zeile_weiss;
							GUI.skin.box.alignment=TextAnchor.MiddleCenter;
							GUI.skin.box.normal.textColor=Color.white;
							GUILayout.Box("",GUILayout.Width(w2),GUILayout.Height(h_zeile));
						}
						// Pokal 
						else if (quiz_main.t_stat[i].wert=="pokal") {
							GUI.skin.box.normal.background=null;
							GUI.skin.box.alignment=TextAnchor.MiddleCenter;
							GUI.skin.box.normal.textColor=Color.white;
							GUILayout.Box(bg_pokal,GUILayout.Width(w2),GUILayout.Height(h_zeile));
						}
						// Haken
						else if (quiz_main.t_stat[i].wert=="haken") {
							GUI.skin.box.normal.background=bg_zeile_weiss;
							GUI.skin.box.alignment=TextAnchor.MiddleCenter;
							GUI.skin.box.normal.textColor=Color.white;
							GUILayout.Box(bg_haken,GUILayout.Width(w2),GUILayout.Height(h_zeile));
						}
						else if (quiz_main.t_stat[i].wert=="daumen_quer") {
							GUI.skin.box.normal.background=bg_zeile_weiss;
							GUI.skin.box.alignment=TextAnchor.MiddleCenter;
							GUI.skin.box.normal.textColor=Color.white;
							GUILayout.Box(bg_daumen_quer,GUILayout.Width(w2),GUILayout.Height(h_zeile));
						}
						else if (quiz_main.t_stat[i].wert=="daumen_hoch") {
							GUI.skin.box.normal.background=bg_zeile_weiss;
							GUI.skin.box.alignment=TextAnchor.MiddleCenter;
							GUI.skin.box.normal.textColor=Color.white;
							GUILayout.Box(bg_daumen_hoch,GUILayout.Width(w2),GUILayout.Height(h_zeile));
						}
						else if (quiz_main.t_stat[i].wert=="daumen_runter") {
							GUI.skin.box.normal.background=bg_zeile_weiss;
							GUI.skin.box.alignment=TextAnchor.MiddleCenter;
							GUI.skin.box.normal.textColor=Color.white;
							GUILayout.Box(bg_daumen_runter,GUILayout.Width(w2),GUILayout.Height(h_zeile));
						}
						else {
							GUI.skin.box.normal.background=bg_zeile_blau;
							GUI.skin.box.alignment=TextAnchor.MiddleCenter;
							GUI.skin.box.normal.textColor=Color.white;
							GUILayout.Box(quiz_main.t_stat[i].wert,GUILayout.Width(w2),GUILayout.Height(h_zeile));
						}

						CONTROL.Draw_Element_ScrollBox(i,1);

						GUILayout.EndHorizontal();
					}
				}
			}
			Stop_ScrollBox_Area(index,h_scroll);
		}


		// MARKETING 
		if (typ==28 && quiz_main.t_marketing_wahl!=null) {

			// Marketing choices: one wide button per non-empty entry, highlighted blue while
			// selected.
			int i_anzahl=quiz_main.t_marketing_wahl.Length;
			int w1=(int)((t_element[index].rect.width*95.0f)/100.0f);

			int hh=(int)((t_element[index].rect.height/3.0f));
			h_scroll+=hh;

			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,1,new float[]{w1});

			for (int i=0;i<i_anzahl;i++) {

				// Entries with empty text take no row.
				if (quiz_main.t_marketing_wahl[i].text==string.Empty) continue;

				h_scroll+=h_zeile;

				// Zeilenumbruch
				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box");

				if (!quiz_main.t_marketing_wahl[i].select) {
					GUI.skin.button.normal.background=bg_zeile_weiss;
					GUI.skin.button.normal.textColor=Color.black;
				}
				else {
					GUI.skin.button.normal.background=bg_zeile_blau;
					GUI.skin.button.normal.textColor=Color.white;
				}
				GUI.skin.button.alignment=TextAnchor.MiddleLeft;
				if (CONTROL.ScrollBox_Action(i,1) || GUILayout.Button("  "+quiz_main.t_marketing_wahl[i].text,GUILayout.Width(w1),GUILayout.Height(h_zeile))) {
					if (quiz_main.DEBUG_ON) Debug.Log("Marketing Select"+quiz_main.t_marketing_wahl[i].text);
					quiz_main.Marketing_Select(i);
				}
				CONTROL.Draw_Element_ScrollBox(i,1);

				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}


		// CATALOG 
		if (typ==29 && quiz_main.t_catalog!=null) {

			// Catalog: entries with active 10 get one 95 percent button; all others get a 75
			// percent title and a 24 percent buy button.
			int i_anzahl=quiz_main.t_catalog.Length;
			int w1=0;
			int w2=0;

			int hh=(int)((t_element[index].rect.height/3.0f));
			h_scroll+=hh;

			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,1,new float[]{w1,w2});

			for (int i=0;i<i_anzahl;i++) {

				h_scroll+=h_zeile;

				// Zeilenumbruch
				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box");

				// Widths are set per row because each entry may use either layout.
				if (quiz_main.t_catalog[i].active==10) {
					w1=(int)((t_element[index].rect.width*95.0f)/100.0f);
				}
				else {
					w1=(int)((t_element[index].rect.width*75.0f)/100.0f);
					w2=(int)((t_element[index].rect.width*24.0f)/100.0f);
				}

				if (!quiz_main.t_catalog[i].select) {
					GUI.skin.button.normal.background=bg_zeile_weiss;
					GUI.skin.button.normal.textColor=Color.black;
				}
				else {
					GUI.skin.button.normal.background=bg_zeile_blau;
					GUI.skin.button.normal.textColor=Color.white;
				}
				GUI.skin.button.alignment=TextAnchor.MiddleLeft;
				GUI.skin.button.alignment=TextAnchor.MiddleLeft;

				if (CONTROL.ScrollBox_Action(i,1) || GUILayout.Button("  "+quiz_main.t_catalog[i].title,GUILayout.Width(w1),GUILayout.Height(h_zeile))) {
					if (quiz_main.DEBUG_ON) Debug.Log("Catalog Select "+quiz_main.t_catalog[i].title);
					// Only entries with active 10 can be selected; a click on any other entry sets
					// select to false.
					if (!quiz_main.t_catalog[i].select && quiz_main.t_catalog[i].active==10)
						quiz_main.t_catalog[i].select=true;
					else 
						quiz_main.t_catalog[i].select=false;
				}

				GUI.skin.button.normal.background=bg_zeile_rot;
				GUI.skin.button.normal.textColor=Color.white;
				GUI.skin.button.alignment=TextAnchor.MiddleLeft;
				// The buy click is only logged here.
				if (quiz_main.t_catalog[i].active!=10) {
					if (GUILayout.Button("  "+LANG._LOCA("lang_buy"),GUILayout.Width(w2),GUILayout.Height(h_zeile))) {
						if (quiz_main.DEBUG_ON) Debug.Log("BUY "+quiz_main.t_catalog[i].title);
					}
				}

				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}

		// LIGA_TABLE 
		if (typ==30 && GAMEDAY.t_liga_table!=null) {

			// League table: position, team, points, goals for and goals against.
			int i_anzahl=GAMEDAY.t_liga_table.Length;
			int w1=0;
			int w2=0;
			int w3=0;
			int w4=0;
			int w5=0;

			w1=(int)((t_element[index].rect.width*8.0f)/100.0f);
			w2=(int)((t_element[index].rect.width*55.0f)/100.0f);
			w3=(int)((t_element[index].rect.width*10.0f)/100.0f);
			w4=(int)((t_element[index].rect.width*10.0f)/100.0f);
			w5=(int)((t_element[index].rect.width*10.0f)/100.0f);

			// Column headings are drawn above the box with the same widths.
			Draw_Header(index,new float[] {w1,w2,w3,w4,w5},new string[] {"Platz","Team","Punkte","Tore","G-Tore"});

			int hh=(int)((t_element[index].rect.height/3.0f));
			h_scroll+=hh;


			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,1,new float[]{w1,w2,w3,w4,w5});

			for (int i=0;i<i_anzahl;i++) {

				h_scroll+=h_zeile;

				// Zeilenumbruch
				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box");

				GUI.skin.button.normal.background=bg_zeile_weiss;
				GUI.skin.button.normal.textColor=Color.black;
				GUI.skin.button.alignment=TextAnchor.MiddleCenter;
				GUILayout.Button((i+1).ToString(),GUILayout.Width(w1),GUILayout.Height(h_zeile));

				GUI.skin.button.normal.background=bg_zeile_weiss;
				GUI.skin.button.normal.textColor=Color.black;
				GUI.skin.button.alignment=TextAnchor.MiddleLeft;
				GUILayout.Button("  "+GAMEDAY.t_liga_table[i].team,GUILayout.Width(w2),GUILayout.Height(h_zeile));

				GUI.skin.button.normal.background=bg_zeile_weiss;
				GUI.skin.button.normal.textColor=Color.black;
				GUI.skin.button.alignment=TextAnchor.MiddleCenter;

				GUILayout.Button(GAMEDAY.t_liga_table[i].points,GUILayout.Width(w3),GUILayout.Height(h_zeile));

				GUI.skin.button.normal.background=bg_zeile_weiss;
				GUI.skin.button.normal.textColor=Color.black;
				GUI.skin.button.alignment=TextAnchor.MiddleCenter;

				GUILayout.Button(GAMEDAY.t_liga_table[i].goals,GUILayout.Width(w4),GUILayout.Height(h_zeile));

				GUI.skin.button.normal.background=bg_zeile_weiss;
				GUI.skin.button.normal.textColor=Color.black;
				GUI.skin.button.alignment=TextAnchor.MiddleCenter;
				GUILayout.Button(GAMEDAY.t_liga_table[i].a_goals,GUILayout.Width(w5),GUILayout.Height(h_zeile));

				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}

		// LIGA_PLAN 
		if (typ==31 && GAMEDAY.t_liga_plan!=null) {

			// Fixtures: team one, separator, team two and score.
			int i_anzahl=GAMEDAY.t_liga_plan.Length;
			int w1=0;
			int w2=0;
			int w3=0;
			int w4=0;

			w1=(int)((t_element[index].rect.width*35.0f)/100.0f);
			w2=(int)((t_element[index].rect.width*10.0f)/100.0f);
			w3=(int)((t_element[index].rect.width*35.0f)/100.0f);
			w4=(int)((t_element[index].rect.width*10.0f)/100.0f);


			// Starts the content height at a third of the box, as the other lists do.
			int hh=(int)((t_element[index].rect.height/3.0f));
			h_scroll+=hh;

			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,1,new float[]{w1,w2,w3,w4});

			for (int i=0;i<i_anzahl;i++) {

				h_scroll+=h_zeile;

				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box");

				GUI.skin.box.wordWrap=true;
				GUI.skin.box.normal.background=bg_zeile_weiss;
				GUI.skin.box.normal.textColor=Color.black;
				GUI.skin.box.alignment=TextAnchor.MiddleCenter;
				GUILayout.Box(GAMEDAY.t_liga_plan[i].team1,GUILayout.Width(w1),GUILayout.Height(h_zeile));

				GUI.skin.box.normal.background=bg_zeile_weiss;
				GUI.skin.box.normal.textColor=Color.black;
				GUI.skin.box.alignment=TextAnchor.MiddleCenter;
				GUILayout.Box(" - ",GUILayout.Width(w2),GUILayout.Height(h_zeile));

				GUI.skin.box.normal.background=bg_zeile_weiss;
				GUI.skin.box.normal.textColor=Color.black;
				GUI.skin.box.alignment=TextAnchor.MiddleCenter;
				GUILayout.Box(GAMEDAY.t_liga_plan[i].team2,GUILayout.Width(w3),GUILayout.Height(h_zeile));

				GUI.skin.box.normal.background=bg_zeile_weiss;
				GUI.skin.box.normal.textColor=Color.black;
				GUI.skin.box.alignment=TextAnchor.MiddleCenter;
				GUILayout.Box(GAMEDAY.t_liga_plan[i].score,GUILayout.Width(w4),GUILayout.Height(h_zeile));

				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}


		// PLAYER TABLE 
		if (typ==32 && GAMEDAY.t_player_table!=null) {

			// Player table: name, correct answers and points, with a heading row above.
			int i_anzahl=GAMEDAY.t_player_table.Length;
			int w1=0;
			int w2=0;
			int w3=0;

			w1=(int)((t_element[index].rect.width*60.0f)/100.0f);
			w2=(int)((t_element[index].rect.width*15.0f)/100.0f);
			w3=(int)((t_element[index].rect.width*15.0f)/100.0f);

			int hh=(int)((t_element[index].rect.height/3.0f));

			// The heading is drawn outside the box, above its top edge.
			Draw_Header(index,new float[] {w1,w2,w3},new string[] {"Name","Richtig","Punkte"});
			h_scroll+=hh;

			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,3,new float[]{w1,w2,w3});

			for (int i=0;i<i_anzahl;i++) {

				h_scroll+=h_zeile;

				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box");

				GUI.skin.box.normal.background=bg_zeile_weiss;
				GUI.skin.box.normal.textColor=Color.black;
				GUI.skin.box.alignment=TextAnchor.MiddleLeft;
				GUILayout.Box("  "+GAMEDAY.t_player_table[i].name,GUILayout.Width(w1),GUILayout.Height(h_zeile));

				GUI.skin.box.normal.background=bg_zeile_weiss;
				GUI.skin.box.normal.textColor=Color.black;
				GUI.skin.box.alignment=TextAnchor.MiddleCenter;
				GUILayout.Box(GAMEDAY.t_player_table[i].correct,GUILayout.Width(w2),GUILayout.Height(h_zeile));

				GUI.skin.box.normal.background=bg_zeile_weiss;
				GUI.skin.box.normal.textColor=Color.black;
				GUI.skin.box.alignment=TextAnchor.MiddleCenter;
				GUILayout.Box(GAMEDAY.t_player_table[i].score,GUILayout.Width(w3),GUILayout.Height(h_zeile));

				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}

		// Select Team 
		if (typ==33 && GAMEDAY.t_select!=null) {
			// Team choice: one button per entry; what a click does depends on GAMEDAY.mode.
			int i_anzahl=GAMEDAY.t_select.Length;
			int w1=0;

			int hh=(int)((t_element[index].rect.height/3.0f));
			h_scroll+=hh;

			Start_ScrollBox_Area(index);
			CONTROL.Element_ScrollBox(t_element[index].rect.width,h_zeile,i_anzahl,1,new float[]{w1});

			for (int i=0;i<i_anzahl;i++) {

				h_scroll+=h_zeile;

				// Zeilenumbruch
				GUI.skin.box.normal.background=null;
				GUILayout.BeginHorizontal ("box");

				w1=(int)((t_element[index].rect.width*90.0f)/100.0f);

				GUI.skin.button.normal.background=bg_zeile_weiss;
				GUI.skin.button.normal.textColor=Color.black;
				GUI.skin.button.alignment=TextAnchor.MiddleCenter;

				// Mode 30 selects a team; mode 40 starts the match selection coroutine.
				if (GUILayout.Button(GAMEDAY.t_select[i].data,GUILayout.Width(w1),GUILayout.Height(h_zeile))) {
					if (GAMEDAY.mode==30) {
						GAMEDAY.Select_Team(i,GAMEDAY.t_select[i].data);
					}
					if (GAMEDAY.mode==40) {
						instance.StartCoroutine( GAMEDAY.Select_Match(i));
					}
				}

				GUILayout.EndHorizontal();

			}
			Stop_ScrollBox_Area(index,h_scroll);
		}
		// While CONTROL is active its scroll value replaces the scroll view's own position.
		if (CONTROL.ACTIVE) {
			t_element[index].scrollPosition.y=CONTROL.Get_ScrollBar();
		}
	}

	//##########################################################

	static void Start_ScrollBox_Area(int index) {
		// Must be paired with Stop_ScrollBox_Area in the same draw, since the area and scroll view
		// need matching End calls.
		GUILayout.BeginArea (t_element[index].rect);
		// The vertical scrollbar is always shown and the horizontal one is not.
		t_element[index].scrollPosition=GUILayout.BeginScrollView(t_element[index].scrollPosition,false,true);
	}

	static void Stop_ScrollBox_Area(int index,int h_scroll) {


		// Stored for Update_ScrollBox, which converts touch movement with it.
		t_element[index].h_scroll=h_scroll;

		// The scrollbar thumb is hidden when all content fits in the box.
		if (h_scroll<t_element[index].rect.height) 
			GUI.skin.verticalScrollbarThumb.normal.background=null;
		else 
			GUI.skin.verticalScrollbarThumb.normal.background=bmpSlider;

		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}

	static void Draw_Header(int index,float[] breite,string[] text) {

		// Heading width is the sum of the column widths.
		float tmp=0.0f;
		for (int i=0;i<breite.Length;i++) tmp+=breite[i];

		float h_header=(30.0f)*scy;
		// The heading row sits directly above the box, 30 design units high.
		Rect wo=new Rect(t_element[index].rect.x,t_element[index].rect.y-h_header,tmp,h_header);
		// The box font size is saved and restored, since headings use 70 percent of their own
		// height.
		int tmpFS=GUI.skin.box.fontSize;

		GUILayout.BeginArea (wo);
		GUILayout.BeginHorizontal ("box");
		GUI.skin.box.normal.background=bg_zeile_weiss;
		GUI.skin.box.normal.textColor=Color.black;
		GUI.skin.box.alignment=TextAnchor.MiddleCenter;
		GUI.skin.box.fontSize=(int)(h_header*0.7f);
		for (int i=0;i<breite.Length;i++) {
			GUILayout.Box(text[i],GUILayout.Width(breite[i]),GUILayout.Height(h_header));
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();

		GUI.skin.box.fontSize=tmpFS;
	}

	//##########################################################

	static void Check_External_GUI() {
		// Sets extern_gui when an EXTERN/gui folder exists beside the data folder.
		extern_gui=false;
		// Windows and macOS builds look one and two levels above the data path.
		string ex_pfad=Application.dataPath.Replace("Assets","EXTERN");
		if (quiz_main.my_platform==quiz_main.platform.windows) ex_pfad+="/../EXTERN";
		if (quiz_main.my_platform==quiz_main.platform.osx) ex_pfad+="/../../EXTERN";

		if (System.IO.Directory.Exists(ex_pfad+"/gui")) {
			extern_gui=true;
		}
		if (quiz_main.DEBUG_ON) Debug.Log("Extern Pfad: "+ex_pfad+"/gui");
		if (quiz_main.DEBUG_ON) Debug.Log("Check_External_GUI() "+extern_gui);
	}

	//##########################################################

	static IEnumerator Load_Extern_Text(string datei,int ebene) {
		// Reads the layout file from the external folder through a file URL.
		string my_file="file://"+Application.dataPath+"/../EXTERN/gui/"+datei;
		if (quiz_main.my_platform==quiz_main.platform.osx)
			my_file="file://"+Application.dataPath+"/../../EXTERN/gui/"+datei;
		if (quiz_main.DEBUG_ON) Debug.Log("Load_Extern_Text() "+my_file);

		WWW	www	=new WWW(my_file);
		yield return www;

		if (quiz_main.DEBUG_ON) Debug.Log("ww.text: "+www.text);
		// Parsing happens only without an error; on failure the current elements stay.
		if (www.error==null) Make_GUI_Config(www.text,ebene);
	}

	//##########################################################

	static public Texture2D Load_Element(string datei,int index,int bmp_nr) {

		// Returns the image for an element. In external mode it returns a blank 128x128 texture
		// and fills it later.
		Texture2D tmp=new Texture2D(128,128,TextureFormat.RGBA32,false);

		// externe Dateien
		if (extern_gui==true) {
			// StartCoroutine runs the loader only until its first yield, so the caller stores the
			// blank texture in the element before the image is written into it.
			instance.StartCoroutine(Load_Extern_BMP(datei+".png",index,bmp_nr));
		}

		else {
			// Background von ausserhalb und nicht im gui Ordner (für flags)
			if (datei.Substring(0,2)=="..") {
				// Names starting with ".." are loaded from outside the GUI folder, with the first
				// three characters removed: "../flags/x" loads "flags/x".
				tmp=Resources.Load(datei.Substring(3)) as Texture2D;
			}
			// normales Bild
			else {
				tmp=Resources.Load(gui_pfad+"/"+datei) as Texture2D;
			}
		}

		return tmp;

	}


	// EXTERN
	static IEnumerator Load_Extern_BMP(string datei,int index,int bmp_nr) {
		// Loads an external PNG and stores it into an element's image or into a quiz_main texture,
		// chosen by bmp_nr.
		string my_file="file://"+Application.dataPath+"/../EXTERN/gui/"+datei;
		if (quiz_main.my_platform==quiz_main.platform.osx)
			my_file="file://"+Application.dataPath+"/../../EXTERN/gui/"+datei;

		WWW	www	=new WWW(my_file);
		yield return www;

		// On an error nothing changes and the element keeps its blank texture.
		if (www.isDone && www.error==null) {

			// 1 and 2 write into the element's existing normal or selected texture, so that slot
			// must still hold the texture Load_Element returned.
			if (bmp_nr==1) www.LoadImageIntoTexture(t_element[index].bmp1);
			if (bmp_nr==2) www.LoadImageIntoTexture(t_element[index].bmp2);


			// Minispiel 
			if (bmp_nr==10) quiz_main.bmpSoundMarker=www.texture;
			// Numbers 10 to 14 assign the downloaded texture to quiz_main fields instead of to an
			// element.
			if (bmp_nr==11) quiz_main.bmpZeitbalken=www.texture;
			if (bmp_nr==12) quiz_main.bmpFalsch=www.texture;
			if (bmp_nr==13) quiz_main.bmpRichtig1=www.texture;
			if (bmp_nr==14) quiz_main.bmpRichtig2=www.texture;

		}
	}

	//##########################################################

	public static void Select(string was) {
		// Selects the first element with this id and deselects every other element in its group.
		int index=-1;

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				index=i;
				break;
			}
		}
		if (index>=0) {
			// Elements outside any group have an empty group name, so selecting one of them
			// deselects the other ungrouped elements.
			string gr=t_element[index].group;
			for(int i=0;i<t_element.Length;i++) {
				if (t_element[i]==null) continue;
				if (t_element[i].group==gr && i!=index) {
					t_element[i].selected=false;
				}
			}
			t_element[index].selected=true;
			if (quiz_main.DEBUG_ON) Debug.Log("SELECT: "+t_element[index].id);
		}
	}

	// Disable GUI Element
	public static void Disable(string was) {
		// Hides every element with this id, not only the first.
		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				t_element[i].draw=false;
			}
		}
	}

	// Enable GUI Element
	public static void Enable(string was) {
		// Shows every element with this id again.
		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				t_element[i].draw=true;
			}
		}
	}

	// changeBMP eines Know Buttons
	public static void SetBitmap(string was,Texture2D womit) {

		// Replaces the normal image of every element with this id.
		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				t_element[i].bmp1=womit;
			}
		}

	}

	/// <summary>
	/// Sets the text of every element with this id; labels and buttons show it on the next draw.
	/// </summary>
	public static void SetText(string was,string text) {

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				t_element[i].text=text;
			}
		}
	}

	public static string GetText(string was) {
		// With duplicate ids this returns the text of the last match; without a match it returns
		// an empty string.
		string rueck="";

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				rueck=t_element[i].text;
			}
		}
		return rueck;
	}

	public static void SetColor(string was,Color col) {

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				t_element[i].col=col;
			}
		}
	}

	public static void SetDraw(string was,bool zustand) {

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				t_element[i].draw=zustand;
			}
		}

	}

	public static Font GetFont(string was) {
		// Returns the font of the first match, or null.
		Font tmp=null;

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				return t_element[i].fnt;
			}
		}
		return tmp;
	}

	public static int GetFontSize(string was) {
		// Without a match the current label skin size is returned.
		int tmp=GUI.skin.label.fontSize;

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				return t_element[i].fntSize;
			}
		}

		return tmp;
	}

	public static Color GetFontColor() {
		// Returns the colour of the first font colour element, or white when the layout has none.
		Color tmp=Color.white;

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].typ==10) {
				return t_element[i].col;
			}
		}

		return tmp;
	}

	public static Color GetColor(string was) {
		// White when no layout is loaded or the id is not found.
		Color tmp=Color.white;
		if (t_element==null) return tmp;

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				return t_element[i].col;
			}
		}

		return tmp;
	}

	public static Rect GetRectBorder(string was) {
		// Empty rect when no layout is loaded or the id is not found.
		Rect rueck=new Rect(0,0,0,0);
		if (t_element==null) return rueck;

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;
			if (t_element[i].id==was) {
				return t_element[i].border;
			}
		}
		return rueck;
	}

	// NEU end gui 
	public static Rect GetRect(string was) {
		// Returns the first match's rect.
		Rect rueck=new Rect(0,0,0,0);
		if (t_element==null) return rueck;

		for (int i=0;i<t_element.Length;i++) {
			if (t_element[i]==null) continue;

			if (t_element[i].id==was) {
				// A hidden element reports an empty rect, so callers don't place anything over it.
				if (t_element[i].draw==false) return new Rect(0,0,0,0);
				return t_element[i].rect;
			}
		}
		return rueck;
	}

	//##########################################################

	static Color HexToColor(string hex) {

		// Accepts RRGGBB with or without a leading '#': "#FF8000" gives 255, 128, 0.
		if (hex.Substring(0,1)=="#") hex=hex.Substring(1);

		// Each channel is parsed as two hex digits, so fewer than six digits throws.
		byte r=byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g=byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b=byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);

		// Alpha is fixed at 255, fully opaque.
		return new Color32(r,g,b,255);

	}

	static void Set_App_Resolution(int width,int height) {

		// Only desktop builds resize, in windowed mode; all other platforms ignore the request.
		if (quiz_main.my_platform==quiz_main.platform.windows || 
			quiz_main.my_platform==quiz_main.platform.osx) {
			Debug.Log("New App Resouktion: "+width+" x "+height);
			Screen.SetResolution (width,height,false);
		}
	}


}
