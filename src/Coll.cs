/*
 * Keeps the player's running score and star count, draws the in-game HUD and reacts to the
 * player's collisions and triggers. Update adds score on a fixed timer while the static
 * IsPlayingGame is true, and can also award stars each time the score passes another 100. A
 * collision stops play, shows boomS and stores a new best score. If Move.ThirdRepicBuf is set,
 * OnGUI shows a resume button for up to 6 seconds; otherwise, or once Update clears that flag, the
 * state is reset and level 2 is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
public class Coll : MonoBehaviour 
{

	/// <summary>
	/// Set only in Start, so it is null or points to an older object until this component has
	/// started.
	/// </summary>
	public static Coll Instance;

	/// <summary>
	/// Score step interval. It gives at most 4 points per second, or 8 while Move.FourthDoubleBuf
	/// is on, because time past 0.25 s is dropped when the timer resets.
	/// </summary>
	private float ScoreTimer = 0.25f;
	
	private float TempScoreTimer = 0f;
	
	public static bool IsPlayingGame;

	public GameObject boomS;

	private Animator anim;

	public GameObject ThirdRepicBufPrefab;

	/// <summary>
	/// Seconds the resume offer stays open after a stop before Update clears Move.ThirdRepicBuf.
	/// </summary>
	private float TimerForThirdRepicBuf = 6f;

	/// <summary>
	/// Next score threshold for star awards. It rises by 100 on each award, so 100, 200 and 300
	/// each pay once.
	/// </summary>
	private int CompareScore = 100;

	/// <summary>
	/// Indexed as 0 for the star buf, 1 for Magnite and 2 for any other name, so it needs at least
	/// three entries once any buf is listed.
	/// </summary>
	public List<GUIStyle> GUIstylesBufs;

	private GUIStyle style1;

	private GUIStyle style2;

	private GUIStyle style3;

	/// <summary>
	/// Holds the names of the active bufs in the order Double, Magnite, Star; it is never cleared
	/// here, so calling SetStylesBuf twice appends duplicates and a count above 3 shows no icons.
	/// </summary>
	private List<string> activatedbufs = new List<string>();

	public GUIStyle StarScorStyle;

	#region WhenThirdRapicBufWasAppear To GUI
	
	private float TempTimerForThirdRepicBuf = 0f;
	
	#endregion	// end region
	
	// count of collected starts
	public static int starcount;
	
	// score - will be counting for distacnce
	public static float score;
	
	#region When Back on mainMenu from gameplay - determine that Magnite was turned on
	
	/// <summary>
	/// Holds Magnite.IsStarted between SetActiveColliderCar(0) and SetActiveColliderCar(1) so the
	/// second call can restore it.
	/// </summary>
	bool CurrentMagniteStay =false;
	
	#endregion  // end region

	#region Method of start script
	void Start()
	{
		// Font size follows screen width: a 1080-pixel width gives 72.
		StarScorStyle.fontSize = Screen.width / 15;
		
		starcount = 0;
		
		score = 0f;
		
		IsPlayingGame = true;
		
		anim = this.GetComponent<Animator>();
		
		Instance = this;
	}
	#endregion // end method

	#region Get List of started bufs (activated)
	/// <summary>
	/// Reads three static flags and maps the listed bufs in order to style1..style3. With only
	/// Magnite and the star buf on, for example, style1 gets entry 1 and style2 gets entry 0.
	/// </summary>
	public void SetStylesBuf()
	{
		//Fourth Double Buf in or not
		if(Move.FourthDoubleBuf)
		{
			activatedbufs.Add("FourthDoubleBuf");
		}


		//Magnite in or not
		if(Magnite.IsStarted)
		{
			activatedbufs.Add("Magnite");

		}


		//First Star Buf on or not
		if(Move.FirstStarBuf)
		{
			activatedbufs.Add("FirstStarBuf");
		}


		//============================================
		if(activatedbufs.Count == 1)
		{
			if(activatedbufs[0] == "FirstStarBuf")
			{
				style1 = GUIstylesBufs[0];
			}
			else if(activatedbufs[0] == "Magnite")
			{
				style1 = GUIstylesBufs[1];
			}
			else
			{
				style1 = GUIstylesBufs[2];
			}
			
		}
		else if(activatedbufs.Count == 2)
		{
			if(activatedbufs[0] == "FirstStarBuf")
			{
				style1 = GUIstylesBufs[0];
			}
			else if(activatedbufs[0] == "Magnite")
			{
				style1 = GUIstylesBufs[1];
			}
			else
			{
				style1 = GUIstylesBufs[2];
			}
			
			if(activatedbufs[1] == "FirstStarBuf")
			{
				style2 = GUIstylesBufs[0];
			}
			else if(activatedbufs[1] == "Magnite")
			{
				style2 = GUIstylesBufs[1];
			}
			else
			{
				style2 = GUIstylesBufs[2];
			}
		}
		
		else if(activatedbufs.Count == 3)
		{
			if(activatedbufs[0] == "FirstStarBuf")
			{
				style1 = GUIstylesBufs[0];
			}
			else if(activatedbufs[0] == "Magnite")
			{
				style1 = GUIstylesBufs[1];
			}
			else
			{
				style1 = GUIstylesBufs[2];
			}
			
			if(activatedbufs[1] == "FirstStarBuf")
			{
				style2 = GUIstylesBufs[0];
			}
			else if(activatedbufs[1] == "Magnite")
			{
				style2 = GUIstylesBufs[1];
			}
			else
			{
				style2 = GUIstylesBufs[2];
			}
			
			if(activatedbufs[2] == "FirstStarBuf")
			{
				style3 = GUIstylesBufs[0];
			}
			else if(activatedbufs[2] == "Magnite")
			{
				style3 = GUIstylesBufs[1];
			}
			else
			{
				style3 = GUIstylesBufs[2];
			}
		}
	}
	#endregion // end region

	#region Method Update

	void Update()
	{
		//Рассчитываем время, которое отводит на то, чтобы показать благодарность женйщине
		if (IsPlayingGame == false && Move.ThirdRepicBuf == true)
		{
			TempTimerForThirdRepicBuf += Time.deltaTime;
			
			// Counts only while play is stopped and the flag is set. After 6 seconds the flag is
			// cleared, which makes OnGUI take its reset-and-load branch.
			if (TempTimerForThirdRepicBuf >= TimerForThirdRepicBuf)
			{
				Move.ThirdRepicBuf = false;
				
				TempTimerForThirdRepicBuf = 0f;
				
				IsInstantiatedThirdRepicBuf = false;
			} 
		}
		

		
		
		
		// игра запущена (не на паузе)
		if (IsPlayingGame == true) {
			
			// как только время счета достигнет определенного значения
			// score - увеличится на 1
			
			TempScoreTimer += Time.deltaTime;
			
			// The leftover time is discarded on reset, not carried over, so frame length decides
			// the real rate.
			if (TempScoreTimer >= ScoreTimer) {
				score++;
				
				TempScoreTimer = 0f;
				
				if (Move.FourthDoubleBuf == true)
				{
				   score++;
				}
			}
			
			
			// если набрали score >= CompareScore то добавляем звезды
			
			if (score >= CompareScore && Move.FirstStarBuf == true) {
				
				// Only one threshold is passed per frame. If the score is already 250 when the
				// flag turns on, stars are paid on three frames in a row (at 100, 200 and 300).
				CompareScore += 100;
				
				starcount += Move.CountStarForStarBuf;
			}
		}
	}
	#endregion

	#region When Collider Hit with Something Else
	/// <summary>
	/// Play is stopped first, so Update stops scoring and OnGUI switches to its stopped branch on
	/// the same frame.
	/// </summary>
	void OnCollisionEnter2D() 
	{
		//Set when was to hit,Is Playing Game False
		IsPlayingGame = false;
		
		
		
		//Start Animation Eksplosion - Boom-bom
		boomS.SetActive(true);

		
		//IF Current Score > PlayerPrefab Best - Set New Value for PlayerPrefs.Best
		if (PlayerPrefs.GetInt("Best") < score) 
		{
			// The float score is truncated by the cast. A score of 37.9 would be stored as 37.
			PlayerPrefs.SetInt("Best", (int)score);
		}
		
		//Если еще не поялвалась женщина-благодарность
		if(Move.ThirdRepicBuf == false)
		{
			//Очищаем список стартов
			Magnite.starts1.Clear();

             //Отключаем & Подключаем базы
			Move.SetNullValue();
			
			AdmobMIRETRA_Interstitial.jo.Call("showInterstitial"); // показать рекламу Interstitial

            // OnGUI takes the same reset-and-load branch while play is stopped and the flag is
            // off, so this path can also run from there.
            AutoFade.LoadLevel(2, 0.3f, 0.1f, UnityEngine.Color.black);
		}
	}
	#endregion	// end method

	#region When Collider hit with Trrigger2D (Type Is Trigger)
	void OnTriggerEnter2D (Collider2D coll) 
	{
		//Start region COLLECT STAR
		if (coll.gameObject.tag == "star") 
		{
			starcount++;
			
			// The star is deactivated rather than destroyed and kept in
			// CollectionRoads.disposedstarts.
			CollectionRoads.disposedstarts.Add(coll.gameObject);
			
			coll.gameObject.SetActive(false);
		}
		//end region
		//Start region HIT WITH ENEMY = INCREASE SPEED!!!
		else if (coll.gameObject.tag == "enemy") 
		{
			// Each enemy trigger raises Move.speed by 0.5 for good.
			Move.speed+=0.5f;
			
			CollectionRoads.GenerateRoadTen();
		}
		//end region
	}
	#endregion // end method
	
	#region Trigger Colliders Car - Active and Disable
	/// <summary>
	/// Calls 0 and 1 must come as a pair. Calling 1 without a prior 0 sets Magnite.IsStarted to
	/// false, because CurrentMagniteStay is then false.
	/// </summary>
	public void SetActiveColliderCar(int i)
	{
		// Collider generation is turned off for both values of i. Only 1 turns it back on.
		CollectionRoads.GenerateCollider(false);
		
		
		//======================================
		if (i == 0) 
		{
			anim.SetInteger ("pos", 1);
			
			CurrentMagniteStay = Magnite.IsStarted;
			
			// если 0 - отключаем Магнит
			Magnite.IsStarted = false;
		}            
		//=======================================
		else if (i == 1) 
		{
			
			CollectionRoads.GenerateCollider(true);
			
			Magnite.IsStarted = CurrentMagniteStay;
			
			CurrentMagniteStay = false;
			
			anim.SetInteger ("pos", 2);
		}
		//================================================
	}
	#endregion

	#region Set normal rotation for object (player) 
	public void SetNormalRotation()
	{
		this.gameObject.transform.rotation = Quaternion.identity;
	}
	#endregion	// END REGION

	#region SHOW GUI

	private GameObject prefab;

	private bool IsInstantiatedThirdRepicBuf = false;


	#region GUI METHOD

	void OnGUI()
	{
		if (IsPlayingGame == false) 
		{
			if(Move.ThirdRepicBuf == true)
			{
				// The flag makes sure OnGUI, which runs several times a frame, creates only one
				// prefab per stop.
				if(IsInstantiatedThirdRepicBuf == false)
				{
					prefab = Instantiate (ThirdRepicBufPrefab) as GameObject;
					
					IsInstantiatedThirdRepicBuf = true;
				}
				
				// Screen.width is an int, so the division is integer. For width 1080, the 540×540
				// button sits at (360, 360).
				if (GUI.Button (new Rect(Screen.width / 2 - Screen.width / 3 / 2, Screen.width / 2 - Screen.width / 3 / 2 , Screen.width / 2, Screen.width / 2),string.Empty,StarScorStyle)) 
				{
					boomS.SetActive(false);
					
					IsPlayingGame = true;
					
					TempTimerForThirdRepicBuf = 0f;
					
					//Устанавливаем бафы с шансами из файла
					Move.SetBufWithPercentAppear();
					
					Move.ThirdRepicBuf = false;
					
					IsInstantiatedThirdRepicBuf = false;
					
					Destroy(prefab);
					
					// Resuming disables colliders and saves and stops Magnite. A later
					// SetActiveColliderCar(1) must restore them.
					SetActiveColliderCar(0);
					
					SetNormalRotation();
				}
			}
			else
			{
				Magnite.starts1.Clear();
				
				Move.SetNullValue();
				
			    AutoFade.LoadLevel(2, 0.3f, 0.1f, UnityEngine.Color.black);
			}
		} 
		else 
		{
			// For width 1080 each HUD box is about 317.6 by 158.8 pixels, one in the left corner
			// and one in the right.
			GUI.Button (new Rect (0, Screen.height / 80, Screen.width / 3.4f, Screen.width / 3.4f / 2), "Star\n" + starcount, StarScorStyle);
			
			GUI.Button (new Rect (Screen.width - Screen.width / 3.4f, Screen.height / 80, Screen.width / 3.4f, Screen.width / 3.4f / 2), "Score\n" + (int)score, StarScorStyle);
			
			if(activatedbufs.Count == 1)
			{
				ShowButtonOneBuf();
			}
			else if(activatedbufs.Count == 2)
			{
				ShowButtonTwoBuf();
			}
			else if(activatedbufs.Count == 3)
			{
				ShowButtonThreeBuf();
			}
		}
	}
	#endregion	// end region

	#region Show One,Two,Three Button with Bufs

	/// <summary>
	/// Icons are Screen.width/8 square. At width 1080 they are 135 pixels, and this one starts at x
	/// = 540 - 67 = 473.
	/// </summary>
	private void ShowButtonOneBuf()
	{
		GUI.Button(new Rect(Screen.width / 2 - Screen.width / 8 / 2, Screen.height / 40, Screen.width / 8, Screen.width / 8),string.Empty, style1);
	}

	private void ShowButtonTwoBuf()
	{
		GUI.Button(new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 40, Screen.width / 8, Screen.width / 8),string.Empty, style1);
		
		GUI.Button(new Rect(Screen.width / 2, Screen.height / 40, Screen.width / 8, Screen.width / 8),string.Empty, style2);
	}

	/// <summary>
	/// At width 1080, style1 is at x 473 in the centre, style2 at 607 to its right and style3 at
	/// 338 to its left.
	/// </summary>
	private void ShowButtonThreeBuf()
	{
		GUI.Button(new Rect(Screen.width / 2 - Screen.width / 8 / 2, Screen.height / 40, Screen.width / 8, Screen.width / 8),string.Empty, style1);
		
		GUI.Button(new Rect(Screen.width / 2 + Screen.width / 8 / 2, Screen.height / 40, Screen.width / 8, Screen.width / 8),string.Empty, style2);
		
		GUI.Button(new Rect(Screen.width / 2 - Screen.width / 8 / 2 - Screen.width / 8, Screen.height / 40, Screen.width / 8, Screen.width / 8),string.Empty, style3);
	}

	#endregion // END REGION

	#endregion // END REGION

}
