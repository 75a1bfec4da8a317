/*
 * Draws the whole immediate-mode GUI and handles its input each GUI call, and also runs the music
 * crossfade. All drawing uses a virtual 800×450 canvas that GUI.matrix scales to the real screen.
 * The mouse is mapped into the same space with Y flipped, so every hit test compares
 * MouseX/MouseYFlipped against literal Rect numbers. The level named "title1" gets the start menu.
 * Every other level gets the HUD: hearts, the pause overlay, coin/orb panel, dialogue bubbles,
 * info text and the screen fade. State such as pause, msel, mensel, gsel, mtap and dtimer is kept
 * in fields, so choices and timers carry over between calls.
 */
using UnityEngine;

public partial class GameController : MonoBehaviour
{
	
	
	
	
	/// <summary>
	/// Music and scaling run first in every level, because all later hit tests depend on the mouse
	/// values computed in the scaling block.
	/// </summary>
	public virtual void OnGUI()
	  {
	  	
	  	////////////////MUSIC//////////////////
		if (Volume <= 0)
		{
			// Once the fade-out reaches zero, the clip is swapped to goplay and restarted from
			// silence; Volume is clamped so the fade-in starts exactly at 0.
			transform.audio.Stop();
			Volume = 0;
			musplay = goplay;
			transform.audio.clip = musplay; 
			transform.audio.volume = Volume;
			transform.audio.Play();
		}
	
		
		transform.audio.volume = Volume;
		// Tracks are compared by name. While musplay differs from goplay, Volume falls at 0.25 per
		// second, then rises at the same rate up to 1, so a full swap from volume 1 takes about 4
		// s down and 4 s up.
		if (Volume < 1 && musplay.name == goplay.name) Volume += 0.25f*Time.deltaTime;		
		if (Volume > 0 && musplay.name != goplay.name) Volume -= 0.25f*Time.deltaTime;
		////////////////MUSIC//////////////////
		
		
		
		
		
		
		
		
		
		
		/////////////////RESOLUTION ADAPTATION////////
		horizRatio = Screen.width / 800f; 
		// Input.mousePosition has its origin at the bottom left while GUI uses the top left, hence
		// the flip. Example: on 1600×900 both ratios are 2, so a pixel at (400, 800) gives MouseX
		// 200, MouseY 400, MouseYFlipped 50.
		vertRatio = Screen.height / 450f;
		// From here on every GUI Rect is in 800×450 units; a screen of another aspect stretches
		// unevenly.
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (horizRatio, vertRatio, 1)); 
		MouseX = Input.mousePosition.x/horizRatio;
		MouseY = Input.mousePosition.y/vertRatio;
		MouseYFlipped = 450 - MouseY;
		/////////////////RESOLUTION ADAPTATION////////
		
		
		
		
		
		/////////////////LOGO ON PAUSE////////
		if (pause == 2) GUI.DrawTexture(new Rect(-3,-3,816,691), logo1);
		/////////////////LOGO ON PAUSE////////
		
		
		
		
		
		/////////////////OUTRO - KARMA//////////
		if (LevelName == "outro2" || LevelName == "outro3")
		{
		// Each label is drawn in black, then in green one unit up and left, which gives a drop
		// shadow; credpos sets where the 1365-wide cred strip sits horizontally.
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.color = Color.black;
		GUI.skin.font = font1;
		GUI.skin.label.fontSize = 14;
		GUI.Label(new Rect(credpos,395,1365,40), cred);
		GUI.Label(new Rect(611,426,200,30), "Thanks for playing!");
		
		GUI.color = Color.green;
		GUI.Label(new Rect(credpos+1,396,1365,40), cred);
		GUI.Label(new Rect(610,425,200,30), "Thanks for playing!");
		
		// GUI.color persists for the rest of the call and would tint every later draw.
		GUI.color = Color.white;	
		}
		/////////////////OUTRO - KARMA//////////
		
		
		
		
		
