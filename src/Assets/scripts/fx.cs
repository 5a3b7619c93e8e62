/*
 * Drives three screen effects from static state: a pool of 100 jiggle slots (an image or text that
 * drifts and may pulse or sway for a set time), up to 50 particle sprites that bounce at the
 * screen edges, and one curtain rectangle that slides over the screen. Reset must run first
 * because it creates both arrays. Each frame a caller runs Update to advance everything, then,
 * during GUI drawing, Draw_HG for background particles and Draw for foreground particles, jiggles
 * and the curtain. That order lets the curtain cover everything drawn before it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
	
public class fx : MonoBehaviour {
	
	public static void Update(){

		Update_Particle();	
		Update_Jiggle_Obj();	
		Update_Vorhang();
	}
	/// <summary>
	/// Background layer: draws only particles whose tiefe is 0 or less, so it belongs before the
	/// rest of the GUI.
	/// </summary>
	public static void Draw_HG(){

		Draw_Particle_HG();
	}
	/// <summary>
	/// Draws foreground particles (tiefe above 0), then jiggles, then the curtain last so it sits
	/// on top.
	/// </summary>
	public static void Draw(){

		Draw_Particle();	
		Draw_Jiggle_Obj();			
		Draw_Vorhang();
	}
	
	
// -------------------------------------------------------------------
	public static void Init(){
		Reset();
	}

	/// <summary>
	/// Discards any running jiggles and particles by allocating new arrays. t_particle gets 51
	/// entries because particles are stored at indices 1 to cnt_particle, and index 0 is never
	/// used. Curtain state is not touched.
	/// </summary>
	public static void Reset(){
		
		cnt_jiggle_obj = 100;
		t_jiggle_obj = new c_jiggle_obj[cnt_jiggle_obj];

		cnt_particle = 0;
		t_particle = new c_particle[50 + 1];
	}
// -------------------------------------------------------------------	
	public static void Init_Kombi(string was){
	
		Debug.Log("Init_Kombi() "+was);
		
		string[] t_achiev = was.Split(";"[0]);

		float t = Time.time;
		for(int i = 0; i < t_achiev.Length; i++){
			
			// Integer division of Screen.height. For a 1080-pixel-high screen this is 270, so
			// move_pos (0, -270) raises the object 270 px per second, because GUI y grows
			// downward.
			float h = Screen.height/4;
				
			if(t_achiev[i].Length > 1){
				
				Init_Jiggle("STEAM/true/"+t_achiev[i], 4, 5, fx.position.bottom, new Vector2(0, -h), t);
				
				// Only the part of the localized string before the first '#' is shown.
				string[] b = LANG._LOCA("lang_b_"+t_achiev[i]).Split("#"[0]);
				Init_JiggleText(b[0], 4, 5, "KBold", fx.position.bottom, new Vector2(0, -h), t);
				
				Debug.Log("Init_Jiggle "+b[0]);
			}

			t += 0.7f;
		}
	}
	
	
	/// <summary>
	/// Silently does nothing when all 100 slots are busy. The label spans the full screen width,
	/// with a height of a quarter of that width and a font size of a fifth of the height. A
	/// 1080-wide screen gives a 1080x270 rect and a 54-pixel font.
	/// </summary>
	public static void Init_JiggleText(string was, int mode, float dauer, string font_name, fx.position pos, Vector2 move_pos = default(Vector2), float start_time = 0){
		
		int i = Find_Free_Slot();
		if(i == -1) return;
		
		t_jiggle_obj[i] = new c_jiggle_obj();
		
		t_jiggle_obj[i].txtJiggle = was;
		t_jiggle_obj[i].jiggle_mode = mode;
		t_jiggle_obj[i].jiggle_typ = 2; // 2 = text
		t_jiggle_obj[i].fntJiggle = Resources.Load("fonts/"+font_name) as Font;
		
		// Mode 0 means random. The int overload of Random.Range excludes its maximum, so the
		// result is 1, 2 or 3.
		if(t_jiggle_obj[i].jiggle_mode == 0) t_jiggle_obj[i].jiggle_mode = UnityEngine.Random.Range(1, 4);
		
		float w = Screen.width/1;
		float h = w/4;	
		
		float x = (Screen.width - w)/2;
		float y = 0; // pos middle
	
		// Each case sets the rect's top-left corner and jiggle_center. Draw_Jiggle_Obj uses
		// jiggle_center as the pivot for scaling and rotation, so it must be the rect's middle.
		// For middle, x keeps its centred default.
		switch(pos){

			case fx.position.top_left:
				y = 0;
				x = 0;
				t_jiggle_obj[i].jiggle_center = new Vector2(w/2, h/2);
			break;
			case fx.position.top_center:
				y = 0;
				x = (Screen.width - w)/2;
				t_jiggle_obj[i].jiggle_center = new Vector2(Screen.width/2, h/2);				
			break;
			case fx.position.top_right:
				y = 0;
				x = Screen.width - w;
				t_jiggle_obj[i].jiggle_center = new Vector2(Screen.width - w/2, h/2);
			break;
			case fx.position.middle:
				y = (Screen.height - h)/2;
				t_jiggle_obj[i].jiggle_center = new Vector2(Screen.width/2, Screen.height/2);				
			break;
			case fx.position.bottom:
				y = Screen.height - h;
				t_jiggle_obj[i].jiggle_center = new Vector2(Screen.width/2, Screen.height - h/2);
			break;

		}
		
		t_jiggle_obj[i].rectJiggle = new Rect(x, y, w, h);
		t_jiggle_obj[i].fntSizeJiggleText = (int)(h/5);
		
		t_jiggle_obj[i].jiggle_scale = 1.0f; 
		t_jiggle_obj[i].jiggle_rot = 0;
		
		// A start_time of 0 means now. jiggle_ende is dauer seconds after the start, and
		// Update_Jiggle_Obj compares Time.time against both values.
		if(start_time == 0) start_time = Time.time;
		t_jiggle_obj[i].jiggle_start = start_time;		
		t_jiggle_obj[i].jiggle_ende = start_time + dauer;
		
		t_jiggle_obj[i].move_pos = move_pos;
		
		t_jiggle_obj[i].jiggleText_an = true;
	}
		
	/// <summary>
	/// Image variant of Init_JiggleText. The texture must load, because its width and height are
	/// read for the aspect ratio. The width is a quarter of the screen and the height keeps the
	/// ratio: a 200x100 texture on a 1080-wide screen becomes 270x135.
	/// </summary>
	public static void Init_Jiggle(string was, int mode, float dauer, fx.position pos, Vector2 move_pos = default(Vector2), float start_time = 0){

		int i = Find_Free_Slot();
		if(i == -1) return;
		
		t_jiggle_obj[i] = new c_jiggle_obj();
		
		t_jiggle_obj[i].bmpJiggle = Resources.Load(was) as Texture2D;
		t_jiggle_obj[i].jiggle_mode = mode;
		t_jiggle_obj[i].jiggle_typ = 1; // 0 = inaktiv, 1 = bild, 2 = text
		
		if(t_jiggle_obj[i].jiggle_mode == 0) t_jiggle_obj[i].jiggle_mode = UnityEngine.Random.Range(1, 4);
		
		float ratio = (float)t_jiggle_obj[i].bmpJiggle.width/t_jiggle_obj[i].bmpJiggle.height;
		
		float w = Screen.width/4f;
		float h = w/ratio;	
		
		float x = (Screen.width - w)/2;
		float y = 0; // pos middle
	
		switch(pos){

			case fx.position.top_left:
				y = 0;
				x = 0;
				t_jiggle_obj[i].jiggle_center = new Vector2(w/2, h/2);
				break;
			case fx.position.top_center:
				y = 0;
				x = (Screen.width - w)/2;
				t_jiggle_obj[i].jiggle_center = new Vector2(Screen.width/2, h/2);				
				break;
			case fx.position.top_right:
				y = 0;
				x = Screen.width - w;
				t_jiggle_obj[i].jiggle_center = new Vector2(Screen.width - w/2, h/2);
				break;
			case fx.position.middle:
				y = (Screen.height - h)/2;
				t_jiggle_obj[i].jiggle_center = new Vector2(Screen.width/2, Screen.height/2);				
				break;
			case fx.position.bottom:
				y = Screen.height - h;
				t_jiggle_obj[i].jiggle_center = new Vector2(Screen.width/2, Screen.height - h/2);
				break;

		}
		
		t_jiggle_obj[i].rectJiggle = new Rect(x, y, w, h);
		
		t_jiggle_obj[i].jiggle_scale = 1.0f; 
		t_jiggle_obj[i].jiggle_rot = 0;
		
		if(start_time == 0) start_time = Time.time;
		t_jiggle_obj[i].jiggle_start = start_time;		
		t_jiggle_obj[i].jiggle_ende = start_time + dauer;
		
		t_jiggle_obj[i].move_pos = move_pos;
		
		t_jiggle_obj[i].jiggle_an = true;
	}
// --------------------------------------------------------------
	private static int Find_Free_Slot(){
		
		for(int i = 0; i < cnt_jiggle_obj; i++){
			
			if(t_jiggle_obj[i] == null || t_jiggle_obj[i].jiggle_typ == 0) return i;
		}
		
		return -1;
	}
	
	
	
// ---------------------------------------------------------------	
	private static void Update_Jiggle_Obj(){

		if(t_jiggle_obj == null) return;
		
		for(int i = 0; i < cnt_jiggle_obj; i++) {
			
			c_jiggle_obj obj = t_jiggle_obj[i];
			if(obj == null) continue;
			
			if(Time.time < obj.jiggle_start) continue;
			
			obj.rectJiggle.x += obj.move_pos.x * Time.deltaTime;
			obj.rectJiggle.y += obj.move_pos.y * Time.deltaTime;
			
			obj.jiggle_center.x += obj.move_pos.x * Time.deltaTime;
			obj.jiggle_center.y += obj.move_pos.y * Time.deltaTime;

		
			if(obj.jiggle_typ == 2) // text
				if(Time.time < obj.jiggle_ende){

					switch(obj.jiggle_mode){
						case 1: // scale					
							obj.jiggle_scale = Mathf.Abs(Mathf.Sin(Time.time*5)) + 0.5f;
						break;
						
						case 2: // rot
							obj.jiggle_rot = Mathf.Sin(Time.time*5) * 20;
						break;
						
						case 3: // rot + scale					
							obj.jiggle_scale = Mathf.Abs(Mathf.Sin(Time.time*5)) + 0.5f;
							obj.jiggle_rot = Mathf.Sin(Time.time*5) * 20;
						break;
					}
						
				}else{
					
					obj.jiggle_typ = 0;
				}
				
			if(obj.jiggle_typ == 1) // image
				if(Time.time < obj.jiggle_ende){

					switch(obj.jiggle_mode){
						case 1: // scale					
							obj.jiggle_scale = Mathf.Abs(Mathf.Sin(Time.time*5)) + 0.5f;
						break;
						
						case 2: // rot
							obj.jiggle_rot = Mathf.Sin(Time.time*5) * 20;
						break;
						
						case 3: // rot + scale					
							obj.jiggle_scale = Mathf.Abs(Mathf.Sin(Time.time*5)) + 0.5f;
							obj.jiggle_rot = Mathf.Sin(Time.time*5) * 20;
						break;
					}
						
				}else{
					
					obj.jiggle_typ = 0;
				}			
		}
	}
	
	/// <summary>
	/// ScaleAroundPivot and RotateAroundPivot change GUI.matrix. Resetting it to identity after
	/// each object keeps the transforms from stacking onto the next object or onto later GUI
	/// drawing.
	/// </summary>
	private static void Draw_Jiggle_Obj(){

		if(t_jiggle_obj == null) return;
		
		for(int i = 0; i < cnt_jiggle_obj; i++) {
			
			c_jiggle_obj obj = t_jiggle_obj[i];
			if(obj == null) continue;			

			if(Time.time < obj.jiggle_start) continue;	

			if(obj.jiggle_typ == 2){ // text

				GUIUtility.ScaleAroundPivot(new Vector2(obj.jiggle_scale, obj.jiggle_scale), obj.jiggle_center);
				GUIUtility.RotateAroundPivot(obj.jiggle_rot, obj.jiggle_center);	
	
				// These lines change the shared GUI.skin.label, so font, size, alignment and a
				// white text colour remain in effect for any later label that uses the skin.
				GUI.skin.label.normal.textColor = Color.black;
				GUI.skin.label.font = obj.fntJiggle; 				
				GUI.skin.label.fontSize = obj.fntSizeJiggleText;
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
					
				GUI.Label(obj.rectJiggle, obj.txtJiggle);
				
				// A black label is drawn first, then a white copy shifted 3 px right and 3 px up.
				// The white copy is drawn second, so it ends on top with a dark edge.
				float sdx = 3;
				Rect rectJiggleLabelShadow = new Rect(obj.rectJiggle.x+sdx, obj.rectJiggle.y-sdx, obj.rectJiggle.width, obj.rectJiggle.height);
				GUI.skin.label.normal.textColor = Color.white;
				GUI.Label(rectJiggleLabelShadow, obj.txtJiggle);
				
				GUI.matrix = Matrix4x4.identity;
			}
			
			if(obj.jiggle_typ == 1){ // bild

				GUIUtility.ScaleAroundPivot(new Vector2(obj.jiggle_scale, obj.jiggle_scale), obj.jiggle_center);
				GUIUtility.RotateAroundPivot(obj.jiggle_rot, obj.jiggle_center);	
	
				GUI.DrawTexture(obj.rectJiggle, obj.bmpJiggle);
				
				GUI.matrix = Matrix4x4.identity;
			}
		}	
	}
// ------------------------------------------------	
	public static void Init_Particle(string s_typ, int anzahl, int tiefe = 0){
		
		for(int i = 1; i <= anzahl; i++) New_Particle(s_typ, tiefe);		
	}
	
	/// <summary>
	/// A type not listed still takes a slot, with no texture, an empty rect, typ 0 (no bouncing)
	/// and the class default velocity of -30, -20.
	/// </summary>
	private static void New_Particle(string s_typ, int tiefe){
		
		c_particle p = new c_particle();
		
		switch(s_typ){
			
			case "wolke":
				p.bmp = Resources.Load("fx/wolke") as Texture2D;
				p.tiefe = tiefe;
			break;
			
			case "hballon":
				p.bmp = Resources.Load("fx/hballon") as Texture2D;
				p.tiefe = tiefe;				
			break;
			
			case "question":
				p.bmp = Resources.Load("fx/question") as Texture2D;
				p.tiefe = tiefe;
			break;	
			
			case "ball":
				p.bmp = Resources.Load("fx/ball") as Texture2D;
				p.tiefe = tiefe;
			break;
		}
			
		float w = 0; float x = 0; float y = 0;
			
		if(s_typ == "wolke"){
			
			p.typ = 1;
			
			// Cloud size is between a third and two thirds of the screen height. x lets up to half
			// the cloud hang past either side, and y stays in the upper third. Horizontal speed is
			// 10 to 29 px per second with a random sign.
			w = UnityEngine.Random.Range(Screen.height/1.5f, Screen.height/3f);				
			x = UnityEngine.Random.Range(-w/2, Screen.width - w/2);
			y = UnityEngine.Random.Range(0, Screen.height/3);
			p.rect = new Rect(x, y, w, w);
			
			p.rx = UnityEngine.Random.Range(10, 30);
			if(UnityEngine.Random.Range(0, 100) >= 50) p.rx *= -1;
			p.ry = 0;	
			
			p.alpha = 100;
			p.verstecken_timer = Time.time;				
			
		}
		
		if(s_typ == "hballon"){
			
			p.typ = 1;
			
			// Balloons are sized from Screen.height/5 and Screen.height/7, both integer divisions.
			// They start near the top edge and move slowly, at 5 to 10 px per second horizontally.
			w = UnityEngine.Random.Range(Screen.height/5, Screen.height/7);
			x = UnityEngine.Random.Range(-w/2, Screen.width - w/2);
			y = UnityEngine.Random.Range(0, Screen.height/7 - w/2);
			p.rect = new Rect(x, y, w, w);
			
			p.rx = UnityEngine.Random.Range(5f, 10f);
			if(UnityEngine.Random.Range(0, 100) >= 50) p.rx *= -1;
			p.ry = 0;
			
			p.alpha = 100;
			p.verstecken_timer = Time.time;	
		}
		
		
		if(s_typ == "question"){
			
			p.typ = 1;
			
			w = UnityEngine.Random.Range(Screen.height/4f, Screen.height/3f);
			x = UnityEngine.Random.Range(-w/2, Screen.width - w/2);
			y = UnityEngine.Random.Range(-w/2, Screen.height);
			p.rect = new Rect(x, y, w, w);
			
			p.rx = UnityEngine.Random.Range(10, 30);
			if(UnityEngine.Random.Range(0, 100) >= 50) p.rx *= -1;
			p.ry = 0;
			
			p.alpha = 100;
			p.verstecken_timer = Time.time;	
		}
		
		
		if(s_typ == "ball"){
			
			// typ 3 bounces on both axes. Speeds of 100 to 299 px per second on each axis, each
			// with a random sign, make it move diagonally.
			p.typ = 3; // schlank

			w = UnityEngine.Random.Range(Screen.height/7f, Screen.height/5f);
			x = UnityEngine.Random.Range(-w/2, Screen.width - w/2);
			y = UnityEngine.Random.Range(-w/2, Screen.height);
			p.rect = new Rect(x, y, w, w);
			
			p.rx = UnityEngine.Random.Range(100, 300);
			if(UnityEngine.Random.Range(0, 100) >= 50) p.rx *= -1;
			p.ry = UnityEngine.Random.Range(100, 300);
			if(UnityEngine.Random.Range(0, 100) >= 50) p.ry *= -1;
			
			p.alpha = 100;
			p.verstecken_timer = Time.time;	
		}
		
		// Increment before storing, so the first particle lands at index 1 and cnt_particle is
		// also the highest used index.
		cnt_particle++;
		t_particle[cnt_particle] = p;
	}
	
		
	/// <summary>
	/// Moves each particle by its per-second velocity. A horizontal turn happens only once the
	/// sprite is fully off-screen: for a 200-wide particle, x = -201 is clamped to -200 and rx
	/// flips sign. On the right, the test is the left edge reaching Screen.width. The vertical test
	/// uses the top edge only, so a ball can slide below the bottom until its top leaves the
	/// screen.
	/// </summary>
	private static void Update_Particle(){
		
		for(int i = 1; i <= cnt_particle; i++){
			
			t_particle[i].rect.x += t_particle[i].rx * Time.deltaTime;
			t_particle[i].rect.y += t_particle[i].ry * Time.deltaTime;
			
			bool bx = false;
			bool by = false;
			if(t_particle[i].typ == 1) bx = true;
			if(t_particle[i].typ == 2) bx = true;
			if(t_particle[i].typ == 3){ bx = true; by = true; }
			
            if(bx){ // horizontal wiederspiegeln
				
				if(t_particle[i].rect.x <= 0-t_particle[i].rect.width){
					
					t_particle[i].rect.x = -t_particle[i].rect.width;
					t_particle[i].rx *= -1;
				}
				
				if(t_particle[i].rect.x >= Screen.width){
					
					t_particle[i].rect.x = Screen.width;
					t_particle[i].rx *= -1;
				}				
			}
			
			if(by){ // vertikal wiederspiegeln
				
				if(t_particle[i].rect.y < 0){
					
					t_particle[i].rect.y = 0;
					t_particle[i].ry *= -1;
					
				}
			
				if(t_particle[i].rect.y > Screen.height){
					
					t_particle[i].rect.y = Screen.height;
					t_particle[i].ry *= -1;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Sets GUI.color per particle from its alpha, then restores opaque white so the tint does not
	/// carry into other drawing.
	/// </summary>
	private static void Draw_Particle_HG(){


			for(int i = 1; i <= cnt_particle; i++){
			
				// draw
				if(t_particle[i].tiefe > 0) continue;
				
				GUI.color = new Color(1, 1, 1, t_particle[i].alpha);
				GUI.DrawTexture(t_particle[i].rect, t_particle[i].bmp);
			}
			
				
			GUI.color = new Color(1, 1, 1);	
	}
	
	/// <summary>
	/// No per-particle colour is set here, so foreground particles use whatever GUI.color is
	/// current.
	/// </summary>
	private static void Draw_Particle(){
		
			
			for(int i = 1; i <= cnt_particle; i++){
				
				// draw
				if(t_particle[i].tiefe <= 0) continue;
				GUI.DrawTexture(t_particle[i].rect, t_particle[i].bmp);
			}
			
			GUI.color = new Color(1, 1, 1);
	}
	
	
// ----------------------------------------------
	// vorhang
	public static void Init_Vorhang(int mode, bool schon_da){
		
		vorhang_mode = mode;
		
		if(vorhang_mode == 0){ // zufall
			
			while(vorhang_mode == vorhang_mode_last || vorhang_mode == 0) vorhang_mode = UnityEngine.Random.Range(1, 5);		
		}
		vorhang_mode_last = vorhang_mode;
		
		bmpVorhang = Resources.Load("fx/vorhang_1") as Texture2D;
		
		zielVorhang = new Rect(0, 0, Screen.width, Screen.height);
		
		switch(vorhang_mode){
			
			case 1:
				rectVorhang = new Rect(0, 0, Screen.width, 0);
			break;
			
			case 2:
				rectVorhang = new Rect(0, 0, 0, Screen.height);			
			break;
			
			case 3:
				rectVorhang = new Rect(Screen.width, 0, 0, Screen.height);	
			break;
			
			case 4:
				rectVorhang = new Rect(0, Screen.height, Screen.width, 0);	
			break;	
		}
		
		vorhang_an = true;
		vorhang_fertig = false;
		
		if(schon_da) rectVorhang = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	/// <summary>
	/// Retargets the collapsed edge rect of the current mode, so the curtain retreats the way it
	/// came. Clearing vorhang_fertig restarts the animation. vorhang_an stays true, so the shrunken
	/// rect is still drawn.
	/// </summary>
	public static void Exit_Vorhang(){
		
		switch(vorhang_mode){
			
			case 1:
				zielVorhang = new Rect(0, 0, Screen.width, 0);
			break;
			
			case 2:
				zielVorhang = new Rect(0, 0, 0, Screen.height);
			break;
			
			case 3:
				zielVorhang = new Rect(Screen.width, 0, 0, Screen.height);
			break;
			
			case 4:
				zielVorhang = new Rect(0, Screen.height, Screen.width, 0);		
			break;	
		}
		
		vorhang_fertig = false;
	}
	
	/// <summary>
	/// Each frame covers 5*deltaTime of the remaining distance on all four values. At 60 fps that
	/// is about 8%, so a width going from 0 to 1080 reaches about 90 after the first frame and then
	/// slows down. The animation finishes when every value rounds to its target, and the targets
	/// are whole screen sizes.
	/// </summary>
	private static void Update_Vorhang(){
		
		if(!vorhang_an) return;
		if(vorhang_fertig) return;
		
		float t = Time.deltaTime*5;
		
		float nx = Mathf.Lerp(rectVorhang.x, zielVorhang.x, t);
		float ny = Mathf.Lerp(rectVorhang.y, zielVorhang.y, t);
		float nw = Mathf.Lerp(rectVorhang.width, zielVorhang.width, t);
		float nh = Mathf.Lerp(rectVorhang.height, zielVorhang.height, t);
		
		rectVorhang = new Rect(nx, ny, nw, nh);
		
		if(Mathf.Round(rectVorhang.x) == zielVorhang.x)
			if(Mathf.Round(rectVorhang.y) == zielVorhang.y)
				if(Mathf.Round(rectVorhang.width) == zielVorhang.width)
					if(Mathf.Round(rectVorhang.height) == zielVorhang.height) vorhang_fertig = true;
	}
	
	/// <summary>
	/// Drawn even after the animation finishes, so a fully closed curtain stays over the screen
	/// while vorhang_an is true.
	/// </summary>
	private static void Draw_Vorhang(){
		
		if(!vorhang_an) return;
		GUI.DrawTexture(rectVorhang, bmpVorhang);
	}
	
// ---------
	private static int cnt_jiggle_obj;
	
	private static float timer_particle;
	private static float move_timer;
	/// <summary>
	/// Number of particles and the highest used index of t_particle.
	/// </summary>
	public static int cnt_particle;
	public static c_particle[] t_particle = null;	
	
	/// <summary>
	/// Per-particle state: rx and ry are velocities in px per second, typ 1 or 2 bounces
	/// horizontally and 3 bounces both ways, and tiefe chooses the layer.
	/// </summary>
	public class c_particle {
	
		public Texture2D bmp;
		public Rect rect;
		public int typ;
		public float rx = -30;
		public float ry = -20;
		public float alpha;
		
		public float verstecken_timer;
		
		public int tiefe;
	}
	
	public enum position {
		top_left,
		top_right,
		top_center,
		middle,
		bottom
	}

	public static c_jiggle_obj[] t_jiggle_obj = null;
	
	/// <summary>
	/// One pool slot. jiggle_typ 0 means free or expired, 1 an image, 2 a text. jiggle_mode 1
	/// scales, 2 rotates, 3 does both, and any other value leaves scale 1 and rotation 0.
	/// </summary>
	public class c_jiggle_obj {
		
		public int jiggle_mode;
		public int jiggle_typ;
		
		public Texture2D bmpJiggle;
		public string txtJiggle;
		public Font fntJiggle;
		public int fntSizeJiggleText;
		
		/// <summary>
		/// Both are Time.time values in seconds.
		/// </summary>
		public float jiggle_start;
		public float jiggle_ende;
		public bool jiggle_an;
		public bool jiggleText_an;
		
		public float jiggle_rot;
		public float jiggle_scale;
		public Rect rectJiggle;
		public Vector2 jiggle_center;
		public Font fntJiggleText;
		
		/// <summary>
		/// Drift in px per second, added to both the rect and the pivot.
		/// </summary>
		public Vector2 move_pos;
	}
	
	// vorhang
	public static int vorhang_mode; // 1-4
	
	private static Texture2D bmpVorhang;
	/// <summary>
	/// Current curtain rect, which Update_Vorhang moves toward zielVorhang.
	/// </summary>
	public static Rect rectVorhang;
	
	public static Rect zielVorhang;
	
	public static bool vorhang_an;
	/// <summary>
	/// Set once the curtain reaches its target; Update_Vorhang then stops changing it.
	/// </summary>
	public static bool vorhang_fertig;
	
	/// <summary>
	/// Previous mode, so a random mode never repeats twice in a row.
	/// </summary>
	private static int vorhang_mode_last;
	
	// jiggle
	private static int jiggle_mode; // 1-3

	private static Texture2D bmpJiggle;
	private static string txtJiggle;	
	private static Font fntJiggle;
	
	private static int fntSizeJiggleText;
	
	private static float jiggle_ende;
	public static bool jiggle_an;
	
	public static bool jiggleText_an;
	
	
	private static float jiggle_rot;
	public static float jiggle_scale;
	private static Rect rectJiggle;
	private static Vector2 jiggle_center;
	
	private static Font fntJiggleText;
	
	private static Dictionary<string, int> bj;
}
