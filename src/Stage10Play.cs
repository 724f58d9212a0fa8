using UnityEngine;

/// <summary>
/// Three items are picked and used. The third use reveals the CD.
/// </summary>
public class Stage10Play : MonoBehaviour {

	public GameObject ClearPanel;

	/// <summary>
	/// Items, GetItems, SlotItems and UseItems are indexed 0 to 2, matching ClickItemN and
	/// UseItemN.
	/// </summary>
	public GameObject[] Items;
	public GameObject[] GetItems;
	public GameObject[] SlotItems;
	public GameObject[] UseItems;
	private int useItem_count=0;
	public GameObject CD;

	private static int stage = 10;

	public void ClickItem1(){
		ClickItem(0);
	}
	public void ClickItem2(){
		ClickItem(1);
	}
	public void ClickItem3(){
		ClickItem(2);
	}

	// The picked item goes into the bar.
	void ClickItem(int i){
		Items[i].SetActive(false);
		GetItems[i].SetActive(true);
		SlotItems[i].SetActive(true);
	}

	public void UseItem1(){
		UseItem(0);
	}
	public void UseItem2(){
		UseItem(1);
	}
	public void UseItem3(){
		UseItem(2);
	}

	void UseItem(int i){
		UseItems[i].SetActive(true);
		useItem_count++;
		if(useItem_count>=3){
			CD.SetActive(true);
		}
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
}
