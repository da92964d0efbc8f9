using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Car selection: a horizontal swipe shows the next or previous of the five cars, with the lock
/// over a car not yet bought.
/// </summary>
public class Swipe : MonoBehaviour {

	public static int NloInt;
	public static bool FirstAnimation;
	private static GameObject LockS;
	public GameObject Lock;
	public SpriteRenderer render;
	public List<Sprite> ListSpriteCar = new List<Sprite>();
	private bool IsSwiped;

	void Start () {
		LockS = Lock;
	}

	void Update () {
		if(!FirstAnimation){
			ShowCar();
			FirstAnimation = true;
		}
		if(CarControllerScripts.StartCarSwipe && SkillScripts.Skills == 0 && !SkillScripts.BuyTable && Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			// One step a swipe: the finger must lift before the next.
			if(touch.phase == TouchPhase.Moved && !IsSwiped && Mathf.Abs(touch.deltaPosition.x) > Mathf.Abs(touch.deltaPosition.y)){
				IsSwiped = true;
				if(touch.deltaPosition.x < 0 && NloInt < 4){
					NloInt++;
				}else if(touch.deltaPosition.x > 0 && NloInt > 0){
					NloInt--;
				}
				ShowCar();
			}
			if(touch.phase == TouchPhase.Ended){
				IsSwiped = false;
			}
		}
	}

	void ShowCar(){
		render.sprite = ListSpriteCar[NloInt];
		SetActiveLock();
	}

	public static void SetActiveLock(){
		LockS.SetActive(SkillScripts.ActivatedCarListS[NloInt] == 0);
	}
}
