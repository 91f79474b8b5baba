/*
 * Computes and shows the result of a won level, saves its score and unlocks a later entry. Start
 * reads the level, the elapsed time and the per-button used flags from GameManager, and the goal
 * tables from ConfigData, indexed by CurLevel - 1. It adds a time bonus to a bonus read back from
 * a label it has just set, then writes the total to a PlayerPrefs key chosen by pattern. When the
 * total reaches the goal score, it sets an unlock string and a GameManager flag that records
 * whether that entry was already unlocked.
 */
using UnityEngine;

public class GameWinInfo : MonoBehaviour {

    public tk2dTextMesh consumeTime;
    public tk2dTextMesh lastScore;
    public tk2dTextMesh daZhaoIsUsed;
    public tk2dTextMesh time_addScore;
    public tk2dTextMesh daZhao_addScore;
    public tk2dTextMesh goalScore;
    public tk2dSprite daZhaoSp;
    public tk2dSpriteCollectionData data1;
    public tk2dSpriteCollectionData data2;
    public tk2dTextMesh goalTime;

    // Use this for initialization
    void Start()
    {
        InitDaZhaoSP();

        int finalScore = 0;

        // CurLevel is used 1-based here: level 1 reads index 0 of each goal table.
        int goalScoreInt = ConfigData.goalScore[GameManager.Single.CurLevel - 1];
        int consumeTimeInt = GameManager.Single.ConsumeTime;
        int goalTimeInt = ConfigData.goalConsumeTime[GameManager.Single.CurLevel - 1];

        int timeAddScore;
        // Finishing within the goal time gives 70% of the goal score. A later finish gives 50%
        // plus (1 - taken/goal) of it, and that second part is negative. For a goal of 1000, a
        // goal time of 100 s and 120 s taken: 500 + (1 - 1.2) * 1000 = 300. The result drops below
        // 0 past 1.5 times the goal time, and the (int) cast truncates toward zero.
        if (consumeTimeInt <= goalTimeInt)
        {
            timeAddScore = (int)(goalScoreInt * 0.7f);
        }
        else 
        {
            timeAddScore = (int)(goalScoreInt * 0.5f + (1 - consumeTimeInt * 1.0f / goalTimeInt) * goalScoreInt);
        }
        time_addScore.text = "+" + timeAddScore;
        finalScore += timeAddScore;

        if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
        {
           
            // Resistance reads the used flag at CurLevel - 1 and Occupy at CurLevel - 5. The bonus
            // for a used flag is 30% of the goal score, so a goal of 1000 gives 300.
            if (GameManager.Single.daZhaoIsUsed[GameManager.Single.CurLevel - 1])
            {
                daZhaoIsUsed.text = "USED";
                daZhao_addScore.text = "+" + (int)(goalScoreInt * 0.3f);
            }
            else
            {
                daZhaoIsUsed.text = "NOT USED";
                daZhao_addScore.text = "+" + 0;
            }
        }
        else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy)
        {
            if (GameManager.Single.daZhaoIsUsed[GameManager.Single.CurLevel - 5])
            {
                daZhaoIsUsed.text = "USED";
                daZhao_addScore.text = "+" + (int)(goalScoreInt * 0.3f);
            }
            else
            {
                daZhaoIsUsed.text = "NOT USED";
                daZhao_addScore.text = "+" + 0;
            }
        }
        
        // Reads the bonus back from the label text; int.Parse accepts the leading plus sign, so
        // "+300" adds 300 and "+0" adds 0. If neither pattern matched above, the label keeps its
        // earlier text, and that text is parsed instead.
        finalScore += (int.Parse(daZhao_addScore.text));   

