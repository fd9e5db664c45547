/*
 * Runs one sumo bout as a six-state machine held in CurrentState. The player taps tapbutton ten
 * times, then swipes in the direction of the arrow shown. A correct swipe calls playerturn, which
 * advances the state or wins the bout. If the per-enemy countdown runs out first, Enemyturn
 * advances the state the other way or loses the bout. Gameover schedules kotime and then
 * GameoverMethod, which counts bout wins. The match ends at two wins for either side; otherwise
 * matchround resets for the next bout. Results pass to other code through the static
 * MatchManagerScript.levelresult and MatchManagerScript.mms.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour {

	/// <summary>
	/// Both thresholds are in screen pixels, because they are compared against differences in
	/// Touch.position.
	/// </summary>
	public float minSwipeDistY;
	public float minSwipeDistX;

	/// <summary>
	/// The seconds left in the current turn; timeleftenemy refills it and Update counts it down
	/// while GameFinish is false.
	/// </summary>
	public float timeLeft;
	public GameObject Arrowup;
	public GameObject ArrowDown;
	public GameObject ArrowLeft;
	public GameObject ArrowRight;
	public GameObject tapbuttonUI;
	public enum SwipeDirection {up , down , left , right}
	SwipeDirection direction; 
	private Vector2 startPos;
	/// <summary>
	/// Taps counted toward the ten that reveal the swipe arrow; Update moves it from 10 to 11 so
	/// the arrow step runs once per turn.
	/// </summary>
	public int tapcount;
	public int enemywon;
	public int playerwon;
	public UILabel TimeLeft;
	public GameObject Fighting;
	/// <summary>
	/// 0 is the opening push, 1 and 2 are the left-turn line, and 4 and 5 are the right-turn line.
	/// State 3 is only reached from 2 on a timeout. A player win comes from 2, 3 or 5 and a loss
	/// from 0, 3, 4 or 5.
	/// </summary>
	public int CurrentState;
	public bool Swipeenabled;
	public bool Gameoverenabled;
	public bool GameFinish;
	public UISprite playerstrength;
	public  UISprite enemystrength;
	public ParticleSystem smoke1;
	public AudioSource gameplay; 
	public AudioSource finalclap;
	public AudioClip turnloop;
	public AudioClip pushingloop;
	public AudioClip finalpush;
	public AudioClip clapaudio;
	public AudioClip getthrow;
	public AudioClip huuh;

	void Start ()
	{
		// Both audio sources are found by tag, so a scene without objects tagged gameaudiosource
		// and clapaudio fails here.
		gameplay = GameObject.FindGameObjectWithTag ("gameaudiosource").GetComponent<AudioSource> ();
		finalclap = GameObject.FindGameObjectWithTag ("clapaudio").GetComponent<AudioSource> ();
		direction = SwipeDirection.up;
		Swipeenabled = false;
		timeleftenemy ();
		enemywon = 0;
		playerwon = 0;
		Arrowup.SetActive (false);
		ArrowDown.SetActive (false);
		ArrowLeft.SetActive (false);
		ArrowRight.SetActive (false);
	}


	void Update () 
	{
		if(!GameFinish)
		{
			timeLeft = timeLeft -Time.deltaTime;
			TimeLeft.text = "" + Mathf.Round(timeLeft);
			// The enemy bar uses whole seconds out of ten; for example, 7.4 s left rounds to 7 and
			// fills 0.7.
			enemystrength.fillAmount = Mathf.Round(timeLeft)/10f;
			// Once the timer is clamped to 0 this runs every frame, and the Gameoverenabled check
			// in Enemyturn stops it from acting more than once until ResetTapSystem clears the
			// flag.
			if(timeLeft < 0f )
			{
				TimeLeft.text = "0";
				timeLeft = 0 ;
				Enemyturn ();
			}
		}

				
		// Ten taps fill the player bar completely; the arrow chosen below tells the one swipe
		// direction that Jump, Shrink, MoveLeft or MoveRight will accept.
		playerstrength.fillAmount = tapcount/10f;
		if(tapcount == 10)
		{
			tapbuttonUI.SetActive (false);
			tapcount = 11;
			if(CurrentState == 0)
			{
				Arrowup.SetActive (true);
				ArrowDown.SetActive (false);
				ArrowLeft.SetActive (false);
				ArrowRight.SetActive (false);
				direction = SwipeDirection.up;
			}else if (CurrentState == 1)
			{
				Arrowup.SetActive (false);
				ArrowDown.SetActive (false);
				ArrowLeft.SetActive (true);
				ArrowRight.SetActive (false);
				direction = SwipeDirection.left;
			}else if(CurrentState == 2)
			{
				Arrowup.SetActive (false);
				ArrowDown.SetActive (true);
				ArrowLeft.SetActive (false);
				ArrowRight.SetActive (false);
				direction = SwipeDirection.down;
			}
			else if(CurrentState == 3)
			{
				Arrowup.SetActive (false);
				ArrowDown.SetActive (false);
				ArrowLeft.SetActive (true);
				ArrowRight.SetActive (false);
				direction = SwipeDirection.left;
			}else if(CurrentState == 4)
			{
				Arrowup.SetActive (false);
				ArrowDown.SetActive (false);
				ArrowLeft.SetActive (false);
				ArrowRight.SetActive (true);
				direction = SwipeDirection.right;
			}else if(CurrentState == 5)
			{
				Arrowup.SetActive (false);
				ArrowDown.SetActive (false);
				ArrowLeft.SetActive (false);
				ArrowRight.SetActive (true);
				direction = SwipeDirection.right;
			}
			Swipeenabled = true;
		}





		// Only the first touch is read; its start point is kept at Began and compared at Ended.
		if (Input.touchCount > 0) {
			Touch touch = Input.touches[0];

			switch (touch.phase) {
			case TouchPhase.Began:
				startPos = touch.position;
				break;

			case TouchPhase.Ended:
				// The vertical and horizontal tests are separate, so a diagonal swipe past both
				// thresholds calls one handler of each kind, and only one matching the current
				// direction acts.
				float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
				if (swipeDistVertical > minSwipeDistY) {
					float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
					if (swipeValue > 0)//up swipe
					Jump();
					else if (swipeValue < 0)//down swipe
					Shrink();
				}

				float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				if (swipeDistHorizontal > minSwipeDistX) {
					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
					if (swipeValue > 0)//right swipe
					MoveRight();
					else if (swipeValue < 0)//left swipe
					MoveLeft();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Each swipe handler acts only when its direction matches the arrow; playerturn still ignores
	/// it unless Swipeenabled is set.
	/// </summary>
	void Jump()
	{
		if(direction ==  SwipeDirection.up)
		{
			Debug.Log("upswipe");
			tapbuttonUI.SetActive (true);
			playerturn ();

		}else
		{
		}
	}
	void Shrink()
	{
		if(direction ==  SwipeDirection.down)
		{
			tapbuttonUI.SetActive (true);
			Debug.Log("downswipe");
			playerturn ();
		}else
		{
		}
	}
	void MoveRight()
	{
		if( direction == SwipeDirection.right)
		{
			tapbuttonUI.SetActive (true);
			Debug.Log("right");
			playerturn ();
		}else
		{
		}
	}
	void MoveLeft()
	{
		if( direction == SwipeDirection.left)
		{
			tapbuttonUI.SetActive (true);
			Debug.Log("left");
			playerturn ();
		}else
		{
		}
	}

	public void tapbutton()
	{
		tapcount = tapcount +1;
	}

	public void Enemyturn()
	{		
		// Gameoverenabled makes a timeout count once per turn; for states 1 and 2, ResetTapSystem
		// clears it again for the next turn.
		if(Gameoverenabled == false)
		{			
			Gameoverenabled = true;
			Debug.Log("GameOver");
			if(CurrentState == 0)
			{
				Fighting.GetComponent <Animator>().SetBool("hardhit",true);
				// Invoke looks methods up by their string name, so renaming huh, getThrow, kotime
				// or GameoverMethod without changing these strings stops the calls.
				Invoke ("huh" , 0.1f);
				MatchManagerScript.levelresult = 0 ;
				Gameover();
			}else if(CurrentState == 1)
			{
				Fighting.GetComponent <Animator>().SetBool("rightturn",true);
				gameplay.loop = true;
				gameplay.clip = turnloop;
				gameplay.Play ();
				// A timeout in state 1 moves the bout to the right-turn line at state 4, and one
				// in state 2 moves it to state 3; neither ends the bout.
				CurrentState = 4 ;
				ResetTapSystem ();
			}else if(CurrentState == 2)
			{
				Fighting.GetComponent <Animator>().SetBool("leftturnside",true);
				gameplay.loop = true;
				gameplay.clip = turnloop;
				gameplay.Play ();
				CurrentState = 3 ;
				ResetTapSystem ();
			}
			else if(CurrentState == 3)
			{
				Fighting.GetComponent <Animator>().SetBool("leftturnsideplayerfall",true);
				MatchManagerScript.levelresult = 0 ;
				Invoke ("huh" , 0.1f);
				Gameover();
			}
			else if(CurrentState == 4)
			{
				Fighting.GetComponent <Animator>().SetBool("rightturnplayerfall",true);
				MatchManagerScript.levelresult = 0 ;
				Invoke ("huh" , 0.1f);
				Gameover();
			}
			else if(CurrentState == 5)
			{
				Fighting.GetComponent <Animator>().SetBool("rightturnsideplayerfall",true);
				MatchManagerScript.levelresult = 0 ;
				Invoke ("huh" , 0.1f);
				Gameover();
			}
		}
	}

	public void Gameover()
	{
		// GameFinish freezes the countdown. kotime runs after 3 s and GameoverMethod after 5 s, so
		// the result is tallied after the fall and the clap have played.
		GameFinish = true;
		Swipeenabled = false;
		tapbuttonUI.SetActive (false);
		Invoke ("kotime", 3f);
		finalclap.loop = false;
		finalclap.clip = clapaudio;
		finalclap.Play ();
		// matchcount counts finished bouts and later selects the round 2 or round 3 display in
		// matchround.
		MatchManagerScript.mms.matchcount = MatchManagerScript.mms.matchcount + 1;
		Debug.Log ("gameover"); 
		if(PlayerPrefs.GetInt("removeads") == 1)
		{			
		}		
		else
		{
			GameObject.FindGameObjectWithTag ("ads").GetComponent <AndroidAdMobBannerInterstitial> ().loadAd ();
		}
		Invoke("GameoverMethod", 5f);



	}

	/// <summary>
	/// Starts a new turn: it refills the timer for the selected enemy, zeroes the taps, hides the
	/// arrows and clears the finish and timeout flags.
	/// </summary>
	public void ResetTapSystem()
	{
		
		timeleftenemy ();
		tapcount = 0;
		Swipeenabled = false;
		Arrowup.SetActive (false);
		ArrowDown.SetActive (false);
		ArrowLeft.SetActive (false);
		ArrowRight.SetActive (false);
		Gameoverenabled = false;
		GameFinish = false;
		tapbuttonUI.SetActive (true);
	}

	/// <summary>
	/// Clears every animator flag that the turn methods set, then resets the turn and returns to
	/// state 0.
	/// </summary>
	public void ResetMatch()
	{
		Fighting.GetComponent<Animator> ().SetBool ("hardhit", false);
		Fighting.GetComponent <Animator>().SetBool("rightturn",false);
		Fighting.GetComponent <Animator>().SetBool("leftturnside",false);
		Fighting.GetComponent <Animator>().SetBool("leftturnsideplayerfall",false);
		Fighting.GetComponent <Animator>().SetBool("rightturnplayerfall",false);
		Fighting.GetComponent <Animator>().SetBool("rightturnsideplayerfall",false);
		Fighting.GetComponent<Animator>().SetBool("idlefight",false);
		Fighting.GetComponent<Animator>().SetBool("leftturn",false);
		Fighting.GetComponent<Animator>().SetBool("leftturnenemyfall",false);
		Fighting.GetComponent<Animator>().SetBool("leftturnsideenemyfall",false);
		Fighting.GetComponent<Animator>().SetBool("rightturnside",false);
		Fighting.GetComponent<Animator>().SetBool("rightturnsideenemyfall",false);
		ResetTapSystem ();
		CurrentState = 0;
	}
	public void playerturn()
	{
		// ResetTapSystem runs before the state change, so each accepted swipe also starts a fresh
		// timer and tap count.
		if(Swipeenabled == true)
		{
			Debug.Log("upswipe");
			ResetTapSystem ();
			// From 0 the bout goes to 1, from 1 to 2 and from 4 to 5; a correct swipe in 2, 3 or 5
			// throws the enemy and sets levelresult to 1.
			if(CurrentState == 0)
			{
				Fighting.GetComponent<Animator>().SetBool ("idlefight" , true);
				smoke1.Play ();
				gameplay.loop = true;
				gameplay.clip = pushingloop;
				gameplay.Play ();
				CurrentState = 1;
			}else if(CurrentState == 1)
			{
				Fighting.GetComponent <Animator>().SetBool("leftturn",true);
				smoke1.Play ();
				gameplay.loop = true;
				gameplay.clip = turnloop;
				gameplay.Play ();
				CurrentState = 2;
			}else if(CurrentState == 2)
			{
				Fighting.GetComponent <Animator>().SetBool("leftturnenemyfall",true);
				MatchManagerScript.levelresult = 1 ;
				Invoke ("huh" , 0.1f);
				Gameover();
			}
			 else if(CurrentState == 3)
			{
				Fighting.GetComponent <Animator>().SetBool("leftturnsideenemyfall",true);
				MatchManagerScript.levelresult = 1 ;
				Invoke ("huh" , 0.1f);
				Gameover();
			}
			else if(CurrentState == 4)
			{
				Fighting.GetComponent <Animator>().SetBool("rightturnside",true);
				CurrentState = 5;
				smoke1.Play ();
				gameplay.loop = true;
				gameplay.clip = turnloop;
				gameplay.Play ();
			}
			else if(CurrentState == 5)
			{
				Fighting.GetComponent <Animator>().SetBool("rightturnsideenemyfall",true);
				MatchManagerScript.levelresult = 1 ;
				Invoke ("huh" , 0.1f);
				Gameover();
			}
		}

	}

	public void huh()
	{
		smoke1.Play ();
		gameplay.loop = false;
		gameplay.clip = huuh;
		gameplay.Play ();
		// The throw sound follows half a second after this one, so a fall plays smoke, the grunt,
		// then the throw and final push.
		Invoke ("getThrow" , 0.5f);
	}

	public void getThrow()
	{
		gameplay.loop = false;
		gameplay.clip = getthrow;
		gameplay.Play ();
		finalclap.loop = false;
		finalclap.clip = finalpush;
		finalclap.Play ();
	}


	public void GameoverMethod()
	{
		// Results come from MatchManagerScript.levelresult, which playerturn sets to 1 and
		// Enemyturn sets to 0.
		if(MatchManagerScript.levelresult == 1)
		{
			playerwon = playerwon+1;
			Debug.Log("playerwon"+ playerwon);
		}else if(MatchManagerScript.levelresult == 0)
		{
			enemywon = enemywon+1;
			Debug.Log ("enemywon" + enemywon);
		}


		// Best of three: the first side to reach two wins ends the match and both tallies reset;
		// otherwise another bout starts.
		if(enemywon >= 2)
		{
			enemywon = 0;
			playerwon = 0;
			if(PlayerPrefs.GetInt("removeads") == 1)
			{			
			}		
			else
			{
				GameObject.FindGameObjectWithTag ("ads").GetComponent <AndroidAdMobBannerInterstitial> ().ShowBanner();
			}
			MatchManagerScript.mms.gameOver();
			finalclap.Stop ();
		}else if(playerwon >= 2)
		{
			enemywon = 0;
			playerwon = 0;
			if(PlayerPrefs.GetInt("removeads") == 1)
			{			
			}		
			else
			{
				GameObject.FindGameObjectWithTag ("ads").GetComponent <AndroidAdMobBannerInterstitial> ().ShowBanner();
			}
			MatchManagerScript.mms.gameOver();
			finalclap.Stop ();
		}else
		{
			matchround();
		}
	}

	public void matchround()
	{
		if(MatchManagerScript.mms.matchcount == 1)
		{
			MatchManagerScript.mms.round2display();
		}else if(MatchManagerScript.mms.matchcount == 2)
		{
			MatchManagerScript.mms.round3display();
		}
		// levelresult is set back to 0 before the next bout, so each bout's outcome must be
		// written again by playerturn or Enemyturn.
		MatchManagerScript.levelresult = 0 ;
		ResetMatch ();
		Fighting.GetComponent<Animator>().Play ("Idle");
	}

	public void kotime()
	{
		MatchManagerScript.mms.kofight ();
	}

	/// <summary>
	/// Turn time depends on PlayerPrefs EnemySelected; for example, enemy 0 gets 10 s, enemy 5 gets
	/// 5 s and enemy 11 gets 7 s. Values outside 0 to 11 leave timeLeft unchanged.
	/// </summary>
	public void timeleftenemy()
	{
		if(PlayerPrefs.GetInt("EnemySelected") == 0)
		{
			timeLeft = 10f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 1)
		{
			timeLeft = 8f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 2)
		{
			timeLeft = 7f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 3)
		{
			timeLeft = 6f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 4)
		{
			timeLeft = 6f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 5)
		{
			timeLeft = 5f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 6)
		{
			timeLeft = 5f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 7)
		{
			timeLeft = 4f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 8)
		{
			timeLeft = 4f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 9)
		{
			timeLeft = 4f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 10)
		{
			timeLeft = 4f;
		}else if(PlayerPrefs.GetInt("EnemySelected") == 11)
		{
			timeLeft = 7f;
		}
	}
}