		////////////////////////////////////MENU////////////////////////////
		if (LevelName == "title1")
		{
		
		
		
		
		
		/////////////MENU - START VARS//////
		if (Time.timeSinceLevelLoad < 0.1f)
		{
		// In the first 0.1 s after the title loads, the menu state is reset; the highlight starts
		// on "new" (1), or on "load" (0) when a "didsave" key exists.
		msel = string.Empty;
		menuTimer1 = 0;
		menuTimer2 = 0;
		menuTimer3 = 0;
		menuTimer4 = 0;
		doload = 0;
		mensel = 1;
		if (PlayerPrefs.HasKey("didsave")) mensel = 0;
		}
		/////////////MENU - START VARS//////
		
		
		
		
		
		
		////////////////MENU - LOAD EVENTS/////////////////
		GUI.DrawTexture(new Rect(120-menuTimer1,380,150,150), load1);	
		GUI.DrawTexture(new Rect(320,380-menuTimer1,150,150), NewTexture);	
		GUI.DrawTexture(new Rect(520+menuTimer1,380,150,150), quit1);
		GUI.DrawTexture(new Rect(10-menuTimer1,10,100,100), halp1);
		
		// Load hit box is x 120–270, y 380–450; only the top 70 units of the 150-high texture are
		// on the canvas. A tap counts only if nothing is chosen yet, menuTimer2 has passed 8 and
		// help is hidden. Without didsave equal to 1 the tap is consumed and nothing happens.
		if (msel == string.Empty && mtap > 0 && MouseX > 120 && MouseX < 270 && MouseYFlipped > 380 && MouseYFlipped < 450 && menuTimer2 > 8 && showhelp == 0)
		{
		mtap = 0;
		if (PlayerPrefs.HasKey("didsave") && PlayerPrefs.GetInt("didsave") == 1) msel = "load";
		Debug.Log("Load Tapped");
		}

		if (msel == string.Empty && mtap > 0 && MouseX > 320 && MouseX < 470 && MouseYFlipped > 380 && MouseYFlipped < 450 && menuTimer2 > 8 && showhelp == 0)
		{
		mtap = 0;
		msel = "new";
		Debug.Log("New Tapped");
		}

		if (msel == string.Empty && mtap > 0 && MouseX > 520 && MouseX < 670 && MouseYFlipped > 380 && MouseYFlipped < 450 && menuTimer2 > 8 && showhelp == 0)
		{
		mtap = 0;
		// On Flash player builds the quit tap is consumed but nothing is selected.
		if (Application.platform != RuntimePlatform.FlashPlayer ) msel = "quit";
		Debug.Log("Quit Tapped");
		}
		
		// While help is shown, a tap anywhere closes it; mtap is zeroed so the help-icon check
		// below cannot reopen it on the same tap.
		if (msel == string.Empty && mtap > 0 && menuTimer2 > 8 && showhelp == 1)
		{
		mtap = 0;
		showhelp = 0;
		Debug.Log("Halp UnTapped");
		}		
		
		if (msel == string.Empty && mtap > 0 && MouseX > 10 && MouseX < 110 && MouseYFlipped > 10 && MouseYFlipped < 70 && menuTimer2 > 8 && showhelp == 0)
		{
		mtap = 0;
		showhelp = 1;
		Debug.Log("Halp Tapped");
		}
		
		///keyboard
		if (msel == string.Empty && Input.GetKeyDown(KeyCode.F1) && mensel == 0 && menuTimer2 > 8 && showhelp == 0)
		{
		mtap = 0;
		showhelp = 1;
		Input.ResetInputAxes();
		}
		
		if (msel == string.Empty && Input.GetKeyDown(KeyCode.Escape) && mensel == 0 && menuTimer2 > 8 && showhelp == 1)
		{
		mtap = 0;
		showhelp = 0;
		Input.ResetInputAxes();
		}		
		
		if (msel == string.Empty && Input.GetKeyDown(KeyCode.F1) && mensel == 0 && menuTimer2 > 8 && showhelp == 1)
		{
		mtap = 0;
		showhelp = 0;
		Input.ResetInputAxes();
		}				
		
		// Fire1 activates the highlighted entry: mensel 0 load, 1 new, 2 quit, under the same
		// conditions as the taps.
		if (msel == string.Empty && Input.GetButtonDown("Fire1") && mensel == 0 && menuTimer2 > 8 && showhelp == 0)
		{
		mtap = 0;
		if (PlayerPrefs.HasKey("didsave") && PlayerPrefs.GetInt("didsave") == 1) msel = "load";
		Debug.Log("Load Tapped");
		}

		if (msel == string.Empty && Input.GetButtonDown("Fire1") && mensel == 1 && menuTimer2 > 8 && showhelp == 0)
		{
		mtap = 0;
		msel = "new";
		Debug.Log("New Tapped");
		}

		if (msel == string.Empty && Input.GetButtonDown("Fire1") && mensel == 2 && menuTimer2 > 8 && showhelp == 0)
		{
		mtap = 0;
		if (Application.platform != RuntimePlatform.FlashPlayer ) msel = "quit";
		Debug.Log("Quit Tapped");
		}
		
		// left/right wrap mensel through 0–2; left from 0 gives -1, which becomes 2.
		if (Input.GetButtonDown("left")) {mensel -= 1; Input.ResetInputAxes();}
		if (Input.GetButtonDown("right")) {mensel += 1; Input.ResetInputAxes();}
		if (mensel > 2) mensel = 0;
		if (mensel < 0) mensel = 2;
		
		// The ring is drawn at the top-left corner of the highlighted button.
		if (mensel == 0) 
		{
		GUI.DrawTexture(new Rect(100,380,70,70), circle1);
		GUI.DrawTexture(new Rect(100,380,70,70), circle1);
		}
		
		if (mensel == 1) 
		{
		GUI.DrawTexture(new Rect(300,380,70,70), circle1);
		GUI.DrawTexture(new Rect(300,380,70,70), circle1);
		}
		
		if (mensel == 2) 
		{
		GUI.DrawTexture(new Rect(500,380,70,70), circle1);
		GUI.DrawTexture(new Rect(500,380,70,70), circle1);
		}
		////////////////MENU - LOAD EVENTS/////////////////
		
		
		
		
		
		////////////////MENU - TEXT//////////////////
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.color = Color.black;
		GUI.skin.font = font1;
		GUI.skin.label.fontSize = 14;
		GUI.Label(new Rect(credpos,350,1365,40), cred);
		
		GUI.color = Color.green;
		GUI.Label(new Rect(credpos+1,351,1365,40), cred);
		
		GUI.Label(new Rect(730,5,70,30), Version);
	
		GUI.color = Color.white;
		////////////////MENU - TEXT//////////////////
		
		
		
		
		
		
		
		
		
		
		
		
		
		/////////////MENU - TIMERS////////////
		if (msel.Length > 2)
		{
		menuTimer1 += 500 * Time.deltaTime;	
		if (menuTimer1 > 500 && msel == "quit") Application.Quit();

		if (menuTimer1 > 500 && msel == "new")
		{
		// A new game calls ResetStuff before loading; load skips it and sets doload after the
		// LoadLevel call, which Unity carries out at the end of the frame.
		ResetStuff();
		Application.LoadLevel ("town1");
		}

		if (menuTimer1 > 500 && msel == "load")
		{
		Application.LoadLevel ("town1");
		doload = 1;
		}
		}
		
		if (showhelp == 1) GUI.DrawTexture(new Rect(125,5,550,550), help);
		
		// Title splash: menuTimer2 rises at 4 per second to 10 (2.5 s). Alpha is 1 -
		// menuTimer2/10, and the rect grows by menuTimer2 on every side, so it fades while
		// zooming. At 8 (2 s) alpha is 0.2 and the buttons start answering.
		if (menuTimer2 < 10) 
		{
		menuTimer2 += 4 * Time.deltaTime;
		
		GUI.color = new Color (1,1,1,(1- menuTimer2/10));		
		GUI.DrawTexture(new Rect(-1-menuTimer2,-1-menuTimer2,806+menuTimer2*2,700+menuTimer2*2), title1);
		GUI.color = Color.white;
		}
		/////////////MENU - TIMERS////////////
		
		
		
		
		
		
		
		
		
		
	

		}
		////////////////////////////////////MENU - IF////////////////////////////
		
		
		
		
		
		
		///////////////////////////////////////////HUD - IF/////////////////////
		else
		{
		
		
		
		
		
		
		
		////////////////////HUD - HP/////////////////
		for (heart = 0; heart < HitPointsMax; heart++) GUI.DrawTexture(new Rect(20+heart*30,10,30,30), HelloFrameB);	
		
		for (heart = 0; heart < hpis; heart++) GUI.DrawTexture(new Rect(10+heart*30,0,50,50), HelloFrameA);	
		
		// Boss HP readout, right-aligned near the bottom right, shown while moonbattle is 1.
		if (moonbattle == 1)
		{
		
		if (GUI.skin.font != font1) GUI.skin.font = font1;
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.color = Color.black;
		GUI.skin.label.fontSize = 16;	
		GUI.Label(new Rect(590,420,205,30), "Mr. Moon: "+moonhp+"/100 HP");

		GUI.color = Color.yellow;
		GUI.Label(new Rect(589,419,205,30), "Mr. Moon: "+moonhp+"/100 HP");	
		
		GUI.color = Color.white;
		}
		////////////////////HUD - HP/////////////////
		
		
		
		
		
		
		
		
		
		
		/////////////////HUD - LVL TITLE/////////
		if (LevelShowTime > 0)
		{
		// LevelShowTime counts GUI calls, not seconds.
		if (lvltext != null) GUI.DrawTexture(new Rect(600,20,180,180), lvltext);
		LevelShowTime = LevelShowTime - 1;
		}
		/////////////////HUD - LVL TITLE///////
		
		
		
		
		
		
		
		
		
		
		
		///////////////////HUD - ESC GRAPHIC INPUT/////////
		if (Input.GetKey(KeyCode.Escape) == false) didd = 0;
		if (Input.GetKeyDown(KeyCode.Escape) && pause == 0 && didd == 0) {pause = 2; didd = 1;}
		if (Input.GetKeyDown(KeyCode.Escape) && pause == 2 && didd == 0) {pause = 0; didd = 1;}
		///////////////////HUD - ESC GRAPHIC INPUT/////////
		
		
		
		
		
		
		
		
		
		
		
		////////////////DEBUG WORLD-UNLOCK BLOCK///////
		if (Input.GetKey(KeyCode.Q) && Input.GetKey(KeyCode.W) && debug == 1)
		{
		gotbash = 1;
		gotdash = 1;
		gotglide = 1;
		}
		////////////////DEBUG WORLD-UNLOCK BLOCK///////
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		///////////////////////////////////HUD - PLAY GRAPHICS AND INPUT//////////////////////////////
		if (pause == 2)
		{
		
		
		
		
		//////////////HUD - PLAY GRAPHICS INPUT/////////
		if (gsel == 0 && Input.GetButtonDown("Fire1"))
		{
		Input.ResetInputAxes();
		MouseX = 121; MouseYFlipped = 351; inputangle = 1;
		}
		
		if (gsel == 1 && Input.GetButtonDown("Fire1"))
		{
		Input.ResetInputAxes();
		MouseX = 321; MouseYFlipped = 351; inputangle = 1;
		}
		
		if (gsel == 2 && Input.GetButtonDown("Fire1"))
		{
		Input.ResetInputAxes();
		MouseX = 521; MouseYFlipped = 351; inputangle = 1;
		}
		
		if (gsel == 3 && Input.GetButtonDown("Fire1"))
		{
		Input.ResetInputAxes();
		MouseX = 201; MouseYFlipped = 201; inputangle = 1;
		}
		
		if (gsel == 4 && Input.GetButtonDown("Fire1"))
		{
		Input.ResetInputAxes();
		MouseX = 451; MouseYFlipped = 201; inputangle = 1;
		}

		// Resume: leaves pause and clears tap state; ignoretouch is set to 5.
		if (pause == 2 && inputangle >= 0 && MouseX > 120 && MouseX < 270 && MouseYFlipped > 350) 
		{
		pause = 0; inputangle = 0;
		mtap = 0; mdown = 0;
		ignoretouch = 5;
		}

		// Back to menu: resets, loads "init" and returns so nothing else is drawn in this call.
		if (pause == 2 && inputangle >= 0 && MouseX > 320 && MouseX < 470 && MouseYFlipped > 350) 
		{
		pause = 0; inputangle = 0;
		mtap = 0; mdown = 0;
		ignoretouch = 5;
		
		ResetStuff();
		Application.LoadLevel ("init");
		return;
		}

		if (pause == 2 && inputangle >= 0 && MouseX > 520 && MouseX < 670 && MouseYFlipped > 350) 
		{
		inputangle = 0;
		mtap = 0; mdown = 0;
		ignoretouch = 5;
		Application.Quit();
		}

		GUI.DrawTexture(new Rect(120,380,150,150), play1);
		GUI.DrawTexture(new Rect(320,380,150,150), menu1);
		GUI.DrawTexture(new Rect(520,380,150,150), quit1);
		
		// Frame-rate and resolution toggles exist only on mobile or with debug on, and gsel 3 and
		// 4 point at them.
		if (platform == "mobile" || debug == 1)
		{
		if (fps == 60) GUI.DrawTexture(new Rect(200,200,150,150), Fps60Icon);
		if (fps == 30) GUI.DrawTexture(new Rect(200,200,150,150), Fps30Icon);
		if (fps == 20) GUI.DrawTexture(new Rect(200,200,150,150), Fps20Icon);
		if (res == 2) GUI.DrawTexture(new Rect(450,200,150,150), reshi);
		if (res == 1) GUI.DrawTexture(new Rect(450,200,150,150), resmed);
		if (res == 0) GUI.DrawTexture(new Rect(450,200,150,150), reslo);
		}
		
		if (Input.GetButtonDown("left")) {gsel -= 1; Input.ResetInputAxes();}
		if (Input.GetButtonDown("right")) {gsel += 1; Input.ResetInputAxes();}
		if (gsel > 4) gsel = 0;
		// Without mobile or debug, gsel stays in 0–2: right from 2 gives 3, which becomes 0. Left
		// from 0 gives -1, which becomes 2; that line must come before the general -1 → 4 wrap.
		if (platform != "mobile" && debug == 0 && gsel >= 3) gsel = 0;
		if (platform != "mobile" && debug == 0 && gsel < 0) gsel = 2;
		if (gsel < 0) gsel = 4;

		if (gsel == 0) GUI.DrawTexture(new Rect(100,380,70,70), circle1);
		if (gsel == 1) GUI.DrawTexture(new Rect(300,380,70,70), circle1);
		if (gsel == 2) GUI.DrawTexture(new Rect(500,380,70,70), circle1);
		if (gsel == 3) GUI.DrawTexture(new Rect(180,200,70,70), circle1);
		if (gsel == 4) GUI.DrawTexture(new Rect(430,200,70,70), circle1);
		
		
		if (gsel == 0) GUI.DrawTexture(new Rect(100,380,70,70), circle1);
		if (gsel == 1) GUI.DrawTexture(new Rect(300,380,70,70), circle1);
		if (gsel == 2) GUI.DrawTexture(new Rect(500,380,70,70), circle1);
		if (gsel == 3) GUI.DrawTexture(new Rect(180,200,70,70), circle1);
		if (gsel == 4) GUI.DrawTexture(new Rect(430,200,70,70), circle1);
		
		
		// didit lets a held press advance a toggle by only one step; it clears only while
		// inputangle is negative.
		if (inputangle < 0) didit = 0;
		
		
		
		//////RESOLUTION
		if (platform == "mobile" || debug == 1)
		{
		// fps cycles 60 → 30 → 20 → 60. didit stops a later line from stepping again in the same
		// call, so 60 becomes 30, not 20.
		if (didit == 0 && fps == 60 && pause == 2 && inputangle >= 0 && MouseX > 200 && MouseX < 350 && MouseYFlipped > 200 && MouseYFlipped < 350) {didit = 1; fps = 30; Application.targetFrameRate = fps;}
		if (didit == 0 && fps == 30 && pause == 2 && inputangle >= 0 && MouseX > 200 && MouseX < 350 && MouseYFlipped > 200 && MouseYFlipped < 350) {didit = 1; fps = 20; Application.targetFrameRate = fps;}
		if (didit == 0 && fps == 20 && pause == 2 && inputangle >= 0 && MouseX > 200 && MouseX < 350 && MouseYFlipped > 200 && MouseYFlipped < 350) {didit = 1; fps = 60; Application.targetFrameRate = fps;}
		
		
		// res cycles 2 → 1 → 0 → 2. Levels 2 and 1 use origres, level 0 uses 400×300, and
		// ContrastEnhance is on only at level 2.
		if (didit == 0 && res == 2 && pause == 2 && inputangle >= 0 && MouseX > 450 && MouseX < 600 && MouseYFlipped > 200 && MouseYFlipped < 350) 
		{didit = 1; res = 1; Screen.SetResolution((int)origres.x*1,(int)origres.y*1,true); Camera.main.transform.GetComponent<ContrastEnhance>().enabled = false;}
		
		if (didit == 0 && res == 1 && pause == 2 && inputangle >= 0 && MouseX > 450 && MouseX < 600 && MouseYFlipped > 200 && MouseYFlipped < 350) 
		{didit = 1; res = 0; Screen.SetResolution(400,300,true); Camera.main.transform.GetComponent<ContrastEnhance>().enabled = false;}
		
		if (didit == 0 && res == 0 && pause == 2 && inputangle >= 0 && MouseX > 450 && MouseX < 600 && MouseYFlipped > 200 && MouseYFlipped < 350) 
		{didit = 1; res = 2; Screen.SetResolution((int)origres.x*1,(int)origres.y*1,true); Camera.main.transform.GetComponent<ContrastEnhance>().enabled = true;}
		}
		//////RESOLUTION
		

		}//PAUSE MENU LOOP
		//////////////HUD - PLAY GRAPHICS INPUT/////////
		
		
		
		
		
		
		
		
		
		
		
		///////////////HUD - COIN-ORB ALPHA TIMING////////
		if (pause == 2) xtim1 = 3;
		if (xtim1 > 0) xtim1 -= 1 * Time.deltaTime;
		
		if (xtim1 <= 0 && XOffset > -150) XOffset -= 90 * Time.deltaTime;
		if (xtim1 > 0 && XOffset < 1) XOffset += 140 * Time.deltaTime;
		if (XOffset > 1) XOffset = 1;
		///////////////HUD - COIN-ORB ALPHA TIMING////////
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		///////////////HUD - COIN-ORB PICTURES/////////
		if (XOffset > -150)
		{
		GUI.DrawTexture(new Rect(8+XOffset,50,50,50), OrbTexture);
		GUI.DrawTexture(new Rect(58+XOffset,50,50,50), coin1);
		
		if (GUI.skin.font != font1) GUI.skin.font = font1;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.color = Color.black;
		GUI.skin.label.fontSize = 16;
		
		// Top numbers are totals, coins minus coinspent. The lower line shows this level's counts
		// against maxdiams/maxcoins, indexed by the build index from Application.loadedLevel.
		// Black is drawn first and white one unit lower right.
		GUI.Label(new Rect(6+XOffset,50,50,50), ""+orbcount);
		GUI.Label(new Rect(56+XOffset,50,50,50), ""+(coincount-coinspent));
		
		GUI.skin.label.fontSize = 14;
		
		GUI.Label(new Rect(6+XOffset,68,50,50), ""+lvlorbcount+"/"+maxdiams[Application.loadedLevel]);
		GUI.Label(new Rect(56+XOffset,68,50,50), ""+lvlcoincount+"/"+maxcoins[Application.loadedLevel]);
		
		GUI.color = Color.white;
		
		GUI.skin.label.fontSize = 16;
		
		GUI.Label(new Rect(7+XOffset,51,50,50), ""+orbcount);
		GUI.Label(new Rect(57+XOffset,51,50,50), ""+(coincount-coinspent));
		
		GUI.skin.label.fontSize = 14;
		
		GUI.Label(new Rect(7+XOffset,69,50,50), ""+lvlorbcount+"/"+maxdiams[Application.loadedLevel]);
		GUI.Label(new Rect(57+XOffset,69,50,50), ""+lvlcoincount+"/"+maxcoins[Application.loadedLevel]);
		
		}
		///////////////HUD - COIN-ORB PICTURES/////////
		
		
		
		
		
		
		
		
		
		
		
		
		///////////////HUD - OFFSCREEN ESC/////////
		pointpos = maincam.WorldToScreenPoint(point.position);
		pressGoX = pointpos.x /horizRatio;
		pressGoY = 450 - pointpos.y /vertRatio;
		
		if ((block <= 0 && block2 <= 0) && (placedat != null || point.position.x < 10000)) GUI.DrawTexture(new Rect(pressGoX-25,pressGoY-25,50,50), circle1);
		///////////////HUD - OFFSCREEN ESC/////////
		
		
		
		
		
		
		
		
		
		

		///////////////HUD - DEBUG KEY///////////
		if (debug == 1 && Input.GetKeyDown(KeyCode.F6))
		{
		dtext = "Hey no! This is my duty!";
		speakername = "Kittey";
		speaker = player;
		dtimer = 90+dtext.Length*4;
		block = 1;
		StopMotor(player.transform);
		}
		///////////////HUD - DEBUG KEY///////////
		
		
		
		
		
		
		
		
		
		/////////////HUD - DIALOGUE//////////
		
		
		
		
		//BOX CALC
		if (dtext.Length >= 1)
		{
		// Placement: the box defaults to the mouse, or to (200, 50) without a speaker. A speaker's
		// GoText child, if present, is used as the anchor. The box sits 200 units left of it and
		// 150 above, with GoY 0 when there is no GoText; diagbottom forces 400, which the clamp
		// cuts to 300. The tail x stays 10–353 units into the box; an anchor at x 100 gives GoX 0
		// and GoX2 80.
		if (dtimer > 0 || bgtimer > 0)
		{
		// block2 keeps the marker and trigger icon hidden while a blocking line is shown.
		if (block >= 1) block2 = 5;
		
		GoX = MouseX;
		GoY = MouseYFlipped;
		GoX2 = MouseX;
		GoY2 = MouseYFlipped;
		if (speaker == null) {GoX = 200; GoY = 50;}
		
		if (speaker != null)
		{
		spos = maincam.WorldToScreenPoint(speaker.position);
		gotbox = speaker.FindChild("GoText");
		if (gotbox != null) spos = maincam.WorldToScreenPoint(gotbox.position);
		GoX = (spos.x/horizRatio) - 200; 
		GoY = 0;
		if (gotbox != null) GoY = 450 - ((spos.y/vertRatio)+150);
		if (diagbottom == 1) GoY = 400;
		GoX2 = (spos.x/horizRatio) - 20; 
		GoY2 = 450 - (spos.y/vertRatio);
		}
		if (GoX < 0) GoX = 0;
		if (GoY < 5) GoY = 5;
		if (GoY > 300) GoY = 300;
		if (GoX > 400) GoX = 400;
		if (GoX2 < GoX+10) GoX2 = GoX+10;
		if (GoX2 > GoX+353) GoX2 = GoX+353;
		
		// Shadows are drawn before the box and tail so they end up behind them.
		GUI.DrawTexture(new Rect(GoX+2,GoY+3,403,402), diag1b);
		}
		}
		//BOX CALC
		
		
		
		//SHADOW TAIL
		if (speaker != null && dtext.Length >= 1)
		{
		if (dtimer > 0 || bgtimer > 0)
		{
		// The tail points down from the box bottom when the box is well above the anchor. It is
		// flipped, with a negative height, near the top when the box is well below. In between, no
		// tail is drawn.
		if (GoY < GoY2 - 50) GUI.DrawTexture(new Rect(GoX2+2,GoY+100+2,43,42), diag2b);
		if (GoY > GoY2 + 80) GUI.DrawTexture(new Rect(GoX2+2,GoY+15+2,43,-43), diag2b);
		}
		}
		//SHADOW TAIL
		
		
		
		//TEXT BOX
		if (dtext.Length >= 1)
		{
		if (dtimer > 0 || bgtimer > 0)
		GUI.DrawTexture(new Rect(GoX,GoY,400,400), diag1);
		}
		//TEXT BOX
		
		
		
		//TAIL
		if (speaker != null && dtext.Length >= 1)
		{
		if (dtimer > 0 || bgtimer > 0)
		{
		if (GoY < GoY2 - 50) GUI.DrawTexture(new Rect(GoX2,GoY+100,40,40), diag2);
		if (GoY > GoY2 + 80) GUI.DrawTexture(new Rect(GoX2,GoY+15,40,-40), diag2);
		}
		}
		//TAIL
		
		
		
		//NAME/TEXT DRAW
		if (dtext.Length >= 1)
		{
		if (dtimer > 0 || bgtimer > 0)
		{
		if (GUI.skin.font != font1) GUI.skin.font = font1;
		GUI.skin.label.fontSize = 18;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.color = Color.black;
		// Name is drawn black then green two units up-left; the line below it is centred in a
		// 360×80 area.
		GUI.Label(new Rect(GoX+20,GoY-7,360,80), speakername);
		GUI.color = Color.green;
		GUI.Label(new Rect(GoX+18,GoY-9,360,80), speakername);
		GUI.color = Color.black;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(GoX+20,GoY+17,360,80), dtext);
		}
		}
		//NAME/TEXT DRAW
		
		
		