        // save lastscore
        if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
        {
            // Score keys come from one table per pattern, indexed the same way as the used flags.
            PlayerPrefs.SetInt(ConfigData.levelScore_human[GameManager.Single.CurLevel - 1], finalScore);
        }
        else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy)
        {
            PlayerPrefs.SetInt(ConfigData.levelScore_zombie[GameManager.Single.CurLevel - 5], finalScore);
        }
        
        consumeTime.text = consumeTimeInt.ToString() + "s";
        lastScore.text = finalScore.ToString();
        // Filled from ConfigData directly; this is the same value as goalScoreInt.
        goalScore.text = "" + ConfigData.goalScore[GameManager.Single.CurLevel - 1];

        // The unlock index is CurLevel itself, one past the current level's 0-based index: winning
        // level 2 writes levelIsDeblocking_human[2] and deblockingActionIsMaked[2].
        if ( finalScore >= goalScoreInt )
        {
            if (GameManager.Single.CurLevel <= 3)
            {

                // bool.Parse throws unless the stored string reads true or false, so the key must
                // already hold one of those. The flag becomes true when the entry was already
                // unlocked and false when this win unlocks it.
                if (bool.Parse(PlayerPrefs.GetString(ConfigData.levelIsDeblocking_human[GameManager.Single.CurLevel])))
                {
                    GameManager.Single.deblockingActionIsMaked[GameManager.Single.CurLevel] = true;
                }
                else
                {
                    GameManager.Single.Log("即将要解锁了    " + GameManager.Single.CurLevel);
                    PlayerPrefs.SetString(ConfigData.levelIsDeblocking_human[GameManager.Single.CurLevel], "true");
                    GameManager.Single.deblockingActionIsMaked[GameManager.Single.CurLevel] = false;
                }
            }
            else if (GameManager.Single.CurLevel == 4)
            {
           
                // Winning level 4 unlocks index 0 of the zombie table, and on that first unlock it
                // also switches CurPattern to Occupy.
                if (bool.Parse(PlayerPrefs.GetString(ConfigData.levelIsDeblocking_zombie[GameManager.Single.CurLevel - 4])))
                {
                    GameManager.Single.deblockingActionIsMaked[GameManager.Single.CurLevel] = true;
                }
                else
                {
                    GameManager.Single.Log("第四关解锁了");
                    GameManager.Single.CurPattern = GameManager.Pattern.Occupy;
                    PlayerPrefs.SetString(ConfigData.levelIsDeblocking_zombie[GameManager.Single.CurLevel - 4], "true");
                    GameManager.Single.deblockingActionIsMaked[GameManager.Single.CurLevel] = false;
                }
            }
            else if (GameManager.Single.CurLevel <= 7)
            {
                // Levels 5 to 7 unlock zombie index CurLevel - 4, so level 5 writes index 1. Level
                // 8 or above unlocks nothing in this method.
                if (bool.Parse(PlayerPrefs.GetString(ConfigData.levelIsDeblocking_zombie[GameManager.Single.CurLevel - 4])))
                {
                    GameManager.Single.deblockingActionIsMaked[GameManager.Single.CurLevel] = true;
                }
                else
                {
                    PlayerPrefs.SetString(ConfigData.levelIsDeblocking_zombie[GameManager.Single.CurLevel - 4], "true");
                    GameManager.Single.deblockingActionIsMaked[GameManager.Single.CurLevel] = false;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
	
	}

    /// <summary>
    /// Sets the goal-time label and the summary sprite for the current level. Levels 1 to 4 under
    /// Resistance use data1, and levels 5 to 8 under Occupy use data2. Any other pattern and level
    /// pair leaves both unchanged.
    /// </summary>
    private void InitDaZhaoSP()
    {
        if (GameManager.Single.CurPattern == GameManager.Pattern.Resistance)
        {
            switch (GameManager.Single.CurLevel)
            {
                case 1:
                    goalTime.text = "            /" + ConfigData.goalConsumeTime[0]
                    + "s";
                    daZhaoSp.SetSprite(data1, "game_xp2");
                    break;
                case 2:
                    goalTime.text = "            /" + ConfigData.goalConsumeTime[1]
    + "s";
                    daZhaoSp.SetSprite(data1, "game_xp3");
                    break;
                case 3:
                    goalTime.text = "            /" + ConfigData.goalConsumeTime[2]
    + "s";
                    daZhaoSp.SetSprite(data1, "game_xp45");
                    break;
                case 4:
                    goalTime.text = "             /" + ConfigData.goalConsumeTime[3]
    + "s";
                    daZhaoSp.SetSprite(data1, "game_xp4");
                    break;
            }
        }
        else if (GameManager.Single.CurPattern == GameManager.Pattern.Occupy) 
        {
            switch (GameManager.Single.CurLevel)
            {
                case 5:
                    goalTime.text = "             /" + ConfigData.goalConsumeTime[4]
    + "s";
                    daZhaoSp.SetSprite(data2, "game _xp");
                    break;
                case 6:
                    goalTime.text = "             /" + ConfigData.goalConsumeTime[5]
    + "s";
                    daZhaoSp.SetSprite(data2, "game _xp1");
                    break;
                case 7:
                    goalTime.text = "             /" + ConfigData.goalConsumeTime[6]
    + "s";
                    daZhaoSp.SetSprite(data2, "game _xp2");
                    break;
                case 8:
                    goalTime.text = "             /" + ConfigData.goalConsumeTime[7]
    + "s";
                    daZhaoSp.SetSprite(data2, "game _xp3");
                    break;
            }
        }
    }
}
