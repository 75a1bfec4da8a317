/*
 * Runs each level's one-time setup and scripted scenes, and is called once per update as RunLVLs.
 * The isNew field counts calls since load: it is forced to 0 while under 0.05 seconds have passed,
 * then climbs to a cap of 10, so blocks guarded by isNew==1 run on one call per load. Each level
 * branch, picked by comparing LevelName, sets music, camera angles and the coin and diamond totals
 * for the current build index, then may enqueue a cutscene through QAdd. Flags read with GetVal
 * and written with SetVal limit each scene to one showing, and outro1 sets outrolvl, which outro2
 * and outro3 read to choose which characters to hide.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class GameController:MonoBehaviour
{
	/// <summary>
	/// Returning at pause 2 or higher also skips the isNew update, so the setup countdown does not
	/// advance during such a pause.
	/// </summary>
	public void RunLVLs()
	{
		//-----
		if( (pause>=2) ) { return; }
		//-----
		if( (Time.timeSinceLevelLoad<0.3f) ) { LevelName = Application.loadedLevelName; };
		//-----
		if( (isNew<8) ) { insta = 1000000000; };
		// These isNew tests read the value left by the previous call. insta is held at 1000000000
		// while the counter is below 8. It is set to 1 on the single call that sees 9, because the
		// counter then moves to 10 and stays there.
		if( (isNew==9) ) { insta = 1; };
		// CountStuff runs on the call that sees 2, which is one call after the level branches
		// below ran their isNew==1 setup.
		if( (isNew==2) ) { CountStuff(); };
		//-----
		if( (Time.timeSinceLevelLoad<=0.05f) ) { isNew = 0; }
		else if( (isNew<10) ) { isNew += 1; };
		//-----
		if( (doload==1) )
		{
			// isNew is zeroed after the counter update, so no isNew==1 branch runs in this call.
			// The next call raises it to 1, and the level setup and the insta and CountStuff
			// sequence run again after LoadGame.
			isNew = 0;
			doload = 0;
			LoadGame();
		};
		//-----
		//#######################################################
		//### L-V-L-S
		//#######################################################
		//-----
		if( (LevelName=="town1") )
		{
			// Town setup. The intro is queued only while intro1 is below 1.
			if( (isNew==1) )
			{
				kittymon = 0;
				goplay = mmus10;
				scamyrot = 5f;
				scamxrot = 40f;
				scamdist = -32f;
				// maxcoins and maxdiams are indexed by the loaded scene's build index, so each
				// level stores its own totals. This one has none.
				maxcoins[Application.loadedLevel] = 0;
				maxdiams[Application.loadedLevel] = 0;
				OtherObject = GameObject.Find("Camera").transform;
				TempObject1 = GameObject.Find("elder1").transform;
				//-----
				if( (GetVal("intro1")<1) )
				{
					// The camera starts far off at x -300, and the player is placed and turned
					// toward elder1 before any queued step runs.
					OtherObject = GameObject.Find("Camera").transform;
					TempObject1 = GameObject.Find("elder1").transform;
					OtherObject.position=new Vector3((-300),5,(-2));
					player.position=new Vector3((-33),4,(-1));
					TurnToXY(player,TempObject1.position,1000);
					//-----
					SetVal("intro1",1);
					// Scene steps go into a queue processed elsewhere. Each QAdd takes a command
					// name and eight arguments, with unused slots passed as 0. intro1 is set
					// before queuing, so a later load does not queue the scene again.
					QAdd("ccreset",0,0,0,0,0,0,0,0);
					QAdd("setpos",OtherObject,-300,5f,-2,0,0,0,0);
					QAdd("ccon",0,0,0,0,0,0,0,0);
					QAdd("ccspeed",100,0,0,0,0,0,0,0);
					// The look-at point is read from elder1 now, at queue time, lifted 1.3 units
					// on y.
					QAdd("cclookat",TempObject1.position.x,(TempObject1.position.y+1.3f),TempObject1.position.z,0,0,0,0,0);
					QAdd("ccmove",0,0,1,0,0,0,0,0);
					//-----
					QAdd("wait",60,0,0,0,0,0,0,0);
					QAdd("say",null,"Storytime","Once upon a time, there was a town.",0,0,0,0,0);
					QAdd("wait",10,0,0,0,0,0,0,0);
					QAdd("say",null,"Storytime","A Kitty Town. With lots of kitties.",0,0,0,0,0);
					QAdd("ccmove",0,0,0,0,0,0,0,0);
					QAdd("ccspeed",0.6f,0,0,0,0,0,0,0);
					QAdd("ccpos",-50,10,2,0,0,0,0,0);
					QAdd("wait",90,0,0,0,0,0,0,0);
					QAdd("say",TempObject1,"Elder","Yawn. Nothing's happening. Kittey, do something!",0,0,0,0,0);
					QAdd("say",player,"Kittey","Naw. Don't feel like it. Gonna stay at home.",0,0,0,0,0);
					QAdd("say",TempObject1,"Elder","Fine. Then go do something useful for our kitty society!",0,0,0,0,0);
					QAdd("ccreset",0,0,0,0,0,0,0,0);
					QAdd("ccoff",0,0,0,0,0,0,0,0);
					QAdd("saybg",player,"Kittey","Teehee! Never!!",0,0,0,0,0);
				}
			}
			//-----
			if( (isNew >= 2) && (block<=0) && (block2<=0) )
			{
				// Checked on every call after setup while block and block2 are both zero or less.
				// If the focus object passes x 30, a background line is shown and bgtimer is set
				// to 10.
				if( (focon.position.x>30f) )
				{
					SayBG(focon,"Kittey","Not gonna leave the town tonight. I wanna go home!");
					bgtimer = 10;
				};	
			};
			//-----
		};
		//-----
		if( (LevelName=="home1") )
		{
			if( (isNew==1) )
			{
				kittymon = 0;
				goplay = mmus9;
				scamyrot = 5f;
				scamxrot = 40f;
				scamdist = -32f;
				// Home holds one coin and no diamonds.
				maxcoins[Application.loadedLevel] = 1;
				maxdiams[Application.loadedLevel] = 0;
			};
			//-----
			if( (player==null) ) { return; };
			//-----
			if( (player.position.x>(-12f)) )
			{
				// First trigger strip, x strictly between -12 and -10. Raising intro1 to 2 stops
				// it from firing again.
				if( (player.position.x<(-10f)) )
				{
					if( (GetVal("intro1")<2) )
					{
						OtherObject = GameObject.Find("Angus").transform;
						//-----
						SetVal("intro1",2);
						QAdd("wait",2,0,0,0,0,0,0,0);
						QAdd("stopplayer",0,0,0,0,0,0,0,0);
						// The Angus position passed here is copied when queued, so the turn aims
						// where Angus stood at trigger time.
						QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1,0,0,0);
						QAdd("say",OtherObject,"Angus","Kittey!! Come down into the cellar! I have built a magnificient contraption!",0,0,0,0,0);
						QAdd("say",player.transform,"Kittey","Dude!! Another experiment in my cellar?",0,0,0,0,0);
						QAdd("say",OtherObject,"Angus","Hohoho...! Yes!",0,0,0,0,0);
						//-----
						QAdd("aniloop",GameObject.Find("Angus").transform,"walking",0.5f,0.9f,0,0,0,0);
						QAdd("walk",GameObject.Find("Angus").transform,GameObject.Find("Angus").transform,3,1,18,-39.5f,0,1);
						QAdd("walk",GameObject.Find("Angus").transform,GameObject.Find("Angus").transform,4.5f,16,18,-43,0,1);
						QAdd("aniloop",GameObject.Find("Angus").transform,"stopped",0.5f,0.3f,0,0,0,0);
						QAdd("anistop",GameObject.Find("Angus").transform,0,0,0,0,0,0,0);
						//-----
						QAdd("saybg",player.transform,"Kittey","Oh no...",0,0,0,0,0);
					};
				};
			};
			//-----
			if( (player.position.x>10.2f) )
			{
				// Second strip, x strictly between 10.2 and 12.5, needs intro1 below 3. intro1
				// only rises. If the player reaches this strip while intro1 is still 1, it jumps
				// to 3, and the first strip's scene can no longer be queued.
				if( (player.position.x<12.5f) )
				{
					if( (GetVal("intro1")<3) )
					{
						OtherObject = GameObject.Find("Angus").transform;
						//-----
						SetVal("intro1",3);
						QAdd("wait",2,0,0,0,0,0,0,0);
						QAdd("stopplayer",0,0,0,0,0,0,0,0);
						//-----------------
						QAdd("walk",player,mod,1.8f,14,18,-44,0,1);
						QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1.5f,0,0,0);
						// player.position is read now, not when the step runs, so Angus turns
						// toward where the player stood when the strip fired.
						QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1.5f,0,0,0);
						QAdd("say",OtherObject,"Angus","Look at this awesomeness, Kittey!",0,0,0,0,0);
						//-----------------
						QAdd("ccon",0,0,0,0,0,0,0,0);
						QAdd("ccspeed",0.7f,0,0,0,0,0,0,0);
						// The camera looks at Gate1 lowered by 1 on y, with the position taken at
						// queue time.
						QAdd("cclookat",(GameObject.Find("Gate1").transform.position.x),((GameObject.Find("Gate1").transform.position.y)-1f),(GameObject.Find("Gate1").transform.position.z),0,0,0,0,0);
						//-----------------
						QAdd("wait",20,0,0,0,0,0,0,0);
						QAdd("say",player.transform,"Kittey","Boring.",0,0,0,0,0);
						QAdd("say",OtherObject,"Angus","Hohoho...! Quite the contrary, little test subject!",0,0,0,0,0);
						//-----------------
						QAdd("say",player.transform,"Kittey","What.",0,0,0,0,0);
						//-----------------
						QAdd("aniloop",GameObject.Find("Angus").transform,"walking",0.5f,0.9f,0,0,0,0);
						QAdd("walk",GameObject.Find("Angus").transform,GameObject.Find("Angus").transform,2.9f,21.5f,18,-37.5f,0,1);
						QAdd("aniloop",GameObject.Find("Angus").transform,"stopped",0.5f,0.3f,0,0,0,0);
						QAdd("anistop",GameObject.Find("Angus").transform,0,0,0,0,0,0,0);
						//-----------------
						QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1.5f,0,0,0);
						QAdd("walk",player,mod,1.8f,17.5f,18,-39,0,1);
						//-----------------
						QAdd("say",OtherObject,"Angus","Huhuhehehey! Go inside, Kittey. Many a cake awaits you in there!",0,0,0,0,0);
						QAdd("say",player.transform,"Kittey","Cake...? Hm...! Okey! Maybe.",0,0,0,0,0);
						//-----------------
						QAdd("ccreset",0,0,0,0,0,0,0,0);
						QAdd("ccoff",0,0,0,0,0,0,0,0);
					};
				};
			};
		};
		//-----
		if( (LevelName=="cakemoon1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus3;
				scamyrot = (-15f);
				scamxrot = 26f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 6;
				maxdiams[Application.loadedLevel] = 3;
				//-----
				if( (GetVal("cakemoon1")<=0) )
				{
					// This test runs only on the setup call. The scene plays only if the player
					// starts within 5 units of Gate1. Otherwise cakemoon1 stays 0 and the test
					// waits for the next load.
					if( (Vector3.Distance(player.position,GameObject.Find("Gate1").transform.position)<5f) )
					{
						OtherObject = GameObject.Find("kittymon").transform;
						//-----
						SetVal("cakemoon1",1);
						// The walk target is the player's current position shifted 5 units on x,
						// computed at queue time.
						QAdd("walk",player,mod,1.2f,player.position.x+5,player.position.y,player.position.z,0,1);
						QAdd("wait",90,0,0,0,0,0,0,0);
						QAdd("monfront",1,0,0,0,0,0,0,0);
						QAdd("stopplayer",0,0,0,0,0,0,0,0);
						QAdd("say",player,"Kittey","Waw! Everything looks so tasty!",0,0,0,0,0);
						QAdd("say",OtherObject,"Angus","I think tasting sweets in strange dimensions is a bad idea.",0,0,0,0,0);
						QAdd("say",player,"Kittey","But...!",0,0,0,0,0);
						QAdd("say",OtherObject,"Angus","Go explore for me. Maybe there's valuable stuff around!",0,0,0,0,0);
						QAdd("say",OtherObject,"Angus","That's why I tricked you into going there in the first place! Huhoho!",0,0,0,0,0);
						QAdd("monfront",0,0,0,0,0,0,0,0);
						QAdd("saybg",player,"Kittey","Pfft.",0,0,0,0,0);
					};
				};
			};
		};
		//-----
		Vector3 va_3 = default(Vector3);
		// These vectors exist because Transform.position returns a struct copy. Each hide below
		// reads the position, changes one axis and writes the whole vector back.
		Vector3 va_4 = default(Vector3);
		Vector3 va_5 = default(Vector3);
		Vector3 va_6 = default(Vector3);
		Vector3 va_7 = default(Vector3);
		Vector3 va_8 = default(Vector3);
		Vector3 va_9 = default(Vector3);
		Vector3 va_10 = default(Vector3);
		Vector3 va_11 = default(Vector3);
		Vector3 va_12 = default(Vector3);
		Vector3 va_13 = default(Vector3);
		Vector3 va_14 = default(Vector3);
		Vector3 va_15 = default(Vector3);
		Vector3 va_16 = default(Vector3);
		Vector3 va_17 = default(Vector3);
		Vector3 va_18 = default(Vector3);
		Vector3 va_19 = default(Vector3);
		if( (LevelName=="moonworld1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus3;
				// metmoon decides which of moonman and Gate2 stays. Setting z to -10000000 pushes
				// the other far out of the level.
				if( (GetVal("metmoon")>=1) )
				{
					va_3 = GameObject.Find("moonman").transform.position;
					va_3.z = (-10000000);
					GameObject.Find("moonman").transform.position = va_3;
				};
				if( (GetVal("metmoon")<=0) )
				{
					va_4 = GameObject.Find("Gate2").transform.position;
					va_4.z = (-10000000);
					GameObject.Find("Gate2").transform.position = va_4;
				};
				scamyrot = 45f;
				scamxrot = 30f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 5;
				maxdiams[Application.loadedLevel] = 2;
			};
		};
		//-----
		if( (LevelName=="thefall1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus1;
				scamyrot = (-15f);
				scamxrot = 56f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 6;
				maxdiams[Application.loadedLevel] = 3;
				// The player is placed at the top of the drop on every load here, unlike hub1,
				// which places the player only on the first visit.
				player.position = new Vector3(1f,102.8f,0f);
				//-----
				QAdd("wait",160,0,0,0,0,0,0,0);
				if( (GetVal("fall1")<=0) )
				{
					OtherObject = GameObject.Find("kittymon").transform;
					//-----
					SetVal("fall1",1);
					QAdd("say",player,"Kittey","Huh...",0,0,0,0,0);
						QAdd("say",player,"Kittey","This looks like my bed! Yey!",0,0,0,0,0);
					QAdd("turntoxy",mod,100,100,100,0.8f,0,0,0);
					QAdd("say",player,"Kittey","But it's not my bed, is it?",0,0,0,0,0);
					QAdd("monfront",1,0,0,0,0,0,0,0);
					QAdd("say",OtherObject,"Angus","Kittey!! Come back now. That big moon-ish being was entirely too scary!",0,0,0,0,0);
					QAdd("say",player,"Kittey","But I'm lost, floaty Angus monitor.",0,0,0,0,0);
					QAdd("wait",10,0,0,0,0,0,0,0);
					QAdd("say",OtherObject,"Angus","Hum. Just look around. Only one way to go for now. Down the space-y hole it is.",0,0,0,0,0);
					QAdd("monfront",0,0,0,0,0,0,0,0);
					QAdd("saybg",player,"Kittey","Grah!!",0,0,0,0,0);
				};
			};
			//-----
			if( (Time.timeSinceLevelLoad>0.3f) )
			{
				// Runs on each call once 0.3 seconds have passed. Below y -430 only the fade flag
				// is set; below -440 hub1 is loaded. A player falling from 102.8 therefore starts
				// fading 10 units before the switch.
				if( (player.position.y<(-430f)) ) { fadeout = 1; };
				if( (player.position.y<(-440)) ) { Application.LoadLevel("hub1"); };
			};
		};
		//-----
		if( (LevelName=="hub1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus3;
				scamyrot = 15f;
				scamxrot = 30f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 8;
				maxdiams[Application.loadedLevel] = 4;
				//-----
				if( (GetVal("hub1")<=0) )
				{
					// The spawn point is applied only inside the first-visit check. Later loads
					// leave the player where it already is.
					player.position = new Vector3(1.7f,77.4f,-5.5f);
					//-----
					QAdd("wait",90,0,0,0,0,0,0,0);
					OtherObject = GameObject.Find("kittymon").transform;
					SetVal("hub1",1);
					QAdd("say",player,"Kittey","Wop.",0,0,0,0,0);
					QAdd("wait",40,0,0,0,0,0,0,0);
					QAdd("turntoxy",mod,100,100,100,0.8f,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("say",player,"Kittey","Hay guys!! Glad you came! I felt so alone...",0,0,0,0,0);
					QAdd("turntoxy",mod,-100,100,100,0.8f,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("say",OtherObject,"Angus","*brzzt*",0,0,0,0,0);
					QAdd("say",player,"Kittey","Guys why did you get frozen!!",0,0,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("monfront",1,0,0,0,0,0,0,0);
					QAdd("say",player,"Kittey","Hay guys? Floaty Angus monitor?",0,0,0,0,0);
					QAdd("wait",10,0,0,0,0,0,0,0);
					QAdd("say",OtherObject,"Angus","*brzzt*",0,0,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("monfront",0,0,0,0,0,0,0,0);
					QAdd("saybg",player,"Kittey","Anyone?",0,0,0,0,0);
				};
			};
		};
		//-----
		if( (LevelName=="blockislands") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus4;
				scamyrot = 0f;
				scamxrot = 30f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 10;
				maxdiams[Application.loadedLevel] = 5;
			};
		};
		//-----
		if( (LevelName=="factory1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus2;
				scamyrot = 22.5f;
				scamxrot = 35f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 10;
				maxdiams[Application.loadedLevel] = 7;
				//-----
				if( (GetVal("factscene1")<=0) && (debug<=0) )
				{
					// A debug value above 0 suppresses this scene without setting factscene1, so
					// the scene still plays on a later load with debug at 0 or below.
					OtherObject = GameObject.Find("kittymon").transform;
					//-----
					SetVal("factscene1",1);
					QAdd("walk",player,mod,1.5f,(-23.5f),6.8f,(-106),0,1);
					QAdd("wait",90,0,0,0,0,0,0,0);
					QAdd("say",player,"Kittey","Buah. I don't like factories.",0,0,0,0,0);
					QAdd("wait",15,0,0,0,0,0,0,0);
					
					
					
					QAdd("turntoxy",mod,100,100,100,0.8f,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("monfront",1,0,0,0,0,0,0,0);
					QAdd("say",player,"Kittey","Angus!!!",0,0,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("say",OtherObject,"Angus","*brzzt* Hay, Kittey!! Can you, like, save everyone, please?",0,0,0,0,0);
					QAdd("say",player,"Kittey","Yep! I'm doing my best!",0,0,0,0,0);
					QAdd("wait",5,0,0,0,0,0,0,0);
					QAdd("say",player,"Kittey","But that moon creep is making me do stuff.",0,0,0,0,0);
					QAdd("wait",10,0,0,0,0,0,0,0);
					QAdd("say",OtherObject,"Angus","Just... do what he says, Kittey. He is horribly powerful and scary!! *brzzt*",0,0,0,0,0);
					QAdd("wait",5,0,0,0,0,0,0,0);
					QAdd("monfront",0,0,0,0,0,0,0,0);
					QAdd("saybg",player,"Kittey","I'm not scared. I'll kick his cheeseface butt!!",0,0,0,0,0);
				};
			};
		};
		//-----
		if( (LevelName=="volcano1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus8;
				scamyrot = 22.5f;
				scamxrot = 35f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 14;
				maxdiams[Application.loadedLevel] = 8;
			};
		};
		//-----
		if( (LevelName=="volcano2") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus8;
				scamyrot = 22.5f;
				scamxrot = 35f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 4;
				maxdiams[Application.loadedLevel] = 4;
			};
		};
		//-----
		if( (LevelName=="lunar1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus8;
				scamyrot = 00f;
				scamxrot = 38f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 5;
				maxdiams[Application.loadedLevel] = 4;
			};
		};
		//-----
		if( (LevelName=="lunar2") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus1;
				scamyrot = 5f;
				scamxrot = 24f;
				// lunar2, lunar3 and the later levels use wider camera distances than the -32 used
				// earlier.
				scamdist = -35f;
				maxcoins[Application.loadedLevel] = 8;
				maxdiams[Application.loadedLevel] = 6;
			};
		};
		//-----
		if( (LevelName=="lunar3") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus11;
				scamyrot = 30f;
				scamxrot = 35f;
				scamdist = -38f;
				maxcoins[Application.loadedLevel] = 14;
				maxdiams[Application.loadedLevel] = 8;
			};
		};
		//-----
		if( (LevelName=="lastboss") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus11;
				scamyrot = 5f;
				scamxrot = 25f;
				scamdist = -45f;
				maxcoins[Application.loadedLevel] = 0;
				maxdiams[Application.loadedLevel] = 0;
			};
		};
		//-----
		if( (LevelName=="beach1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus12;
				scamyrot = (-45f);
				scamxrot = 30f;
				scamdist = -42f;
				maxcoins[Application.loadedLevel] = 10;
				maxdiams[Application.loadedLevel] = 7;
			};
		};
		//-----
		if( (LevelName=="sinking1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus6;
				scamyrot = (-5);
				scamxrot = 35f;
				scamdist = -40f;
				maxcoins[Application.loadedLevel] = 2;
				maxdiams[Application.loadedLevel] = 2;
			};
		};
		//-----
		if( (LevelName=="bullet1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus6;
				scamyrot = 00f;
				scamxrot = 35f;
				scamdist = -55f;
				maxcoins[Application.loadedLevel] = 2;
				maxdiams[Application.loadedLevel] = 1;
			};
		};
		//-----
		if( (LevelName=="outro1") )
		{
			if( (isNew==1) )
			{
				kittymon = 1;
				goplay = mmus10;
				scamyrot = 5f;
				scamxrot = 25f;
				scamdist = -45f;
				maxcoins[Application.loadedLevel] = 0;
				maxdiams[Application.loadedLevel] = 0;
			};
			//-----
			credpos = 860;
			//-----
			if( (isNew==1) )
			{
				// outrolvl restarts at 0 and counts freed friends. The frozen and friend
				// transforms are stored in fields because the star and spin code below reads them
				// on every call.
				outrolvl = 0;
				frozen1 = GameObject.Find("gk_frozen").transform;
				friend1 = frozen1.FindChild("gk1").transform;
				frozen2 = GameObject.Find("darling_frozen").transform;
				friend2 = frozen2.FindChild("darling1").transform;
				frozen3 = GameObject.Find("elder_frozen").transform;
				friend3 = frozen3.FindChild("elder1").transform;
				//-----
				QAdd("wait",5,0,0,0,0,0,0,0);
				QAdd("walk",player,mod,1.8f,1.23f,49.9f,(-12.25f),0,1);
				QAdd("wait",40,0,0,0,0,0,0,0);
				QAdd("say",player,"Kittey","Guys!! I did it! I defeated the evil cheeseface guy!",0,0,0,0,0);
				QAdd("wait",20,0,0,0,0,0,0,0);
				QAdd("say",player,"Kittey","And now I'm gonna use the power of the dreamstones to free you!",0,0,0,0,0);
				QAdd("aniloop",mod,"wave",0.2f,0.2f,0,0,0,0);
				QAdd("wait",20,0,0,0,0,0,0,0);
				QAdd("say",player,"Kittey","By the power of all the strange things I collected!!",0,0,0,0,0);
				QAdd("wait",10,0,0,0,0,0,0,0);
				//-----
				if( (debug==1) ) { orbcount = 26; };
				//-----1
				if( (orbcount>=32) )
				{
					// The thresholds add up: 32, 44 and 56 orbs free one, two or three friends, in
					// that order. For example, orbcount 45 passes the first two tests, giving
					// outrolvl 2, and fails the third. With debug set to 1, orbcount is forced to
					// 26, which is below every threshold.
					outrolvl += 1;
					QAdd("say",player,"Kittey","Manly Guard Kitty aka GK! BE FREE!",0,0,0,0,0);
					QAdd("shake",20,0,0,0,0,0,0,0);
					QAdd("wait",10,0,0,0,0,0,0,0);
					QAdd("hide",frozen1,0,0,0,0,0,0,0);
					QAdd("effect",frozen1.position.x,(frozen1.position.y+2f),(frozen1.position.z-1f),"smack1",0,0,0,0);
					QAdd("effect",frozen1.position.x,(frozen1.position.y+2f),(frozen1.position.z-1f),"cloud1",0,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("aniloop",friend1,"ani2",0.2f,0.2f,0,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("say",frozen1,"Guard Kitty","GRUAH!! FREE AT LAST!!",0,0,0,0,0);
					QAdd("wait",5,0,0,0,0,0,0,0);
					// movetoxy lifts the freed figure 27 units above its y at queue time. The star
					// and spin code reacts to that rise.
					QAdd("movetoxy",frozen1,frozen1,0.62f,frozen1.position.x,(frozen1.position.y+27f),frozen1.position.z,0,1);
					QAdd("wait",5,0,0,0,0,0,0,0);
				};
				//-----2
				if( (orbcount>=44) )
				{
					outrolvl += 1;
					QAdd("say",player,"Kittey","Darling Kitty, you vile little thing! GOOOO HOOOOMME!",0,0,0,0,0);
					QAdd("shake",20,0,0,0,0,0,0,0);
					QAdd("wait",10,0,0,0,0,0,0,0);
					QAdd("hide",frozen2,0,0,0,0,0,0,0);
					QAdd("effect",frozen2.position.x,(frozen2.position.y+1.5f),(frozen2.position.z-1f),"smack1",0,0,0,0);
					QAdd("effect",frozen2.position.x,(frozen2.position.y+1.5f),(frozen2.position.z-1f),"cloud1",0,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("aniloop",friend2,"talk2",0.2f,0.2f,0,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("say",frozen2,"Darling Kitty","Kittey!! I'll postbone pulling your whiskers out for a few days!",0,0,0,0,0);
					QAdd("wait",5,0,0,0,0,0,0,0);
					QAdd("movetoxy",frozen2,frozen2,0.62f,frozen2.position.x,(frozen2.position.y+27f),frozen2.position.z,0,1);
					QAdd("wait",5,0,0,0,0,0,0,0);
				};
				//-----3
				if( (orbcount>=56) )
				{
					outrolvl += 1;
					QAdd("say",player,"Kittey","Elder Kitty, old fart! You are SAAAAVEEEED!",0,0,0,0,0);
					QAdd("shake",20,0,0,0,0,0,0,0);
					QAdd("wait",10,0,0,0,0,0,0,0);
					QAdd("hide",frozen3,0,0,0,0,0,0,0);
					QAdd("effect",frozen3.position.x,(frozen3.position.y+1.7f),(frozen3.position.z-1f),"smack1",0,0,0,0);
					QAdd("effect",frozen3.position.x,(frozen3.position.y+1.7f),(frozen3.position.z-1f),"cloud1",0,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("aniloop",friend3,"stopped",0.2f,0.2f,0,0,0,0);
					QAdd("wait",20,0,0,0,0,0,0,0);
					QAdd("say",frozen3,"Elder Kitty","You took a very long time! Have you been slacking off again!!!",0,0,0,0,0);
					QAdd("wait",5,0,0,0,0,0,0,0);
					QAdd("movetoxy",frozen3,frozen3,0.62f,frozen3.position.x,(frozen3.position.y+27f),frozen3.position.z,0,1);
					QAdd("wait",5,0,0,0,0,0,0,0);
				};
				//-----0
				if( (outrolvl<=0) )
				{
					// With no friend freed, this closing line is queued. With one or two freed,
					// the next block's line is queued instead. With all three freed, neither is
					// queued.
					QAdd("wait",60,0,0,0,0,0,0,0);
					QAdd("say",player,"Kittey","Hum. I appear to not have enough dreamstones to free anyone.",0,0,0,0,0);
					QAdd("say",player,"Kittey","Gosh!! What now?!",0,0,0,0,0);
					QAdd("wait",5,0,0,0,0,0,0,0);
				};
				//-----1,2
				if( (outrolvl>0) && (outrolvl<3) )
				{
					QAdd("wait",60,0,0,0,0,0,0,0);
					QAdd("say",player,"Kittey","Grah!! I'm outta dreamstone juice now.",0,0,0,0,0);
					QAdd("say",player,"Kittey","What now?!",0,0,0,0,0);
					QAdd("wait",5,0,0,0,0,0,0,0);
				};
				// These ending steps are queued in every case and finish by moving to outro2.
				QAdd("anistop",mod,0,0,0,0,0,0,0);
				QAdd("wait",20,0,0,0,0,0,0,0);
				QAdd("wait",3,0,0,0,0,0,0,0);
				QAdd("walk",player,mod,1.8f,1.2f,49.8f,(-29),0,1);
				QAdd("wait",20,0,0,0,0,0,0,0);
				QAdd("fadeout",0,0,0,0,0,0,0,0);
				QAdd("wait",50,0,0,0,0,0,0,0);
				QAdd("goroom","outro2",0,0,0,0,0,0,0);
			};
			//-----
			startimer += (15f*Time.deltaTime);
			// startimer gains 15 per second. At 60 frames per second it reaches 1.25 on the fifth
			// frame and passes the test. Resetting to 0 drops the leftover, so stars appear every
			// fifth frame. Only figures with y strictly between 50 and 70 get a star.
			if( (startimer>1) )
			{
				if( (frozen1.position.y>50) ) { if( (frozen1.position.y<70) ) { Eff(frozen1.position,"star1"); } };
				if( (frozen2.position.y>50) ) { if( (frozen2.position.y<70) ) { Eff(frozen2.position,"star1"); } };
				if( (frozen3.position.y>50) ) { if( (frozen3.position.y<70) ) { Eff(frozen3.position,"star1"); } };
				//-----
				startimer = 0;
			};
			// Figures in the same y band spin at 300 degrees per second around y. This waits until
			// isNew is above 2, while the star code above has no such wait.
			if( (isNew>2) )
			{
				if( (frozen1.position.y>50) ) { if( (frozen1.position.y<70) ) { frozen1.Rotate(0,(300*Time.deltaTime),0); }; };
				if( (frozen2.position.y>50) ) { if( (frozen2.position.y<70) ) { frozen2.Rotate(0,(300*Time.deltaTime),0); }; };
				if( (frozen3.position.y>50) ) { if( (frozen3.position.y<70) ) { frozen3.Rotate(0,(300*Time.deltaTime),0); }; };
			};
		};
		//-----
	//##################################################################################
		if( (LevelName=="outro2") )
		{
		//-----
			if( (isNew==1) )
			{
				kittymon = 0;
				goplay = mmus10;
				scamyrot = 5f;
				scamxrot = 40f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 0;
				maxdiams[Application.loadedLevel] = 0;
			};
			//-----
			if( (isNew==1) )
			{
				// Hidden figures are dropped to y -1000000. Fewer are hidden as outrolvl rises:
				// six at 0, four at 1, two at 2 and none of these at 3. moonman is hidden for any
				// outrolvl up to 2.
				if( (outrolvl<=0) )
				{
					va_5 = GameObject.Find("elder1").transform.position;
					va_5.y = (-1000000);
					GameObject.Find("elder1").transform.position = va_5;
					va_6 = GameObject.Find("gk1").transform.position;
					va_6.y = (-1000000);
					GameObject.Find("gk1").transform.position = va_6;
					va_7 = GameObject.Find("Darling").transform.position;
					va_7.y = (-1000000);
					GameObject.Find("Darling").transform.position = va_7;
					va_8 = GameObject.Find("starguy1").transform.position;
					va_8.y = (-1000000);
					GameObject.Find("starguy1").transform.position = va_8;
					va_9 = GameObject.Find("starguy2").transform.position;
					va_9.y = (-1000000);
					GameObject.Find("starguy2").transform.position = va_9;
					va_10 = GameObject.Find("magiclady").transform.position;
					va_10.y = (-1000000);
					GameObject.Find("magiclady").transform.position = va_10;
				};
				if( (outrolvl==1) )
				{
					va_11 = GameObject.Find("elder1").transform.position;
					va_11.y = (-1000000);
					GameObject.Find("elder1").transform.position = va_11;
					va_12 = GameObject.Find("Darling").transform.position;
					va_12.y = (-1000000);
					GameObject.Find("Darling").transform.position = va_12;
					va_13 = GameObject.Find("starguy1").transform.position;
					va_13.y = (-1000000);
					GameObject.Find("starguy1").transform.position = va_13;
					va_14 = GameObject.Find("starguy2").transform.position;
					va_14.y = (-1000000);
					GameObject.Find("starguy2").transform.position = va_14;
				};
				if( (outrolvl==2) )
				{
					va_15 = GameObject.Find("elder1").transform.position;
					va_15.y = (-1000000);
					GameObject.Find("elder1").transform.position = va_15;
					va_16 = GameObject.Find("starguy2").transform.position;
					va_16.y = (-1000000);
					GameObject.Find("starguy2").transform.position = va_16;
				};
				if( (outrolvl<=2) )
				{
					va_17 = GameObject.Find("moonman").transform.position;
					va_17.y = (-1000000);
					GameObject.Find("moonman").transform.position = va_17;
				};
				// The outro flag limits the arrival line to one showing. The line chosen matches
				// outrolvl at that moment.
				if( (GetVal("outro")<=0) )
				{
					SetVal("outro",1);
					QAdd("wait",50,0,0,0,0,0,0,0);
					if( (outrolvl<=0) ) { QAdd("say",player,"Kittey","Guess I'm back home. It feels kind lonely, though.",0,0,0,0,0); };
					if( (outrolvl>0) && (outrolvl<=2) ) { QAdd("say",player,"Kittey","Guess I'm back home again. Let's see how everyone's doing.",0,0,0,0,0); };
					if( (outrolvl>=3) ) { QAdd("say",player,"Kittey","I did it! Everyone's back! Let's check on them.",0,0,0,0,0); };
					QAdd("wait",10,0,0,0,0,0,0,0);
				};
			};
			//-----
			if( (isNew>=2) && (block<=0) && (block2<=0) )
			{
				// This is the same edge check as in the town: at x above 30 a background line is
				// shown and bgtimer is set to 10.
				if( (focon.position.x>30f) )
				{
					SayBG(focon,"Kittey","I'll explore Kitty Island some other time!");
					bgtimer = 10;
				};	
			};
		};
		//-----
		if( (LevelName=="outro3") )
		{
		//-----
			if( (isNew==1) )
			{
				kittymon = 0;
				goplay = mmus10;
				scamyrot = 5f;
				scamxrot = 40f;
				scamdist = -32f;
				maxcoins[Application.loadedLevel] = 0;
				maxdiams[Application.loadedLevel] = 0;
			};
			//-----
			if( (isNew==1) )
			{
				// glasses1 stays only when outrolvl reached 3, and heartguy1 stays when it is at
				// least 1.
				if( (outrolvl<=2) )
				{
					va_18 = GameObject.Find("glasses1").transform.position;
					va_18.y = (-1000000);
					GameObject.Find("glasses1").transform.position = va_18;
				};
				if( (outrolvl<=0) )
				{
					va_19 = GameObject.Find("heartguy1").transform.position;
					va_19.y = (-1000000);
					GameObject.Find("heartguy1").transform.position = va_19;
				};
			};
		};
		//-----
		if( (LevelName=="title1") )
		{
			if( (isNew==1) )
			{
				// scamdist is not assigned here, so the title keeps whatever distance the field
				// already holds.
				kittymon = 0;
				goplay = mmus9;
				scamyrot = (-15);
				scamxrot = 26f;
				maxcoins[Application.loadedLevel] = 0;
				maxdiams[Application.loadedLevel] = 0;
			};
		};
	}
};
