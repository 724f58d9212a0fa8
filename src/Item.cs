/*
 * Implements a draggable item in a stage's item bar. It is laid out by its slot index, follows the
 * pointer while dragged, and on release tests the pointer against HitObject's box. A hit calls the
 * use method on the stage script chosen by StageManager.stage and, for some stages, by this
 * object's name. It then closes the gap in the bar and deactivates itself, while a miss snaps it
 * back. Slots are counted among active objects tagged "Item", so each of those must also carry an
 * Item component.
 */
using UnityEngine;

public class Item : MonoBehaviour {
    /// <summary>
    /// Mode 0 starts the row at x = -319, and any other value starts it at -220.
    /// </summary>
    public int mode;

    public Stage2Play stage2Play;
    public Stage3Play stage3Play;
    public Stage4Play stage4Play; // Also Stage16
    public Stage5Play stage5Play;
    public Stage10Play stage10Play;
    public Stage11Play stage11Play;
    public Stage15Play stage15Play;
    public Stage18Play stage18Play;
    public Stage23Play stage23Play;
    public Stage24Play stage24Play;
    public Stage26Play stage26Play;
    /// <summary>
    /// Read only on stage 29, where its local x shifts the pointer before the hit test.
    /// </summary>
    public GameObject GamePanel;
    public Stage29Play stage29Play;

    /// <summary>
    /// The drop target: its local position and BoxCollider size define the hit box, so it needs a
    /// BoxCollider.
    /// </summary>
    public GameObject HitObject;

    /// <summary>
    /// Holds the world position to return to after a missed drop, refreshed by each UpdatePosition.
    /// </summary>
    Vector3 init_position;
    bool is_drag;
    int stage;
    StageManager stageManager;

    /// <summary>
    /// Zero-based slot in the bar, counted in Start and lowered when an item before it is used.
    /// </summary>
    public int item_index; // item시작위치

    /// <summary>
    /// Scales screen pixels to a 1080-wide reference, e.g. a 720-pixel-wide screen gives 1.5.
    /// </summary>
    float screen_ratio;

