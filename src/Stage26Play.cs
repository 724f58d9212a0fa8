/*
 * Runs a two-level room puzzle: the key picked up with ClickKey opens the door, which reveals a
 * ladder; clicking it swaps in a UI ladder that slides UICamera down to -600 to show the lower
 * level. Clicking the CD there slides the camera back to 0 and clears the stage. The dog and the
 * fake item fail the stage, and the books and picture only swap between two states. Both camera
 * slides hold ControlBlocker on until they finish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Stage26Play : MonoBehaviour {


	public GameObject ControlBlocker;
	public GameObject ClearPanel;
	public GameObject FailPanel;

	public GameObject UICamera;
	public GameObject SwitchMapBtn;
	public GameObject UILadder;
	public GameObject PostBox;
	public GameObject Fake;
	public GameObject Book1;
	public GameObject Book2;
	public GameObject P1;
	public GameObject P2;
	public GameObject Dog;
	public GameObject DogFail;
	public GameObject Item;
	public GameObject GetItem;
	public GameObject SlotItem;
	public GameObject CloseDoor;
	public GameObject OpenDoor;
	public GameObject Locker;

	public GameObject Ladder;
	public GameObject CD;





	static private int stage = 26;

	public void ClickP1(){
		P1.SetActive(false);
		P2.SetActive(true);		
	}

	public void ClickKey(){
		Item.SetActive(false);
		GetItem.SetActive(true);
		SlotItem.SetActive(true);
	}

	public void ClickBook1(){
		Book1.SetActive(false);
		Book2.SetActive(true);		
	}

	public void ClickBook2(){
		Book1.SetActive(true);
		Book2.SetActive(false);		
	}

	public void ClickDog(){
		StartCoroutine(ClickDogR());
	}

	IEnumerator ClickDogR(){
		ControlBlocker.SetActive(true);	
		Dog.SetActive(false);
		DogFail.SetActive(true);		
		yield return new WaitForSeconds(1.5f);
		ControlBlocker.SetActive(false);	
		FailStage();
	}

	public void ClickPostBox(){		
		PostBox.SetActive(false);		
	}

	public void ClickFake(){		
		Fake.SetActive(false);	
		FailStage();	
	}

	public void UseKey(){
		CloseDoor.SetActive(false);
		Locker.SetActive(false);
		OpenDoor.SetActive(true);
		Ladder.SetActive(true);
	}

	public void ClickLadder(){		
		Ladder.SetActive(false);	
		UILadder.SetActive(true);
		SwitchMapBtn.SetActive(false);
	}


	public void ClickUILadder(){		
		// The descent starts only from the exact top position, so a second click during or after
		// it does nothing.
		if(UICamera.transform.localPosition.y!=0)return ;
		StartCoroutine(ClickUILadderR());
	}

	IEnumerator ClickUILadderR(){
		ControlBlocker.SetActive(true);	
		// Moves 300 units per second (600 × 0.5), so the 600-unit drop takes about two seconds;
		// the last frame can pass -600, hence the snap to -600 after the loop.
		while(UICamera.transform.localPosition.y>-600){
			UICamera.transform.localPosition=new Vector3(UICamera.transform.localPosition.x, UICamera.transform.localPosition.y-Time.deltaTime* 600f * 0.5f, UICamera.transform.localPosition.z);

			yield return null;
		}
		UICamera.transform.localPosition=new Vector3(UICamera.transform.localPosition.x, -600, UICamera.transform.localPosition.z);
		ControlBlocker.SetActive(false);	
	}





	public void ClickCD(){
		StartCoroutine(ClickCDR());
	}

	IEnumerator ClickCDR(){
		CD.SetActive(false);
		SwitchMapBtn.SetActive(false);
		ControlBlocker.SetActive(true);	
		// Climbs at the same 300 units per second back to 0, then snaps there before ClearStage
		// shows the clear panel.
		while(UICamera.transform.localPosition.y<0){
			UICamera.transform.localPosition=new Vector3(UICamera.transform.localPosition.x, UICamera.transform.localPosition.y+Time.deltaTime* 600f * 0.5f, UICamera.transform.localPosition.z);

			yield return null;
		}
		UICamera.transform.localPosition=new Vector3(UICamera.transform.localPosition.x, 0, UICamera.transform.localPosition.z);
		ControlBlocker.SetActive(false);	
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
