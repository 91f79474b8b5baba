/*
 * Shows a red hint message over a backing sprite; it holds for half a second, fades out and
 * destroys itself. SetTileText picks the text from a type and an index and remembers the type.
 * Update later uses that type to clear the matching GameManager.Single.MadeManTileIsShow slot, so
 * another hint of that type can appear.
 */
using UnityEngine;

public class MadeManTile : MonoBehaviour {
    public tk2dTextMesh tileText;
    public tk2dSprite sp;
    /// <summary>
    /// Seconds the tile stays fully opaque before fading starts.
    /// </summary>
    private float continueTime = 0.5f;
    private float pastTime;
    private bool isFading = false;
    private float alpha = 1.0f;

    private int curType;
	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () {
        if (!isFading)
        {
            // Time.deltaTime is scaled, so both the hold and the fade stop while Time.timeScale is
            // 0.
            pastTime += Time.deltaTime;
            if (pastTime >= continueTime)
            {
                isFading = true;
                pastTime = 0;
            }
        }
        else
        {
            pastTime += Time.deltaTime;
            // Fades in steps: every 0.1 seconds alpha drops by 0.05, so from 1.0 it takes about
            // twenty steps, roughly two seconds.
            if (pastTime >= 0.1f)
            {
                pastTime = 0;
                alpha -= 0.05f;
                tileText.color = new Color(1, 0, 0, alpha);
                sp.color = new Color(1, 1, 1, alpha);
                if (alpha <= 0.0f)
                {
                    // Frees this type's slot before destroying, so a new tile of the same type may
                    // be shown.
                    GameManager.Single.MadeManTileIsShow[curType] = false;
                    Destroy(this.gameObject);
                }
            }
        }
	}
    /// <summary>
    /// Index 1 and 2 give fixed messages whatever the type. Index 0 uses type 1 to 4 for building
    /// messages, worded with or without "first" by pattern, and type 0 shows "null". Any other
    /// pattern, type or index leaves the text unchanged, but curType is still stored.
    /// </summary>
    public void SetTileText(int type,int index)
    {
        curType = type;
        switch (index)
        {
            case 0:
                switch (type)
                {
                    case 0:
                        tileText.text = "null";
                        break;
                    case 1:
                        if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
                        {
                            tileText.text = "You should build a HACKBUTEER CAMP.";
                        }
                        else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy)
                        {
                            tileText.text = "You should build a HACKBUTEER CAMP first.";
                        }
                        break;
                    case 2:
                        if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
                        {
                            tileText.text = "You should build a CHARIOT WORKSHOP.";
                        }
                        else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy)
                        {
                            tileText.text = "You should build a CHARIOT WORKSHOP first.";
                        }
                        break;
                    case 3:
                        if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
                        {
                            tileText.text = "You should build a SMITHY.";
                        }
                        else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy)
                        {
                            tileText.text = "You should build a SMITHY first.";
                        }
                        break;
                    case 4:
                        if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
                        {
                            tileText.text = "You should build a SORCERESS HOUSE.";
                        }
                        else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy)
                        {
                            tileText.text = "You should build a SORCERESS HOUSE first.";
                        }
                        break;
                } 
                break;
            case 1:
                tileText.text = "Don't have enough coins.";
                break;
            case 2:
                tileText.text = "Need to build more YURTS."; 
                break;
        }      
    }
}
