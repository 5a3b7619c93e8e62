/*
 * Gamepad-driven focus navigation for an IMGUI screen: callers register rectangles with
 * Init_Element, each tagged with a layer (ebene), and Update reads the first input device to move
 * one active index among the elements of the current layer, which is 2 while quiz_main.anDialog is
 * set and 1 otherwise. Draw paints a blinking red frame, built by Generate_Rahmen, and a button
 * icon on the active element. Fire1 publishes the active element's id, which GUI code polls
 * through Action; an id of "scrollbox" switches to a row/column mode served by Element_ScrollBox,
 * ScrollBox_Action, Draw_Element_ScrollBox and Get_ScrollBar. All state is static, so Init must
 * load the textures and Reset_Elements must run before a screen registers its elements.
 */
using UnityEngine;
using InControl;

public class CONTROL : MonoBehaviour 
{
	/// <summary>
	/// Set by Reset_Elements only when at least one input device is connected; Update, Draw, Clean
	/// and Init_Element do nothing while it is false.
	/// </summary>
	public static bool ACTIVE;
	/// <summary>
	/// Registered elements; my_count counts the used slots, which can be fewer than Length between
	/// Delete and Clean.
	/// </summary>
	public static c_control_element[] t_control_element;
	static int my_count;
	/// <summary>
	/// Id of the element confirmed with Fire1, cleared again when Fire1 is released or when Action
	/// consumes it.
	/// </summary>
	public static string activeIDElement = "";
	static int activeElement;
	/// <summary>
	/// Frame thickness in pixels, added on every side of an element's rectangle.
	/// </summary>
	static int rahmen_dicke = 4;
	public enum direction {left, right, up, down, still}
	static float nextButtonEvent;
	static direction eventDirection = direction.still;
	/// <summary>
	/// Direction seen by the previous Update_Buttons call; a move happens only when the direction
	/// changes, so holding a stick moves one step.
	/// </summary>
	static direction eventOldDirection;
	static Texture2D bmpRahmen;
	static Texture2D bmpButton1;
	static Texture2D bmpButton2;
	static bool scrollbox_aktiv;
	static int scrollbox_element;
	static int scrollbox_max_count;
	static float scrollbox_height;
	static float scrollbox_width;
	static int scrollbox_spalten;
	static int scrollbox_akt_spalte;
	static float[] scrollbox_element_width;
	static bool button1_down;
	static bool command_down;
	static float next_command_action;
	/// <summary>
	/// True once bmpRahmen holds a texture made by Generate_Rahmen; false after Init or
	/// Init_Element, so Draw rebuilds the frame and Generate_Rahmen does not destroy the loaded
	/// resource.
	/// </summary>
	static bool new_init_rahmen;
	static float blinkTimer;
	static bool blinkAn;
	/// <summary>
	/// Time before which Update ignores input.
	/// </summary>
	public static float action_after_closing;

	public class c_control_element
	{
		public string typ;
		public string id;
		public Rect rectRahmen;
		public Rect rectButton;
		public int button_nr;
		public bool show;
		/// <summary>
		/// Layer number, compared with 2 when quiz_main.anDialog is set and with 1 otherwise.
		/// </summary>
		public int ebene;
	}

	public static void Update()
	{
		if (!ACTIVE) return;

		if (my_keyboard.show_keyboard)
		{
			// The deadline moves forward each frame the keyboard is shown, so input resumes one
			// second after it closes.
			action_after_closing = Time.time + 1f;
			return;
		}
		if (Time.time < action_after_closing) return;

		// Toggles blinkAn every 0.3 seconds, giving the frame a 0.6 second on/off cycle.
		if (Time.time > blinkTimer)
		{
			if (blinkAn) blinkAn = false;
			else blinkAn = true;
			blinkTimer = Time.time + 0.3f;
		}
		Update_Buttons();
	}
	public static void Draw()
	{
		if (!ACTIVE) return;
		if (my_keyboard.show_keyboard) return;

		Rect rectRahmen;
		
		int ebene = 1;
		if (quiz_main.anDialog) ebene = 2;

		for (int i = 0; i < my_count; i++)
		{
			if (t_control_element[i] != null)
			{
				// Only the active element is decorated, and only when it belongs to the current
				// layer, so a dialog hides the focus of the screen behind it.
				if (i == activeElement && t_control_element[i].ebene == ebene)
				{
					// In scroll mode the outer frame is suppressed and the icon switches to the
					// second texture; the row frame comes from Draw_Element_ScrollBox.
					if (scrollbox_aktiv) blinkAn = false;
					if (blinkAn)
					{
						if (!new_init_rahmen) Generate_Rahmen();
						
						rectRahmen = t_control_element[i].rectRahmen;

						// Grows the rectangle by rahmen_dicke on each side, e.g. 100x40 at (10,10)
						// becomes 108x48 at (6,6), the size Generate_Rahmen built.
						rectRahmen.x -= rahmen_dicke;
						rectRahmen.y -= rahmen_dicke;
						rectRahmen.width += rahmen_dicke * 2;
						rectRahmen.height += rahmen_dicke * 2;
						GUI.DrawTexture(rectRahmen, bmpRahmen);
					}
					if (!scrollbox_aktiv)
					GUI.DrawTexture(t_control_element[i].rectButton, bmpButton1);
					else GUI.DrawTexture(t_control_element[i].rectButton, bmpButton2);
				}
			}
		}
	}

