/*
 * Runs a menu's intro effects and a pop-up's show and hide sequence. On start it springs the first
 * menu button in from zero scale, drops the second in from above after a second, and starts two
 * endless star-blinking loops in which each fade coroutine starts its partner when done.
 * OnEntryAnimation sets the shared menu state to None while it fades the background in and pops
 * each object in turn, then sets the state it was given.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuPopUpEffects : MonoBehaviour {
	public GameObject BG_Panel;
	public GameObject[] PopUpObjects;
	public GameObject[] MenuButtons;
	public Image[] title;
	public Image[] stars, stars2;


	/// <summary>
	/// Stars go fully transparent at once (duration 0), so each first blink fades in from
	/// invisible.
	/// </summary>
	void Awake(){
		foreach (Image star in stars) {
			star.CrossFadeAlpha (0,0,false);
		}
		foreach (Image star in stars2) {
			star.CrossFadeAlpha (0,0,false);
		}//foreach
	}

	// Use this for initialization
	void Start () {
		
		Invoke ("ButtonsTwn", 0.4f);
		StartCoroutine ("CarFade");
		StartCoroutine ("CarFade2");
		iTween.ScaleFrom(MenuButtons[0].gameObject, iTween.Hash(
			"x", 0,
			"y",0,
			"time", 1,
			"easeType", iTween.EaseType.spring));	//Car
		iTween.MoveFrom(MenuButtons[1].gameObject, iTween.Hash(
			"y", 1000,
			"time", .5f,
			"delay", 1,
			"easeType", iTween.EaseType.linear));	
	}//Start()

	void ButtonsTwn(){
		for (int i = 0; i < MenuButtons.Length; i++) {
		}//for()

	}//ButtonsTwn()

	/// <summary>
	/// CarFade and CarFade0 restart each other forever: a 1.1 s wait and 1 s fade in, then a 1 s
	/// wait and 1 s fade out, about 2.1 s per cycle. The stars2 pair runs on about 1.8 s, so the
	/// two sets drift apart.
	/// </summary>
	IEnumerator CarFade(){
		
		yield return new WaitForSeconds (1.1f);
		MenuButtons[0].GetComponent<Animator>().enabled = true;
		foreach (Image star in stars) {
			star.CrossFadeAlpha (1,1,false);
		}//foreach
		StartCoroutine ("CarFade0");
	}//CarFade()

	IEnumerator CarFade0(){
		
		yield return new WaitForSeconds (1f);
		foreach (Image star in stars) {
			star.CrossFadeAlpha (0,1,false);
		}//foreach
		StartCoroutine ("CarFade");
	}//CarFade0()

	IEnumerator CarFade2(){
		
		yield return new WaitForSeconds (1f);
		foreach (Image star in stars2) {
			star.CrossFadeAlpha (1,0.8f,false);
		}//foreach
		StartCoroutine ("CarFade01");
	}//CarFade2()

	IEnumerator CarFade01(){
		
		yield return new WaitForSeconds (0.8f);
		foreach (Image star in stars2) {
			star.CrossFadeAlpha (0,1,false);
		}//foreach
		StartCoroutine ("CarFade2");

	}//CarFade01()
			
	/// <summary>
	/// Called on each iTween update with an alpha from 0 to 1, keeping the colour white.
	/// </summary>
	public void OnPanelFade(float val)	{
		BG_Panel.GetComponent<Image>().color = new Color(1,1,1,val);
	}

	//	BUILD UP POPUP: These functions builds up pop-up

	public IEnumerator OnEntryAnimation(e_MenuState nextState, float _delay) {
		StaticVariables.enum_MenuState = e_MenuState.None;
		
		// Scaled to zero before the delay so nothing shows while waiting.
		for(int i=0;i<PopUpObjects.Length;i++)
			PopUpObjects[i].transform.localScale = Vector3.zero;

		if(BG_Panel)
			BG_Panel.GetComponent<Image>().color = new Color(1,1,1,0);
		
		yield return new WaitForSeconds(_delay);
		transform.localPosition = Vector3.zero;
		
		if(BG_Panel)
			iTween.ValueTo(BG_Panel, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "onupdatetarget", gameObject, "onupdate", "OnPanelFade"));	
		
		// Each object starts 0.25 s after the previous one; with three objects the state is set
		// 0.75 + 0.35 = 1.1 s after the delay.
		for(int i=0;i<PopUpObjects.Length;i++)
		{
			iTween.ScaleTo(PopUpObjects[i], iTween.Hash( 
			    "Scale", Vector3.one,          
			    "time", 1f,          
			    "easetype", iTween.EaseType.easeOutElastic));            
			
			yield return new WaitForSeconds(0.25f);
		}	//for()
		
		yield return new WaitForSeconds(0.35f);
		StaticVariables.enum_MenuState = nextState;
					
	}	//	OnEntryAnimation()
	
	//	REVERSE BUILD UP POPUP: These functions hide the pop-up
	public IEnumerator OnExitAnimation(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		
		for(int i=PopUpObjects.Length - 1;i>=0;i--) 
		{  
			yield return new WaitForSeconds(0.05f);
		}
		
		
		if(BG_Panel)
		{
			yield return new WaitForSeconds(0.35f);
		}
		// Deactivating also stops any coroutines still running on this object.
		gameObject.SetActive(false);
	}	//	OnExitAnimation
	
}
