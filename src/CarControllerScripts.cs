/*
 * Publishes this object's Animator statically; its methods set StartCarSwipe, or clear
 * Swipe.FirstAnimation and destroy the object.
 */
using UnityEngine;

public class CarControllerScripts : MonoBehaviour {

	public static bool StartCarSwipe;
	public static Animator anim;
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
	}
	
	void Void_CarController (){
	StartCarSwipe = true;
	}
	void Void_Dest(){
	Swipe.FirstAnimation = false;
	Destroy(gameObject);
	}
}
