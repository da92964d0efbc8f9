using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Play button. In car selection it starts a run with the car shown, or opens the buy panel
/// for a car not yet bought; its "End" clip moves between the first menu and car selection.
/// </summary>
public class PlayScripts : MonoBehaviour {

	public static Animator anim;
	public GameObject SkillsTable;
	public GameObject CarTable;
	public GameObject RangButton;
	public GameObject BuyPanel;
	public GUIStyle ButtonStyle;

	void Start () {
		anim = gameObject.GetComponent<Animator>();
		ButtonStyle.fontSize = Screen.width / 15;
	}

	void OnGUI () {
		if(CarControllerScripts.StartCarSwipe && SkillScripts.Skills == 0 && !SkillScripts.BuyTable){
			if(GUI.Button(new Rect(Screen.width / 3f, Screen.height - Screen.width / 4, Screen.width / 3, Screen.width / 5), "Play", ButtonStyle)){
				if(SkillScripts.ActivatedCarListS[Swipe.NloInt] == 1){
					SkillScripts.CurrentNumberCar = Swipe.NloInt;
					// In SetPropertyCurrentCar's order; a skill's level is its chance out of 9.
					Move.buflist = new List<Buf>{
						SavedBuf(TypeBuf.FirstStarBuf, "ListStarBuy"),
						SavedBuf(TypeBuf.SecondMagniteBuf, "ListMagniteBuy"),
						SavedBuf(TypeBuf.ThirdRepocBuf, "ListRipBuy"),
						SavedBuf(TypeBuf.FourthDiubleBuf, "ListDoubleBuy")
					};
					Move.SetPropertyCurrentCar();
					AutoFade.LoadLevel(1, 0.3f, 0.1f, Color.black);
				}else{
					SkillScripts.BuySkills = false;
					Instantiate(BuyPanel);
				}
			}
		}
	}

	Buf SavedBuf(TypeBuf type, string key){
		int level = PlayerPrefs.GetInt(key);
		return new Buf(type, level > 0, level);
	}

	// AnimationEvent at the end of the "End" clip: from the first menu it opens car selection (the
	// button stays, moved down); from car selection it goes back to the first menu.
	void Void_End(){
		if(!CarControllerScripts.StartCarSwipe){
			Instantiate(SkillsTable);
			Instantiate(CarTable);
		}else{
			CarControllerScripts.StartCarSwipe = false;
			Instantiate(RangButton);
		}
		anim.SetBool("End", false);
	}
}
