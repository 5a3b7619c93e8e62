/*
 * Draws an on-screen keyboard with Unity's immediate-mode GUI and lets a gamepad, the axes or the
 * keyboard edit one shared string. Init stores the starting text and the caller's element name,
 * then builds key rectangles scaled from a 2048-pixel-wide layout and fills their labels from the
 * active character set. Each frame the caller runs Update, which reads input, moves a highlight
 * marker between keys and adds or removes characters, and Draw, which paints keys, marker and text
 * and so belongs in OnGUI. All state is static, so only one keyboard exists at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using InControl;

public class my_keyboard : MonoBehaviour {
	
	/// <summary>
	/// The edited text and the result read by callers; OK leaves it as typed, Abbruch resets it to
	/// alt_input_text.
	/// </summary>
	public static string input_text ;
	/// <summary>
	/// Text given to Init, restored on Abbruch.
	/// </summary>
	private static string alt_input_text;

	private string erlaubt = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ 0123456789-_üöäÜÖÄ" ;
	
		
	public static bool show_keyboard ;

	private static Texture2D bmpKeyboard;
	private static Rect rectKeyboard;
	private static Rect rectInputText;
	private static int fntSizeInputText;

	private static Texture2D bmpMarker;
	/// <summary>
	/// Index into m_key of the highlighted key; a negative value turns off marker movement and
	/// drawing.
	/// </summary>
	private static int posMarker ;
	private static int oldPosMarker;
	/// <summary>
	/// Time before which axis input may not move the marker again.
	/// </summary>
	private static float timerActionMarker ;

	private static Texture2D bmpBG;
	private static Rect rectBG;

	private static int cnt_spalte ;
	private static int cnt_zeile ;
	private static int cnt_key ;
	
	private static float scale;
	private static int font_size;
	private static Font font ;

	/// <summary>
	/// Time before which gamepad buttons and the D-pad are ignored, so a held button repeats about
	/// every 0.3 s instead of every frame.
	/// </summary>
	private static float next_action ;
	private static bool close_next ;	// Abbruch: the screens take the old text in this frame's OnGUI, then it closes

	private static string my_keys_portrait="QWERTZUIOPÜASDFGHJKLÖÄ__YXCVBNM__" ;
	private static string my_keys_landscape_1="1234567890QWERTZUIOPÜASDFGHJKLÖÄYXCVBNM" ;
	private static string my_keys_landscape_2_text="1234567890qwertzuiopüasdfghjklöäyxcvbnm" ;
	private static string my_keys_landscape_2_mail="@-$(),.___qwertzuiopüasdfghjklöäyxcvbnm" ;

	private static string my_keys ;

	/// <summary>
	/// Selects the label set: 1 uses digits and capitals, 2 uses lower case or the mail symbols.
	/// </summary>
	private static int shift_mode = 1 ;		// 1 = Gross / 2 = klein

	public static string active_element = string.Empty;
	
	private enum screen_mode { portrait, landscape };
	private static screen_mode my_mode ;

	private enum key_mode { text, mail };
	private static key_mode my_key_mode ;

	public class c_key  {
		public Rect rect ;
		public string key ;
		public bool show ;
		public int fntSize ;
	}

	/// <summary>
	/// 45 keys: indices 0-38 take their labels from my_keys, 39-44 are space, Abbruch, OK, two
	/// SHIFT keys and DELETE.
	/// </summary>
	public static c_key[] m_key ;

	private static Dictionary<string, int> bk;

	/// <summary>
	/// Does nothing else unless wie is "mail" or "text", so any other value leaves the keyboard
	/// hidden.
	/// </summary>
	public static void Init( string wie , string my_element , string a_text ) {
		
		alt_input_text = a_text ;
		active_element = my_element;

		
		if( wie == "mail" ) Init_Keyboard( key_mode.mail ) ;
		if( wie == "text" ) Init_Keyboard( key_mode.text ) ;
	}
	
	public static void Update() {
		if( !show_keyboard ) return ;
		// Closing is deferred by one Update after Abbruch, so the restored text is visible to
		// OnGUI code before active_element is cleared.
		if( close_next ) { close_next = false ; Close_Keyboard() ; return ; }
		Update_Keyboard() ;
		Update_Marker() ;
	}

	public static void Draw() {
		if( !show_keyboard ) return ;
		Draw_Keyboard() ;
		Draw_Marker() ;
	}

	private static void Update_Marker() {
		if( posMarker < 0 ) return ;
		if( Time.time < timerActionMarker ) return ;
		if( Input.GetAxis("Vertical") < 0) Move_Marker("down") ;
		if( Input.GetAxis("Vertical") > 0) Move_Marker("up") ;
		if( Input.GetAxis("Horizontal") < 0) Move_Marker("left") ;
		if( Input.GetAxis("Horizontal") > 0) Move_Marker("right") ;
	}

	/// <summary>
	/// Walks from the marked key's centre in steps of 50*scale pixels until the point falls inside
	/// another key or leaves the screen; e.g. at scale 0.5 a "right" move tests points 25, 50, 75
	/// ... pixels to the right. If nothing is hit, the marker stays.
	/// </summary>
	private static void Move_Marker( string wie ) {

		bool found = false ;
		int newMarker = -1 ;
		
		int movepix = (int)(50 * scale) ;
		float x = m_key[posMarker].rect.x + m_key[posMarker].rect.width/2 ;
		float y = m_key[posMarker].rect.y + m_key[posMarker].rect.height/2 ;
		Vector2 start = new Vector2( x , y ) ;
		Vector2 step = Vector2.zero ;
		
		switch ( wie ) {
		case "up": step.y -= movepix ; break ;
		case "down": step.y += movepix ; break ;
		case "right": step.x += movepix ; break ;
		case "left": step.x -= movepix ; break ;
		}
		
		bool ende = false ;
		while( !ende ) {
			start += step ;
			if( start.y < 0 || start.y > Screen.height ) ende = true ;
			if( start.x < 0 || start.x > Screen.width ) ende = true ;
			if( !ende ) {
				for( int i = 0 ; i < m_key.Length ; i++ ) {
					// The loop does not break, so if several rectangles contain the point the
					// highest index wins.
					if( m_key[i] != null && MausRect( start , m_key[i].rect ) && i != posMarker ) {
						newMarker = i ;
						ende = true ;
						found = true ;
					}
				}
			}
		}

		if( newMarker == oldPosMarker ) {
			found = false ;
			timerActionMarker = Time.time + 0.5f ;
		} else 
			if( found ) {
				next_action = Time.time + 0.3f ;
				timerActionMarker = Time.time + 0.3f ;
				posMarker = newMarker ;
				oldPosMarker = posMarker ;
			}

	}
	
	private static bool MausRect( Vector2 wo , Rect r ) {
		float x = wo.x ;
		float y = wo.y ;
		// Strict comparisons, so a point exactly on a key's border counts as outside.
		if( x > r.x && x < r.x+r.width &&
		   y > r.y && y < r.y+r.height )
				return true ;
		return false ;
	}

	private static void Draw_Marker() {
		if( posMarker < 0 ) return ;
		if( m_key[posMarker] != null ) GUI.DrawTexture( m_key[posMarker].rect , bmpMarker ) ;
	}

	private static void Init_Keyboard( key_mode km ) {

		my_key_mode = km ;

		bmpKeyboard = Resources.Load("keyboard/keyboard") as Texture2D ;
		bmpBG = Resources.Load("keyboard/bg") as Texture2D ;
		bmpMarker = Resources.Load("keyboard/marker") as Texture2D ;
		font = Resources.Load("keyboard/arialbd") as Font ;

		// Mail mode starts on set 2, the one with @ and punctuation.
		shift_mode = 1 ;
		if( my_key_mode == key_mode.mail ) shift_mode = 2 ;

		if( Screen.width > Screen.height ) {
			my_mode = screen_mode.landscape ;
			cnt_spalte = 11 ;
			cnt_zeile = 5 ;
		} else {
			my_mode = screen_mode.portrait ;
			my_keys = my_keys_portrait ;
			cnt_spalte = 11 ;
			cnt_zeile = 4 ;
		}
		
		// The keyboard fills the full width, is half as tall and sits at the bottom; e.g. a
		// 1024x768 screen gives a 1024x512 rect at y 256 and scale 0.5.
		float width = Screen.width ;
		float height = width / 2 ;
		float px = 0 ;
		float py = Screen.height - height ;
		rectKeyboard = new Rect( px , py , width , height ) ;
		scale = width / 2048 ;
		font_size = (int)(150 * scale * 0.5f) ;
		Debug.Log( "scale: " + scale + " font_size: " +  font_size ) ;

		Set_Keys() ;
		posMarker = 0 ;
		// -2 differs from the -1 that Move_Marker uses for "not found", so a failed first search
		// is not treated as a repeat.
		oldPosMarker = -2 ;
		input_text = alt_input_text ;
		show_keyboard = true ;	

	}

	/// <summary>
	/// Rebuilds every key rectangle, then overwrites the labels of the first keys from the current
	/// string; all three strings are 39 characters, exactly covering keys 0-38.
	/// </summary>
	private static void Set_Keys() {
		int m = Make_Keyboard () ;

		if( shift_mode == 1 ) my_keys = my_keys_landscape_1 ;
		if( shift_mode == 2 ) {
			if( my_key_mode == key_mode.text ) my_keys = my_keys_landscape_2_text ;
			if( my_key_mode == key_mode.mail ) my_keys = my_keys_landscape_2_mail ;
		}
		
		for( int i = 0 ;  i < m ; i++ ) {			
			if( i >= my_keys.Length ) { continue ; }
			string s = string.Empty;
			s = my_keys.Substring( i , 1 ) ;
			m_key[i].key = s ;
			m_key[i].show = true ;
			// "_" marks an empty slot in a string: the key stays selectable but shows no label and
			// types nothing.
			if( s == "_" ) m_key[i].show = false ;
			if( s == string.Empty ) m_key[i].show = false ;
		}
	}

	private static void Close_Keyboard() {
		active_element = string.Empty ;
		show_keyboard = false ;
	}

	private static void Update_Keyboard() {
		
		if( InputManager.Devices.Count > 0 ) {
			// Only the first device is read, and only after next_action.
			if( Time.time > next_action ) {

				InputDevice ctr = InputManager.Devices[0] ;
				if( ctr.LeftBumper || ctr.LeftTrigger ) Key_SHIFT() ;
				if( ctr.RightBumper || ctr.RightTrigger ) Key_DELETE() ;
				
				if( ctr.DPadDown ) Move_Marker("down") ; 
				if( ctr.DPadUp ) Move_Marker("up") ; 
				if( ctr.DPadLeft ) Move_Marker("left") ; 
				if( ctr.DPadRight ) Move_Marker("right") ; 
				
			}
		}

		// Key-down events are not delayed by next_action, since they fire once per press.
		if ( Input.GetKeyDown("left shift")) Key_SHIFT() ;
		if ( Input.GetKeyDown("delete")) Key_DELETE() ;			
		if ( Input.GetKeyDown("backspace")) Key_DELETE() ;	

		// Acts on the marked key; posMarker must index a created key here.
		if ( Input.GetButtonDown("Fire1")){
			if( m_key[posMarker].key == "SHIFT" ) Key_SHIFT();
			else if( m_key[posMarker].key == "DELETE" ) Key_DELETE();
			else if( m_key[posMarker].key == "Abbruch" ) {
				Debug.Log( "CANCEL" ) ;
				input_text = alt_input_text ;
				close_next = true ;
			}
			else if( m_key[posMarker].key == "OK" ) {
				Debug.Log( "OK" ) ;
				Close_Keyboard() ;
			}
			else if( m_key[posMarker].key == "_" ) {
				Debug.Log( "_" ) ;
			}
			else {
				input_text += m_key[posMarker].key ;
				Debug.Log( "input_text: " + input_text ) ;
			}
		}
	}

	/// <summary>
	/// Toggles 1 and 2 and relabels the keys at once.
	/// </summary>
	private static void Key_SHIFT() {
		shift_mode++ ;
		if( shift_mode > 2 ) shift_mode = 1 ;
		Set_Keys() ;
		next_action = Time.time + 0.3f ;
	}

	/// <summary>
	/// Removes the last character; on empty text it does nothing and sets no delay.
	/// </summary>
	private static void Key_DELETE() {
		if( input_text.Length > 0 ) {
			input_text = input_text.Substring(0,input_text.Length-1)  ;
			next_action = Time.time + 0.3f ;
		}
	}

	private static void Draw_Keyboard() {

		GUI.DrawTexture( rectKeyboard , bmpKeyboard ) ;
		// These settings are written to the current GUI skin and remain after this method returns.
		GUI.skin.label.fontSize = font_size ;
		GUI.skin.label.font = font ;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter ;
		GUI.skin.label.normal.textColor = Color.black ;

		for( int i = 0 ; i < m_key.Length ; i++ ) {
			if( m_key[i] != null ) {
				if( m_key[i].show ) {
					GUI.skin.label.fontSize = m_key[i].fntSize ;
					GUI.Label( m_key[i].rect , m_key[i].key ) ;
				}
			}
		}

		// Input text font is 0.7 of its box height; at scale 0.5 the 101-unit box is 50.5 pixels
		// high, giving size 35.
		GUI.skin.label.fontSize = fntSizeInputText ;
		GUI.Label( rectInputText , input_text ) ;

	}

	
	private static int Make_Keyboard() {
		cnt_key = 0 ;
		// Must match the number of Make_Key calls below, as each call fills the next slot via
		// cnt_key.
		int maxKey = 45 ;
		m_key = new c_key [maxKey] ;

		// Positions are in layout units of the 2048-wide reference keyboard; Make_Key and
		// Make_InputText multiply them by scale.
		Make_InputText( 324 , 42 , 1401 , 101 ) ;

		Make_Key( 093 , 179 , 150 , 80 ) ;
		Make_Key( 265 , 179 , 150 , 80 ) ;
		Make_Key( 436 , 179 , 150 , 80 ) ;
		Make_Key( 606 , 179 , 150 , 80 ) ;
		Make_Key( 777 , 179 , 150 , 80 ) ;
		Make_Key( 948 , 179 , 150 , 80 ) ;
		Make_Key( 1119 , 179 , 150 , 80 ) ;
		Make_Key( 1290 , 179 , 150 , 80 ) ;
		Make_Key( 1460 , 179 , 150 , 80 ) ;
		Make_Key( 1631 , 179 , 150 , 80 ) ;

		Make_Key( 094 , 289 , 150 , 150 ) ;
		Make_Key( 265 , 289 , 150 , 150 ) ;
		Make_Key( 436 , 289 , 150 , 150 ) ;
		Make_Key( 606 , 289 , 150 , 150 ) ;
		Make_Key( 777 , 289 , 150 , 150 ) ;
		Make_Key( 948 , 289 , 150 , 150 ) ;
		Make_Key( 1119 , 289 , 150 , 150 ) ;
		Make_Key( 1290 , 289 , 150 , 150 ) ;
		Make_Key( 1460 , 289 , 150 , 150 ) ;
		Make_Key( 1631 , 289 , 150 , 150 ) ;
		Make_Key( 1802 , 289 , 150 , 150 ) ;

		Make_Key( 094 , 469 , 150 , 150 ) ;
		Make_Key( 265 , 469 , 150 , 150 ) ;
		Make_Key( 436 , 469 , 150 , 150 ) ;
		Make_Key( 606 , 469 , 150 , 150 ) ;
		Make_Key( 777 , 469 , 150 , 150 ) ;
		Make_Key( 948 , 469 , 150 , 150 ) ;
		Make_Key( 1119 , 469 , 150 , 150 ) ;
		Make_Key( 1290 , 469 , 150 , 150 ) ;
		Make_Key( 1460 , 469 , 150 , 150 ) ;
		Make_Key( 1631 , 469 , 150 , 150 ) ;
		Make_Key( 1802 , 469 , 150 , 150 ) ;

		Make_Key( 436 , 649 , 150 , 150 ) ;
		Make_Key( 606 , 649 , 150 , 150 ) ;
		Make_Key( 777 , 649 , 150 , 150 ) ;
		Make_Key( 948 , 649 , 150 , 150 ) ;
		Make_Key( 1119 , 649 , 150 , 150 ) ;
		Make_Key( 1290 , 649 , 150 , 150 ) ;
		Make_Key( 1460 , 649 , 150 , 150 ) ;


		// Its key " " is typed as a space on Fire1.
		Make_Key( 777 , 830 , 490 , 150 , " " ) ;

		Make_Key( 093 , 830 , 321 , 150 , "Abbruch" ) ;
		Make_Key( 1631 , 830 , 321 , 150 , "OK" ) ;

		Make_Key( 93 , 649 , 150 , 150 , "SHIFT" ) ;
		Make_Key( 1802 , 649 , 150 , 150 , "SHIFT" ) ;

		// Hidden label, like SHIFT, but still selectable and acted on by Fire1.
		Make_Key( 1801 , 179 , 150 , 80 , "DELETE" ) ;

		return maxKey ;
	}

	/// <summary>
	/// Converts layout units to screen pixels and offsets y by the keyboard's top; e.g. scale 0.5
	/// turns (265,179,150,80) into a 75x40 rect at x 132.5, y rectKeyboard.y+89.5.
	/// </summary>
	private static void Make_Key( int px , int py , int breite , int hoehe , string key= "" ) {
		m_key[cnt_key] = new c_key() ;
		m_key[cnt_key].rect = new Rect( px*scale , rectKeyboard.y + py*scale , breite*scale , hoehe*scale ) ;
		// Single-character keys use 0.7 of the key height, e.g. (int)(80*0.5*0.7) = 28.
		m_key[cnt_key].fntSize = (int)(hoehe * scale * 0.7f) ;

		if( key != string.Empty ) {
			m_key[cnt_key].key = key ;
			// Named keys use 0.3 of the height so longer words fit.
			m_key[cnt_key].fntSize = (int)(hoehe * scale * 0.3f) ;
			m_key[cnt_key].show = true ;
			if( key == "SHIFT" ) m_key[cnt_key].show = false ;
			if( key == "DELETE" ) m_key[cnt_key].show = false ;
		}
		cnt_key++ ;
	}

	private static void Make_InputText( int px , int py , int breite , int hoehe ) {
		rectInputText = new Rect( px*scale , rectKeyboard.y + py*scale , breite*scale , hoehe*scale ) ;
		fntSizeInputText = (int)( rectInputText.height * 0.7f ) ;
	}
}