		//CLICK SKIPPER
		if ((mdown2 > 0 && mdown2 < 3) || Input.GetButtonDown("Fire1"))
		if (dtimer > 5 && noclick == 0)
		{
		Input.ResetInputAxes();
		mdown2 = 5;
		dtimer = 5;
		Debug.Log("clicksed!");
		}
		//CLICK SKIPPER
		
		
		/////////////HUD - DIALOGUE//////////
		
		
		
		

		
		/////////////HUD - INFO TEXT////////////
		if (infotext.Length >= 1 && infotimer > 0)
		{
		if (GUI.skin.font != font1) GUI.skin.font = font1;
		GUI.skin.label.fontSize = 19;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.color = Color.black;
		GUI.Label(new Rect(50,410,700,40), infotext);
		GUI.color = Color.green;
		GUI.Label(new Rect(52,412,700,40), infotext);
		
		if (infotimer <= 0) infotext = string.Empty;
		}
		/////////////HUD - INFO TEXT////////////
		
		
		
		
		
		///////////////HUD - MOBILE TRIGGER/////////
		if (showtrigger > 0 && (block <= 0 && block2 <= 0 && mov == 0)) GUI.DrawTexture(new Rect(658,6,130,130), triggery);	
		///////////////HUD - MOBILE TRIGGER/////////

		
		
		
		
		
		/////////////HUD - FADE/////////////
		if (Time.timeSinceLevelLoad < 0.05f){fadex = 1.2f; fadeout = 0;}
		
		if (fadex > 0 && fadeout == 0)
		{
		GUI.DrawTexture(new Rect(-9,-9,900*fadex,465), fadey);
		fadex -= 1.5f*Time.deltaTime;
		}
		
		if (fadex <= 1 && fadeout == 1)
		{
		GUI.DrawTexture(new Rect(-9,-9,900*fadex,465), fadey);
		fadex += 1.5f*Time.deltaTime;
		if (fadex >= 1) fadex = 1;
		}
		/////////////HUD - FADE/////////////

		

		}//HUD - IF ELSE
		///////////////////////////////////////////HUD - IF/////////////////////
		
	  }//OnGUI
	
}
