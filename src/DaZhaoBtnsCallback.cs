/*
 * Runs the cycle of the four buttons in items. Every frame DetectionBtnIsActive tints each button
 * white or gray by comparing the current XP with that button's cost, and a press reads that tint
 * back to decide whether the button may fire. A fired button is disabled and plays its first mask.
 * When that mask ends, its prefab spawns and an interval mask starts, and the end of the interval
 * mask enables the button again. A press on a gray button instead opens a purchase tile and sets
 * game time to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class DaZhaoBtnsCallback : MonoBehaviour {

    /// <summary>
    /// Awake, the press handlers and the end callbacks all address indices 0 to 3. The list needs
    /// at least four entries, in the same order as maskEffects, intervalMaskEffects and
    /// ConfigData.daZhao_XP.
    /// </summary>
    public List<tk2dUIItem> items;
    /// <summary>
    /// First-phase masks, one per button; the end callback of each one spawns that button's prefab.
    /// </summary>
    public List<RectMaskEffect> maskEffects;
    /// <summary>
    /// Second-phase masks, whose end callbacks enable the matching button again. Awake mirrors each
    /// one horizontally.
    /// </summary>
    public List<RectMaskEffect> intervalMaskEffects;
    /// <summary>
    /// Its world position is the base spawn point for every prefab that the end callbacks create.
    /// </summary>
    public GameObject addHumanPoint;
    public GameObject[] daZhaoPrefabs;
    /// <summary>
    /// Only index 2 is read, and only when the pattern is Occupy.
    /// </summary>
    public GameObject[] daZhaoPrefabs_zombie;
    public GameObject daZhaoInfoTile;
    public GameObject buyXPTileText;
    private List<bool> buDuiIsActives = new List<bool>(); 

	// Use this for initialization
	void Awake () {
        // Masks start hidden; ActiveBtnMask activates a mask just before starting it.
        foreach (RectMaskEffect rectEffect in maskEffects)
        {
            rectEffect.gameObject.SetActive(false);
        }

        // Each first-phase mask ends in its own callback, so the index here ties mask N to prefab
        // N.
        maskEffects[0].RegisterEndCallback(pressDaZhao01BtnEndCallback);
        maskEffects[1].RegisterEndCallback(pressDaZhao02BtnEndCallback);
        maskEffects[2].RegisterEndCallback(pressDaZhao03BtnEndCallback);
        maskEffects[3].RegisterEndCallback(pressDaZhao04BtnEndCallback);

        // All eight masks share the same pre-start hook, which does nothing.
        maskEffects[0].RegisterPreStartCallback(pressDaZhaoBtnStartCallback);
        maskEffects[1].RegisterPreStartCallback(pressDaZhaoBtnStartCallback);
        maskEffects[2].RegisterPreStartCallback(pressDaZhaoBtnStartCallback);
        maskEffects[3].RegisterPreStartCallback(pressDaZhaoBtnStartCallback);

        foreach (RectMaskEffect mask in intervalMaskEffects)
        {
            // A negative x scale mirrors each interval mask horizontally, compared with the
            // first-phase masks.
            mask.gameObject.transform.localScale = new Vector3(-1, 1, 1);
            mask.gameObject.SetActive(false);
        }

        // When an interval mask ends, its button is enabled again, which closes that button's
        // cycle.
        intervalMaskEffects[0].RegisterEndCallback(intervalMaskEffect01EndCallback);
        intervalMaskEffects[1].RegisterEndCallback(intervalMaskEffect02EndCallback);
        intervalMaskEffects[2].RegisterEndCallback(intervalMaskEffect03EndCallback);
        intervalMaskEffects[3].RegisterEndCallback(intervalMaskEffect04EndCallback);

        intervalMaskEffects[0].RegisterPreStartCallback(pressDaZhaoBtnStartCallback);
        intervalMaskEffects[1].RegisterPreStartCallback(pressDaZhaoBtnStartCallback);
        intervalMaskEffects[2].RegisterPreStartCallback(pressDaZhaoBtnStartCallback);
        intervalMaskEffects[3].RegisterPreStartCallback(pressDaZhaoBtnStartCallback);

        int allCount = items.Count;
        for (int i = 0; i < allCount; i++)
        {
            // Appends each button's world position to the shared GameManager list in items order.
            // Index i matches button i only if the list was empty before this Awake ran.
            GameManager.Single.DaZhaoBtnPosition.Add(items[i].transform.position);
        }

        for (int i = 0; i < allCount; i++)
        {
            // Adds one flag per button, each starting false.
            buDuiIsActives.Add(false);
        }
	}
	
	void Start () {
	                	
	}

    void Update()
    {
        // Recolors the buttons every frame, which keeps the tint that GetBtnIsActive reads in step
        // with the XP total.
        DetectionBtnIsActive();
    }

    /// <summary>
    /// Handler for button 0. The other three press handlers repeat this body with their own index,
    /// tile height and text type.
    /// </summary>
    public void PressDaZhao01Btn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);

        // A white tint means CurXPNum was at least this button's cost when DetectionBtnIsActive
        // last ran.
        if (GetBtnIsActive(0))
        {
            // Flags are kept per button index; GameWinInfo reads this array when the level is won.
            GameManager.Single.daZhaoIsUsed[0] = true;
            // Sends the cost as a negative XP amount: a cost of 2000 arrives as -2000.
            MessageManager.Single.AddXPNum_message(-ConfigData.daZhao_XP[0]);
            GameManager.Single.Log("PressDaZhao01Btn");
            // Disabling the item blocks repeat presses until this button's interval mask ends.
            ActiveBtnMask(items[0], maskEffects[0]);
            // The counter goes up before the check, so the info tile appears on presses 1, 2 and 3
            // and not from the fourth press on.
            GameManager.Single.daZhaoInfoTileTime[0]++;

            if (GameManager.Single.daZhaoInfoTileTime[0] <= 3)
            {
                // Resistance shows text type 0; any other pattern shows type 4, which is the
                // button index plus four.
                if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
                {
                    // Tiles for the four buttons sit at x -2.45, with y stepping down 0.4 per
                    // button: 1.1, 0.7, 0.3 and -0.1.
                    GameObject tile = Instantiate(daZhaoInfoTile, new Vector3(-2.45f, 1.1f, -1), Quaternion.identity) as GameObject;
                    DaZhaoInfoTile tileCompo = tile.GetComponentInChildren<DaZhaoInfoTile>();
                    tileCompo.SetTileText(0);
                }
                else
                {
                    GameObject tile = Instantiate(daZhaoInfoTile, new Vector3(-2.45f, 1.1f, -1), Quaternion.identity) as GameObject;
                    DaZhaoInfoTile tileCompo = tile.GetComponentInChildren<DaZhaoInfoTile>();
                    tileCompo.SetTileText(4);
                }
            }
        }
        else
        {
            // While the flag is set, no second purchase tile is created; nothing in this class
            // clears it.
            if (!GameManager.Single.IsShowLXTile)
            {
                GameManager.Single.IsShowLXTile = true;
                GameObject tile = Instantiate(buyXPTileText, Vector3.zero, Quaternion.identity) as GameObject;
                BuyLXTile tileCompo = tile.GetComponent<BuyLXTile>();
                tileCompo.SetTileChar(3);
                // Sets scaled game time to zero, so Time.deltaTime becomes 0 in frame updates.
                Time.timeScale = 0f;
            }
        }
    }

    public void PressDaZhao02Btn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);

        if (GetBtnIsActive(1))
        {
            GameManager.Single.daZhaoIsUsed[1] = true;
            MessageManager.Single.AddXPNum_message(-ConfigData.daZhao_XP[1]);
            GameManager.Single.Log("PressDaZhao02Btn");
            ActiveBtnMask(items[1], maskEffects[1]);
            GameManager.Single.daZhaoInfoTileTime[1]++;

            if (GameManager.Single.daZhaoInfoTileTime[1] <= 3)
            {
                // Text type 1 for Resistance, 5 for any other pattern.
                if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
                {
                    GameObject tile = Instantiate(daZhaoInfoTile, new Vector3(-2.45f, 0.7f, -1), Quaternion.identity) as GameObject;
                    DaZhaoInfoTile tileCompo = tile.GetComponentInChildren<DaZhaoInfoTile>();
                    tileCompo.SetTileText(1);
                }
                else
                {
                    GameObject tile = Instantiate(daZhaoInfoTile, new Vector3(-2.45f, 0.7f, -1), Quaternion.identity) as GameObject;
                    DaZhaoInfoTile tileCompo = tile.GetComponentInChildren<DaZhaoInfoTile>();
                    tileCompo.SetTileText(5);
                }
            }
        }
        else
        {
            if (!GameManager.Single.IsShowLXTile)
            {
                GameManager.Single.IsShowLXTile = true;
                GameObject tile = Instantiate(buyXPTileText, Vector3.zero, Quaternion.identity) as GameObject;
                BuyLXTile tileCompo = tile.GetComponent<BuyLXTile>();
                tileCompo.SetTileChar(3);
                Time.timeScale = 0f;
            }
        }
    }

    public void PressDaZhao03Btn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);

        if (GetBtnIsActive(2))
        {
            GameManager.Single.daZhaoIsUsed[2] = true;
            MessageManager.Single.AddXPNum_message(-ConfigData.daZhao_XP[2]);
            GameManager.Single.Log("PressDaZhao03Btn");
            ActiveBtnMask(items[2], maskEffects[2]);
            GameManager.Single.daZhaoInfoTileTime[2]++;

            if (GameManager.Single.daZhaoInfoTileTime[2] <= 3)
            {
                // Text type 2 for Resistance, 6 for any other pattern.
                if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
                {
                    GameObject tile = Instantiate(daZhaoInfoTile, new Vector3(-2.45f, 0.3f, -1), Quaternion.identity) as GameObject;
                    DaZhaoInfoTile tileCompo = tile.GetComponentInChildren<DaZhaoInfoTile>();
                    tileCompo.SetTileText(2);
                }
                else
                {
                    GameObject tile = Instantiate(daZhaoInfoTile, new Vector3(-2.45f, 0.3f, -1), Quaternion.identity) as GameObject;
                    DaZhaoInfoTile tileCompo = tile.GetComponentInChildren<DaZhaoInfoTile>();
                    tileCompo.SetTileText(6);
                }
            }
        }
        else
        {
            if (!GameManager.Single.IsShowLXTile)
            {
                GameManager.Single.IsShowLXTile = true;
                GameObject tile = Instantiate(buyXPTileText, Vector3.zero, Quaternion.identity) as GameObject;
                BuyLXTile tileCompo = tile.GetComponent<BuyLXTile>();
                tileCompo.SetTileChar(3);
                Time.timeScale = 0f;
            }
        }
    }

    public void PressDaZhao04Btn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);

        // The same cycle for index 3, with tile y -0.1 and text types 3 and 7.
        if (GetBtnIsActive(3))
        {
            GameManager.Single.daZhaoIsUsed[3] = true;
            MessageManager.Single.AddXPNum_message(-ConfigData.daZhao_XP[3]);
            GameManager.Single.Log("PressDaZhao04Btn");
            ActiveBtnMask(items[3], maskEffects[3]);
            GameManager.Single.daZhaoInfoTileTime[3]++;

            if (GameManager.Single.daZhaoInfoTileTime[3] <= 3)
            {
                if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
                {
                    GameObject tile = Instantiate(daZhaoInfoTile, new Vector3(-2.45f, -0.1f, -1), Quaternion.identity) as GameObject;
                    DaZhaoInfoTile tileCompo = tile.GetComponentInChildren<DaZhaoInfoTile>();
                    tileCompo.SetTileText(3);
                }
                else
                {
                    GameObject tile = Instantiate(daZhaoInfoTile, new Vector3(-2.45f, -0.1f, -1), Quaternion.identity) as GameObject;
                    DaZhaoInfoTile tileCompo = tile.GetComponentInChildren<DaZhaoInfoTile>();
                    tileCompo.SetTileText(7);
                }
            }
        }
        else
        {
            if (!GameManager.Single.IsShowLXTile)
            {
                GameManager.Single.IsShowLXTile = true;
                GameObject tile = Instantiate(buyXPTileText, Vector3.zero, Quaternion.identity) as GameObject;
                BuyLXTile tileCompo = tile.GetComponent<BuyLXTile>();
                tileCompo.SetTileChar(3);
                Time.timeScale = 0f;
            }
        }
    }
	
    /// <summary>
    /// Runs when the first mask of button 0 ends. It spawns that button's prefab at the anchor,
    /// then starts the interval mask, and the button stays disabled until that mask ends.
    /// </summary>
    private void pressDaZhao01BtnEndCallback()
    {
        Instantiate(daZhaoPrefabs[0], addHumanPoint.gameObject.transform.position, Quaternion.identity);

        intervalMaskEffects[0].gameObject.SetActive(true);
        intervalMaskEffects[0].StartEffect(5);
    }

    private void pressDaZhao02BtnEndCallback()
    {
        Instantiate(daZhaoPrefabs[1], addHumanPoint.gameObject.transform.position, Quaternion.identity);

        intervalMaskEffects[1].gameObject.SetActive(true);
        intervalMaskEffects[1].StartEffect(5);
    }

    /// <summary>
    /// Only button 2 chooses its prefab by pattern: Resistance spawns daZhaoPrefabs[2] 0.6 above
    /// the anchor, and Occupy spawns daZhaoPrefabs_zombie[2] 0.1 above it. With any other pattern
    /// nothing spawns, but the interval mask still runs and enables the button again.
    /// </summary>
    private void pressDaZhao03BtnEndCallback()
    {
        if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
        {
            Instantiate(daZhaoPrefabs[2], addHumanPoint.gameObject.transform.position + Vector3.up * 0.6f, Quaternion.identity);
        }
        else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy)
        {
            Instantiate(daZhaoPrefabs_zombie[2], addHumanPoint.gameObject.transform.position + Vector3.up * 0.1f, Quaternion.identity);
        }

        intervalMaskEffects[2].gameObject.SetActive(true);
        intervalMaskEffects[2].StartEffect(5);
    }

    private void pressDaZhao04BtnEndCallback()
    {
        // Spawns 4.5 to the right of the anchor and 0.7 above it, not at the anchor itself.
        Instantiate(daZhaoPrefabs[3], addHumanPoint.gameObject.transform.position + Vector3.right * 4.5f + Vector3.up * 0.7f, Quaternion.identity);

        intervalMaskEffects[3].gameObject.SetActive(true);
        intervalMaskEffects[3].StartEffect(5);
    }

    /// <summary>
    /// The end of button 0's cycle, and the only place in this class that enables that button
    /// again.
    /// </summary>
    private void intervalMaskEffect01EndCallback()
    {
        items[0].enabled = true;
    }

    private void intervalMaskEffect02EndCallback()
    {
        items[1].enabled = true;
    }

    private void intervalMaskEffect03EndCallback()
    {
        items[2].enabled = true;
    }

    private void intervalMaskEffect04EndCallback()
    {
        items[3].enabled = true;
    }

    /// <summary>
    /// Sets each button's tint by comparing CurXPNum with daZhao_XP[i]. With a cost of 2000, 1999
    /// XP gives gray and 2000 gives white. daZhao_XP needs at least items.Count entries.
    /// </summary>
    private void DetectionBtnIsActive()
    {
        if (items != null)
        {
            int allCount = items.Count;
            for (int i = 0; i < allCount; i++)
            {
                if (GameManager.Single.CurXPNum < ConfigData.daZhao_XP[i])
                {
                    // The child named ButtonGraphic is found by name on every call. Without a
                    // child of that name, FindChild returns null here and in GetBtnIsActive.
                    items[i].gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().color = Color.gray;
                }
                else
                {
                    items[i].gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Uses the tint as the affordability state instead of checking XP again, so the result always
    /// agrees with what DetectionBtnIsActive last set. Any color other than white counts as
    /// inactive.
    /// </summary>
    private bool GetBtnIsActive(int index)
    {
        if (items[index].gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().color == Color.white)
        {
            return true;
        }
        else
        { 
            return false;
        }
    }

    /// <summary>
    /// Disables the UI item so it ignores input, then activates and starts the first-phase mask;
    /// that mask's end callback carries the cycle on.
    /// </summary>
    private void ActiveBtnMask(tk2dUIItem item, RectMaskEffect rectMask)
    {
        item.enabled = false;
        rectMask.gameObject.SetActive(true);
        rectMask.StartEffect(2);
    }

    /// <summary>
    /// The shared pre-start hook for all eight masks; it has an empty body.
    /// </summary>
    private void pressDaZhaoBtnStartCallback()
    {
    }
}
