/*
 * Shows a name and description tile for one of eight types, holds it fully opaque for half a
 * second, then fades it out and destroys it. SetTileText picks the text by type, and Update runs
 * the hold and the fade on its own timer.
 */
using UnityEngine;

public class DaZhaoInfoTile : MonoBehaviour {

    public tk2dTextMesh nameChar;
    public tk2dTextMesh infoTile;
    public tk2dSprite sp;
    /// <summary>
    /// Seconds gathered in the current phase; reset to 0 on each phase change and after each fade
    /// step.
    /// </summary>
    private float pastTime = 0;
    private float continueTime = 0.5f;
    private bool isFading = false;
    private float alpha = 1;
    private int curType = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Hold phase: adds Time.deltaTime until continueTime, 0.5 s, has passed.
        if (isFading == false)
        {
            pastTime += Time.deltaTime;
            if (pastTime >= continueTime)
            {
                isFading = true;
                pastTime = 0;
            }
        }
        else 
        {
            // Fade phase: every 0.1 s alpha drops by 0.05, so reaching 0 takes about 20 steps,
            // roughly 2 s. Because deltaTime is scaled, both phases stall while timeScale is 0.
            pastTime += Time.deltaTime;
            if (pastTime >= 0.1f)
            {
                pastTime = 0;
                alpha -= 0.05f;
                // All three parts share one alpha and a white tint, so any color set on them
                // before this is replaced.
                nameChar.color = new Color(1, 1, 1, alpha);
                infoTile.color = new Color(1, 1, 1, alpha);
                sp.color = new Color(1, 1, 1, alpha);
                if (alpha <= 0)
                {
                    // Destroys the whole tile GameObject, not just this component.
                    Destroy(this.gameObject);
                }
            }
        }
	}

    /// <summary>
    /// Types 0 to 3 hold the Resistance texts and 4 to 7 the other texts, matching the button index
    /// plus 0 or 4 passed by DaZhaoBtnsCallback. Any other type leaves both texts as they were.
    /// </summary>
    public void SetTileText(int type)
    {
        curType = type;
        switch (type)
        {
            case 0:
                nameChar.text = "KNIGHTS MOB";
                infoTile.text = "A group of knights with different weapons."
                + "Need 2000 XP to use it.";
                break;
            case 1:
                nameChar.text = "MAILED KNIGHT";
                infoTile.text = "A type of mailed knight with proper attack "
                + "power.Need 3500 XP to use it.";
                break;
            case 2:
                nameChar.text = "RHINOCEROS-LIKE DETACHER";
                infoTile.text = "This detacher is reputed to be invincible."
                + "Need 7000 XP to use it.";
                break;
            case 3:
                nameChar.text = "IRON FLYING BEAST";
                infoTile.text = "It will provide you with powerful air strike."
                + "Need 10000 XP to use it.";
                break;
            case 4:
                nameChar.text = "ORCS MOB";
                infoTile.text = "A group of ORCS with different features."
                + "Need 2000 XP to use it.";
                break;
            case 5:
                nameChar.text = "CAPTURED MAILED-KNIGHT";
                infoTile.text = "The MAILED-KNIGHT was captured by orcs."
                + "Need 3500 XP to use it.";
                break;
            case 6:
                nameChar.text = "VOMITING ORC-BEAST";
                infoTile.text = "This ORC-BEAST can throw up corrosive mucus " +
                "to dissolve enemies.Need 7000 XP to use it.";
                break;
            case 7:
                nameChar.text = "BURNNING METEOROLITE";
                infoTile.text = "This horrible full-screen raid will cause "
                + "widespread lethality.Need 10000 XP to use it. ";
                break;
                
        }
    }
}