	/// <summary>
	/// Returns true once for the id Fire1 selected, then clears it so later calls return false;
	/// false as well when the active element lies on the other layer.
	/// </summary>
	public static bool Action(string my_id)
	{
		int ebene = 1;
		if (quiz_main.anDialog) ebene = 2;
		if (my_id == activeIDElement && t_control_element[activeElement].ebene == ebene)
		{
			activeIDElement = "";

			Debug.Log("CONTROL.Action: " + my_id + " " + t_control_element.Length);
			return true;
		}
		return false;
	}

	/// <summary>
	/// True for about half a second after Command is pressed; while held it drops for a frame and
	/// turns on again roughly every 0.5 seconds.
	/// </summary>
	public static bool Get_Command_Button()
	{
		return command_down;
	}
	static void Update_Buttons()
	{
		bool tr;

		// Only the first device is read; direction is taken from D-pad or left stick in the order
		// right, left, up, down.
		if (InputManager.Devices.Count > 0)
		{
			var device = InputManager.Devices[0];
			if (device.DPadRight || device.LeftStickRight) eventDirection = direction.right;
			else if (device.DPadLeft || device.LeftStickLeft) eventDirection = direction.left;
			else if (device.DPadUp || device.LeftStickUp) eventDirection = direction.up;
			else if (device.DPadDown || device.LeftStickDown) eventDirection = direction.down;
			else eventDirection = direction.still;

			if (device.Command && command_down == false && Time.time > next_command_action)
			{
				Debug.Log("COMMAND");
				command_down = true;
				next_command_action = Time.time + 0.5f;
				// Returning skips Fire1, Fire2 and navigation in the frame where Command fires.
				return;
			}
			else if (command_down == true && Time.time > next_command_action)
			{
				command_down = false;
			}
		}

		if (t_control_element == null || t_control_element.Length == 0) return;

		if (Input.GetButtonDown("Fire1"))
		{
			// Outside scroll mode Fire1 publishes the focused id for Action; inside it, Fire1 sets
			// button1_down for ScrollBox_Action.
			if (!scrollbox_aktiv)
			{
				activeIDElement = t_control_element[activeElement].id;
				Debug.Log("Fire1 " + activeIDElement);
				
				if (activeIDElement == "scrollbox")
				{
					Debug.Log("ScrollBox: " + t_control_element[activeElement].typ);
					Enter_ScrollBox();
					
				}
			}
			else button1_down = true;
		}
		if (Input.GetButtonUp("Fire1"))
		{
			if (!scrollbox_aktiv) activeIDElement = "";
			else 
			{
				button1_down = false;
			}
		}
		if (Input.GetButtonDown("Fire2"))
		{
			// Fire2 leaves scroll mode and rebuilds the frame around the element rectangle.
			if (scrollbox_aktiv) Exit_ScrollBox();
		}

		int ebene = 1;
		if (quiz_main.anDialog) ebene = 2;
		// With no element on the current layer the direction is cleared, so the search loops
		// below, which run until they hit a matching layer, are never entered.
		if (!System.Array.Exists(t_control_element, e => e.ebene == ebene)) eventDirection = direction.still;

		if (eventDirection == direction.left && eventOldDirection != direction.left)
		{
			if (!scrollbox_aktiv)
			{
				tr = false;
				while (!tr)
				{
					// Steps backward with wrap-around, skipping the other layer; with 4 elements
					// at index 0 it tries 3, then 2, and so on.
					activeElement --;
					if (activeElement < 0) activeElement = my_count - 1;

					if (t_control_element[activeElement].ebene == ebene) tr = true;
				}
				Generate_Rahmen();
			}
			else
			{
				// Columns count from 1 and are clamped, so left at column 1 stays at 1.
				scrollbox_akt_spalte --;
				if (scrollbox_akt_spalte < 1) scrollbox_akt_spalte = 1;
				Debug.Log("akt reihe: " + scrollbox_element + " akt_spalte: " + scrollbox_akt_spalte);
			}
		}
		if ((eventDirection == direction.right && eventOldDirection != direction.right))
		{
			if (!scrollbox_aktiv)
			{
				tr = false;
				while (!tr)
				{
					activeElement ++;
					if (activeElement >= my_count) activeElement = 0;

					if (t_control_element[activeElement].ebene == ebene) tr = true;
				}
				Generate_Rahmen();
			}
			else
			{
				scrollbox_akt_spalte ++;
				if (scrollbox_akt_spalte > scrollbox_spalten) scrollbox_akt_spalte = scrollbox_spalten;
				Debug.Log("akt reihe: " + scrollbox_element + " akt_spalte: " + scrollbox_akt_spalte);
			}
			
		}
		// Down moves to the next element like right; up moves to the previous one like left.
		if ((eventDirection == direction.down && eventOldDirection != direction.down))
		{
			if (!scrollbox_aktiv)
			{
				tr = false;
				while (!tr)
				{
					activeElement ++;
					if (activeElement >= my_count) activeElement = 0;

					if (t_control_element[activeElement].ebene == ebene) tr = true;
				}
				Generate_Rahmen();
			}
			else
			{
				Debug.Log("scrollbox DOWN");
				// Rows run from 0 to scrollbox_max_count inclusive and stop at either end instead
				// of wrapping.
				if (scrollbox_element >= scrollbox_max_count) scrollbox_element = scrollbox_max_count;
				else scrollbox_element ++;
				Debug.Log("akt reihe: " + scrollbox_element + " akt_spalte: " + scrollbox_akt_spalte);
			}
			
		}
		if ((eventDirection == direction.up && eventOldDirection != direction.up))
		{
			if (!scrollbox_aktiv)
			{
				tr = false;
				while (!tr)
				{
					activeElement --;
					if (activeElement < 0) activeElement = my_count -1;
					
					if (t_control_element[activeElement].ebene == ebene) tr = true;
				}
				Generate_Rahmen();
			}
			else
			{
				Debug.Log("scrollbox UP");
				if (scrollbox_element <= 0) scrollbox_element = 0;
				else scrollbox_element --;
				Debug.Log("akt reihe: " + scrollbox_element + " akt_spalte: " + scrollbox_akt_spalte);
			}
		}
		eventOldDirection = eventDirection;
		nextButtonEvent = Time.time + 0.3f;
	}

