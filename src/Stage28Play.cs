/*
 * Runs a four-button sound lock: each ClickLockN plays its sound and flashes its image for half a
 * second, then moves the last_lock state. Pressing 3, 1, 4, 2 in that order calls OpenLock, which
 * shows the CD that clears the stage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Stage28Play : MonoBehaviour {


	public GameObject ControlBlocker;
	public GameObject ClearPanel;
	public GameObject FailPanel;
	/// <summary>
	/// Trace: starting from 0, Lock3 sets 3, Lock1 sets 1, Lock4 sets 4, and Lock2 opens; any other
	/// press resets it to 0, even Lock3 partway through.
	/// </summary>
	private int last_lock=0;

	public AudioSource S1,S2,S3,S4;


	public GameObject Door, Lock1, Lock2, Lock3, Lock4, Open;
	public GameObject CD;


	static private int stage = 28;



	public void ClickCD(){
		ClearStage();
	}

	public void ClickLock1(){
		StartCoroutine(ClickLock1R());
	}

	IEnumerator ClickLock1R(){
		ControlBlocker.SetActive(true);	
		Lock1.SetActive(true);
		S1.Play();
		yield return new WaitForSeconds(0.5f);
		Lock1.SetActive(false);
		ControlBlocker.SetActive(false);
		
		// The state changes only after the half-second wait, while ControlBlocker has held off
		// other presses.
		if(last_lock==3)last_lock=1;
		else last_lock=0;
	}

	public void ClickLock2(){
		StartCoroutine(ClickLock2R());
	}
	IEnumerator ClickLock2R(){
		ControlBlocker.SetActive(true);	
		Lock2.SetActive(true);		
		S2.Play();
		yield return new WaitForSeconds(0.5f);
		Lock2.SetActive(false);
		ControlBlocker.SetActive(false);
		
		if(last_lock==4)OpenLock();
		else last_lock=0;
		
	}

	public void ClickLock3(){
		StartCoroutine(ClickLock3R());
	}
	IEnumerator ClickLock3R(){
		ControlBlocker.SetActive(true);	
		Lock3.SetActive(true);
		S3.Play();
		yield return new WaitForSeconds(0.5f);
		Lock3.SetActive(false);
		ControlBlocker.SetActive(false);
		
		if(last_lock==0)last_lock=3;
		else last_lock=0;
	}

	public void ClickLock4(){
		StartCoroutine(ClickLock4R());
	}
	IEnumerator ClickLock4R(){
		ControlBlocker.SetActive(true);	
		Lock4.SetActive(true);		
		S4.Play();
		yield return new WaitForSeconds(0.5f);
		Lock4.SetActive(false);
		ControlBlocker.SetActive(false);
		
		if(last_lock==1)last_lock=4;
		else last_lock=0;
	}



	public void OpenLock(){
		CD.SetActive(true);
		Door.SetActive(false);
		Open.SetActive(true);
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
