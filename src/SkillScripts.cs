using UnityEngine;

/// <summary>
/// The shop in car selection: the prices, the cars bought, and the four skills. With no skill open
/// its buttons open one; with a skill open its upgrade button opens the buy panel for the next level.
/// </summary>
public class SkillScripts : MonoBehaviour {

	// Prices of cars 1 to 4.
	public static int[] ListCarBuy = {100, 200, 400, 800};
	// Skill prices by level: levels 0, 3, 4 and 5 are charged; 6 is the top.
	public static int[] ListStarBuy = {10, 0, 0, 20, 40, 80, 0};
	public static int[] ListMagniteBuy = {15, 0, 0, 30, 60, 120, 0};
	public static int[] ListRipBuy = {20, 0, 0, 40, 80, 160, 0};
	public static int[] ListDoubleBuy = {25, 0, 0, 50, 100, 200, 0};
	// 1 for each car bought; car 0 is always there.
	public static int[] ActivatedCarListS = {1, 0, 0, 0, 0};
	public static int CurrentNumberCar;
	// The open skill: 0 none, 1 star, 2 magnet, 3 rip, 4 x2.
	public static int Skills;
	// The buy panel is open.
	public static bool BuyTable;
	// The buy panel sells a skill level, not a car.
	public static bool BuySkills;
	public static SpriteRenderer[] ListBuyLevelSpritesS;
	public static SpriteRenderer Renderupdate;
	public static Animator anim;

	public SpriteRenderer[] ListBuyLevelSprites;
	public SpriteRenderer UpdateButton;
	public GameObject BuyPanel;
	public GUIStyle ButtonStyle;

	private string[] SkillNames = {"star", "magnet", "rip", "x2"};
	private string[] SkillLevels = {"ListStarBuy", "ListMagniteBuy", "ListRipBuy", "ListDoubleBuy"};

	void Start () {
		anim = gameObject.GetComponent<Animator>();
		ListBuyLevelSpritesS = ListBuyLevelSprites;
		Renderupdate = UpdateButton;
		ButtonStyle.fontSize = Screen.width / 15;
		FirstMenu.GoldBool = true;
		for(int i=1; i<ActivatedCarListS.Length; i++){
			ActivatedCarListS[i] = PlayerPrefs.GetInt("Activ_" + i + "_car");
		}
	}

	void OnGUI () {
		if(BuyTable){
			return;
		}
		if(Skills == 0){
			for(int i=0; i<SkillNames.Length; i++){
				if(GUI.Button(new Rect(i * Screen.width / 4, Screen.height / 1.5f, Screen.width / 4, Screen.width / 4), SkillNames[i], ButtonStyle)){
					OpenSkill(i + 1);
				}
			}
		}else if(GUI.Button(new Rect(Screen.width / 4, Screen.height / 1.5f, Screen.width / 2, Screen.width / 4), "Upgrade", ButtonStyle)){
			BuySkills = true;
			Instantiate(BuyPanel);
		}
	}

	/// <summary>
	/// Lights the pips as BuyScript does: level − 2 of them from level 3 on; red at level 6.
	/// </summary>
	void OpenSkill(int skill){
		Skills = skill;
		anim.SetBool(SkillNames[skill - 1], true);
		int level = PlayerPrefs.GetInt(SkillLevels[skill - 1]);
		for(int i=0; i<ListBuyLevelSpritesS.Length; i++){
			ListBuyLevelSpritesS[i].color = i < level - 2 ? new Color32(0,175,125,255) : new Color32(255,255,255,255);
		}
		Renderupdate.color = level >= 6 ? new Color32(255,0,0,255) : new Color32(255,255,255,255);
	}

	// AnimationEvent at the end of the "End" clip.
	void Void_Dest(){
		FirstMenu.GoldBool = false;
		Skills = 0;
		Destroy(gameObject);
	}
}
