/*
 * Runs one round of a typing game in which a hand swings left and right and bounces up and down
 * under simple per-frame physics while the player presses the highlighted key. Update drives
 * everything: when unpaused, it calls Init once after a reset request, then calls GamePlay every
 * frame until gameover is set, and after that calls GameEnd to let the motion die down. KeyCheck
 * receives key presses. It scores each press, appends the next letter of a fixed text (or a red
 * random symbol on a miss), raises the difficulty and asks for a new green key, which GamePlay
 * picks on its next frame. Once four mistakes are outstanding, the next drop below the lower
 * margin ends the game, and the result is stored in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
		/// <summary>
		/// Set to the running instance in Start; other scripts reach the manager through it, so any
		/// use before Start sees null.
		/// </summary>
		public static GameManager instanc=null;

		public GameObject MainCamera;
		public GameObject[] button;
		public Texture2D goal_green_key;
		public Texture2D[] regular_key;

		public Transform keyrow0, keyrow1, keyrow2, keyrow3;
		public Transform backGround;

		public GameObject grannyHand;
		public GameObject Hand;

		public GameObject gameOverScreen;
		public GameObject touchInput;

		public GameObject PauseGroup;
		public GameObject PauseButton;

		public GameObject TutorialGroup;

		public GameObject leftSide,rightSide;

		public string[] easyTips;
		public string[] mediumTips;
		public string[] hardTips;
		public string[] extremeTips;

		float maxX = 1280f;
		float maxY = 800f;

		float screen_x, screen_y;
		float bg_x, bg_y;

		float granny_x, granny_y;
		float granny_x_max;
		float granny_dx;
		float granny_dy;
		float granny_grav;
		/// <summary>
		/// Holds "right" or "left"; GamePlay accelerates granny_dx toward this side each frame.
		/// </summary>
		public string granny_goal;
		float granny_agility;
		int click_threshold;

		float upper_margine;
		float lower_margine;
		/// <summary>
		/// Multiplies a negative (downward) granny_dy on each tap; it starts at 1 and grows by
		/// 0.017 per key press in normal play, so after 100 presses it is about 2.7.
		/// </summary>
		float granny_charge;

		/// <summary>
		/// Starts true so the first unpaused Update runs Init.
		/// </summary>
		bool resetgame=true;
		/// <summary>
		/// Starts true, so Update does nothing until something such as Replay or ResumeGame clears
		/// it.
		/// </summary>
		public bool pausegame=true;
		/// <summary>
		/// Set by KeyCheck to request a new green key; GamePlay consumes it on its next frame.
		/// </summary>
		bool generate_keys=true;
		int prev_greenkey;

		Color text_color=Color.black;

		int lastGameScore;

		/// <summary>
		/// Debounces Space: holding the key reverses the swing only once, until it is released.
		/// </summary>
		public bool hold_key;

		/// <summary>
		/// Raised while paused and once the hand has settled after game over; cleared by Init and
		/// ResumeGame.
		/// </summary>
		public bool gameOverButtonIsActive;

	/// <summary>
	/// Holds a pending social action ("share" or "invite") for CallFBAction to run; cleared as it
	/// runs.
	/// </summary>
	public string action=string.Empty;
	/// <summary>
	/// Local positions cached in Start, which Init uses to put the key rows, background and hand
	/// back.
	/// </summary>
	float keyrow3_x,keyrow3_y,keyrow2_x,keyrow2_y,keyrow1_x,keyrow1_y,keyrow0_x,keyrow0_y,backGround_x,backGround_y,hand_x,hand_y;

		/// <summary>
		/// Index of the current green key; it also serves as the previous pick, so each new pick
		/// differs from it.
		/// </summary>
		int greenkey;

		public UILabel text;
		public UILabel text2;
		public UILabel text3;
		public UILabel text4;
		public UILabel read_text;
		public UIButton readTextBtnPause;

		/// <summary>
		/// Characters on the visible typed line; once the count passes 20, the oldest character is
		/// trimmed.
		/// </summary>
		int allCharactersOnLine;
		/// <summary>
		/// Every typed character wrapped in NGUI colour tags (black for hits, red for misses); it
		/// is shown in read_text and saved as the longest text.
		/// </summary>
		string final_text_string;
		string intro_text;
		string goal_text;
		string random_chars;
		int text_index;
		int intro_index;
		/// <summary>
		/// In the tutorial this counts correct taps up to 3; in normal play it counts typed letters
		/// and is the base of the score.
		/// </summary>
		int correct_count;

		/// <summary>
		/// Horizontal limits taken from the side markers; the hand's goal flips when it passes one,
		/// and KeyCheck narrows them toward ±430.
		/// </summary>
		float leftMargine;
		float rightMargine;

		bool scorreWrite;
		/// <summary>
		/// Hits minus total misses, used only to size the score label's shake; the final score is
		/// computed separately at give-up.
		/// </summary>
		float scorre;
		float scoreShakePosTime;
		float scoreShakePosAmp;

		float text2_x, text2_y;

		/// <summary>
		/// True while the three-tap tutorial runs; Init chooses it when the stored last score is 0
		/// or below.
		/// </summary>
		bool tutorialmod;

		public key[] keys;

		// Use this for initialization
	void Awake()
	{
		// The markers are read here and then hidden; SetMarginePozicion reads them again on every
		// Init.
		leftMargine=leftSide.transform.position.x;
		rightMargine=rightSide.transform.position.x;
		rightSide.SetActive(false);
		leftSide.SetActive(false);
	}

		// Use this for initialization
		void Start ()
		{
			instanc=this;
			Application.targetFrameRate=60;
			gameOverScreen.SetActive(false);
			PauseGroup.SetActive(false);

				screen_x = Screen.width;
				screen_y = Screen.height;

				// Start positions are cached so every replay can restore them.
				granny_x=grannyHand.transform.position.x;
				granny_y=grannyHand.transform.position.y;

				keyrow3_x=keyrow3.localPosition.x;
				keyrow3_y=keyrow3.localPosition.y;

				keyrow2_x=keyrow2.localPosition.x;
				keyrow2_y=keyrow2.localPosition.y;

				keyrow1_x=keyrow1.localPosition.x;
				keyrow1_y=keyrow1.localPosition.y;

				keyrow0_x=keyrow0.localPosition.x;
				keyrow0_y=keyrow0.localPosition.y;

				backGround_x=backGround.localPosition.x;
				backGround_y=backGround.localPosition.y;

				hand_x=Hand.transform.localPosition.x;
				hand_y=Hand.transform.localPosition.y;

				text2_x=text2.gameObject.transform.position.x;
				text2_y=text2.gameObject.transform.position.y;
		}

		// Update is called once per frame
		void Update ()
		{


		if(!pausegame)
		{


			if(resetgame)
			{
				Init();
			}

			if(!gameover)
				GamePlay();
			else
				GameEnd(); 

		}



		}
		public bool lock_generate_keys;
		public bool gameover;

		void Init()
		{
			gameOverButtonIsActive=false;

			resetgame=false;
			pausegame=false;
			touchInput.SetActive(true);
			// Arms the one-shot game-over ad in GameEnd.
			callAd=true;

			bg_x=0f;
			bg_y=-160f;
		
			scorre=0f;
			scoreShakePosTime=scorre;
			scoreShakePosAmp=0f;

			gameOverScreen.SetActive(false);

			PauseGroup.SetActive(false);

			SoundManager.instanc.sfx_wind.Play();
			// A stored last score of 0 or less, including no stored score, starts the tutorial,
			// and the game then stays paused behind the tutorial panel until it is unpaused.
			if(PlayerPrefs.GetInt("lastGameScore",0)<=0)
			{
				Debug.Log("MODE");
                               tutorialmod=true;
                               pausegame=true;
                               TutorialGroup.SetActive(true);
                               PauseButton.SetActive(false);

			}
			else
			{
				PauseButton.SetActive(true);
			}
			grannyHand.transform.position=new Vector3(granny_x,granny_y,283.456f);


		
			// Both variants reset the velocities, margins and limits; the tutorial variant uses
			// slower values.
			if(tutorialmod)
				ProgresTutorial();
			else
				ProgresA();

			// Undoes the margin narrowing done by KeyCheck in the previous round.
			SetMarginePozicion();

			hold_key=false;

			keyrow3.localPosition=new Vector3(keyrow3_x,keyrow3_y,keyrow3.localPosition.z);
			keyrow2.localPosition=new Vector3(keyrow2_x,keyrow2_y,keyrow2.localPosition.z);
			keyrow1.localPosition=new Vector3(keyrow1_x,keyrow1_y,keyrow1.localPosition.z);
			keyrow0.localPosition=new Vector3(keyrow0_x,keyrow0_y,keyrow0.localPosition.z);
			Hand.transform.localPosition=new Vector3(hand_x,hand_y,Hand.transform.localPosition.z);

			backGround.localPosition=new Vector3(backGround_x,backGround_y,backGround.localPosition.z);


			generate_keys=true;
			lock_generate_keys=false;
			gameover=false;

			// Copies each button's name and position into its key record and clears its target
			// flag; button and regular_key need at least keys.Length entries.
			for (int a=0; a<keys.Length; a++)
			{
				keys[a].name=button[a].name;
				keys[a].x=button[a].transform.localPosition.x;
				keys[a].y=button[a].transform.localPosition.y;
				keys[a].target=false;
				keys[a].pressY=0f;
			}


			// Integer Random.Range excludes the upper bound, so this gives 0..4. No key is marked
			// yet, so the loop below gives every button its regular texture, and this value only
			// makes the first green key chosen in GamePlay differ from it.
			greenkey=Random.Range(0,5);
			for (int a=0; a<keys.Length; a++) 
			{
				if(keys[a].target)
				{
					button[a].renderer.material.mainTexture=goal_green_key;
				}
				else
				{
					button[a].renderer.material.mainTexture=regular_key[a];
				}
			}
		
			TextSetUp();
		}

		/// <summary>
		/// Slower swing than ProgresA: each frame adds 0.007 × 200 / 2 = 0.7 to granny_dx, up to 4,
		/// against 1.3 up to 7 in normal play.
		/// </summary>
		void ProgresTutorial()
		{
			granny_x_max=4f;
			granny_dx=0f;
			granny_dy=0f;
			granny_grav=0.007f;
			granny_goal="right";
			granny_agility=200f;
			
			upper_margine=140f;
			lower_margine=-258f;
			
			granny_charge=1f;
			
			MovingSide.inst.angleLeft_limit=172;
			MovingSide.inst.angleRight_limit=160;
			MovingSide.inst.anglespeed=8;
			
			granny_dy_max_up=-60f;
			granny_dy_max_down=41f;
			
			
			granny_dx_steer=2f;
		}

		/// <summary>
		/// Starting values for normal play, which KeyCheck then raises press by press; 0.02 × 130 /
		/// 2 gives 1.3 of horizontal acceleration per frame.
		/// </summary>
		void ProgresA()
		{
			granny_x_max=7f;
			granny_dx=0f;
			granny_dy=0f;
			granny_grav=0.02f;
			granny_goal="right";
			granny_agility=130f;
			
			upper_margine=140f;
			lower_margine=-258f;
			
			granny_charge=1f;
			
			MovingSide.inst.angleLeft_limit=172;
			MovingSide.inst.angleRight_limit=160;
			MovingSide.inst.anglespeed=8;
			
			// GamePlay clamps granny_dy between these two values, so at the start downward speed
			// is at most 60 and upward speed at most 41 per frame.
			granny_dy_max_up=-60f;
			granny_dy_max_down=41f;
			
			
			granny_dx_steer=2f;
		}


		/// <summary>
		/// Resets the labels and counters for either mode; it runs from Init and again from
		/// KeyCheck when the tutorial ends, which zeroes correct_count and both error counts before
		/// normal play.
		/// </summary>
		void TextSetUp()
		{
			if(tutorialmod)
			{
				text.text="Tap once to go LEFT!";

				text2.text=string.Empty;
				text3.text=string.Empty;
				text4.text=string.Empty;

				goal_text="qwert";
			}
			else
			{
				text2.fontSize=60;
				text2.color=new Color(0.48f,0.87f,0.004f,1);
				text.text="_";

				text4.gameObject.SetActive(false);
				
				// Typed before goal_text; KeyCheck takes characters from it until intro_index
				// reaches its length.
				intro_text="Dear Edna, ";

				goal_text="I was writing to Abigale, but didn't get any reply... I wonder if she as well has vanished mysteriously, because, you see, my husband is nowhere to be seen this morning. During the night, I saw strange lights flashing, but i thought It was a bad dream, having mistakenly taken my medicine twice. Could these lights have something to do with Jim's disappearance?  Did he pay the electricity bills? How is Bill? You sad he was complaining about 'backdoor' issues before he went missing. Did he come back? Do you miss him? I miss your cherry pies. We should cook together more often. Abigale won't share her apple pie recipe, but I don't particularly mind, since I prefer cherry pie to apple pie any day! I just saw something in the sky. It must be the army testing their planes again. I told Jim not to buy a house next to the notoriously secretive army base, but no, he insisted it was a bargain.\tSomeone is knocking at the door. I hope it is Jim. Thank goodness. I hope he isn't a little pale and has no greenishly glowing eyes. I surely hope he didn't meet with Bill, and I pray two of them won't return with messages from someone they call overlord. Because that was exactly what happened in my dream, as ";
				
				// Pool for the red symbol shown after a wrong key.
				random_chars="{}:;?1234567890-=,./!@#$%&*()+{}:;?1234567890-=,./!@#$%&*()+QWERTYUIOPASDFGHJKLZXVBNM";
				text2.text="0";
				text3.text=string.Empty;
				read_text.text=string.Empty ;
				
				final_text_string=string.Empty;
				
				scorreWrite=false;
				// Rest rotation of the score label; the shake code puts it back to this angle.
				text2.transform.eulerAngles=new Vector3(0f,0f,5f);
			}
			allCharactersOnLine=0;
			text_index=0;
			intro_index=0;
			error_count=0;
			correct_count=0;
			error_count_total=0;
		}

		/// <summary>
		/// Touch counterpart of the Space handling in GamePlay, but without the hold_key debounce.
		/// The sign of granny_dx picks the new side, and zero counts as moving right, so the hand
		/// turns left.
		/// </summary>
		public void TapClick()
	{


			if(granny_dx<0)
			{
				granny_goal="right";
				HandGoTo(granny_goal);
			}
			else
			{
				granny_goal="left";
				HandGoTo(granny_goal);
			}
			if(granny_dy<0)
				{

				granny_dy*=granny_charge;

			}


	}

		float granny_dx_steer;
		
		
		bool callAd;
		
		public int error_count;
		int error_count_total;
		
		float granny_dy_max_up;
		float granny_dy_max_down;
		/// <summary>
		/// Per-frame step of normal play: the side markers override the goal, input may reverse it,
		/// granny_dx accelerates toward the goal, and granny_dy gets its bounce, damping, gravity
		/// and clamp before both are applied.
		/// </summary>
		void GamePlay()
		{
			// Passing a marker turns the hand back, whatever the input.
			if(grannyHand.transform.position.x>rightMargine)
			{

				granny_goal="left";
			}
			else if(grannyHand.transform.position.x<leftMargine)
			{

				granny_goal="right";
			}




			if(Input.GetKeyUp(KeyCode.Space))
			{
				hold_key=false;
			}
			
			if(Input.GetKeyDown(KeyCode.Space) && !hold_key)
			{

				hold_key=true;

				if(granny_dx<0)
				{
						granny_goal="right";
					HandGoTo(granny_goal);
				}
				else
				{
						granny_goal="left";
					HandGoTo(granny_goal);
				}


				if(granny_dy<0)
				{
					
					granny_dy*=granny_charge;
					
					
				}
			}

			// Acceleration is granny_grav × granny_agility / granny_dx_steer per frame; the cap is
			// checked before adding, so dx can pass granny_x_max by one step.
			if(granny_goal=="right" && granny_dx<granny_x_max)
			{
				HandGoTo(granny_goal);
			granny_dx+=granny_grav*granny_agility/granny_dx_steer;
			}
			
			
			if(granny_goal=="left" && granny_dx>-granny_x_max)
			{
				HandGoTo(granny_goal);
			granny_dx-=granny_grav*granny_agility/granny_dx_steer;
			}

			grannyHand.transform.position+=new Vector3(granny_dx,0f,0f);

			# region jelyGranyVertical

			// Below the bottom margin a strong upward push is added (0.02 × 130 × 16 = 41.6 at the
			// start, then clamped to 41); this is where the game ends once error_count has reached
			// 4.
			if(grannyHand.transform.position.y<lower_margine)
			{
				granny_dy+=granny_grav*granny_agility*16;

				if(error_count>=4)
				{

					gameover=true;
				}
			}
			if(grannyHand.transform.position.y>upper_margine)
			{

				// Above the top margin, speeds over 1 lose a third each frame, and smaller ones
				// are nudged down slightly.
				if(granny_dy>1)
				{
				granny_dy-=granny_dy/3;
				}
				else
				{
					granny_dy-=granny_grav*granny_agility*0.01f;
				}
			}
	
			granny_dy-=granny_grav;
			// Wind loudness follows vertical speed: |dy| = 41 gives 41/120 − 0.02 ≈ 0.32.
			SoundManager.instanc.sfx_wind.volume=Mathf.Abs(granny_dy)/120f-0.02f;
			if(granny_dy>granny_dy_max_down)
			{
		
				granny_dy=granny_dy_max_down;
			}
			if(granny_dy<granny_dy_max_up)
			{
		
				granny_dy=granny_dy_max_up;
			}

			grannyHand.transform.position+=new Vector3(0f,granny_dy,0f);
			#endregion
			
			// Re-rolls among indices 0..4 until the pick differs from the previous green key, so
			// keys needs at least five entries.
			if(generate_keys)
			{
				for (int a=0; a<keys.Length; a++)
				{
					keys[a].target=false;
				}
				prev_greenkey=greenkey;
				while(greenkey==prev_greenkey)
				greenkey=Random.Range(0,5);
				
				keys[greenkey].target=true;
				for (int a=0; a<keys.Length; a++) 
				{
					if(keys[a].target)
					{
						button[a].renderer.material.mainTexture=goal_green_key;
					}
					else
					{
						button[a].renderer.material.mainTexture=regular_key[a];
					}
				}
				// lock_generate_keys stays true until the next key press.
				generate_keys=false;
				lock_generate_keys=true;
			}
			
			
			// Each layer moves by a different share of the hand's vertical step: keyrow0 moves by
			// dy/4, keyrow3 by dy/7 and the background by dy/16.
			keyrow3.localPosition+=new Vector3(0f,granny_dy/7,0f);
			keyrow2.localPosition+=new Vector3(0f,granny_dy/6,0f);
			keyrow1.localPosition+=new Vector3(0f,granny_dy/5,0f);
			keyrow0.localPosition+=new Vector3(0f,granny_dy/4,0f);
			
			backGround.localPosition+=new Vector3(0f,granny_dy/16,0f);

			
			// Jitter grows with error_count: each axis is offset by up to error_count/4, so 3
			// mistakes shake the hand by up to 0.75 units.
			Hand.transform.localPosition=new Vector3(hand_x-Random.Range(0f,error_count)/4,hand_y-Random.Range(0f,error_count)/4,Hand.transform.localPosition.z);//error count najave pucanje
		}

		/// <summary>
		/// Only updates the tutorial prompt, and only before the first correct tap; side names the
		/// new goal, and the prompt names the opposite direction.
		/// </summary>
		void HandGoTo(string side)
		{
			if(tutorialmod && correct_count==0)
			{
			if(side=="right")
				text.text="Tap once to go LEFT!";
			else
				text.text="Tap once to go RIGHT!";

			}
		}

		/// <summary>
		/// Ignored after game over. It gives hit or miss feedback and then runs the block below on
		/// every call, because lock_generate_keys is cleared just before it is tested.
		/// </summary>
		public void KeyCheck(int index)
		{

			if(!gameover)
			{


			
			if (keys [index].target) {

				SoundManager.instanc.PlaySfx_successes(Random.Range(0,SoundManager.instanc.sfx_successes.Length));
				iTween.ShakePosition (MainCamera, new Vector3 (6.0F, 6.0F, 0), 0.35F);



				if(tutorialmod)
					correct_count++;
			
			} else {
				// Counts live mistakes; hits below reduce it only while it is 1 to 3, so at 4 it
				// no longer recovers.
				error_count++;

			if(error_count<4)
			{
				text.GetComponent<LabelColoreChange>().startBlink=true;
				text2.GetComponent<LabelColoreChange>().startBlink=true;
			}
			button[index].GetComponent("ErrorKeyEffect").SendMessage("SetErrorKey",true);
				SoundManager.instanc.PlaySfx_failss(Random.Range(0,SoundManager.instanc.sfx_fails.Length));
				iTween.ShakePosition (MainCamera, new Vector3 (15F, 15F, 0), 0.35F);
				
			}
			allCharactersOnLine++;
				lock_generate_keys=false;

		if(!lock_generate_keys)
		{
			lock_generate_keys=true;
			// Asks GamePlay for a new green key on its next frame, after a hit or a miss.
			generate_keys=true;

				if(tutorialmod)
				{
					// Three correct taps switch to normal play with the ProgresA values and an
					// initial granny_dy of −60/4 = −15.
					if(correct_count==1)
					{
						text.text="Nice! Almost there.";
					}
					if(correct_count==2)
					{
						text.text="I'm ready to type the letter!";
					}
					if(correct_count==3)
					{

						tutorialmod=false;

						TextSetUp();
						ProgresA();
						granny_dy=granny_dy_max_up/4;
					}
				}
				else
				{
			// Difficulty rises on every press in normal play, hit or miss, and each limit is
			// checked before adding. granny_grav starts at 0.02, so it rises only once, to 0.0201;
			// upper_margine falls from 140 to about −100 over 400 presses.
			if(granny_x_max<=60)
			{
				granny_x_max+=0.1f;
				
			}
			if(granny_grav<=0.02f)
			{
				granny_grav+=0.0001f;
			}
			if(granny_agility<=500)
			{
				granny_agility+=1.5f;
				
			}
			if(upper_margine>=-100)
			{
				upper_margine+=-0.6f;
			}
			if(lower_margine>=-258f)
			{
				lower_margine=lower_margine; //+=0
			}
			if(granny_charge<=50)
			{
				granny_charge+=0.017f;
			}
			
			if(MovingSide.inst.angleLeft_limit<=180)
			{
				MovingSide.inst.angleLeft_limit+=0.09f;
			}
			if(MovingSide.inst.angleRight_limit<=180)
			{
				MovingSide.inst.angleRight_limit+=0.1f;
			}
			
			if(granny_dy_max_up>=-64)
			{
				granny_dy_max_up+=-0.05f;
			}
			if(granny_dy_max_down<=80)
			{
				granny_dy_max_down+=0.2f;
			}
			
			// Falls from 2 to 1 in about 134 presses, which roughly doubles horizontal
			// acceleration.
			if(granny_dx_steer>=1f)
			{
				granny_dx_steer-=0.0075f;
			}


			// Each press moves the side limits inward by 0.23 until they are within ±430.
			if(leftMargine<-430f)
			{
				leftMargine+=0.23f;
			}

			if(rightMargine>430f)
			{
				rightMargine-=0.23f;
			}

			// Removes the trailing "_" cursor before appending; it is added back at the end.
			if(text.text.LastIndexOf("_")>=0)
				text.text=text.text.Remove(text.text.LastIndexOf("_"));

			if(keys[index].target)
			{

				// Stops the score label's running tweens and restores its scale, position and
				// rotation, so the new effects start from rest.
				scorreWrite=true;
				iTween.StopByName("shakescale");
				text2.transform.localScale=Vector3.one;

				iTween.StopByName("shakepos");
				text2.transform.position=new Vector3(text2_x,text2_y,text2.gameObject.transform.position.z);

				iTween.StopByName("shakerot");
				text2.transform.eulerAngles=new Vector3(0f,0f,5f);

				// Intro letters come first, then goal_text; final_text_string keeps each letter
				// wrapped in black colour tags.
				if(intro_index<intro_text.Length)
				{
					text.text+=intro_text[intro_index];	
					final_text_string+="[000000]"+intro_text[intro_index]+"[-]";
					intro_index++;

				}
				else
				{
					text.text+=goal_text[text_index];
					final_text_string+="[000000]"+goal_text[text_index]+"[-]";
					text_index++;

				}
			

				correct_count++;
				// Each hit forgives one mistake while below the give-up threshold.
				if(error_count>0 && error_count<4)
					error_count--;
				scorre=correct_count*1f-error_count_total*1f;
				text2.text=correct_count.ToString();
			
				// With 24 hits and no misses, the shake time is 24/48 = 0.5 s and the amplitude is
				// 24/320 = 0.075, capped to 0.05; Abs below covers a negative scorre.
				scoreShakePosTime=scorre/48f;

				if(scoreShakePosTime>1)
					scoreShakePosTime=1;
				scoreShakePosAmp=scorre/320f;

				if(scoreShakePosAmp>0.05f)
					scoreShakePosAmp=0.05f;

				iTween.ShakePosition (text2.gameObject, iTween.Hash("name","shakepos","amount",new Vector3 (Mathf.Abs(scoreShakePosAmp),Mathf.Abs( scoreShakePosAmp),0), "time", Mathf.Abs(scoreShakePosTime)));
				iTween.RotateFrom(text2.gameObject, iTween.Hash("name","shakerot","rotation", new Vector3 (0f, 0f, 10f), "time",0.5f));
				
				iTween.ScaleFrom(text2.gameObject, iTween.Hash("name","shakescale","scale", new Vector3 (2f, 2f, 1f), "time",1f));
			
			}
			
			
			
			if(!keys[index].target)
			{
				iTween.StopByName("shakescale");
				text2.transform.localScale=Vector3.one;
				
				iTween.StopByName("shakepos");
				text2.transform.position=new Vector3(text2_x,text2_y,text2.gameObject.transform.position.z);

				iTween.StopByName("shakerot");
				text2.transform.eulerAngles=new Vector3(0f,0f,5f);

				scorreWrite=true;
				// A miss appends a random symbol in red; the tagged piece is always 12 characters
				// ("[ff0000]", the symbol, "[-]"), and the trimming below relies on that.
				string sharTemp="[ff0000]"+random_chars[Random.Range(0,random_chars.Length)]+"[-]";

				text.text+=sharTemp;
				final_text_string+=sharTemp;
				error_count_total++;
			}
			
			// Drops the first character of the line, or all 12 characters of a red tagged symbol,
			// to keep the line at 20.
			if(allCharactersOnLine>20)
			{
				allCharactersOnLine--;
			
				if(text.text[0]=='[')
				{
					text.text=text.text.Substring(12);
				}
				else
				{
					text.text=text.text.Substring(1);
				}
			}
			text.text+="_";
			

				}
		} //lock
		



				
			// The give-up display runs on each press that still gets here once error_count is 4;
			// the game itself ends in GamePlay when the hand next drops below the bottom margin.
			if(error_count >=4)
			{
				text.text="I GIVE UP :(";
				text4.gameObject.SetActive(true);
				text4.fontSize=60;
				text4.color=Color.yellow;
				
				
				//shake off puch text2
				iTween.StopByName("shakescale");
				text2.transform.localScale=Vector3.one;
				
				iTween.StopByName("shakepos");
				text2.transform.position=new Vector3(text2_x,text2_y,text2.gameObject.transform.position.z);
				
				
				iTween.StopByName("shakerot");
				text2.transform.eulerAngles=new Vector3(0f,0f,0f);
				
				//tip player 
				if(correct_count<=3)
				{
					text4.text=easyTips[Random.Range(0,easyTips.Length)];
				}
				else if(correct_count>3 && correct_count<10)
				{
					text4.text=mediumTips[Random.Range(0,mediumTips.Length)];
				}
				else if(correct_count>=10 && correct_count<300)
				{
					text4.text=hardTips[Random.Range(0,hardTips.Length)];
				}
				else
				{
					text4.text=extremeTips[Random.Range(0,extremeTips.Length)];
				}
			
				// Scores 10 per letter minus 5 per wrong key, so 12 letters and 5 misses give 120
				// − 25 = 95; a negative result is shown as "< 0" but is saved as it is.
				scorre=correct_count*10f-error_count_total*5f;
				
				if(scorre<0f)
				{
					text3.text="Score: [77e003]"+correct_count+"x10[-]-[ff0000]"+error_count_total+"x5[-] < 0";
				}
				else
				{
					text3.text="Score: [77e003]"+correct_count+"x10[-]-[ff0000]"+error_count_total+"x5[-] = "+scorre;
				}
				read_text.text=final_text_string;
				
				SaveLongestText(final_text_string,correct_count,scorre);
				
				
				// Sends the hand downward, toward the bottom margin where GamePlay sets gameover.
				granny_dy=-8f;
				
			}
		
		
		// Wraps goal_text, so typing continues from its start after its last character.
		if(text_index==goal_text.Length)
			text_index=0;

		}

		}
		
		/// <summary>
		/// Keeps the text only when sharcount beats the stored count, then always stores the last
		/// score and posts sharcount to Game Center.
		/// </summary>
		void SaveLongestText(string mytext,int sharcount,float score)
		{
			int savedCharnumber=PlayerPrefs.GetInt("charnumber",0);
			
			if(savedCharnumber<sharcount)
			{
				
				PlayerPrefs.SetInt("charnumber",sharcount);
				PlayerPrefs.SetString("longesttext",mytext);
				
				
			}
			
			// The score is a whole number (tens minus fives), so its string form parses as an int;
			// a stored 0 or less sends the next Init into the tutorial.
			PlayerPrefs.SetInt("lastGameScore",int.Parse(string.Empty+score));
			iOSGameCenter.PostScore(sharcount);
			

		}
		
		/// <summary>
		/// Re-reads the markers' positions and hides them again, restoring the margins that
		/// KeyCheck narrowed.
		/// </summary>
		void SetMarginePozicion()
		{
			
			leftMargine=leftSide.transform.position.x;
			rightMargine=rightSide.transform.position.x;
			
			rightSide.SetActive(false);
			leftSide.SetActive(false);
		}

		public void ShareScore()
		{
			InteractiveConsole.instance.CallFBFeed("I typed "+correct_count+" letters in Granny Tap, still not sure what Granny wants to say.");
		}

		/// <summary>
		/// Runs the stored action, clearing it first so it fires once.
		/// </summary>
		public void CallFBAction()
		{
			if(action=="share")
			{
				action=string.Empty;
				ShareScore();
			}
			if(action=="invite")
			{
				action=string.Empty;
				InteractiveConsole.instance.CallAppRequestAsFriendSelector();
			}
		}

		public void PauseGame()
		{
			pausegame=true;
			touchInput.SetActive(false);
			PauseButton.SetActive(false);
			gameOverButtonIsActive=true;
			PauseGroup.SetActive(true);

			if(tutorialmod)
				readTextBtnPause.gameObject.SetActive(false);
			else
				readTextBtnPause.gameObject.SetActive(true);

			read_text.text=final_text_string;
		}

		public void ResumeGame()
		{
			pausegame=false;
			PauseButton.SetActive(true);
			gameOverButtonIsActive=false;
			PauseGroup.SetActive(false);
			// Touch input comes back through the coroutine 0.1 s later, not in the same frame as
			// the resume.
			StartCoroutine(WaitAndEnableTouchInput(0.1f));
		}

		IEnumerator WaitAndEnableTouchInput(float waitTime)
		{
			yield return new WaitForSeconds(waitTime);
			touchInput.SetActive(true);
		}

		/// <summary>
		/// A paused game restarts at once; otherwise a restart happens only when the hand has
		/// nearly stopped (both speeds under 1), as it does after GameEnd's damping.
		/// </summary>
		public void Replay()
		{
			if(pausegame)
			{
				resetgame=true;
				pausegame=false;
			}
			if(Mathf.Abs(granny_dx)<1f && Mathf.Abs(granny_dy)<1f)
			{
				resetgame=true;
			}
		}

		/// <summary>
		/// Runs every frame after game over. Velocities shrink by a factor of 1.14 per frame (41
		/// drops below 1 after about 29 frames), the hand is held at the bottom margin, and Space
		/// or Replay restarts once motion has nearly stopped.
		/// </summary>
		void  GameEnd()
		{
			
			
			text2.text=string.Empty;
			touchInput.SetActive(false);
			PauseButton.SetActive(false);

			if(Input.GetKeyDown(KeyCode.Space))
			{
				if(Mathf.Abs(granny_dx)<1f && Mathf.Abs(granny_dy)<1f)
				{
					resetgame=true;
				}
			}			
			
			if(Mathf.Abs(granny_dx)<1f && Mathf.Abs(granny_dy)<1f)
			{
				gameOverButtonIsActive=true;
			}
			gameOverScreen.SetActive(true);
			
			if(Mathf.Abs(granny_dx)>0.01f)
			{
				granny_dx=granny_dx/1.14f;
			}
			if(Mathf.Abs(granny_dy)>0.01f)
			{
				granny_dy=granny_dy/1.14f;
			}
			
			
			if(grannyHand.transform.position.y<lower_margine)
			{
				
				grannyHand.transform.position=new Vector3(grannyHand.transform.position.x,lower_margine,grannyHand.transform.position.z);
				granny_dy=0f;
				
			}
			
			for (int a=0; a<keys.Length; a++) 
			{
				
				button[a].renderer.material.mainTexture=regular_key[a];
				
				
			}
			
			
			grannyHand.transform.position+=new Vector3(granny_dx,granny_dy,0f);
			
			
			Hand.transform.localPosition=new Vector3(hand_x-Random.Range(0f,error_count)/4,hand_y-Random.Range(0f,error_count)/4,Hand.transform.localPosition.z);
			
			
			text2.color=Color.yellow;
			
			
			// Init re-arms callAd, so the label reset, the wind stop and the interstitial happen
			// once per game over.
			if(callAd)
			{
				callAd=false;
				text2.fontSize=30;
				text2.transform.eulerAngles=Vector3.zero;

				iTween.StopByName("shakepos");
				text2.transform.position=new Vector3(text2_x,text2_y,text2.gameObject.transform.position.z);

				iTween.StopByName("shakerot");
				SoundManager.instanc.sfx_wind.Stop();
				ChartBoostPlug.instanc.Reklama( ChartboostSDK.CBLocation.GameOver);
			}
		}
		
}
