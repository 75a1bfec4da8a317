/*
 * Turns a named story trigger into a scripted scene. RunTrigger clears the pending trigger state
 * and compares the name against a fixed set of strings. For the name that matches, it appends a
 * sequence of commands through QAdd for later playback: waits, camera moves, turns, animations and
 * dialogue lines. Positions and rotations used by those commands are read now, when the scene is
 * queued, through the shared static fields TempObject1, OtherObject and remrot, so each trigger
 * overwrites what the previous one left there. A few branches change game state right away instead
 * of through the queue: flags via SetVal, move flags, coin spending, hit points and saving. Flags
 * read with GetVal choose between first-visit and repeat dialogue.
 */
using UnityEngine;
using System.Linq;

public partial class GameController : MonoBehaviour
{

				/// <summary>
				/// The method expects trig to be one of the names tested below. Any other value
				/// only resets trigger and trigtapped and queues nothing. Each test is a separate
				/// if rather than an else-if, but the names are all different, so at most one block
				/// runs per call. Nothing is played here; the commands only take effect once the
				/// queue reaches them.
				/// </summary>
				public static void RunTrigger(string trig) { // running stuff, needs to be pushed to queue

					trigger="";//set trigger to empty so it won't run again over and over
					trigtapped=0; // don't tap instantaneous triggers!

					// Test scene for the player model. It loops the "ouch" animation on mod
					// through a long wait and one line, then queues anistop, so the loop is ended
					// explicitly before the closing line, as in the other scenes that use aniloop.
					if (trig=="debug1") {
						QAdd("wait",20);


						QAdd("aniloop",mod,"ouch",0.5f,0.5f);
						QAdd("wait", 40);

						QAdd("say",player,"Kittey","No way I am twitching out.");

						QAdd("wait", 10);

						QAdd("anistop",mod); // stop animation

						QAdd("say",player,"Kittey","Phew....");

					}

					if (trig=="gk1") {
						// GameObject.Find only sees active objects and returns null when none
						// matches, so the scene needs an active object named gk1. Otherwise
						// .transform throws here, before anything is queued. The same holds for
						// every Find call in this method.
						TempObject1 = GameObject.Find("gk1").transform; // guard kitty
						// The guard's rotation is stored before it is turned toward the player, so
						// the final turntorot can put it back. Its four float components are
						// copied into that queued command, so a later trigger overwriting remrot
						// does not change it.
						remrot = TempObject1.rotation;

						QAdd("stopplayer");
						QAdd("wait", 5);

						// Camera setup order is speed, enable, position, then look target. The
						// matching ccreset and ccoff come after the dialogue.
						QAdd("ccspeed",0.7f);
						QAdd("ccon");
						// The camera position is an offset from the guard's position at trigger
						// time. For a guard at (10, 0, 50) the camera goes to (3, 3, 32) and looks
						// at (10, 3, 50), so it sits 7 units lower on x, 18 lower on z, and aims 3
						// units above the guard's origin.
						QAdd("ccpos",TempObject1.position.x-7,TempObject1.position.y+3,TempObject1.position.z-18);
						QAdd("cclookat",TempObject1.position.x,TempObject1.position.y+3,TempObject1.position.z);

						// Both characters turn to face each other: mod toward the guard and the
						// guard toward the player. Both targets are positions read now, not when
						// the turn command runs.
						QAdd("turntoxy",mod,TempObject1.position.x,TempObject1.position.y,TempObject1.position.z,1); // time

						QAdd("turntoxy",TempObject1,player.position.x,player.position.y,player.position.z,1);

						// This looping animation stays on through the wait and both lines until
						// the anistop below.
						QAdd("aniloop",TempObject1,"ani1",0.5f,0.1f); // animate

						QAdd("wait",5);
						QAdd("say",TempObject1,"Guard Kitty","KITTEY YOU ARE IN A FLABBY, SQUISHY STATE! TRAIN IMMEDIATELY!!");
						QAdd("say",player,"Kittey","Eek...! Oh no please do not make me do stuff!");

					    // Each scene in this method that queues ccon also queues ccoff later, so
					    // camera control is always handed back by the end of its sequence.
					    QAdd("ccreset");
						QAdd("ccoff");

						QAdd("anistop",TempObject1); // stop animation


						// Restores the guard to the rotation captured before the scene, over a
						// duration argument of 1.5 instead of the 1 used for the turns toward the
						// player.
						QAdd("turntorot",TempObject1,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // turn back


					}

					// Same opening as gk1, but with no camera commands. The guard turns to the
					// player, talks, and turns back to the stored rotation.
					if (trig=="gk2") {
						TempObject1 = GameObject.Find("gk1").transform; // guard kitty
						remrot = TempObject1.rotation;

						QAdd("stopplayer");
						QAdd("wait", 5);

						QAdd("turntoxy",mod,TempObject1.position.x,TempObject1.position.y,TempObject1.position.z,1); // time

						QAdd("turntoxy",TempObject1,player.position.x,player.position.y,player.position.z,1);

						QAdd("aniloop",TempObject1,"ani1",0.5f,0.1f); // animate

						QAdd("wait",5);
						QAdd("say",TempObject1,"Guard Kitty","YOU NOW SEE WHY TRAINING IS GOOD FOR YOU, RIGHT? ALWAYS BE READY!");
						QAdd("say",player,"Kittey","I'm ready... for bed!");
						QAdd("say",TempObject1,"Guard Kitty","NO!! YOU CANNOT SLEEP! YOU ARE NEVER DONE.");
						QAdd("say",player,"Kittey","But... mwah.");
						// The extra lines depend on outrolvl. A value of 1 or 2 adds one reminder
						// each, 3 or more adds two lines, and 0 or below adds none. Then the scene
						// goes straight to anistop.
						if (outrolvl==1) QAdd("say",TempObject1,"Guard Kitty","REMEMBER, YOU STILL HAVE TO SAVE DARLING AND THE ELDER!");
						if (outrolvl==2) QAdd("say",TempObject1,"Guard Kitty","REMEMBER, YOU STILL HAVE TO SAVE THE ELDER!");
						if (outrolvl>=3) { QAdd("say",TempObject1,"Guard Kitty","YOU MAY HAVED SAVED US, BUT YOU'RE ALREADY FLABBIFYING AGAIN.");
						QAdd("say",TempObject1,"Guard Kitty","THIS CALLS FOR... TRAINING!!");
						}


						QAdd("anistop",TempObject1); // stop animation


						QAdd("turntorot",TempObject1,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // turn back


					}

					// This is the only scene here that ends by changing room. The metmoon flag is
					// queued with setval rather than set at once with SetVal, so it is written
					// only when the queue reaches it, after the fade and just before goroom.
					if (trig=="moon1") {
						TempObject1 = GameObject.Find("moonman").transform; // moon kitty
						remrot = TempObject1.rotation;

						QAdd("stopplayer");
						QAdd("wait", 5);

						// walk and move get identical arguments with the fixed world point (106.5,
						// 13.4, -4.3). The player's spot for the scene therefore does not depend
						// on where the trigger was entered.
						QAdd("walk",player,mod,1.8f,106.50f,13.4f,-4.3f,0,1);
						QAdd("move",player,mod,1.8f,106.50f,13.4f,-4.3f,0,1);
						// The camera aims 7 units above the moon man's origin, higher than the 3
						// or 2 used for the other characters.
						QAdd("cclookat",TempObject1.position.x,TempObject1.position.y+7,TempObject1.position.z); // cam
						QAdd("ccon");
						QAdd("turntoxy",mod,TempObject1.position.x,TempObject1.position.y,TempObject1.position.z,1); // time

						QAdd("wait", 5);
						QAdd("say",TempObject1,"Mr. Moon","...hello...");
						QAdd("say",player,"Kittey","Wuah! A cheese man!");
						// Animations are switched by queuing another aniloop with a new clip name.
						// No anistop comes between talk2, talk1 and stopped; only the last one is
						// ended by the anistop near the end.
						QAdd("aniloop",TempObject1,"talk2",0.5f,0.1f); // animate
						QAdd("say",TempObject1,"Mr. Moon","I am a moon man.");
						QAdd("say",player,"Kittey","Same thing, isn't it! Can you help me get gome?");
						QAdd("say",TempObject1,"Mr. Moon","Say, fat little kittycat. How did you get here?");
						QAdd("say",player,"Kittey","Angus did something nerdy again! In my cellar, too! He's a pretty weird kitty!");
						QAdd("say",TempObject1,"Mr. Moon","He... opened a portal?");
				        QAdd("say",player,"Kittey","Hee. You two should go and nerd out together!");
						QAdd("aniloop",TempObject1,"talk1",0.5f,0.1f); // animate
						QAdd("say",TempObject1,"Mr. Moon","Mooohoohoo...");
						QAdd("say",TempObject1,"Mr. Moon","How are you and gravity getting along?");
						QAdd("aniloop",TempObject1,"stopped",0.5f,0.1f); // animate
						QAdd("say",player,"Kittey","Don't like it, it makes me feel heavy and slow!");
						QAdd("say",player,"Kittey","Um, why do you ask?");
						QAdd("aniloop",TempObject1,"talk2",0.5f,0.1f); // animate
						QAdd("say",TempObject1,"Mr. Moon","Moohohoo!");



						// splat is looked up again on every call and used as both the first and
						// second argument. Its height goes 11.8, 12.4, 11.8, 12.4 at fixed x and
						// z, bobbing twice. The fifth step, with 0.4 instead of 2, sends it to
						// (108.9, 0, -4.38).
						QAdd("movetoxy",GameObject.Find("splat").transform,GameObject.Find("splat").transform,2,107.97f,11.8f,-4.38f,0,1);
						QAdd("movetoxy",GameObject.Find("splat").transform,GameObject.Find("splat").transform,2,107.97f,12.4f,-4.38f,0,1);
						QAdd("movetoxy",GameObject.Find("splat").transform,GameObject.Find("splat").transform,2,107.97f,11.8f,-4.38f,0,1);
						QAdd("movetoxy",GameObject.Find("splat").transform,GameObject.Find("splat").transform,2,107.97f,12.4f,-4.38f,0,1);
						QAdd("movetoxy",GameObject.Find("splat").transform,GameObject.Find("splat").transform,0.4f,108.9f,0,-4.38f,0,1);



						QAdd("aniloop",TempObject1,"talk1",0.5f,0.1f); // animate
						QAdd("say",TempObject1,"Mr. Moon", "Goodbye. Now... where is that portal?");


						QAdd("aniloop",TempObject1,"stopped",0.5f,0.1f); // animate
						// The moon man leaves in two steps to fixed points, (79, 20, -4.44) and
						// then (60, 40, -4.44). The animation is set to "stopped" before each move
						// and to talk2 for the line in between.
						QAdd("movetoxy",TempObject1,TempObject1,0.4f,79,20,-4.44f,0,1);
						QAdd("aniloop",TempObject1,"talk2",0.5f,0.1f); // animate
						QAdd("say",TempObject1,"Mr. Moon", "Moohohoo...! Interdimensional gates! I shall... USE them!");

						QAdd("aniloop",TempObject1,"stopped",0.5f,0.1f); // animate
						QAdd("movetoxy",TempObject1,TempObject1,0.5f,60,40,-4.44f,0,1);

						// The fade comes first. The wait of 20 separates it from the camera reset,
						// and the room change is queued last, so the rest of the scene runs before
						// goroom.
						QAdd("fadeout"); // fade out
						QAdd("wait", 20);
						QAdd("ccreset");
						QAdd("ccoff");

						QAdd("anistop",TempObject1); // stop animation

						QAdd("setval","metmoon",1);
						QAdd("goroom","thefall1",1,0,0,0,0,0,0);


					}

					// Unlike moon1, camera control is taken right after stopplayer with no leading
					// wait. The moon man is never turned back, because he leaves the scene at the
					// end.
					if (trig=="moon2") {
						TempObject1 = GameObject.Find("moonman").transform; // moon kitty
						remrot = TempObject1.rotation;

						QAdd("stopplayer");
						QAdd("cclookat",TempObject1.position.x,TempObject1.position.y+7,TempObject1.position.z); // cam
						QAdd("ccon");
						QAdd("turntoxy",mod,TempObject1.position.x,TempObject1.position.y,TempObject1.position.z,1); // time

						QAdd("wait", 5);
						QAdd("say",TempObject1,"Mr. Moon","Hey, little guy!");
						QAdd("say",player,"Kittey","What did you do to my friends!!");
						QAdd("aniloop",TempObject1,"talk2",0.5f,0.1f); // animate
						QAdd("say",TempObject1,"Mr. Moon","Hohoho. When I tried to make them my minions of Moon-Doom, they got uppity!");
						QAdd("say",TempObject1,"Mr. Moon","The old one verbally abused me, the big one spin-kicked me.");
						QAdd("say",TempObject1,"Mr. Moon","The red one was the worst! She tried to bite my eyes! Who does that?!");
						QAdd("say",TempObject1,"Mr. Moon","The glassed one cowered in a corner. I spared him. I am very kind, you see.");

						QAdd("say",player,"Kittey","Free my friends, cheeseface!");
						QAdd("aniloop",TempObject1,"talk1",0.5f,0.1f); // animate
						QAdd("say",TempObject1,"Mr. Moon","Nope. I might reconsider if you'll be my little minion.");
						QAdd("say",player,"Kittey","Grah!!");
					    // The 25 named in this line matches the orbcount threshold that starguy2
					    // checks before opening its gate.
					    QAdd("say",TempObject1,"Mr. Moon","Heheh. Bring be 25 dreamstones, little furball!");
					    QAdd("say",TempObject1,"Mr. Moon","Bring them to my humble abode up on Lunar Scape!");
					    QAdd("say",TempObject1,"Mr. Moon","The Moon wishes to utilize their dreamy powers to rebuild his Moonworld!");
						QAdd("say",player,"Kittey","Blah. Go do it yourself, mister third person.");
						QAdd("say",TempObject1,"Mr. Moon","Don't talk back, minion! Now, GO! Moohohoo!");
						QAdd("say",player,"Kittey","Tehee! You laugh like a moo-moo cow!");

						QAdd("aniloop",TempObject1,"stopped",0.5f,0.1f); // animate
						QAdd("say",TempObject1,"Mr. Moon","Hmph!! Do it or your useless non-minion friends remain frozen forever!");

						// Two moves take the moon man away, the second toward a far point (45,
						// 300, 50.44) with a first argument of 16 instead of 0.65. After the
						// camera is released, CamCubeX is set to a height of 10000.
						QAdd("movetoxy",TempObject1,TempObject1,0.65f,45,85,-110.44f,0,1);
						QAdd("movetoxy",TempObject1,TempObject1,16,45,300,50.44f,0,1);
						QAdd("ccreset");
						QAdd("ccoff");
						QAdd("setpos",GameObject.Find("CamCubeX").transform,1,10000,1,0,0,0,0);


					}

					// There are no camera commands and no turn back here. Only the player turns
					// toward the weirdo, and the scene ends with a saybg line, like several other
					// scenes.
					if (trig=="weirdo1") {
						TempObject1 = GameObject.Find("glasses1").transform;
						remrot = TempObject1.rotation;

						QAdd("stopplayer");
						QAdd("wait", 5);

						QAdd("turntoxy",mod,TempObject1.position.x,TempObject1.position.y,TempObject1.position.z,1); // time

						QAdd("wait", 5);
						QAdd("say",TempObject1,"Weirdo","Hello...! I'm Wiggy Hattington the 3rd! I am a tourist.");
						QAdd("say",player,"Kittey","Hello! Have a nice stay!");
						QAdd("say",TempObject1,"Weirdo","Sure! I'm very interested in this piece of kitty technology.");
						QAdd("say",player,"Kittey","Heh. Yet another nerdface!");
						QAdd("say",player,"Kittey","You sure came to the right place!");
						QAdd("saybg",TempObject1,"Weirdo","Ho-Hum. Quite right. Blarg!!");

					}

					// The camera looks 2 units above the elder. ccoff is queued before the
					// player's closing saybg line, so that line comes after camera control is
					// released.
					if (trig=="elder1") {
						TempObject1 = GameObject.Find("elder1").transform;
						remrot = TempObject1.rotation;

						QAdd("stopplayer");
						QAdd("wait", 5);
						QAdd("cclookat",TempObject1.position.x,TempObject1.position.y+2,TempObject1.position.z); // cam
						QAdd("ccon");
						QAdd("turntoxy",mod,TempObject1.position.x,TempObject1.position.y,TempObject1.position.z,1); // time

						QAdd("say",player,"Kittey","Hay elder! What'chu doing?");
						QAdd("say",TempObject1,"Elder Kitty","Darkness is coming...");
						QAdd("say",player,"Kittey","Yep, they call it 'evening'!");
						QAdd("say",TempObject1,"Elder Kitty","Darkness...!!");
						QAdd("say",TempObject1,"Elder Kitty","Yeah... let's all go to bed!");

						QAdd("ccoff");



						QAdd("saybg",player,"Kittey","Kay!");

					}

					// Same structure as elder1, with different lines. The camera target and the
					// closing order of ccoff and saybg are unchanged.
					if (trig=="elder2") {
						TempObject1 = GameObject.Find("elder1").transform;
						remrot = TempObject1.rotation;

						QAdd("stopplayer");
						QAdd("wait", 5);
						QAdd("cclookat",TempObject1.position.x,TempObject1.position.y+2,TempObject1.position.z); // cam
						QAdd("ccon");
						QAdd("turntoxy",mod,TempObject1.position.x,TempObject1.position.y,TempObject1.position.z,1); // time

						QAdd("say",player,"Kittey","Hay elder! You okay and stuff?");
						QAdd("say",TempObject1,"Elder Kitty","No. I think being frozen gave me a cold.");
						QAdd("say",player,"Kittey","Sorry!");
						QAdd("say",TempObject1,"Elder Kitty","It is because you weren't fast enough!");
						QAdd("say",TempObject1,"Elder Kitty","This calls for training with GK!");

						QAdd("ccoff");


						QAdd("saybg",player,"Kittey","Oh, poo.");

					}

					// The longer wait of 25 after the turn gives a pause before the dialogue. The
					// camera looks 4.5 units above the moon man's origin.
					if (trig=="moonx") {
						TempObject1 = GameObject.Find("moonman").transform; // moon kitty
						remrot = TempObject1.rotation;

						QAdd("stopplayer");
						QAdd("wait", 5);
						QAdd("cclookat",TempObject1.position.x,TempObject1.position.y+4.5f,TempObject1.position.z); // cam
						QAdd("ccon");
						QAdd("turntoxy",mod,TempObject1.position.x,TempObject1.position.y,TempObject1.position.z,1); // time

						QAdd("wait",25);
						QAdd("say",player,"Kittey","Hee! Our very own moon!");
						QAdd("say",TempObject1,"Mr. Moon","Minion!! Untie me!");
						QAdd("say",player,"Kittey","Never ever! Shut up and shine!");

						QAdd("ccoff");
						QAdd("saybg",player,"Kittey","I like moonlight.");

					}

					// This scene stores Angus in OtherObject instead of TempObject1. Its short
					// wait is queued before stopplayer, the reverse of the order in the scenes
					// above.
					if (trig=="angus1") {
						OtherObject = GameObject.Find("Angus").transform; // angus
						QAdd("wait",2);
						QAdd("stopplayer");
						QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time

						QAdd("say",OtherObject,"Angus","There are cakes and candies behind this portal, Kittey...! Muhuhua!");

						QAdd("say",player,"Kittey","Hm... I feel so sleepy and lazy but also hungry!");
						QAdd("saybg",player,"Kittey","What to do?!");

					} // angus1

					if (trig=="angus2") {
						OtherObject = GameObject.Find("Angus").transform; // angus
						QAdd("wait",2);
						QAdd("stopplayer");
						QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time

						// The three outrolvl ranges (3 or more, 1 to 2, 0 or less) cover every
						// whole-number value without overlap, so exactly one of the three endings
						// is queued.
						if (outrolvl>=3) {
							QAdd("say",OtherObject,"Angus","Kittey! You're back. Unfortunately, no scientific progress was made.");
							QAdd("say",player,"Kittey","There are so many strange dimensions...!");
							QAdd("say",OtherObject,"Angus","That's not strange. But the guy in the cellar is. What a weirdo!");
							QAdd("saybg",player,"Kittey","Hum.");
						}

						if (outrolvl>=1 && outrolvl<=2) {
							QAdd("say",OtherObject,"Angus","Kittey! You haven't saved everyone yet.");
							QAdd("say",player,"Kittey","Um... yep. I probably need to go back!");
							QAdd("say",OtherObject,"Angus","You better do that! Shoo!");
							QAdd("saybg",player,"Kittey","Mwah.");
						}
						if (outrolvl<=0) {
							QAdd("say",OtherObject,"Angus","So alone...");
							QAdd("say",player,"Kittey","Yep. I gotta save those guys somehow!");
							QAdd("say",OtherObject,"Angus","Yeah!! Go! Go NOW!!");
							QAdd("saybg",player,"Kittey","Kay!!");
						}

					} // angus2

					// Darling and the player turn to face each other. Darling is turned back to
					// the stored rotation before the closing saybg line.
					if (trig=="darling1") {
						OtherObject = GameObject.Find("Darling").transform;
						remrot = OtherObject.rotation;

						QAdd("wait",2);
						QAdd("stopplayer");
						QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
						QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time

						QAdd("say",OtherObject,"Darling Kitty","So since your Kittey Hut burned down, how is it living in a NORMAL kitty house for once?");
						QAdd("say",player,"Kittey","Angus keeps expermimenting in my cellar!");
						QAdd("say",OtherObject,"Darling Kitty","Pity about your house. Hehee.");
						QAdd("say",player,"Kittey","It was the best Kittey Hut.");

						QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal

						QAdd("saybg",OtherObject,"Darling Kitty","Hehee. Fire! Woosh...!");

					} // darling1

					// Same turn-talk-restore pattern as darling1, with its own lines.
					if (trig=="darling2") {
						OtherObject = GameObject.Find("Darling").transform;
						remrot = OtherObject.rotation;

						QAdd("wait",2);
						QAdd("stopplayer");
						QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
						QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time

						QAdd("say",OtherObject,"Darling Kitty","Your whiskers... they will be mine! MINE!");
						QAdd("say",player,"Kittey","Grah!! Please no!");
						QAdd("say",OtherObject,"Darling Kitty","Plong!!");
						QAdd("say",player,"Kittey","Noooooo!");
						QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
						QAdd("saybg",OtherObject,"Darling Kitty","Hehee.");

					} // darling 2

					// The order of the two tests matters. The first-visit branch sets the flag to
					// 1 right away with SetVal. If it came first, the ==1 test would then also
					// pass in this same call and both dialogues would be queued.
					if (trig=="starguy1") {
						OtherObject = GameObject.Find("starguy1").transform; // Starguy al chirbonzo
						remrot = OtherObject.rotation;

						if (GetVal("starguy1")==1) {
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time

							QAdd("say",OtherObject,"Star Guy","You gotta do something about Mr. Moon, kitty dude. We don't like jerks like him around here.");
							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
							QAdd("saybg",player,"Kittey","Kay!!");
						}

						if (GetVal("starguy1")<=0) {
							// SetVal runs immediately, not through the queue, so the flag already
							// reads 1 before any of this scene plays.
							SetVal("starguy1",1);
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time
							QAdd("say",OtherObject,"Star Guy","Oh, hello! Another victim of Mr. Moon, eh?");
							QAdd("say",player,"Kittey","He froze my friends!!");
							QAdd("say",OtherObject,"Star Guy","Pretty rough, kitty dude.");
							QAdd("say",OtherObject,"Star Guy","Maybe I can do something. I've hidden something that may help you.");
							QAdd("say",OtherObject,"Star Guy","It's on the roof of my magnificient house!");

							QAdd("say",player,"Kittey","Waw! What is it?");
							QAdd("say",OtherObject,"Star Guy","There's a warp vase up there. Use it and find yourself a special starman-powered power!");
							// ShootyUpX is moved to (-89.3, 8, 7.2). Two queue steps later, both
							// effects spawn at that same point.
							QAdd("setpos",GameObject.Find("ShootyUpX").transform,-89.3f,8,7.2f);
							QAdd("wait",2);
							QAdd("effect",-89.3f,8,7.2f,"cloud1");
							QAdd("effect",-89.3f,8,7.2f,"star1");

							QAdd("say",OtherObject,"Star Guy","Now get up there, you cute furry ball o' hair!");

							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
							QAdd("saybg",player,"Kittey","Kay, thanks!!");



						}

					} // starguy1

					// gotbash is set at once, outside the queue. lady1 later counts gotbash,
					// gotdash and gotglide to report how many moves were found.
					if (trig=="getbash1") {

						gotbash=1;

						QAdd("stopplayer");

						// The player turns toward a fixed world point rather than toward another
						// object, since no one else takes part in this scene.
						QAdd("turntoxy",mod,100,100,100,1); // time

						QAdd("wait",20);

						QAdd("say",player,"Kittey","Oh...");

						QAdd("aniloop",mod,"wave",0.2f,0.2f); // animate
						QAdd("say",player,"Kittey","Waw! I remember something... this thingy I keep forgetting about.");

						QAdd("say",player,"Kittey","I can make my fuzzy kitty butt really heavy and crush stuff!");
						QAdd("anistop",mod); // stop animation
						QAdd("say",player,"Kittey","This move is especially useful when used on star blocks!");
						// Any platform value other than "mobile" gets the second hint. The hint is
						// spoken with a null transform.
						if (platform=="mobile") QAdd("saybg",null,"Mystery Voice","Totally right!! Swipe down when Kittey is in the air to trigger the butt bash!");

						if (platform!="mobile") QAdd("saybg",null,"Mystery Voice","Right!! Swiping down or hitting s/x/alt when in the air triggers a butt bash!");
					} // end getbash1

					// Same structure as getbash1, for gotglide. The player turns toward the fixed
					// point (100, 100, -900) instead.
					if (trig=="getglide1") {
						gotglide=1;

						QAdd("stopplayer");

						QAdd("turntoxy",mod,100,100,-900,1); // time

						QAdd("wait",20);

						QAdd("say",player,"Kittey","Hey...! What is this new, great idea I'm having?!");

						QAdd("aniloop",mod,"wave",0.2f,0.2f); // animate
						QAdd("say",player,"Kittey","I remember... I used to use my hat as a para-glider, didn't I!!");

						QAdd("say",player,"Kittey","Can't hurt to give it a go again. Could be useful!");
						QAdd("anistop",mod); // stop animation
						QAdd("say",player,"Kittey","I could totally get really far and stuff!");
						if (platform=="mobile") QAdd("saybg",null,"Mystery Voice","Yeah, baby! Just keep touching the screen to glide after jumping! Easy!");
						if (platform!="mobile") QAdd("saybg",null,"Mystery Voice","Yeah, baby! Just keep pressing the mouse button or the jump button to glide!");
					} // end getglide1

					// Same structure as getglide1, for gotdash, with the same turn target and hint
					// selection by platform.
					if (trig=="getdash1") {
						gotdash=1;

						QAdd("stopplayer");

						QAdd("turntoxy",mod,100,100,-900,1); // time

						QAdd("wait",20);

						QAdd("say",player,"Kittey","Oh yeah! This is the coolest move!!");

						QAdd("aniloop",mod,"wave",0.2f,0.2f); // animate
						QAdd("say",player,"Kittey","I can Kitty-Dash! It's super fast and highly destructive!");

						QAdd("say",player,"Kittey","I always remember that one last... wonder why!");
						QAdd("anistop",mod); // stop animation
						if (platform=="mobile") QAdd("saybg",null,"Mystery Voice","Yey! Swipe up to prepare the dash, then point where to go. Best to do it in midair!");
						if (platform!="mobile") QAdd("saybg",null,"Mystery Voice","Swipe up or hit d/c/ctrl to dash! You can keep the button down for a bit to float!");
					} // end getdash1

					// The camera is set before the long wait of 60, and there is no stopplayer in
					// this scene. The player then turns toward the fixed point (100, 100, 1900).
					if (trig=="boss1") {
						OtherObject = GameObject.Find("mechaclown").transform;

						QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+5,OtherObject.position.z); // cam
						QAdd("ccon");

						QAdd("wait",60);

						QAdd("turntoxy",mod,100,100,1900,1);

						QAdd("say",player,"Kittey","Whoa! A huge clown like you must be a lot of fun!!");
						QAdd("aniloop",mod,"wave",0.2f,0.2f); // animate
						QAdd("say",OtherObject,"Hell Clown","Give me all your dreamstones or I'll tickle you - to death!!");
						QAdd("say",player,"Kittey","Tehee!");
						QAdd("anistop",mod); // stop animation
						QAdd("say",player,"Kittey","Wait... you're not funny at all!");
						QAdd("say",OtherObject,"Hell Clown","KILL KILL KILL!");

						QAdd("ccoff");
						QAdd("ccreset");

					}

					// There are three branches. The first handles the flag at 1. With debug at 0,
					// an orbcount below 25 gives the refusal and leaves the flag at 0, so the
					// refusal repeats on later visits. For example, 24 dreamstones still get the
					// refusal, and 25 open the gate.
					if (trig=="starguy2") {
						OtherObject = GameObject.Find("starguy2").transform; // Starguy al chirbonzo
						remrot = OtherObject.rotation;

						if (GetVal("starguy2")==1) {
							QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z); // cam
							QAdd("ccon");
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time

							QAdd("say",OtherObject,"Moon Historian","Guess you can go see The Sad History of the Moon Man by yourself. Have fun or something.");
							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
							QAdd("ccoff");
							QAdd("ccreset");
							QAdd("saybg",player,"Kittey","Hooray!");
						}

						// The refusal needs the flag at 0 or below, fewer than 25 dreamstones, and
						// debug at 0.
						if (GetVal("starguy2")<= 0 && orbcount<25 && debug==0) {
							QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z); // cam
							QAdd("ccon");
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time

							QAdd("say",OtherObject,"Moon Historian","Welcome to the Temple of The Tragic History of The Moon Man!");
							QAdd("say",player,"Kittey","Whoa!!");
							QAdd("say",OtherObject,"Moon Historian","Yah!! Unfortunately, I cannot let you pass with less than 25 dreamstones.");
							QAdd("say",OtherObject,"Moon Historian","Mr. Moon's orders. He kinda pays me for sitting around here, see.");
							QAdd("say",player,"Kittey","Mwah. Fine. I'll be back.");

							QAdd("ccoff");
							QAdd("ccreset");

							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
						}

						// The nested ifs act as one condition: the flag is 0 or below, and either
						// there are 25 or more dreamstones or debug equals 1. The ==1 branch was
						// tested above, so setting the flag to 1 here does not also queue the
						// repeat dialogue in this call.
						if (GetVal("starguy2") <= 0) if (orbcount>=25 || debug==1) {
							SetVal("starguy2",1);
							QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z); // cam
							QAdd("ccon");
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time

							QAdd("say",OtherObject,"Moon Historian","Welcome to the Temple of The Tragic History of The Moon Man!");
							QAdd("say",player,"Kittey","Whoa!! What's so tragic about it?");
							QAdd("say",OtherObject,"Moon Historian","Gee, no idea. I guess you could always read the story yourself.");
							QAdd("say",OtherObject,"Moon Historian","That Moon Man guy is kinda wall-of-text-y. But he pays well. Heheh.");
							QAdd("say",player,"Kittey","Reading?! But...!");

							QAdd("wait",5);
							// The shake sits between two short waits before Gate2 is moved to
							// (-0.5, 27.54, 75.3).
							QAdd("shake",5);
							QAdd("wait",5);


							// open gate
							QAdd("setpos",GameObject.Find("Gate2").transform,-0.5f,27.54f,75.3f);
							QAdd("wait",2);
							// The effects spawn 1 unit higher and 2 units lower on z than the
							// gate's new position.
							QAdd("effect",-0.5f,28.54f,73.3f,"cloud1");
							QAdd("effect",-0.5f,28.54f,73.3f,"star1");
							QAdd("wait",6);

							// The target lies 100000 units along z, so whatever its position, the
							// historian effectively turns to face the +z direction.
							QAdd("turntoxy",OtherObject,10,10,100000,1); // time

							QAdd("say",OtherObject,"Moon Historian","Guess you don't have to read. You can go and experience the tragic Moon Story now!");

							QAdd("wait",6);


							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal

							QAdd("ccoff");
							QAdd("ccreset");

							QAdd("saybg",player,"Kittey","Yey!! No silly reading required!");
						}

					} // starguy2

					// Story signs are the speakers for the chapter lines. Nothing turns here and
					// the camera is untouched.
					if (trig=="story1") {
						OtherObject = GameObject.Find("signstory1").transform;

						QAdd("wait",5);
						QAdd("say",OtherObject,"Chapter 1","Many years ago, a moon man fell from the sky.");
						QAdd("say",OtherObject,"Chapter 1","He was so round, cool and beautiful that the people loved him instantly.");

						QAdd("wait",5);
						QAdd("say",player,"Kittey","Whoa! A magical moon man from the sky!");


					}


					// Same pattern as story1, using the signstory2 object.
					if (trig=="story2") {
						OtherObject = GameObject.Find("signstory2").transform;

						QAdd("wait",5);
						QAdd("say",OtherObject,"Chapter 2","But when the magnificient moon man tried to make the people his minions...");
						QAdd("say",OtherObject,"Chapter 2","...they suddenly didn't like him anymore! How strange!");
						QAdd("say",OtherObject,"Chapter 2","Nevertheless, the moon man kept trying to recruit new minions.");
						QAdd("say",OtherObject,"Chapter 2","He WAS the moon, after all. Or, *a* moon. Anyway. Moon. It was his right!");

						QAdd("wait",5);
						QAdd("say",player,"Kittey","Huh... the moon is kind of a jerk.");


					}

					// Same pattern as story1, using the signstory3 object.
					if (trig=="story3") {
						OtherObject = GameObject.Find("signstory3").transform;

						QAdd("wait",5);
						QAdd("say",OtherObject,"Chapter 3","Then the moon met a sad, cruel fate.");
						QAdd("say",OtherObject,"Chapter 3","Some old weirdos banned him into a lonely, dark dimension!");
						QAdd("say",OtherObject,"Chapter 3","The moon was sad. So tragically sad.");
						QAdd("say",OtherObject,"Chapter 3","What wouls happen to our hero, the moon, now? -To Be Continued-");

						QAdd("wait",5);
						QAdd("say",player,"Kittey","This is the worst story!");

					}

					// The camera aims 7 units above the boss and waits 30 steps before anyone
					// turns.
					if (trig=="lastboss") {
						OtherObject = GameObject.Find("bossy").transform;
						QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+7,OtherObject.position.z); // cam
						QAdd("ccon");
						QAdd("wait",30);
						// The player turns toward +100000 on z, and the boss below toward -100000.
						// Because the targets are so far off, the two end up facing opposite ways
						// along z wherever they stand.
						QAdd("turntoxy",mod,10,10,100000,1);

						QAdd("say",OtherObject,"Mr. Moon","My minion has arrived.");
						QAdd("turntoxy",OtherObject,10,10,-100000,1);
						QAdd("say",OtherObject,"Mr. Moon","Have you brought the dreamstones?");

						QAdd("say",player,"Kittey","Yep. But you can't have them!");
						QAdd("say",OtherObject,"Mr. Moon","Mohohoo. And why is that?");
						QAdd("say",player,"Kittey","You're obviously a jerk. Jerks shouldn't have powerful things!");
						QAdd("say",player,"Kittey","Now free my friends!!");

						QAdd("say",OtherObject,"Mr. Moon","WHAT!! How can you NOT be my minion after witnessing my sad story?");

						// The two lines between monfront 1 and monfront 0 are both attached to the
						// player's transform, one of them under Angus's name.
						QAdd("monfront",1);


						QAdd("say",player,"Angus","I think his big round head warps his perception of reality.");
						QAdd("say",player,"Kittey","Yeah! There's a lot of space for stupid things in that head!");

						QAdd("monfront",0);


						QAdd("say",OtherObject,"Mr. Moon","BAD MINION!! YOU SHALL BE PUNISHED!");
						QAdd("say",OtherObject,"Mr. Moon","You shouldn't have picked a fight with... The Moon!");
						QAdd("say",player,"Kittey","You're not really THE moon. Just a random cheeseface guy.");
						QAdd("say",OtherObject,"Mr. Moon","Mohohoo. The moon will crush you now! Have at you!!");


						QAdd("ccreset");
						QAdd("ccoff");
					} // lastboss

					// The only scene with no stopplayer, turn or camera commands: just a wait and
					// one line.
					if (trig=="mail1") {
						QAdd("wait",10);
						QAdd("say",player,"Kittey","It's empty! I'm not surprised.");
					 } // mail1

					// The progress figures are computed when the trigger fires, so both branches
					// report the counts at that moment, not when the lines play.
					if (trig=="lady1") {



						// count how many stuffs there are!
						int wehave=0;
						// Dreamstones count double against a total of 64*2+106 = 234. For example,
						// 10 dreamstones and 50 coins give (20+50)/234*100 ≈ 29.9. Everything
						// found gives (128+106)/234*100 = 100.
						float howmuchper = ( ((orbcount*2f)+coincount) / (64*2+106) *100 );
						// After rounding, 29.9 becomes 30, so the percentage is shown as a whole
						// number in the line that follows.
						howmuchper = Mathf.Round(howmuchper);
						// wehave ends up between 0 and 3, one for each move flag that is 1 or
						// more.
						if (gotbash>=1) wehave++;
						if (gotdash>=1) wehave++;
						if (gotglide>=1) wehave++;

						OtherObject = GameObject.Find("magiclady").transform;
						remrot = OtherObject.rotation;
						// As in starguy1, the ==1 branch is tested before the <=0 branch sets the
						// flag to 1, so only one version of the conversation is queued per call.
						if (GetVal("lady1")==1) { // has talked already
							QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
							QAdd("ccon");
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1);

							QAdd("say",OtherObject,"Magic Lady","Evening, kittycat!");
							QAdd("say",player,"Kittey","Hay!!");
							// count your stuffs

							QAdd("say",OtherObject,"Magic Lady","So far, you've finished "  + howmuchper + "% of your quest!");
							if (howmuchper>=100) QAdd("say",OtherObject,"Magic Lady","Impressive!! You've found EVERYTHING! Well done!");
							// The literals 64 and 106 in this line must match the totals in the
							// percentage formula above. Otherwise the counts and the percentage
							// disagree.
							if (howmuchper<100) QAdd("say",OtherObject,"Magic Lady","You've found " + orbcount + " of 64 dreamstones and " + coincount + " of 106 coins!");
							if (wehave>=1) QAdd("say",OtherObject,"Magic Lady","You also have " + wehave + " of 3 Kitty Moves!");
							if (wehave<=0) QAdd("say",OtherObject,"Magic Lady","You haven't found any Kitty Moves yet. Better look for them!");
							QAdd("say",OtherObject,"Magic Lady","Keep it up!!");
							QAdd("say",player,"Kittey","Thank you Magic Lady Lala!");
							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal

							QAdd("ccoff");
							QAdd("ccreset");


						}

						// On the first visit the flag is set at once, then the longer introduction
						// is queued with the same progress lines as the repeat branch.
						if (GetVal("lady1")<=0) {
							SetVal("lady1",1);
							QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
							QAdd("ccon");
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1);

							QAdd("say",OtherObject,"Magic Lady","Evening. I am Lala the Magic Lady!");
							QAdd("say",player,"Kittey","Hay!! Magic my friends free, please!");

							QAdd("say",OtherObject,"Magic Lady","I am not THAT magic! You'd need many dreamstones for that.");
							QAdd("say",OtherObject,"Magic Lady","But I can tell you something else...");

							QAdd("say",OtherObject,"Magic Lady","...so far, you've finished "  + howmuchper + "% of your quest!");
							if (howmuchper>=100) QAdd("say",OtherObject,"Magic Lady","Impressive!! You've found EVERYTHING! Well done!");
							if (howmuchper<100) QAdd("say",OtherObject,"Magic Lady","You've found " + orbcount + " of 64 dreamstones and " + coincount + " of 106 coins!");
							if (wehave>=1) QAdd("say",OtherObject,"Magic Lady","You also have " + wehave + " of 3 Kitty Moves!");
							if (wehave<=0) QAdd("say",OtherObject,"Magic Lady","You haven't found any Kitty Moves yet. Better look for them!");

							QAdd("say",player,"Kittey","Whoa!! Thanks!");

							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
							QAdd("ccoff");
							QAdd("ccreset");
						}
					} // lady1

					// Same camera, stop, face-each-other, restore and release sequence as the
					// repeat branches of lady1, with different lines.
					if (trig=="lady1end") {
						OtherObject = GameObject.Find("magiclady").transform;
						remrot = OtherObject.rotation;
						QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
						QAdd("ccon");
						QAdd("wait",2);
						QAdd("stopplayer");
						QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
						QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1);

						QAdd("say",OtherObject,"Magic Lady","Well, this town is fun!");
						QAdd("say",player,"Kittey","Um. I guess!!");
						QAdd("say",OtherObject,"Magic Lady","What silly little houses.");
						QAdd("say",player,"Kittey","Yeah. Wood and straw would work so much better!");

						QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
						QAdd("ccoff");
						QAdd("ccreset");

					}

					// Same sequence as lady1end, for the starguy1 object.
					if (trig=="starguy1end") {
						OtherObject = GameObject.Find("starguy1").transform;
						remrot = OtherObject.rotation;
						QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
						QAdd("ccon");
						QAdd("wait",2);
						QAdd("stopplayer");
						QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
						QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1);

						QAdd("say",OtherObject,"Star Guy","Kitty life is fascinating!");
						QAdd("say",player,"Kittey","Thanks, star dude!");
						QAdd("say",OtherObject,"Star Guy","I shall study you little furballs. Do something weird!");
						QAdd("say",player,"Kittey","No.       ...           ...       Borf.");
						QAdd("say",OtherObject,"Star Guy","Ew! Izzat a hairball!! How gross. Do it again!");
						QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
						QAdd("ccoff");
						QAdd("ccreset");

					} // starguy1end

					// Same sequence as lady1end, for the starguy2 object.
					if (trig=="starguy2end") {
						OtherObject = GameObject.Find("starguy2").transform;
						remrot = OtherObject.rotation;
						QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
						QAdd("ccon");
						QAdd("wait",2);
						QAdd("stopplayer");
						QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
						QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1);

						QAdd("say",OtherObject,"Moon Historian","Well, the moon's story certainly took a turn for the worse.");
						QAdd("say",player,"Kittey","Depends on the viewpoint!");
						QAdd("say",OtherObject,"Moon Historian","Well, not having to proof-read his diary entries certainly is a bonus.");

						QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
						QAdd("ccoff");
						QAdd("ccreset");

					}

					if (trig=="heart1end") {
						OtherObject = GameObject.Find("heartguy1").transform;
						remrot = OtherObject.rotation;
						// Health is refilled immediately, not through the queue, as soon as the
						// trigger fires.
						hpis = HitPointsMax;
						QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
						QAdd("ccon");
						QAdd("wait",2);
						QAdd("stopplayer");
						QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
						QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1);

						QAdd("say",OtherObject,"Heartguy!","Heartbro! Have heart! Be lovely!!");

						// When outrolvl is 2 or less, two extra lines are queued; above 2 they are
						// skipped.
						if (outrolvl<=2) QAdd("say",OtherObject,"Heartguy!","It seems you still some things left to do!");
						if (outrolvl<=2) QAdd("say",OtherObject,"Heartguy!","Hang in there - with LOOOOOVE!");

						QAdd("say",player,"Kittey","Yeah ok! I'll try!");
						QAdd("say",OtherObject,"Heartguy!","I will watch over you and keep you all loved up!");
						QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
						QAdd("ccoff");
						QAdd("ccreset");
						QAdd("saybg",player,"Kittey","I totally subscribe to your message of love!");

					} // heart1end

					if (trig=="heart1") {
						OtherObject = GameObject.Find("heartguy1").transform;
						remrot = OtherObject.rotation;

						// The branches run from the highest flag value to the lowest. Each
						// purchase branch raises the flag to a value whose test comes earlier in
						// this method, so one call queues only one conversation.
						if (GetVal("heartguy")>=2){ // if already had these upgrades
							hpis = HitPointsMax;
							QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
							QAdd("ccon");
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time
							QAdd("say",OtherObject,"Heartguy!","Heartbro! You're all loved up!");
							QAdd("say",player,"Kittey","Yeah!! I feel great! Thanks for your help, Heartguy!");
							QAdd("say",OtherObject,"Heartguy!","I AM HEARTGUY!");

							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
							QAdd("ccoff");
							QAdd("ccreset");

							QAdd("saybg",player,"Kittey","Yah! Love and stuff!!");
						}


						// Spendable coins are coincount minus coinspent. For example, with
						// coincount 55 and coinspent 20, 35 are available, below 40, so this
						// branch only refills health and repeats the offer.
						if (GetVal("heartguy")==1 && coincount-coinspent<40){ // if already got first offer, but not enough coins
							hpis = HitPointsMax;
							QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
							QAdd("ccon");
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time
							QAdd("say",OtherObject,"Heartguy!","Dude!! My heart bro!! For 40 coins, I can love you up even more!");
							QAdd("say",OtherObject,"Heartguy!","I AM HEARTGUY!");
							QAdd("say",player,"Kittey","I gotta go collect some more, awesome Heartguy. Toodles for now!");


							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
							QAdd("ccoff");
							QAdd("ccreset");
						}



						if (GetVal("heartguy")==1 && coincount-coinspent>=40){ // if already got first offer and now have the coins
							// HitPointsMax is only raised to 4 if it is lower, and hpis is
							// refilled only in that case. The flag and the 40-coin charge apply
							// either way.
							if (HitPointsMax<4){
							HitPointsMax=4;
							hpis=HitPointsMax;
							}
							SetVal("heartguy",2);
							// Coins are not taken from coincount. coinspent grows instead: with
							// coincount 60 and coinspent 20, the 40 available pass the test and
							// coinspent becomes 60, leaving 0 to spend.
							coinspent+=40;
							QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
							QAdd("ccon");
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time
							QAdd("say",player,"Kittey","It is magic... of love!!");
							QAdd("say",OtherObject,"Heartguy!","YESSS!! I took 40 of your coins just now.");
							QAdd("say",player,"Kittey","And my energetic loveliness increased again!!");
							QAdd("say",OtherObject,"Heartguy!","You're starting to get it!! Now go save everyone... WITH LOVE!!");

							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
							QAdd("ccoff");
							QAdd("ccreset");
							QAdd("saybg",player,"Kittey","Heck yeah!");
						}




						// The flag is 0 or below and fewer than 20 coins are spendable, so health
						// is refilled, the 20-coin offer is made, and the flag stays unchanged.
						if (GetVal("heartguy")<=0 && coincount-coinspent<20){ // if not talked before, but not enough coins
							hpis = HitPointsMax;
							QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
							QAdd("ccon");
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time
							QAdd("say",OtherObject,"Heartguy!","LOVE!!! I give hearty love to people! I am Heartguy!");
							QAdd("say",OtherObject,"Heartguy!","For a measly 20 coins, you shall have more hearty energetic love!!");
							QAdd("say",player,"Kittey","Waw! I'll be back with the munnies, awesome Heartguy!");

							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
							QAdd("ccoff");
							QAdd("ccreset");
						}



						// On a first visit with 20 or more spendable coins, for example coincount
						// 30 and coinspent 0, the first upgrade is granted at once: HitPointsMax
						// becomes 3 if lower, the flag becomes 1, and coinspent becomes 20.
						if (GetVal("heartguy")<=0 && coincount-coinspent>=20){ // if not talked, and 20 or more coins
							if (HitPointsMax<3){
							HitPointsMax=3;
							hpis = HitPointsMax;
							} // really give
							SetVal("heartguy",1);
							coinspent+=20;
							QAdd("cclookat",OtherObject.position.x,OtherObject.position.y+2,OtherObject.position.z);
							QAdd("ccon");
							QAdd("wait",2);
							QAdd("stopplayer");
							QAdd("turntoxy",mod,OtherObject.position.x,OtherObject.position.y,OtherObject.position.z,1); // time
							QAdd("turntoxy",OtherObject,player.position.x,player.position.y,player.position.z,1); // time
							QAdd("say",player,"Kittey","WHOA!!! Did you just magic 20 coins out of my pocket?");
							QAdd("say",OtherObject,"Heartguy!","YESSS!! And I gave you hearty energetic love for it.");
							QAdd("say",OtherObject,"Heartguy!","DO YOU FEEL THE LOVE!!");
							QAdd("say",player,"Kittey","Yep! It's awesome!              ....lovely, even!");
							QAdd("say",OtherObject,"Heartguy!","What a fun pun and or play of words! Much loooove!");
							QAdd("turntorot",OtherObject,remrot.x,remrot.y,remrot.z,remrot.w,1.5f); // return to normal
							QAdd("ccoff");
							QAdd("ccreset");
						}

					} // heart1

					// Nothing is queued here. The save, the 60-step info message and the sound all
					// happen during this call.
					if (trig=="save1") { // save

						SaveGame();
						infotimer=60;
						infotext="Game Saved!";
						PlaySound(player,sfxget1);

					} // save1

	} // runtrigger

}
