/*
 * Shows a purchase panel that prices either a vehicle or the next level of a skill, and spends
 * gold when its on-screen button is pressed. Start chooses what to price from static state: if
 * SkillScripts.BuySkills is true it calls SkillIcon, which uses SkillScripts.Skills; otherwise it
 * calls NloIcon, which uses Swipe.NloInt. Both set the icon sprite, the price held in gold and the
 * button's text color. OnGUI draws the button while GUIStart is true. When the button is pressed
 * and the stored gold covers the price, it deducts the price, saves progress to PlayerPrefs,
 * reports an achievement and sets the Animator bool "SS". Start sets SkillScripts.BuyTable and
 * DestGo clears it.
 */
using UnityEngine;

public class BuyScript : MonoBehaviour {

public AudioClip coin;
	public GameObject Icon;
	private SpriteRenderer Render;
	/// <summary>
	/// Indices 0 to 3 hold the four skill icons and 4 to 7 the four vehicle icons, as picked by
	/// SkillIcon and NloIcon.
	/// </summary>
	public Sprite[] SpriteIcon;
	/// <summary>
	/// Style of the price button; Start scales its font to the screen, and NloIcon or SkillIcon
	/// colors its text.
	/// </summary>
	public GUIStyle ButtonBuy;
	
	public bool GUIStart;
	private Animator animBuy;
	/// <summary>
	/// Price shown on the button as "$ " + gold; vehicle purchases deduct this field, while skill
	/// purchases read the price from the skill arrays again.
	/// </summary>
	private int gold;
	// Use this for initialization
	
	void Start(){
	
		animBuy = gameObject.GetComponent<Animator>();
		// Font size follows screen width; for example, a screen 1080 pixels wide gives 72.
		ButtonBuy.fontSize = Screen.width / 15;
		SkillScripts.BuyTable = true;
		Render = Icon.GetComponent<SpriteRenderer>();
		// Skill mode wins whenever BuySkills is true; otherwise the vehicle selected by
		// Swipe.NloInt is priced.
		if(SkillScripts.BuySkills == false){
			NloIcon();
		}else{
			SkillIcon();
		}
	}
	
	void Update(){
		// Escape leaves skill mode and sets "SS" on the Animator, the same bool a completed
		// purchase sets.
		if(Input.GetKeyDown(KeyCode.Escape)){
			SkillScripts.BuySkills = false;
			animBuy.SetBool("SS", true);
		}
	}
	
