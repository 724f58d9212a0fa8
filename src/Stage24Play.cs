/*
 * Runs a weighing puzzle: six items are picked up into slots with ClickItemN and placed with
 * UseItemN, which adds the item's weight and calls CheckUseItem. On the third placement the
 * running weight decides the outcome: above 55 the platform sinks far, the map switches and the
 * stage fails; otherwise it sinks a little and the CD appears. The sinking is driven by iTween
 * value tweens that call UpdateBY and UpdateLineY each step, offsetting from positions Start
 * saved.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Stage24Play : MonoBehaviour {
	
	public GameObject ControlBlocker;
	public GameObject ClearPanel;
	public GameObject FailPanel;

	public GameObject[] Items;
	public GameObject[] GetItems;
	public GameObject[] SlotItems;
	public GameObject[] UseItems;
	private int weight_sum=0;
	private int useItem_count=0;
	public GameObject CD;

	public GameObject B;
	public GameObject Line;
	public StageManager stageManager;
	/// <summary>
	/// Index 0 holds B's starting y and indices 1 to 6 the starting y of UseItems 0 to 5, so
	/// UpdateBY can move them by an offset instead of accumulating.
	/// </summary>
	private float[] save_position=new float[7];

	static private int stage = 24;

	public void ClickItem1(){
		Items[0].SetActive(false);
		GetItems[0].SetActive(true);
		SlotItems[0].SetActive(true);
	}
	public void ClickItem2(){
		Items[1].SetActive(false);
		GetItems[1].SetActive(true);
		SlotItems[1].SetActive(true);
	}
	public void ClickItem3(){
		Items[2].SetActive(false);
		GetItems[2].SetActive(true);
		SlotItems[2].SetActive(true);
	}
	public void ClickItem4(){
		Items[3].SetActive(false);
		GetItems[3].SetActive(true);
		SlotItems[3].SetActive(true);
	}
	public void ClickItem5(){
		Items[4].SetActive(false);
		GetItems[4].SetActive(true);
		SlotItems[4].SetActive(true);
	}
	public void ClickItem6(){
		Items[5].SetActive(false);
		GetItems[5].SetActive(true);
		SlotItems[5].SetActive(true);
	}

	public void CheckUseItem(){
		StartCoroutine(CheckUseItemR());		
	}
	IEnumerator CheckUseItemR(){
		useItem_count++;
		if(useItem_count>=3){
			// Weights are 30, 30, 20, 20, 15 and 15, so any three including a 30 item weigh at
			// least 60 and fail, while 20+20+15 = 55 and 20+15+15 = 50 pass.
			if(weight_sum>55){
				
				ControlBlocker.SetActive(true);	
				iTween.ValueTo(gameObject, iTween.Hash( "from", 0f, "to", -250f, "onUpdate", "UpdateBY", "time", 1f));
				iTween.ValueTo(gameObject, iTween.Hash( "from", Line.transform.localPosition.y, "to", Line.transform.localPosition.y+800, "onUpdate", "UpdateLineY", "time", 2f));
				yield return new WaitForSeconds(1f);
				stageManager.SwitchMap();				
				yield return new WaitForSeconds(2f);
				ControlBlocker.SetActive(false);	
				FailStage();
			}else{
				iTween.ValueTo(gameObject, iTween.Hash( "from", 0f, "to", -150f, "onUpdate", "UpdateBY", "time", 1f));
				iTween.ValueTo(gameObject, iTween.Hash( "from", Line.transform.localPosition.y, "to", Line.transform.localPosition.y+250, "onUpdate", "UpdateLineY", "time", 1f));
				CD.SetActive(true);
			}
		}		
		yield return null;
	}

	void Start(){
		save_position[0]=B.transform.localPosition.y;
		for(int i=1;i<=6;i++){
			save_position[i]=UseItems[i-1].transform.localPosition.y;			
		}
	}

	public void UpdateBY(float v)
	{
		// v runs from 0 to -150 or -250 and is added to the saved y, so B and every placed item
		// drop together by the same amount.
		B.transform.localPosition=new Vector3(B.transform.localPosition.x, save_position[0]+v , 0);
		for(int i=1;i<=6;i++){
			UseItems[i-1].transform.localPosition=new Vector3(UseItems[i-1].transform.localPosition.x, save_position[i]+v , 0);
		}
	}	
	public void UpdateLineY(float v)
	{
		Line.transform.localPosition=new Vector3(Line.transform.localPosition.x , v , 0);
	}


	public void UseItem1(){
		UseItems[0].SetActive(true);
		weight_sum+=30;		
		CheckUseItem();
	}

	public void UseItem2(){
		UseItems[1].SetActive(true);
		weight_sum+=30;
		CheckUseItem();
	}

	public void UseItem3(){
		UseItems[2].SetActive(true);
		weight_sum+=20;
		CheckUseItem();
	}
	
	public void UseItem4(){
		UseItems[3].SetActive(true);
		weight_sum+=20;
		CheckUseItem();
	}

	public void UseItem5(){
		UseItems[4].SetActive(true);
		weight_sum+=15;
		CheckUseItem();
	}

	public void UseItem6(){
		UseItems[5].SetActive(true);
		weight_sum+=15;
		CheckUseItem();
	}

	public void ClickCD(){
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
