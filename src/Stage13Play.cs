/*
 * Runs a three-step counting stage. Each of two click targets shows its marker, hides itself and
 * raises count, and the label shows progress out of 3. Father appears once count reaches 2.
 * Clicking Father adds the third step and reveals the CD, and clicking the CD clears the stage.
 */
using UnityEngine;

public class Stage13Play : MonoBehaviour 
{
    private static int stage = 13;

    public GameObject ControlBlocker;
    public GameObject ClearPanel;
    public GameObject FailPanel;

    // Scene-specific
    public GameObject Click1;
    public GameObject Click2;
    public GameObject Father;
    public GameObject CD;

    public GameObject BClick1;
    public GameObject BClick2;
    public UILabel Label;

    /// <summary>
    /// Steps taken; it is shared by both click targets and by Father and feeds the label.
    /// </summary>
    private int count = 0;

    public void Click1Click()
    {
        BClick1.SetActive (true);

        count++;
        Click1.SetActive (false);

        // The label shows count over a fixed total of 3, for example "2/3" after both targets.
        Label.text = count + "/3";

        CheckClickFinish ();
    }

    public void Click2Click()
    {
        BClick2.SetActive (true);

        count++;
        Click2.SetActive (false);

        Label.text = count + "/3";

        CheckClickFinish ();
    }

    private void CheckClickFinish()
    {
        // Father stays hidden until two steps are counted, whichever target came first.
        if(count < 2)
        {
            return;
        }

        Father.SetActive (true);
    }

    public void ClickFather()
    {
        // The final step, so the label reads 3/3 when both targets were clicked before.
        count++;

        Label.text = count + "/3";

        Father.SetActive (false);

        CD.SetActive (true);
    }

    public void ClickCD()
    {
        CD.SetActive (false);
        ClearStage ();
    }

    public void CloseControlBlock()
    {
        ControlBlocker.SetActive(false);
    }

    public void ClearStage()
    {
        if (PlayerPrefs.GetInt("clear_stage", 0) < stage)
        {
            PlayerPrefs.SetInt("clear_stage", stage);
        }
        ClearPanel.SetActive(true);
    }

    public void FailStage()
    {
        FailPanel.SetActive(true);
    }
}
