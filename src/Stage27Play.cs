/*
 * Runs a dinner-table puzzle built on shown and hidden objects. ClickSister replaces the sister
 * with a version offering three choices: S1 shows a fake that fails when clicked, S2 fails after a
 * short scene, and S3 brings out a dog that fails when clicked. ClickTable plays the father's
 * scene and then brings out Sister2 with the special cup, whose click reveals the CD that clears
 * the stage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Stage27Play : MonoBehaviour {


	public GameObject ControlBlocker;
	public GameObject ClearPanel;
	public GameObject FailPanel;


	public GameObject Table1, Table2, Father, Chat1, Chat2;
	public GameObject Sister1, Sister2, Sister3, Sister3Arm, Dog, Fake, CD;
	public  GameObject FailDog, FailSister;
	public GameObject Cup;
	public  GameObject SpecialCup;
	public GameObject S1, S2, S3;



	static private int stage = 27;
	public void ClickTable(){
		// Once Sister2 is showing, the table sequence has already finished, so further clicks are
		// ignored.
		if(Sister2.activeSelf==true)return;
		StartCoroutine(ClickTableR());
	}


	IEnumerator ClickTableR(){
		ControlBlocker.SetActive(true);	

		Table1.SetActive(false);
		Table2.SetActive(true); Father.SetActive(true);
		yield return new WaitForSeconds(1f);
		Chat1.SetActive(true);
		yield return new WaitForSeconds(1f);
		Chat2.SetActive(true);
		yield return new WaitForSeconds(1f);
		Table2.SetActive(false); Father.SetActive(false);Chat1.SetActive(false); Chat2.SetActive(false);
		Table1.SetActive(true); 
		yield return new WaitForSeconds(1f);

		// If the three choices are still open when the father leaves, they are closed and the
		// sister and cup go back to their first state before Sister2 appears.
		if(Sister3.activeSelf==true){
			S1.SetActive(false);			S2.SetActive(false);			S3.SetActive(false);
			Cup.SetActive(true);
			Sister3.SetActive(false);Sister3Arm.SetActive(false);Sister1.SetActive(true);
			yield return new WaitForSeconds(1f);
		}
		Sister2.SetActive(true);
		SpecialCup.SetActive(true);

		yield return new WaitForSeconds(1f);
		// Sister1 and the plain cup are hidden a second after Sister2 and SpecialCup appear,
		// leaving only the new pair.
		Sister1.SetActive(false); Cup.SetActive(false);

		ControlBlocker.SetActive(false);	
	}

	public void ClickSister(){
		Sister1.SetActive(false);
		Sister3.SetActive(true);	Sister3Arm.SetActive(true);	Cup.SetActive(false);
		S1.SetActive(true);			S2.SetActive(true);			S3.SetActive(true);
	}

	public void ClickS1(){
		S1.SetActive(false);		S2.SetActive(false);		S3.SetActive(false);
		Fake.SetActive(true);
	}
	public void ClickS2(){
		S1.SetActive(false);		S2.SetActive(false);		S3.SetActive(false);
		StartCoroutine(S2R());
	}

	IEnumerator S2R(){
		ControlBlocker.SetActive(true);	
		Sister3.SetActive(false);Sister3Arm.SetActive(false);
		FailSister.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		ControlBlocker.SetActive(false);	
		FailStage();
	} 
	
	public void ClickS3(){
		S1.SetActive(false);		S2.SetActive(false);		S3.SetActive(false);
		Dog.SetActive(true);
	}


	public void ClickFail(){		
		Fake.SetActive(false);	
		FailStage();	
	}

	public void ClickDog(){
		StartCoroutine(ClickDogR());
	}

	IEnumerator ClickDogR(){
		ControlBlocker.SetActive(true);	
		Dog.SetActive(false);
		FailDog.SetActive(true);		
		yield return new WaitForSeconds(1.5f);
		ControlBlocker.SetActive(false);	
		FailStage();
	}


	public void ClickSpecialCup(){
		SpecialCup.SetActive(false);
		CD.SetActive(true);
	}

	public void ClickCD(){
		CD.SetActive(false);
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
