/*
 * Runs a flashlight stage. Clicking the hand light turns the background black and shrinks the
 * UIPanel clip to a 300 by 300 window. Update then moves that window to follow the pointer. If the
 * door is open and the window lands over the target box, the sister wakes and the stage fails.
 * Opening the door without the light fails at once, and clicking the CD clears the stage.
 */
using UnityEngine;
using System.Collections;

public class Stage19Play : MonoBehaviour 
{
    private static int stage = 19;

    public GameObject ControlBlocker;
    public GameObject ClearPanel;
    public GameObject FailPanel;

    // Scene-specific
    public UI2DSprite Back;
    public UIPanel Clip;

    public GameObject Foot1;
    public GameObject Foot2;

    public GameObject HandLight;
    /// <summary>
    /// When true, Update follows the pointer; clearing it stops both the tracking and the trigger
    /// check.
    /// </summary>
    private bool is_hand = false;
    public GameObject CD;

    public GameObject Door1;
    public GameObject Door2;

    public GameObject Body;

    public GameObject Sister1;
    public GameObject Sister2;

    void Update()
    {
        if(is_hand == false)
        {
            return;
        }

        // The mouse position is scaled into a 720-wide UI space and centred. For example, on a
        // 1440x2560 screen the scale is 0.5, so the centre pixel (720,1280) maps to (360,640)
        // minus (360,640), which is (0,0).
        Vector2 pos = (Input.mousePosition * (720f / Screen.width) - new Vector3(360f, Screen.height * (720f / Screen.width) / 2f, 0f));

        Clip.baseClipRegion = new Vector4 (pos.x, pos.y, 300f, 300f);

        // The trigger box is x between -23 and 31 and y between 102 and 171, with bounds excluded.
        if(Clip.baseClipRegion.x > -23f && Clip.baseClipRegion.x < 31f)
        {
            if(Clip.baseClipRegion.y > 102f && Clip.baseClipRegion.y < 171f)
            {
                // The door must be open; SisterRoutine clears is_hand at once, so Update stops and
                // the routine starts only once.
                if(Door1.activeSelf)
                {
                    StartCoroutine (SisterRoutine ());
                }
            }
        }
    }

    public void ClickFoot1()
    {
        Foot1.SetActive (false);
        Foot2.SetActive (true);
    }

    public void ClickFoot2()
    {
        Foot2.SetActive (false);
        Foot1.SetActive (true);
    }

    public void ClickHandLight()
    {
        CD.SetActive (true);
        HandLight.SetActive (false);

        Back.color = new Color (0f, 0f, 0f);
        Clip.baseClipRegion = new Vector4 (0f, 0f, 300f, 300f);

        is_hand = true;
    }

    public void ClickBody()
    {
        Body.SetActive (false);

        Door1.SetActive (true);
        Door2.SetActive (true);

        if(is_hand == false)
        {
            StartCoroutine (SisterRoutine ());
        }
    }

    private IEnumerator SisterRoutine()
    {
        CD.SetActive (false);
        is_hand = false;
        ControlBlocker.SetActive (true);

        yield return new WaitForSeconds (1f);

        Sister1.SetActive (false);
        Sister2.SetActive (true);

        Back.color = new Color (1f, 1f, 1f);
        // The clip is widened to 3000 so the whole scene shows again.
        Clip.baseClipRegion = new Vector4 (0f, 0f, 3000f, 3000f);

        yield return new WaitForSeconds (1f);

        ControlBlocker.SetActive (false);
        FailStage ();
    }

    public void ClickCD()
    {
        // Tracking stops so the light can no longer trigger the sister after the stage is cleared.
        is_hand = false;
        CD.SetActive (false);
        ClearStage ();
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