	/// <summary>
	/// Maps Swipe.NloInt 1 to 4 onto ListCarBuy[0..3] and SpriteIcon[4..7]; any other value leaves
	/// sprite, price and color untouched, so gold stays 0. The text turns red when the price is at
	/// least the stored gold and green otherwise; for example, a price of 600 with 500 gold shows
	/// red.
	/// </summary>
	void NloIcon(){
		if(Swipe.NloInt == 1){
			Render.sprite = SpriteIcon[4];
			gold = SkillScripts.ListCarBuy[0];
			if(gold >= PlayerPrefs.GetInt("Gold")){
				ButtonBuy.normal.textColor = new Color32(255,0,0,255);
			}else{
				ButtonBuy.normal.textColor = new Color32(0,255,00,255);
			}
		}else if(Swipe.NloInt == 2){
			Render.sprite = SpriteIcon[5];
			gold = SkillScripts.ListCarBuy[1];
			if(gold >= PlayerPrefs.GetInt("Gold")){
				ButtonBuy.normal.textColor = new Color32(255,0,0,255);
			}else{
				ButtonBuy.normal.textColor = new Color32(0,255,00,255);
			}
		}else if(Swipe.NloInt == 3){
			// Same check as the other branches, run before the sprite and price are set.
			if(SkillScripts.ListCarBuy[2] >= PlayerPrefs.GetInt("Gold")){
				ButtonBuy.normal.textColor = new Color32(255,0,0,255);
			}else{
				ButtonBuy.normal.textColor = new Color32(0,255,00,255);
			}
			Render.sprite = SpriteIcon[6];
			gold = SkillScripts.ListCarBuy[2];
		}else if(Swipe.NloInt == 4){
			Render.sprite = SpriteIcon[7];
			gold = SkillScripts.ListCarBuy[3];
			if(gold >= PlayerPrefs.GetInt("Gold")){
				ButtonBuy.normal.textColor = new Color32(255,0,0,255);
			}else{
				ButtonBuy.normal.textColor = new Color32(0,255,00,255);
			}
		}
	}

/// <summary>
/// Reads the chosen skill's level from its PlayerPrefs key and uses it as the index into the
/// matching price array. At level 6 or above nothing is set, so the button keeps its previous color
/// and shows gold as 0.
/// </summary>
void SkillIcon(){
		if(SkillScripts.BuySkills == true){
			if(SkillScripts.Skills == 1){
				if(PlayerPrefs.GetInt("ListStarBuy") < 6){
					if(SkillScripts.ListStarBuy[PlayerPrefs.GetInt("ListStarBuy")] >= PlayerPrefs.GetInt("Gold")){
						ButtonBuy.normal.textColor = new Color32(255,0,0,255);
					}else{
						ButtonBuy.normal.textColor = new Color32(0,255,00,255);
					}
					Render.sprite = SpriteIcon[0];
					gold = SkillScripts.ListStarBuy[PlayerPrefs.GetInt("ListStarBuy")];
				}
			}else if(SkillScripts.Skills == 2){
				if(PlayerPrefs.GetInt("ListMagniteBuy") < 6){
					if(SkillScripts.ListMagniteBuy[PlayerPrefs.GetInt("ListMagniteBuy")] >= PlayerPrefs.GetInt("Gold")){
						ButtonBuy.normal.textColor = new Color32(255,0,0,255);
					}else{
						ButtonBuy.normal.textColor = new Color32(0,255,00,255);
					}
					Render.sprite = SpriteIcon[1];
					gold = SkillScripts.ListMagniteBuy[PlayerPrefs.GetInt("ListMagniteBuy")];
				}
			}else if(SkillScripts.Skills == 3){
				if(PlayerPrefs.GetInt("ListRipBuy") < 6){
					if(SkillScripts.ListRipBuy[PlayerPrefs.GetInt("ListRipBuy")] >= PlayerPrefs.GetInt("Gold")){
						ButtonBuy.normal.textColor = new Color32(255,0,0,255);
					}else{
						ButtonBuy.normal.textColor = new Color32(0,255,00,255);
					}
					Render.sprite = SpriteIcon[2];
					gold = SkillScripts.ListRipBuy[PlayerPrefs.GetInt("ListRipBuy")];
				}
			}else if(SkillScripts.Skills == 4){
				if(PlayerPrefs.GetInt("ListDoubleBuy") < 6){
					if(SkillScripts.ListDoubleBuy[PlayerPrefs.GetInt("ListDoubleBuy")] >= PlayerPrefs.GetInt("Gold")){
						ButtonBuy.normal.textColor = new Color32(255,0,0,255);
					}else{
						ButtonBuy.normal.textColor = new Color32(0,255,00,255);
					}
					Render.sprite = SpriteIcon[3];
					gold = SkillScripts.ListDoubleBuy[PlayerPrefs.GetInt("ListDoubleBuy")];
				}
			}
		}
	}
	
