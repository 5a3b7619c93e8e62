/*
 * Shows a vendor-specific full-screen splash for 3 seconds before loading the "live_duell" scene.
 * On the web player or the pc platform, it skips the splash and loads the scene in Awake.
 * Otherwise, Make_Splash picks the texture by vendor, with separate iPad images for two vendors,
 * sizes it to the screen and sets the timer that Update waits for.
 */
using UnityEngine;

public class Splash_Start : MonoBehaviour {
	public Texture2D splash_mirevik=null;
	public Texture2D splash_sellania=null;
	public Texture2D splash_ipad_mirevik=null;
	public Texture2D splash_ipad_sellania=null;
	public Texture2D splash_nerd=null;
	public Texture2D splash_xoxo=null;
	public Texture2D splash_history=null;
	
	static Texture2D my_splash=null;
	static Texture2D bmpHG=null;
	static Rect     rectHG;

	static float intro_timer;
	
	void Awake(){
		
		// PCurn aus: keine Splash-intro !
		if (Application.isWebPlayer || quiz_main.my_platform==quiz_main.platform.pc) { 
			Start_Game();
		}else{	
			Make_Splash();
		}

	}
	
	void Update(){
		
		if (Time.time>intro_timer){
			Start_Game();
		}
		
	}
	
	void OnGUI(){
		// A vendor with no matching texture leaves my_splash null, so nothing is drawn.
		if (my_splash!=null)GUI.DrawTexture(rectHG,my_splash);
	}

	void Start_Game(){
		if (quiz_main.DEBUG_ON){ Debug.Log("Start_Game()"); }

		Application.LoadLevel("live_duell");	
	}
	
	void Make_Splash(){

		if (quiz_main.my_vendor==quiz_main.vendor.mirevik){
			if (utils.is_iPad()){  
				my_splash=splash_ipad_mirevik;
			}else{ 
				my_splash=splash_mirevik;
			}
		}
		if (quiz_main.my_vendor==quiz_main.vendor.sellania){
		
			if (utils.is_iPad()){  
				my_splash=splash_ipad_sellania;
			}else{ 
				my_splash=splash_sellania;
			}
		}
		if (quiz_main.my_vendor==quiz_main.vendor.nerd){
			my_splash=splash_nerd;
		}
		if (quiz_main.my_vendor==quiz_main.vendor.xoxo){
			my_splash=splash_xoxo;
		}
		if (quiz_main.my_vendor==quiz_main.vendor.history){
			my_splash=splash_history;
		}
		
		rectHG=utils.Make_FullScreen(my_splash);
		
		Camera.main.backgroundColor=Color.black;
		
		// Update loads the scene once Time.time passes this value, 3 seconds after the splash is
		// set up.
		intro_timer=Time.time+3f;
		
	}	

}