    void Awake()
    {
        // Integer math lowers Y on taller screens: a height of 1920 gives -850, and 2400 gives
        // -850 - (1200 - 960) / 4 = -910.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -850 -(Screen.height/2-960)/4, 
            gameObject.transform.localPosition.z);
        screen_ratio = 1080f / Screen.width;
        // Requires an object named UI Root with a StageManager, and the stage number is cached
        // once here.
        stageManager = GameObject.Find("UI Root").GetComponent<StageManager>();
        stage = stageManager.stage;
        init_position = gameObject.transform.position;
    }

    void Start()
    {
        GameObject.Find("Sound_GetItem").GetComponent<AudioSource>().Play();

        int count = 0;

        // Counts the other active tagged items, so a new item takes the next free slot at the end.
        // Objects that share this object's name are skipped too.
        foreach(GameObject item in GameObject.FindGameObjectsWithTag("Item"))
        {
            if(item.name == gameObject.name)
            {
                continue;
            }
            count = count + 1;
        }

        item_index = count;

        UpdatePosition();
    }

    public void UpdatePosition()
    {
        Debug.Log(item_index);
        // Slots sit 200 units apart, so in mode 0 slot 2 is at -319 + 400 = 81.
        gameObject.transform.localPosition = new Vector3(-(mode == 0 ? 319 : 220) + item_index * 200, 
            gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);

        if(stage == 24)
        {
            // Stage 24 overrides this with 150-unit spacing from -390, e.g. slot 5 at 360.
            gameObject.transform.localPosition = new Vector3(-390 + item_index * 150, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        }

        // Saved after layout, so a missed drop returns the item to its current slot.
        init_position = gameObject.transform.position;
    }

    void Update()
    {
        if(is_drag)
        {
            // Moves the item to the pointer, centred on the screen: with a 1080x1920 screen, a
            // pointer at (540, 960) gives local (0, 0).
            gameObject.transform.localPosition = Input.mousePosition * screen_ratio - new Vector3(540f, Screen.height * screen_ratio / 2f, 0f);
        }
    }

    public void OnDrag()
    {
        is_drag = true;
    }

    public void CancelDrag()
    {
        is_drag = false;

        // Builds the box centre in reference pixels with the origin at bottom-left. On stages
        // above 10, except 16, HitObject's local position is scaled by 1.5.
        Vector3 pos = HitObject.transform.localPosition * (stage > 10 && stage != 16 ? 1.5f : 1f) + new Vector3(540f, Screen.height * screen_ratio / 2f, 0f);

        // The collider size gets the same stage-dependent scale as the position.
        Vector3 size = HitObject.GetComponent<BoxCollider>().size * (stage > 10 && stage != 16 ? 1.5f : 1f);

        // Sets the box corners, e.g. centre (540, 960) and size (200, 100) give (440, 910) to
        // (640, 1010).
        Vector2 pos1 = new Vector2(pos.x - size.x / 2, pos.y - size.y / 2);
        Vector2 pos2 = new Vector2(pos.x + size.x / 2, pos.y + size.y / 2);

        Vector2 mouse = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        // Puts the pointer on the same reference scale as the box.
        mouse *= screen_ratio;

        Debug.Log(pos1);
        Debug.Log(pos2);
        Debug.Log(mouse);

        if (stageManager.map == 2)
        {
            // On map 2 the pointer is shifted right by 900 on the scaled stages and by 940
            // otherwise.
            mouse = new Vector2(mouse.x + ((stage > 10 && stage != 16) ? 900 : 940), mouse.y);
        }

        if(stage == 29)
        {
            // Offsets by the panel's x times -1.5, so a panel at -200 adds 300.
            mouse = new Vector2(mouse.x + GamePanel.transform.localPosition.x * -1.5f, mouse.y);
        }

        // The tests are strict, so a pointer exactly on an edge counts as a miss.
        if (mouse.x > pos1.x && mouse.x < pos2.x && mouse.y > pos1.y && mouse.y < pos2.y)
        {
            // Some stages call their script whatever the item is named; others match the object
            // name, and an unmatched name does nothing except remove the item.
            if(stage == 2)
            {
                stage2Play.UseRuler();
            }
            else if(stage == 3)
            {
                if(gameObject.name == "ItemTool")
                {
                    stage3Play.UseTool();
                }
            }
            else if (stage == 4 || stage == 16)
            {
                if (gameObject.name == "ItemBigKnife")
                {
                    stage4Play.UseBigKnife();
                }
                if (gameObject.name == "ItemKnife")
                {
                    stage4Play.UseKnife();
                }
                if (gameObject.name == "ItemRemocon")
                {
                    stage4Play.UseRemocon();
                }
            }
            else if (stage == 5)
            {
                stage5Play.UseBox();
            }
            else if (stage == 6)
            {
                // Stage 6 calls through stage3Play and stage 7 through stage2Play.
                if (gameObject.name == "ItemKnife")
                {
                    stage3Play.UseKnife();
                }
                if (gameObject.name == "ItemSocks")
                {
                    stage3Play.UseSocks();
                }
            }
            else if (stage == 7)
            {
                if (gameObject.name == "ItemTool1")
                {
                    stage2Play.UseTool1();
                }
                if (gameObject.name == "ItemTool2")
                {
                    stage2Play.UseTool2();
                }
            }
            else if (stage == 10)
            {
                if (gameObject.name == "SlotItem1")
                {
                    stage10Play.UseItem1();
                }
                if (gameObject.name == "SlotItem2")
                {
                    stage10Play.UseItem2();
                }
                if (gameObject.name == "SlotItem3")
                {
                    stage10Play.UseItem3();
                }
            }
            else if (stage == 11)
            {
                stage11Play.UseRemotecon();
            }
            else if (stage == 15)
            {
                stage15Play.UseCam();
            }
            else if (stage == 18)
            {
                stage18Play.UseItem();
            }
            else if(stage == 23)
            {
                if (gameObject.name == "SlotItem1")
                {
                    stage23Play.UseBall1();
                }
                if (gameObject.name == "SlotItem2")
                {
                    stage23Play.UseBall2();
                }
                if (gameObject.name == "SlotItem3")
                {
                    stage23Play.UseBall3();
                }
                if (gameObject.name == "SlotItem4")
                {
                    stage23Play.UseBall4();
                }
            }
            else if (stage == 24)
            {
                if (gameObject.name == "SlotItem1")
                {
                    stage24Play.UseItem1();
                }
                if (gameObject.name == "SlotItem2")
                {
                    stage24Play.UseItem2();
                }
                if (gameObject.name == "SlotItem3")
                {
                    stage24Play.UseItem3();
                }
                if (gameObject.name == "SlotItem4")
                {
                    stage24Play.UseItem4();
                }
                if (gameObject.name == "SlotItem5")
                {
                    stage24Play.UseItem5();
                }
                if (gameObject.name == "SlotItem6")
                {
                    stage24Play.UseItem6();
                }
            }
            else if(stage == 26)
            {
                stage26Play.UseKey();
            }
            else if (stage == 29)
            {
                if (gameObject.name == "SlotItem1")
                {
                    stage29Play.UseItem1();
                }
                if (gameObject.name == "SlotItem2")
                {
                    stage29Play.UseItem2();
                }
            }
            // Closes the gap: later items move down one slot, and every other item is laid out
            // again.
            foreach (GameObject item in GameObject.FindGameObjectsWithTag("Item"))
            {
                if (item.name == gameObject.name)
                {
                    continue;
                }
                Item other_item = item.GetComponent<Item>();
                if(item_index < other_item.item_index)
                {
                    other_item.item_index -= 1;
                }
                other_item.UpdatePosition();
            }
            // Deactivating the item takes it out of later tag searches, which find only active
            // objects.
            gameObject.SetActive(false);
        }
        else
        {
            // On a miss, the item snaps back to the position saved by UpdatePosition.
            gameObject.transform.position = init_position;
        }
    }
}
