using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// One level: tapping the ball starts a five-second timer, and the level must be solved by tapping
/// the CD before it runs out.
/// </summary>
public class Stage21Play : MonoBehaviour {


	public GameObject ControlBlocker;
	public GameObject ClearPanel;
	public GameObject FailPanel;




	public  GameObject Set2;
	public GameObject Ball;
	public GameObject Hero1;
	public GameObject Hero2;
	public GameObject Back1;
	public GameObject Back2;
	public GameObject Dog1;
	public GameObject Dog2;

	/// <summary>
	/// Timer state: zero means stopped, and any positive value counts up every frame.
	/// </summary>
	private float timer=0;

	static private int stage = 21;

	void Update () {
		// The timer only advances once ClickJimBall has made it positive, so it stays idle until
		// then.
		timer+=(timer>0)?Time.deltaTime:0;
		// Past five seconds the scene is reset to its first backdrop and the failure runs. The
		// timer goes back to zero first so this fires only once.
		if(timer>5){
			timer=0;
			Back2.SetActive(false);
			Back1.SetActive(true);
			Set2.SetActive(false);
			Hero1.SetActive(false);
			Hero2.SetActive(true);
			StartCoroutine(FailGame());
		}
	}

	IEnumerator FailGame(){
		ControlBlocker.SetActive(true);	
		yield return new WaitForSeconds(1f);
		ControlBlocker.SetActive(false);	
		FailStage();
	}

	public void ClickJimBall(){
		// A small positive value, not zero, so that Update starts counting from here.
		timer=0.1f;
		Back1.SetActive(false);
		Back2.SetActive(true);
		Ball.SetActive(false);
		Hero1.SetActive(true);
		Set2.SetActive(true);
	}

	public void ClickFail(){
		// Every tap that ends the level stops the timer, so the timeout cannot show a second panel
		// afterwards.
		timer=0;
		FailStage();
	}

	public void ClickDog(){
		timer=0;
		StartCoroutine(ClickDogR());

	}


	IEnumerator ClickDogR(){
		ControlBlocker.SetActive(true);	
		Dog1.SetActive(false);
		Dog2.SetActive(true);				
		yield return new WaitForSeconds(1.5f);
		ControlBlocker.SetActive(false);	
		FailStage();
	}

	public void ClickCD(){
		timer=0;
		ClearStage();
	}




	public void ClearStage(){
		if(PlayerPrefs.GetInt("clear_stage",0)<stage){
			PlayerPrefs.SetInt("clear_stage",stage);
		}
		ClearPanel.SetActive(true);		
	}

	public void FailStage(){		
		FailPanel.SetActive(true);		
	}
}