	/// <summary>
	/// Builds bmpRahmen as a transparent texture with a red border rahmen_dicke pixels wide.
	/// Outside scroll mode it is the active rectangle plus twice the thickness, e.g. 100x40 gives
	/// 108x48; in scroll mode it is the scrollbox width, or the current column's width when there
	/// are several columns, by scrollbox_height.
	/// </summary>
	static void Generate_Rahmen()
	{
		float w,h;
		if (!scrollbox_aktiv)
		{
			Rect rect = t_control_element[activeElement].rectRahmen;
			w = rect.width + rahmen_dicke * 2;
			h = rect.height + rahmen_dicke * 2;

			rect.x -= rahmen_dicke;
			rect.y -= rahmen_dicke;
			rect.width += rahmen_dicke * 2;
			rect.height += rahmen_dicke * 2;
		}
		else
		{
			Rect rect;
			if (scrollbox_spalten <= 1)
			{
				rect = new Rect(0,0, scrollbox_width, scrollbox_height);
			}
			else
			{
				float width = scrollbox_element_width[scrollbox_akt_spalte - 1];
				rect = new Rect(0,0, width, scrollbox_height);
			}
			w = rect.width;
			h = rect.height;
		}
		// Only a texture this method created is destroyed; after Init or Init_Element the field
		// may hold the loaded resource.
		if (new_init_rahmen) Destroy(bmpRahmen);
		bmpRahmen = new Texture2D((int)w, (int)h);
		
		// Sets every pixel transparent before the border bands are painted.
		for (int i = 0; i < w; i++)
		{
			for (int j = 0; j < h; j++)
			{
				bmpRahmen.SetPixel(i, j, new Color(0,0,0,0));
			}
		}
		for (int i = 0; i < w; i++)
		{
			for (int j = 0; j < rahmen_dicke; j++)
			{
				bmpRahmen.SetPixel(i, j, Color.red);
				bmpRahmen.SetPixel(i, (int)h - 1 - j, Color.red);
			}
		}
		
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < rahmen_dicke; j++)
			{
				bmpRahmen.SetPixel(j, i, Color.red);
				bmpRahmen.SetPixel((int)w - 1 - j, i, Color.red);
			}
		}
		// Uploads the SetPixel changes so the texture shows them when drawn.
		bmpRahmen.Apply(false);
		
		new_init_rahmen = true;
	}
	/// <summary>
	/// Cursor restarts at row 0, column 1; row and column limits stay 0 until Element_ScrollBox
	/// supplies them.
	/// </summary>
	static void Enter_ScrollBox()
	{
		Debug.Log("Enter_ScrollBox");
		scrollbox_element = 0;
		scrollbox_max_count = 0;
		scrollbox_spalten = 0;
		scrollbox_akt_spalte =1;
		scrollbox_aktiv = true;
	}
	static void Exit_ScrollBox()
	{
		scrollbox_aktiv = false;
		Generate_Rahmen();
	}
	public static void Set_ScrollBox_Spalten(int anzahl)
	{
		scrollbox_spalten = anzahl;
	}
	/// <summary>
	/// True once for the cell matching the highlighted row and column after Fire1 in scroll mode;
	/// clearing the flag lets only one caller see it.
	/// </summary>
	public static bool ScrollBox_Action(int reihe, int spalte)
	{
		if (!scrollbox_aktiv) return false;
		if (button1_down && reihe == scrollbox_element && spalte == scrollbox_akt_spalte)
		{
			button1_down = false;
			Debug.Log("ScrollBox_Action() " + reihe + " " + spalte);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Must follow the GUILayout control of that cell, since the frame is placed from
	/// GUILayoutUtility.GetLastRect.
	/// </summary>
	public static void Draw_Element_ScrollBox(int reihe, int nr)
	{
		if (!scrollbox_aktiv) return;
		if (reihe != scrollbox_element || nr != scrollbox_akt_spalte) return;

		Rect rect = GUILayoutUtility.GetLastRect();

		// With one column the frame spans the scrollbox width from x 0; otherwise it covers the
		// cell, e.g. column 2 with widths {120, 80} gets width 80 at the cell's own x.
		if (scrollbox_spalten <= 1)
		{
			Rect re = new Rect(0,rect.y, scrollbox_width, rect.height);
			GUI.DrawTexture(re, bmpRahmen);
		}
		else 
		{
			Rect rect2;
			rect2 = new Rect();
			float breite = 0;
			for (int i = 0; i < nr - 1; i++) breite += scrollbox_element_width[i];
			rect2.x = rect.x;
			rect2.y = rect.y;
			rect2.width = scrollbox_element_width[nr - 1];
			rect2.height = rect.height;
			// Rebuilt on each call so the texture matches the current column's width.
			Generate_Rahmen();
			GUI.DrawTexture(rect2, bmpRahmen);

		}
	}
	/// <summary>
	/// Takes effect only in scroll mode; widths are indexed by column minus one.
	/// </summary>
	public static void Element_ScrollBox(float breite, int hoehe, int max_count, int max_spalten, float[] sb_element_width)
	{
		if (!scrollbox_aktiv) return;
		
		scrollbox_max_count = max_count;
		scrollbox_height = hoehe;
		scrollbox_width = breite;
		scrollbox_spalten = max_spalten;
		scrollbox_element_width = sb_element_width;
	}
	/// <summary>
	/// Offset that brings the highlighted row to the top, e.g. row 3 with height 50 gives 150.
	/// </summary>
	public static float Get_ScrollBar()
	{
		
		float y_scroll = 0;
		y_scroll = scrollbox_element * scrollbox_height;
		return y_scroll;
	}
	/// <summary>
	/// Must run before Draw; focus and count restart at 0.
	/// </summary>
	public static void Init()
	{
		bmpRahmen = Resources.Load("gfx/button_rahmen") as Texture2D;
		bmpButton1 = Resources.Load("gfx/xbox_a") as Texture2D;
		bmpButton2 = Resources.Load("gfx/xbox_b") as Texture2D;
		my_count = 0;
		activeElement = 0;
		activeIDElement = "";

		new_init_rahmen = false;
	}
	/// <summary>
	/// ACTIVE follows device presence at reset time, so a controller connected later is picked up
	/// only by the next reset; Command is also held off for half a second.
	/// </summary>
	public static void Reset_Elements(int count)
	{
		ACTIVE = InputManager.Devices.Count > 0;
		t_control_element = null;
		my_count = 0;
		activeElement = 0;
		activeIDElement = "";
		scrollbox_aktiv = false;

		command_down = false;
		next_command_action = Time.time + 0.5f;
	}
	/// <summary>
	/// Removes null slots by shifting later entries left, then copies the first my_count entries
	/// into an exactly sized array, which also drops stale tail entries left by Delete.
	/// </summary>
	public static void Clean()
	{
		if (!ACTIVE) return;
		if (t_control_element == null) return;
		Debug.Log("CONTROL.Clean() " + t_control_element.Length);
		int erase = -1;
		for (int i = 0; i< my_count; i++)
		{
			if (t_control_element[i] == null) erase = i;
		}

		// Each pass removes one null and searches again only within the used range.
		while (erase >= 0)
		{
			for (int i = erase; i < my_count - 1; i++)
			{
				t_control_element[i] = t_control_element[i+1];
			}
			my_count --;
			erase = System.Array.IndexOf(t_control_element, null, 0, my_count);
		}
		c_control_element[] temp = new c_control_element[my_count];
		for (int i = 0; i < my_count; i++)
		{
			temp[i] = new c_control_element();
			temp[i] = t_control_element[i];
		}
		t_control_element = temp;
		my_count = t_control_element.Length;
		Debug.Log("After Clean: " + t_control_element.Length);
	}
	
	/// <summary>
	/// Grows the array by one, keeping existing entries, and sets my_count to the old length so it
	/// indexes the new empty last slot; a null array becomes length 1 with my_count 0.
	/// </summary>
	static void Add_Element()
	{
		int laenge;
		if (t_control_element == null)
		{
			laenge = 1;
		}
		else laenge = t_control_element.Length + 1;
		Debug.Log("Add_Element: " + laenge);
		c_control_element[] temp = new c_control_element[laenge];
		for (int i= 0; i < laenge - 1; i++) temp[i] = t_control_element[i];

		t_control_element = new c_control_element[laenge];
		t_control_element = temp;
		my_count = laenge -1;
	}
	public static void Destroy_Elemente(int ebene)
	{
		activeElement = 0;
	}
	public static void Init_Element(string typ, string id, Rect rect, int ebene)
	{
		if (!ACTIVE) return;
		Add_Element();
		Debug.Log("CONTROL.Init_Element() " + typ + " " + id + " " + my_count + " te.Length: " + t_control_element.Length);
		// Fills the slot Add_Element opened; the increment at the end makes my_count equal the
		// array length again.
		t_control_element[my_count] = new c_control_element();
		t_control_element[my_count].typ = typ;
		t_control_element[my_count].id = id;
		t_control_element[my_count].show = true;
		t_control_element[my_count].rectRahmen = rect;
		t_control_element[my_count].button_nr = 1;
		t_control_element[my_count].ebene = ebene;
		// The icon is a square one fifteenth of the screen height centred on the bottom-right
		// corner; at 720 pixels high it is 48 wide, starting 24 pixels left of and above the
		// corner.
		float breite = Screen.height / 15f;
		float x = rect.x + rect.width - breite/2;
		float y = rect.y + rect.height - breite/2;
		t_control_element[my_count].rectButton = new Rect(x,y, breite, breite);
		// A dialog element takes focus at once; with several, the last registered wins.
		if (ebene == 2) activeElement = my_count;

		new_init_rahmen = false;
		my_count ++;

		
	}
	/// <summary>
	/// Focuses the last element with that id; an unknown id leaves focus unchanged.
	/// </summary>
	public static void SetStart(string was)
	{
		int nr = -1;
		for (int i = 0; i < my_count; i++)
		{
			if (t_control_element[i].id == was) nr = i;
		}
		if (nr >= 0) activeElement = nr;
	}
	/// <summary>
	/// Removes the last element with that id by shifting later ones left; deleting index 0 of
	/// [a,b,c] leaves [b,c,c] with my_count 2, and Clean trims it to [b,c] when ACTIVE.
	/// </summary>
	public static void Delete(string was)
	{
		int erase = -1;
		for (int i = 0; i < my_count; i++)
		{
			if (t_control_element[i].id == was) erase = i;
		}

		if (erase >= 0)
		{
			for (int i = erase; i < my_count - 1; i++) t_control_element[i] = t_control_element[i + 1];
			my_count --;
		}
		Clean();
	}

}