	void OnGUI(){
	 if(GUIStart == true){
		 // The button is a third of the screen width wide and a third as tall, centered
		 // horizontally and placed at height / 1.8. Screen.width / 2 is integer division. For
		 // example, 1080 x 1920 gives width 360, height 120, x 360 and y about 1067.
		 if(
			 GUI.Button(
				 new Rect(
					 Screen.width / 2f - (Screen.width / 2 / 1.5f) / 2,
					 Screen.height / 1.8f,
					 Screen.width / 2 / 1.5f,
					 Screen.width / 2 / 1.5f / 3
				 ),
				 "$ " + gold,
				ButtonBuy
			 )
		 ){
			// Skill mode is cleared on every press, whether or not a purchase goes through.
			SkillScripts.BuySkills = false;
			// The vehicle block runs only with no skill open, the skill block only with one open.
			if(SkillScripts.Skills == 0)
			if(Swipe.NloInt == 1){
				// Affordability is checked against the gold saved in PlayerPrefs, not
				// FirstMenu.Gold. A purchase unlocks vehicle NloInt in ActivatedCarListS and under
				// its Activ_N_car key. It then subtracts gold from FirstMenu.Gold and saves the
				// result as the stored gold; the achievement index is NloInt + 11.
				if(SkillScripts.ListCarBuy[0] <= PlayerPrefs.GetInt("Gold")){
					SkillScripts.ActivatedCarListS[1] = 1;
					PlayerPrefs.SetInt("Activ_1_car", 1);
					Swipe.SetActiveLock();					
					FirstMenu.Gold -= gold;
					AudioSource.PlayClipAtPoint(coin, Vector3.zero, 1f);
					RangScripts.ReportScoreAchievement(RangScripts.AchievementList[12]);	
					PlayerPrefs.SetInt("Gold", FirstMenu.Gold);
					animBuy.SetBool("SS", true);
				}
			}else if(Swipe.NloInt == 2){
				if(SkillScripts.ListCarBuy[1] <= PlayerPrefs.GetInt("Gold")){
					SkillScripts.ActivatedCarListS[2] = 1;
					PlayerPrefs.SetInt("Activ_2_car", 1);
					Swipe.SetActiveLock();					
					FirstMenu.Gold -= gold;
					AudioSource.PlayClipAtPoint(coin, Vector3.zero, 1f);
					RangScripts.ReportScoreAchievement(RangScripts.AchievementList[13]);	
					PlayerPrefs.SetInt("Gold", FirstMenu.Gold);
					animBuy.SetBool("SS", true);
				}
			}else if(Swipe.NloInt == 3){
				if(SkillScripts.ListCarBuy[2] <= PlayerPrefs.GetInt("Gold")){
					SkillScripts.ActivatedCarListS[3] = 1;
					PlayerPrefs.SetInt("Activ_3_car", 1);
					Swipe.SetActiveLock();
					FirstMenu.Gold -= gold;
					AudioSource.PlayClipAtPoint(coin, Vector3.zero, 1f);
					RangScripts.ReportScoreAchievement(RangScripts.AchievementList[14]);	
					PlayerPrefs.SetInt("Gold", FirstMenu.Gold);
					animBuy.SetBool("SS", true);
				}
			}else if(Swipe.NloInt == 4){
				if(SkillScripts.ListCarBuy[3] <= PlayerPrefs.GetInt("Gold")){
					SkillScripts.ActivatedCarListS[4] = 1;
					PlayerPrefs.SetInt("Activ_4_car", 1);
					Swipe.SetActiveLock();					 					
					FirstMenu.Gold -= gold;
					AudioSource.PlayClipAtPoint(coin, Vector3.zero, 1f);
					RangScripts.ReportScoreAchievement(RangScripts.AchievementList[15]);	
					PlayerPrefs.SetInt("Gold", FirstMenu.Gold);
					animBuy.SetBool("SS", true);
				}
			}
			
			// Skill levels run 0, 3, 4, 5, 6: the first purchase jumps straight to 3, each later
			// one adds 1, and nothing is bought at 6 or above. Achievements start at 0, 4, 8 and
			// 12 for the four skills, with an offset of the pre-purchase level minus 2. For
			// example, a star skill at level 4 reports AchievementList[2] and moves to level 5.
			if(SkillScripts.Skills == 1){
				if(SkillScripts.ListStarBuy[PlayerPrefs.GetInt("ListStarBuy")] <= PlayerPrefs.GetInt("Gold")){
					if(PlayerPrefs.GetInt("ListStarBuy") < 6){
						if(SkillScripts.ListStarBuy[PlayerPrefs.GetInt("ListStarBuy")] <= PlayerPrefs.GetInt("Gold")){
							FirstMenu.Gold -= SkillScripts.ListStarBuy[PlayerPrefs.GetInt("ListStarBuy")];
							AudioSource.PlayClipAtPoint(coin, Vector3.zero, 1f);
							PlayerPrefs.SetInt("Gold", FirstMenu.Gold);
							// The first purchase recolors only marker 0.
							if(PlayerPrefs.GetInt("ListStarBuy") == 0){
								PlayerPrefs.SetInt("ListStarBuy", PlayerPrefs.GetInt("ListStarBuy") + 3);
								SkillScripts.ListBuyLevelSpritesS[0].color = new Color32(0,175,125,255);
								RangScripts.ReportScoreAchievement(RangScripts.AchievementList[0]);	
							}else{
								RangScripts.ReportScoreAchievement(RangScripts.AchievementList[PlayerPrefs.GetInt("ListStarBuy") - 2]);	
								PlayerPrefs.SetInt("ListStarBuy", PlayerPrefs.GetInt("ListStarBuy") + 1);
								// Recolors the first level − 2 markers; after moving to level 5,
								// markers 0 to 2 change.
								for(int i=0; i<PlayerPrefs.GetInt("ListStarBuy") - 2; i++){
									SkillScripts.ListBuyLevelSpritesS[i].color = new Color32(0,175,125,255);
								}	
							}
							// Renderupdate turns red once the skill reaches the top level.
							if(PlayerPrefs.GetInt("ListStarBuy") >= 6){
								SkillScripts.Renderupdate.color = new Color32(255,0,0,255);
							}	
						animBuy.SetBool("SS", true);
						}
					}
				}
			}else if(SkillScripts.Skills == 2){
				// Same flow as the star skill, with achievement indices offset by 4.
				if(SkillScripts.ListMagniteBuy[PlayerPrefs.GetInt("ListMagniteBuy")] <= PlayerPrefs.GetInt("Gold")){
					if(PlayerPrefs.GetInt("ListMagniteBuy") < 6){
						
						if(SkillScripts.ListMagniteBuy[PlayerPrefs.GetInt("ListMagniteBuy")] <= PlayerPrefs.GetInt("Gold")){
							FirstMenu.Gold -= SkillScripts.ListMagniteBuy[PlayerPrefs.GetInt("ListMagniteBuy")];
							AudioSource.PlayClipAtPoint(coin, Vector3.zero, 1f);
							PlayerPrefs.SetInt("Gold", FirstMenu.Gold);
							if(PlayerPrefs.GetInt("ListMagniteBuy") == 0){
								PlayerPrefs.SetInt("ListMagniteBuy", PlayerPrefs.GetInt("ListMagniteBuy") + 3);
								SkillScripts.ListBuyLevelSpritesS[0].color = new Color32(0,175,125,255);
								RangScripts.ReportScoreAchievement(RangScripts.AchievementList[4]);	
							}else{

								RangScripts.ReportScoreAchievement(RangScripts.AchievementList[4 + PlayerPrefs.GetInt("ListMagniteBuy") - 2]);	
								
								PlayerPrefs.SetInt("ListMagniteBuy", PlayerPrefs.GetInt("ListMagniteBuy") + 1);
								for(int i=0; i<PlayerPrefs.GetInt("ListMagniteBuy") - 2; i++){
									SkillScripts.ListBuyLevelSpritesS[i].color = new Color32(0,175,125,255);
								}				
							}
							if(PlayerPrefs.GetInt("ListMagniteBuy") >= 6){
								SkillScripts.Renderupdate.color = new Color32(255,0,0,255);
							}
						animBuy.SetBool("SS", true);
						}
					}
				}
			}else if(SkillScripts.Skills == 3){
				// Same flow, with achievement indices offset by 8.
				if(SkillScripts.ListRipBuy[PlayerPrefs.GetInt("ListRipBuy")] <= PlayerPrefs.GetInt("Gold")){
					if(PlayerPrefs.GetInt("ListRipBuy") < 6){
						if(SkillScripts.ListRipBuy[PlayerPrefs.GetInt("ListRipBuy")] <= PlayerPrefs.GetInt("Gold")){
							FirstMenu.Gold -= SkillScripts.ListRipBuy[PlayerPrefs.GetInt("ListRipBuy")];
							AudioSource.PlayClipAtPoint(coin, Vector3.zero, 1f);
							PlayerPrefs.SetInt("Gold", FirstMenu.Gold);
							if(PlayerPrefs.GetInt("ListRipBuy") == 0){
								PlayerPrefs.SetInt("ListRipBuy", PlayerPrefs.GetInt("ListRipBuy") + 3);
								SkillScripts.ListBuyLevelSpritesS[0].color = new Color32(0,175,125,255);
								RangScripts.ReportScoreAchievement(RangScripts.AchievementList[8]);	
							}else{
								RangScripts.ReportScoreAchievement(RangScripts.AchievementList[8 + PlayerPrefs.GetInt("ListRipBuy") - 2]);	
																
								PlayerPrefs.SetInt("ListRipBuy", PlayerPrefs.GetInt("ListRipBuy") + 1);
								for(int i=0; i<PlayerPrefs.GetInt("ListRipBuy") - 2; i++){
									SkillScripts.ListBuyLevelSpritesS[i].color = new Color32(0,175,125,255);
								}				
							}
							if(PlayerPrefs.GetInt("ListRipBuy") >= 6){
								SkillScripts.Renderupdate.color = new Color32(255,0,0,255);
							}		
						animBuy.SetBool("SS", true);	
						}
					}
				}
			}else if(SkillScripts.Skills == 4){
				// Same flow, with achievement indices offset by 12.
				if(SkillScripts.ListDoubleBuy[PlayerPrefs.GetInt("ListDoubleBuy")] <= PlayerPrefs.GetInt("Gold")){
					if(PlayerPrefs.GetInt("ListDoubleBuy") < 6){
						if(SkillScripts.ListDoubleBuy[PlayerPrefs.GetInt("ListDoubleBuy")] <= PlayerPrefs.GetInt("Gold")){
							FirstMenu.Gold -= SkillScripts.ListDoubleBuy[PlayerPrefs.GetInt("ListDoubleBuy")];
							AudioSource.PlayClipAtPoint(coin, Vector3.zero, 1f);
							PlayerPrefs.SetInt("Gold", FirstMenu.Gold);
							if(PlayerPrefs.GetInt("ListDoubleBuy") == 0){
								PlayerPrefs.SetInt("ListDoubleBuy", PlayerPrefs.GetInt("ListDoubleBuy") + 3);
								SkillScripts.ListBuyLevelSpritesS[0].color = new Color32(0,175,125,255);
								RangScripts.ReportScoreAchievement(RangScripts.AchievementList[12]);	
							}else{
								RangScripts.ReportScoreAchievement(RangScripts.AchievementList[12 + PlayerPrefs.GetInt("ListDoubleBuy") - 2]);	
								
								PlayerPrefs.SetInt("ListDoubleBuy", PlayerPrefs.GetInt("ListDoubleBuy") + 1);
								for(int i=0; i<PlayerPrefs.GetInt("ListDoubleBuy") - 2; i++){
									SkillScripts.ListBuyLevelSpritesS[i].color = new Color32(0,175,125,255);
								}				
							}
							if(PlayerPrefs.GetInt("ListDoubleBuy") >= 6){
								SkillScripts.Renderupdate.color = new Color32(255,0,0,255);
							}
						animBuy.SetBool("SS", true);
						}
					}
				}
			}
				
		 }
	 }
	}
	
	/// <summary>
	/// Destroys the panel and clears the BuyTable flag that Start set; Destroy takes effect after
	/// the current frame update, so the flag line still runs.
	/// </summary>
	void DestGo(){
		Destroy(gameObject);
		SkillScripts.BuyTable = false;
	}

}
