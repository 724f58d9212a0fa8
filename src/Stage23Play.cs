/*
 * Tracks a five-ball collection puzzle: each of four balls is picked from the scene with
 * ClickBallN, which fills an inventory slot, and placed with UseBallN, which counts it; the fifth
 * comes from the father's dialogue sequence. BallCheck runs after every count and reveals the CD
 * once ball_count reaches five, and ClickCD then clears the stage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Stage23Play : MonoBehaviour {
	public GameObject ControlBlocker;
	public GameObject ClearPanel;
	public GameObject FailPanel;

	public GameObject Ball1;
	public GameObject Ball2;
	public GameObject Ball3;
	public GameObject Ball4;
	public GameObject Ball5;
	public GameObject GetBall1;
	public GameObject GetBall2;
	public GameObject GetBall3;
	public GameObject GetBall4;
	public GameObject SlotBall1;
	public GameObject SlotBall2;
	public GameObject SlotBall3;
	public GameObject SlotBall4;
	public GameObject UBall1;
	public GameObject UBall2;
	public GameObject UBall3;
	public GameObject UBall4;
	public GameObject Father1;
	public GameObject Father2;
	public GameObject Chat1;
	public GameObject Chat2;
	public GameObject Hero;
	public GameObject Window;
	public GameObject OpenWindow;
	
	public GameObject CD;

	/// <summary>
	/// Raised by each UseBall1 to UseBall4 call and once at the end of ClickFatherR; BallCheck
	/// compares it with 5.
	/// </summary>
	private int ball_count=0;
	static private int stage = 23;

	public void ClickCD(){
		ClearStage();
	}

	void BallCheck(){
		if(ball_count>=5){
			CD.SetActive(true);
		}
	}

	public void ClickBall1(){
		Ball1.SetActive(false);
		GetBall1.SetActive(true);
		SlotBall1.SetActive(true);
	}

	public void UseBall1(){
		ball_count++;
		UBall1.SetActive(true);
		BallCheck();
	}

	public void ClickBall2(){
		Ball2.SetActive(false);
		GetBall2.SetActive(true);
		SlotBall2.SetActive(true);
	}

	public void UseBall2(){
		ball_count++;
		UBall2.SetActive(true);
		BallCheck();
	}

	public void ClickBall3(){
		Ball3.SetActive(false);
		GetBall3.SetActive(true);
		SlotBall3.SetActive(true);
	}

	public void UseBall3(){
		ball_count++;
		UBall3.SetActive(true);
		BallCheck();
	}

	public void ClickBall4(){
		Ball4.SetActive(false);
		GetBall4.SetActive(true);
		SlotBall4.SetActive(true);
	}

	public void UseBall4(){
		ball_count++;
		UBall4.SetActive(true);
		BallCheck();		
	}

	public void ClickFather(){		
		// Once Ball5 is showing, the father no longer responds, so his sequence cannot start again
		// while that ball is out.
		if( !Ball5.activeSelf) StartCoroutine(ClickFatherR());
	}

	/// <summary>
	/// Blocks input for about four seconds while the father and two chat bubbles appear in turn,
	/// then reveals the hero and Ball5, restores the father and counts that ball.
	/// </summary>
	IEnumerator ClickFatherR(){
		ControlBlocker.SetActive(true);	

		Father1.SetActive(false);
		Father2.SetActive(true);
		yield return new WaitForSeconds(1f);
		Chat1.SetActive(true);
		yield return new WaitForSeconds(1f);
		Chat2.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		Hero.SetActive(true);
		Ball5.SetActive(true);
		yield return new WaitForSeconds(1f);

		Chat1.SetActive(false);
		Chat2.SetActive(false);
		Father2.SetActive(false);
		Father1.SetActive(true);
		
		ControlBlocker.SetActive(false);	
		ball_count++;
		BallCheck();
	}

	public void ClickWindow(){
		Window.SetActive(false);
		OpenWindow.SetActive(true);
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
