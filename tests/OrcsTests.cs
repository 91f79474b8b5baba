/*
 * Plays the orc side's levels through Play and checks combat, scoring at the castle, the waves,
 * the four ultimates and the win and lose screens. Orcs starts a level from the title, Knight
 * drops an enemy unit straight onto the lane from the HumanSpawner's prefab list, and X and Count
 * read positions and matches in printed text. Many checks push state directly, through
 * MessageManager, unit positions or SendMessage, to reach a moment without playing up to it.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class OrcsTests
{
    /// <summary>The orcs' game of that level button (01 is level 5), started from the title.</summary>
    static Play Orcs(string level, params string[] saved)
    {
        // An empty list means an all-open save, so any orc level can be pressed; given lines
        // replace it completely.
        Play play = new Play(saved.Length > 0 ? saved : Play.AllOpen());
        play.StartLevel("PressDownOrcBtn", "PressLevel" + level + "Btn_zombie");
        return play;
    }

    static float X(string name) { return Play.Find(name).transform.position.x; }

    static int Count(string screen, string what) { return Regex.Matches(screen, Regex.Escape(what)).Count; }

    /// <summary>A knight of the enemy's side put on the lane.</summary>
    static GameObject Knight(HumanData.HumanType type, float x)
    {
        // The enum value cast to int indexes humanPrefabs, and y -0.8 puts the copy on the lane.
        GameObject prefab = Play.Find("HumanSpawner").GetComponent<HumanSpawner>().humanPrefabs[(int)type];
        return (GameObject)Object.Instantiate(prefab, new Vector3(x, -0.8f, 0), Quaternion.identity);
    }

    [Fact]
    public void TrainedOrcsMarchRightAndFightTheKnightsComingFromTheRight()
    {
        Play play = Orcs("01");
        Assert.Contains("scene Game_Orcs", play.Show());
        Assert.Equal(5, GameManager.Single.CurLevel);
        // Two seconds after one zombie01 is trained, gold reads 450, population 1, and the orc is
        // walking.
        string trained = play.Do("click pressBuDui01Btn", "wait 2", "show");
        Assert.Contains("curGoldNum: 450", trained);
        Assert.Contains("curPopulationNum: 1", trained);
        Assert.Contains("zombie01_walk", trained);

        float orc = X("zombie01");
        play.Do("wait 8");
        Assert.True(X("zombie01") > orc + 2);
        float knight = X("boy(Clone)");
        string fight = play.Do("wait 12");
        Assert.True(X("boy(Clone)") < knight);
        Assert.Contains("sound: Sound/Attack_Zombie01", fight);
        Assert.Contains("sound: Sound/Attack_Boy", fight);
        Assert.Contains("sound: Sound/Die_Zombie01", fight);
        Assert.Contains("curPopulationNum: 0", play.Show());

        // ProductZombie with 3 makes a ziBao; a knight put 4.8 right of its start 1.4 seconds
        // later loses HP within 0.2 seconds.
        Play.Find("BuDuiBtns").SendMessage("ProductZombie", 3);
        Vector3 landing = Play.Find("ziBao").transform.position + Vector3.right * 4.8f;
        play.Do("wait 1.4");
        HumanController_Occupy behind = Knight(HumanData.HumanType.Boy, landing.x).GetComponent<HumanController_Occupy>();
        play.Do("wait 0.2");
        Assert.True(behind.CurHP < behind.MaxHP);

        int xp = GameManager.Single.CurXPNum;
        GameObject enemy = Knight(HumanData.HumanType.Boy, 0);
        // The second hit lands on an already dead knight; the XP check expects the drop value to
        // be added once.
        enemy.SendMessage("DropBlood", 1000);
        enemy.SendMessage("DropBlood", 1000);
        Assert.Equal(xp + HumanData.Single.DropXPValue(HumanData.HumanType.Boy), GameManager.Single.CurXPNum);

        for (int i = 0; i < 30; i++) Play.Find("BuDuiBtns").SendMessage("ProductZombie", 0);
        Assert.Equal(Play.Find("addHumanPoint").transform.position.y + 0.4f, Play.Highest("zombie01"), 3);
    }

    [Fact]
    public void AnOrcFreesItsPopulationWhenItScoresAtTheCastleOrIsTurnedByThePriestOfTheWaves()
    {
        Play play = Orcs("01");
        play.Do("click pressBuDui01Btn", "wait 1.2");
        Transform orc = Play.Find("zombie01").transform;
        // At x 3.95 the orc scores within 0.2 seconds: it disappears, human blood goes from 2500
        // to 2620 and its population is freed.
        orc.position = new Vector3(3.95f, orc.position.y, 0);
        string scored = play.Do("wait 0.2", "show");
        Assert.Contains("sound: Sound/Disappear", scored);
        Assert.Equal(2500 + 20 * 6, GameManager.Single.CurHumanBlood);
        Assert.Contains("bar humanBar: 0.524", scored);
        Assert.Null(Play.Find("zombie01"));
        Assert.Equal(0, GameManager.Single.CurPopulationNum);

        Assert.Contains("sound: Sound/MuShiAppear", play.Do("wait 48"));
        play.Do("click pressBuDui01Btn", "wait 1.2");
        Transform turned = Play.Find("zombie01").transform;
        Assert.Equal(1, GameManager.Single.CurPopulationNum);
        // Placed 0.6 left of muShi, the orc is turned within 1.5 seconds: layer 10, population
        // freed, then walking left.
        turned.position = new Vector3(X("muShi(Clone)") - 0.6f, turned.position.y, 0);
        play.Do("wait 1.5");
        Assert.Equal(10, turned.gameObject.layer);
        Assert.Equal(0, GameManager.Single.CurPopulationNum);
        float x = X("zombie01");
        play.Do("wait 0.5");
        Assert.True(X("zombie01") < x);

        int xp = GameManager.Single.CurXPNum;
        // A turned orc still gives its zombie01 XP once, then plays its death animation and is
        // destroyed within two seconds.
        turned.gameObject.SendMessage("DropBlood", 1000);
        turned.gameObject.SendMessage("DropBlood", 1000);
        Assert.Equal(xp + ZombieData.Single.DropXPValue(ZombieData.ZombieType.Zombie01), GameManager.Single.CurXPNum);
        Assert.Contains("zombie01_die", play.Do("wait 0.1", "show"));
        play.Do("wait 2");
        Assert.True(turned == null);
    }

    [Fact]
    public void AfterTheLastRowTheKnightsWavesStartAgainWithTheirWaits()
    {
        Play play = Orcs("01");
        int priest = 0;
        for (int i = 1; i <= 195; i++)
        {
            // priest keeps the last second the MuShiAppear sound was printed; a value of 191 to
            // 194 shows the wave rows wrapped around and reached the priest again.
            if (play.Do("wait 1").Contains("MuShiAppear")) priest = i;
            // Resets CurHumanBlood to 2500 after each second, so all 195 seconds run at the same
            // value.
            MessageManager.Single.AddHomeBlood(2500 - GameManager.Single.CurHumanBlood);
        }
        Assert.InRange(priest, 191, 194);
    }

    [Fact]
    public void EachOrcUltimateOnce()
    {
        Play play = Orcs("01");
        MessageManager.Single.AddXPNum_message(22500);
        play.Do("wait 0.1");

        Knight(HumanData.HumanType.Boy, 0); Knight(HumanData.HumanType.Police, 2);
        string meteors = play.Do("click PressDaZhao04Btn", "wait 2.1");
        // The animators are taken while LiuXing exists, since the object is gone 1.4 seconds later
        // and each must have stopped.
        tk2dSpriteAnimator[] falling = Play.Find("LiuXing(Clone)").GetComponent<LiuXing>().liuXinAnis;
        meteors += play.Do("wait 1.4", "show");
        Assert.Null(Play.Find("LiuXing(Clone)"));
        Assert.All(falling, meteor => Assert.False(meteor.Playing));
        Assert.Contains("sound: Sound/Liuxing", meteors);
        Assert.Equal(2, Count(meteors, "sound: Sound/Die_Human"));
        Assert.True(GameManager.Single.daZhaoIsUsed[3]);

        play.Do("click PressDaZhao03Btn", "wait 2.05");
        Knight(HumanData.HumanType.Boy, X("Psz(Clone)") + 3.3f);
        string spit = play.Do("wait 2.5", "show");
        Assert.Contains("unit NianYe(Clone)", spit);
        Assert.Contains("sound: Sound/Die_Human", spit);
        Assert.DoesNotContain("boy_walk", spit);

        // Ultimates 01 and 02 bring four zombie01, three dogs and one ziBao, yet population stays
        // 0.
        string mob = play.Do("click PressDaZhao01Btn", "click PressDaZhao02Btn", "wait 2.1", "show");
        Assert.Equal(4, Count(mob, "unit zombie01 at"));
        Assert.Equal(3, Count(mob, "unit dog at"));
        Assert.Equal(1, Count(mob, "unit ziBao at"));
        Assert.Equal(0, GameManager.Single.CurPopulationNum);
        float knight = X("DaZhao_JiQiRen_zombie(Clone)");
        Assert.Contains("jiQiRen_orc_walk", play.Do("wait 1", "show"));
        Assert.True(X("DaZhao_JiQiRen_zombie(Clone)") > knight);

        play.Do("click pressJiaSuBtn", "click pressJiaSuBtn");
        List<Transform> orcs = new List<Transform>();
        foreach (GameObject go in Engine.SceneObjects)
        {
            ZombieController_Occupy orc = go.GetComponent<ZombieController_Occupy>();
            // Only mixed-troop orcs still alive are kept; each scores at the right edge one frame
            // apart, giving two Disappear sounds.
            if (orc != null && orc.IsHunHeBuDui && orc.CurStatus != ZombieController_Occupy.ZombieStatus.DIE) orcs.Add(orc.transform);
        }
        Assert.Equal(2, Count(play.AtTheRightEdge(orcs[0], orcs[1]), "sound: Sound/Disappear"));
    }

    [Fact]
    public void LevelFiveWonWithItsUltimateSavesTheGoalScoreAndOpensLevelSix()
    {
        string[] saved = Play.AllOpen();
        // Index 23 is the second orc level's unlock value (19 + 4 × 1); locking it lets the win be
        // seen to write true there.
        saved[23] = "false";
        Play play = Orcs("01", saved);
        MessageManager.Single.AddXPNum_message(2000);
        play.Do("wait 0.1");
        play.Do("click PressDaZhao01Btn", "wait 2.1");
        MessageManager.Single.AddHomeBlood(2500);
        string win = play.Do("wait 0.1", "show");
        Assert.NotNull(Play.Find("UI_GameWin_orcs(Clone)"));
        Assert.Contains("text WinTitle: THE ORCS HAVE TAKEN THE CASTLE!", win);
        Assert.Contains("text daZhaoIsUsed: USED", win);
        // The 900 ultimate bonus is shown, and the final 3000 equals the goal and is saved for the
        // first orc level.
        Assert.Contains("text daZhao_addScore: +900", win);
        Assert.Contains("text lastScore: 3000", win);
        Assert.Contains("text goalScore: 3000", win);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(3000, PlayerPrefs.GetInt(ConfigData.levelScore_zombie[0]));
        Assert.Equal("true", PlayerPrefs.GetString(ConfigData.levelIsDeblocking_zombie[1]));
        // Level six is opened in the save, but entry 5 stays false, so its lock shake is still to
        // come.
        Assert.False(GameManager.Single.deblockingActionIsMaked[5]);
    }

    [Fact]
    public void LevelEightWonAtTheGoalWithoutFault()
    {
        Play play = new Play(Play.AllOpen());
        string all = play.StartLevel("PressDownOrcBtn", "PressLevel04Btn_zombie");
        Assert.Equal(8, GameManager.Single.CurLevel);
        MessageManager.Single.AddXPNum_message(10000);
        all += play.Do("wait 0.1");
        all += play.Do("click PressDaZhao04Btn", "wait 2.1");
        MessageManager.Single.AddHomeBlood(5000);
        all += play.Do("wait 0.5", "show");
        Assert.DoesNotContain("error:", all);
        Assert.Contains("text lastScore: 12000", all);
        Assert.Equal(12000, PlayerPrefs.GetInt(ConfigData.levelScore_zombie[3]));
    }

    [Fact]
    public void ALevelLostByDoingNothingDropsTheLoseMenu()
    {
        Play play = Orcs("02");
        Assert.Equal(Vector3.zero, Play.Find("GameLose").transform.localScale);
        // Ninety seconds without training brings human blood to zero or below, scaling GameLose
        // from zero to one with no win screen.
        string lost = play.Do("wait 90", "show");
        Assert.Equal(Vector3.one, Play.Find("GameLose").transform.localScale);
        Assert.Contains("text LoseTitle: THE KNIGHTS HAVE DRIVEN THE ORCS BACK!", lost);
        Assert.True(GameManager.Single.CurHumanBlood <= 0);
        Assert.True(GameManager.Single.IsLose);
        Assert.Null(Play.Find("UI_GameWin_orcs(Clone)"));
    }
}
