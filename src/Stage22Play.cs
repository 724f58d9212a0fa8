/*
 * Runs two puzzle scenes with one script: Start picks stage 22 or 25 from the active scene's name,
 * and the scene's buttons call either the plain handlers or the Stage25 ones. In both, ClickTail1
 * must swap in the second tail before a body click works; otherwise the body click fails the stage
 * after a one-second block. Stage 25 adds a rainbow that Update shows after three seconds of
 * running water, and its CD click clears only while the rainbow is up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Stage22Play : MonoBehaviour {


	public GameObject ControlBlocker;
	public GameObject ClearPanel;
	public GameObject FailPanel;

	public  GameObject Sister1;
	public  GameObject CDCover;
	public GameObject CD;
	public GameObject SBody;
	public GameObject STail1;
	public GameObject STail2;
	public GameObject STail3;
	public GameObject Water;
	public GameObject Hero;


	public GameObject GamePanel;

	//stage25
	public  GameObject Stage25Rainbow;
	public  GameObject Stage25Hero2;
	public  GameObject Stage25Hero3;
	private float rainbow_timer=0;
	private bool is_rainbow_timing=false;

	/// <summary>
	/// Static and set again by Start, so ClearStage saves the stage number chosen for the loaded
	/// scene.
	/// </summary>
	static private int stage = 22;
	// Use this for initialization
	void Start () {
		// Any scene whose name starts with Stage25 records progress as 25; all others record 22.
		if(SceneManager.GetActiveScene().name.StartsWith("Stage25")){
			stage=25;
		}else{
			stage=22;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// rainbow_timer keeps counting while is_rainbow_timing is true. The rainbow shows once it
		// reaches three seconds.
		if(is_rainbow_timing){rainbow_timer+=Time.deltaTime;}
		// is_rainbow_timing is cleared here but rainbow_timer is not, so rainbow_timer stays at 3
		// or more until Stage25ClickSBody resets it.
		if(rainbow_timer>=3f){
			Stage25Rainbow.SetActive(true);
			is_rainbow_timing=false;
		}
	}
	


	IEnumerator HeroR(){
		ControlBlocker.SetActive(true);	
		yield return new WaitForSeconds(1f	);
		ControlBlocker.SetActive(false);	
		FailStage();
	}


	public void ClickSister(){
		Sister1.SetActive(false);
		StartCoroutine(ClickSisterR());
	}

	IEnumerator ClickSisterR(){
		ControlBlocker.SetActive(true);	
		yield return new WaitForSeconds(1f	);
		FailStage();
		ControlBlocker.SetActive(false);	
	}

	public void ClickCD(){
		CD.SetActive(false);
		ClearStage();
	}


	public void ClickSBody(){
		if(STail2.activeSelf==true){			
			Water.SetActive(Water.activeSelf==false);
 			CDCover.SetActive(false);
			CD.SetActive(true);
		}else{			
			STail1.SetActive(false);
			STail3.SetActive(true);
			StartCoroutine(Tail3R());
		}
	}

	IEnumerator Tail3R(){
		ControlBlocker.SetActive(true);	
		yield return new WaitForSeconds(1f	);
		ControlBlocker.SetActive(false);	
		FailStage();
	}

	public void ClickTail1(){
		STail1.SetActive(false);
		STail2.SetActive(true);
	}


	public void Stage25ClickSBody(){
		if(STail2.activeSelf==true){			
			Water.SetActive(Water.activeSelf==false);
			// Each click flips the timing flag; turning it off zeroes rainbow_timer, so the three
			// seconds must run unbroken.
			is_rainbow_timing=!is_rainbow_timing;
			if(is_rainbow_timing==false)rainbow_timer=0;
		}else{			
			STail1.SetActive(false);
			STail3.SetActive(true);
			StartCoroutine(Tail3R());
		}
	}

	//stage 25
	public void Stage25ClickCD(){

		// Without the rainbow, Hero2 fades in and out over two seconds and play goes on; with it,
		// the clear sequence runs.
		if(Stage25Rainbow.activeSelf){			
			Stage25Hero3.SetActive(true);
			StartCoroutine(Stage25ClearR());
		}else{
			Stage25Hero2.SetActive(true);
			StartCoroutine(Stage25Hero2R());
		}
	}

	//stage 25
	IEnumerator Stage25Hero2R(){
		ControlBlocker.SetActive(true);	
		TweenAlpha.Begin(Stage25Hero2, 0.5f,1f);
		Stage25Hero2.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		TweenAlpha.Begin(Stage25Hero2, 0.5f,0f);									
		yield return new WaitForSeconds(0.5f);
		ControlBlocker.SetActive(false);	
		Stage25Hero2.SetActive(false);
	}

	//stage 25
	IEnumerator Stage25ClearR(){
		ControlBlocker.SetActive(true);	
		yield return new WaitForSeconds(1f);
		CD.SetActive(false);		
		yield return new WaitForSeconds(0.5f);
		ControlBlocker.SetActive(false);	
		ClearStage();
	}


	public void ClearStage(){
		// clear_stage keeps the highest stage cleared so far: with 23 saved, clearing 22 leaves it
		// at 23.
		if(PlayerPrefs.GetInt("clear_stage",0)<stage){
			PlayerPrefs.SetInt("clear_stage",stage);
		}
		ClearPanel.SetActive(true);		
	}

	public void FailStage(){		
		FailPanel.SetActive(true);		
	}
}
