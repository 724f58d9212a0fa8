/*
 * Drives one stage button: a button whose index is above SelectInfo.MaxStage is dimmed to half
 * alpha once in Start and ignores clicks, while an unlocked one swaps its sprite and label color
 * each frame by whether it is the selected stage.
 */
using UnityEngine;

public class StageButtonInfo : MonoBehaviour {

	public Sprite NormalSprite;
	public Sprite SelectedSprite;
	Color NormalColor = new Color (255f/255f, 255f/255f, 255f/255f);
	Color SelectedColor = new Color (254f/255f, 121f/255f, 166f/255f);

	public int myIndex;

	private SelectInfo selectInfo;
	private UI2DSprite thisUI2DSprite;
	private UILabel thisLabel;

	private void Awake () {

		selectInfo = GameObject.Find ("UI Root").GetComponent <SelectInfo> ();
		thisUI2DSprite = this.gameObject.GetComponent <UI2DSprite> ();
		thisLabel = this.gameObject.transform.Find ("Label").GetComponent <UILabel> ();

	}

	void Start () {

		// With clear_stage 3, MaxStage is 4, so buttons 5 to 30 are dimmed here and stay dimmed.
		if (selectInfo.MaxStage < this.myIndex) {
			thisUI2DSprite.color = new Color (255f / 255f, 255f / 255f, 255f / 255f, 0.5f);
			this.gameObject.GetComponent <UIButton> ().defaultColor = new Color (255f / 255f, 255f / 255f, 255f / 255f, 0.5f);
			this.gameObject.GetComponent <UIButton> ().hover = new Color (255f / 255f, 255f / 255f, 255f / 255f, 0.5f);
			this.gameObject.GetComponent <UIButton> ().pressed = new Color (255f / 255f, 255f / 255f, 255f / 255f, 0.5f);
		}
	}

	void Update () {

		if (selectInfo.MaxStage < myIndex) {
			return;
		}

		// Reapplying the look every frame turns a button back to normal as soon as another one
		// becomes selected.
		if (selectInfo.SelectedStage != myIndex) {
			thisUI2DSprite.sprite2D = NormalSprite;
			thisLabel.color = NormalColor;
		}
		else {
			thisUI2DSprite.sprite2D = SelectedSprite;
			thisLabel.color = SelectedColor;
		}
	}

	public void SelectThis () {

		// Locked buttons leave SelectedStage unchanged.
		if (selectInfo.MaxStage < myIndex) {
			return;
		}

		selectInfo.SelectedStage = myIndex;
	}
}
