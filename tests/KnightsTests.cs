/*
 * Plays the knights' side of the game by driving a Play harness with text commands (click, wait,
 * down, up, mouse, show). Each test checks the returned screen text, scene objects,
 * Time.timeScale, PlayerPrefs or GameManager state. Most tests start level 1 with everything open
 * through Level, then click buttons by name and advance time. Coins and Active are shorthands for
 * taking shop coins and for checking that an object exists. The tests cover gold and population,
 * buildings, orc waves, special orcs, ultimates, shop items, pause, speed, side panels, scoring
 * and unlocking.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class KnightsTests
{
    /// <summary>The knights' game of that level, everything open.</summary>
    static Play Level(int level)
    {
        Play play = new Play(Play.AllOpen());
        // The level is spliced into a zero-padded button name: Level(1) presses
        // PressLevel01Btn_human.
        play.StartLevel("PressDownKnightBtn", "PressLevel0" + level + "Btn_human");
        return play;
    }

    /// <summary>Free coins from the shop, as a player gets them.</summary>
    static void Coins(Play play, int times)
    {
        // The shop has to be closed again, because it holds Time.timeScale at 0 while open (see
        // the shop test).
        play.Do("click PressShopBtn");
        for (int i = 0; i < times; i++) play.Do("click PressGetFreeCoinsBtn");
        play.Do("click PressCloseBtnBtn");
    }

    /// <summary>
    /// True when Play.Find returns an object of that name. Built stages such as Bank2 or Police are
    /// checked this way.
    /// </summary>
    static bool Active(string name) { return Play.Find(name) != null; }

    [Fact]
    public void HudStartsAtFiveHundredGoldAndGoldComesInOverTime()
    {
        Play play = Level(1);
        string screen = play.Show();
        Assert.Contains("scene Game_Knights", screen);
        // Level 1 opens with 500 gold, 0 of 5 population, 0 XP and the balance bar at exactly
        // half.
        Assert.Contains("text curGoldNum: 500", screen);
        Assert.Contains("text curPopulationNum: 0", screen);
        Assert.Contains("text maxPopulationNum: 5", screen);
        Assert.Contains("text curXPNum: 0", screen);
        Assert.Contains("bar humanBar: 0.500", screen);
        Assert.Equal("game_bg1", Play.Find("GameBg").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("game_Figure9", Play.Find("pressBuDui01Btn").GetComponent<tk2dUIItem>().transform.FindChild("ButtonGraphic").GetComponent<tk2dSlicedSprite>().spriteName);
        screen = play.Do("wait 3.6", "show");
        // After 3.6 s gold has gone from 500 to 550, and the clock shows 00 : 03, dropping the
        // fraction.
        Assert.Contains("text curGoldNum: 550", screen);
        Assert.Contains("text timeTestMesh: 00 : 03", screen);
    }

    [Fact]
    public void TroopsCostGoldAndPopulationAndAppearAfterTheirCooldown()
    {
        Play play = Level(1);
        string screen = play.Do("click pressBuDui01Btn", "show");
        // One troop costs 100 gold (500 → 450) and 1 population, paid at the click even though the
        // unit appears later.
        Assert.Contains("text curGoldNum: 450", screen);
        Assert.Contains("text curPopulationNum: 1", screen);
        Assert.Contains("gray Mask", screen);
        Assert.DoesNotContain("boy(Clone)", screen);
        // The harness reports an untouchable button instead of clicking it, which is how the
        // cooldown is observed.
        Assert.Contains("no button pressBuDui01Btn can be touched", play.Do("click pressBuDui01Btn"));
        screen = play.Do("wait 1.1", "show");
        // Within 1.1 s the cooldown ends, the knight walks and the grey mask is gone.
        Assert.Contains("boy_walk", screen);
        Assert.DoesNotContain("gray Mask", screen);

        // The second troop is refused with a hint until its building exists.
        Assert.Contains("text tileText: You should build a HACKBUTEER CAMP.", play.Do("click pressBuDui02Btn", "show"));
        // Four more troops bring the population to 5, the starting cap, so the sixth click is
        // refused for lack of room.
        for (int i = 0; i < 4; i++) play.Do("click pressBuDui01Btn", "wait 1.1");
        Assert.Contains("text tileText: Need to build more YURTS.", play.Do("click pressBuDui01Btn", "show"));
        Assert.Equal(5, GameManager.Single.CurPopulationNum);
        Assert.Equal(5, Play.Count("boy(Clone)"));

        // HumanSpawner is sent straight to BuDuiBtns, bypassing gold, population and cooldown. The
        // topmost of the 30 knights must then sit 0.2 above addHumanPoint, to three decimals.
        for (int i = 0; i < 30; i++) Play.Find("BuDuiBtns").SendMessage("HumanSpawner", 0);
        Assert.Equal(Play.Find("addHumanPoint").transform.position.y + 0.2f, Play.Highest("boy(Clone)"), 3);
    }

    [Fact]
    public void WithoutCoinsATroopSaysSo()
    {
        Play play = Level(1);
        // Building the bank leaves too little gold for a troop, so the click only shows a message
        // and the population stays 0.
        play.Do("click pressBuilding01");
        Assert.Contains("text tileText: Don't have enough coins.", play.Do("click pressBuDui01Btn", "show"));
        Assert.Equal(0, GameManager.Single.CurPopulationNum);
    }

    [Fact]
    public void BuildingsRaiseGoldAndPopulationAndUnlockTroopsInChain()
    {
        Play play = Level(1);
        // Building 4 is refused until building 3, the police station, exists.
        Assert.Contains("text tileText: You have to build a POLICE STATION first.", play.Do("click pressBuilding04", "show"));
        // The bank upgrade takes about 3 s, shows Bank2 and sets AddGoldSpeed to 3.
        play.Do("click pressBuilding01", "wait 3.1");
        Assert.True(Active("Bank2"));
        Assert.Equal(3f, GameManager.Single.AddGoldSpeed);
        Coins(play, 3);
        // The farm takes about 2 s and raises the population cap from 5 to 10.
        play.Do("click pressBuilding02", "wait 2.1");
        Assert.True(Active("Farm2"));
        Assert.Contains("text maxPopulationNum: 10", play.Show());

        // The police station takes about 5 s and unlocks the second troop, BuDuiBtnIsActive[1]. A
        // second one is refused for space.
        play.Do("click pressBuilding03", "wait 5.1");
        Assert.True(Active("Police") && Active("CheckMark3"));
        Assert.True(GameManager.Single.BuDuiBtnIsActive[1]);
        Assert.Contains("text tileText: There is not enough space to build.", play.Do("click pressBuilding03", "show"));
        // Armory and bomb tower build side by side in about 10 s and unlock troops 3 and 4. The
        // church then unlocks troop 5.
        play.Do("click pressBuilding04", "click pressBuilding05", "wait 10.1");
        Assert.True(Active("Armory") && Active("BombTower"));
        Assert.True(GameManager.Single.BuDuiBtnIsActive[2] && GameManager.Single.BuDuiBtnIsActive[3]);
        play.Do("click pressBuilding06", "wait 10.1");
        Assert.True(Active("Church") && GameManager.Single.BuDuiBtnIsActive[4]);
        // Each of these buildings counts exactly once.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { GameManager.Single.PolicCurNum_building, GameManager.Single.JunYingCurNum_building, GameManager.Single.RengZhaDanCurNum_building, GameManager.Single.JiaoTangCurNum_building });
        Assert.DoesNotContain("gray pressBuDui05Btn", play.Show());

        // Three more bank upgrades reach Bank5 with its check mark, and the income equals
        // addGoldSpeed[4], the fifth entry.
        for (int i = 0; i < 3; i++) play.Do("click pressBuilding01", "wait 3.1");
        Assert.True(Active("Bank5") && Active("CheckMark1"));
        Assert.Equal(ConfigData.addGoldSpeed[4], GameManager.Single.AddGoldSpeed);
    }

    [Fact]
    public void OrcsComeInWavesFightDieAndHitTheCastle()
    {
        Play play = Level(1);
        // The first orc is walking by 6 s, and a second later its x has dropped, so it moves left
        // toward the castle.
        string screen = play.Do("wait 6", "show");
        Assert.Contains("zombie01_walk", screen);
        float x = Play.Find("zombie01").transform.position.x;
        play.Do("wait 1");
        Assert.True(Play.Find("zombie01").transform.position.x < x);

        string log = "";
        bool red = false;
        for (int i = 0; i < 40; i++)
        {
            // Each round adds a knight, waits 0.7 s and appends the screen to log. Because log
            // only grows, red stays true once any hit on an orc or dog was shown.
            log += play.Do("click pressBuDui01Btn", "wait 0.7", "show");
            red |= log.Contains("red zombie01") || log.Contains("red dog");
        }
        Assert.True(red);
        Assert.Contains("zombie01_die", log);
        Assert.Contains("boy_attack", log);
        // Forty rounds must end with kills worth at least 100 XP.
        Assert.True(GameManager.Single.CurXPNum >= 100);
        int population = GameManager.Single.CurPopulationNum;
        // A lethal DropBlood makes the knight play its death clip within 0.1 s and frees one
        // population slot.
        Play.Find("boy(Clone)").SendMessage("DropBlood", 1000);
        Assert.Contains("boy_die", play.Do("wait 0.1", "show"));
        Assert.Equal(population - 1, GameManager.Single.CurPopulationNum);

        Play.Find("ZomBieSpawner").SendMessage("Spawner", "zombie01");
        int xp = GameManager.Single.CurXPNum;
        GameObject orc = Play.Find("zombie01");
        // The second DropBlood hits an orc already dying. XP must rise by exactly one orc's
        // DropXPValue, so death pays only once.
        orc.SendMessage("DropBlood", 1000);
        orc.SendMessage("DropBlood", 1000);
        Assert.Equal(xp + ZombieData.Single.DropXPValue(ZombieData.ZombieType.Zombie01), GameManager.Single.CurXPNum);
    }

    [Fact]
    public void TheWerewolfLeapsAndTheBatJumpsInAndExplodes()
    {
        Play play = Level(1);
        GameObject spawner = Play.Find("ZomBieSpawner");
        // Within 3 s the werewolf leaps, fires its jumpend event and ends left of x = 2.5 (4.2 −
        // 1.7).
        spawner.SendMessage("Spawner", "hou");
        string log = play.Do("wait 3");
        Assert.Contains("Werwolf_jump", log);
        Assert.Contains("jumpend", log);
        Assert.True(Play.Find("hou").transform.position.x < 4.2f - 1.7f);

        spawner.SendMessage("Spawner", "ziBao");
        // The landing point is taken 4.8 left of where the bat spawned.
        Vector3 landing = Play.Find("ziBao").transform.position + Vector3.left * 4.8f;
        Assert.Contains("Bat_zibao", play.Do("wait 0.1", "show"));
        play.Do("wait 1.3");
        // The knight is cloned straight from the first human prefab, skipping cost and cooldown.
        // It stands at the landing point 1.4 s after the bat appears.
        GameObject knight = (GameObject)UnityEngine.Object.Instantiate(Play.Find("BuDuiBtns").GetComponent<BuDuiBtnsCallback>().humanPrefabs[0], landing, Quaternion.identity);
        log = play.Do("wait 0.2");
        // Within 0.2 s the explosion has hurt the knight, played PingZiBaoZha and reports an
        // attack power of 15.
        Assert.True(knight.GetComponent<HumanController>().CurHP < knight.GetComponent<HumanController>().MaxHP);
        Assert.Contains("zibao is jumped!!", log);
        Assert.Contains("sound: Sound/PingZiBaoZha", log);
        Assert.Equal(15, Play.Find("ziBao").GetComponent<ZombieController>().AttackPower);
    }

    [Fact]
    public void AfterTheLastRowTheWavesStartAgainWithTheirWaits()
    {
        Play play = Level(1);
        for (int i = 0; i < 94; i++)
        {
            play.Do("wait 1");
            // Topping the castle back to 2500 each second keeps the level alive for 94 s, past the
            // last wave row.
            MessageManager.Single.AddHomeBlood(2500 - GameManager.Single.CurHumanBlood);
        }
        int orcs = Play.Count("obj(Clone)");
        play.Do("wait 2");
        // Two more seconds must add exactly one orc. The table restarts with its waits rather than
        // spawning a burst.
        Assert.Equal(orcs + 1, Play.Count("obj(Clone)"));
    }

    [Fact]
    public void DoingNothingTheCastleFallsAndTheLoseMenuDropsIn()
    {
        Play play = Level(1);
        play.Do("wait 30");
        // After 30 idle seconds orcs have pushed the balance bar below half. Within another second
        // the castle shows red.
        Assert.True(Play.Find("XueCao").GetComponent<XueCaoController>().humanBar.Value < 0.5f);
        string hits = "";
        for (int i = 0; i < 10; i++) hits += play.Do("wait 0.1", "show");
        Assert.Contains("red knightHome", hits);
        // By 60 s more the level is lost: the lose menu is at full scale, time is stopped and More
        // Games has dropped to y = −1.8.
        Assert.Contains("sound: Sound/GameLose", play.Do("wait 60"));
        Assert.Equal(Vector3.one, Play.Find("GameLose").transform.localScale);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(-1.8f, Play.Find("PressMoreGamesBtn").transform.position.y, 2);

        // Opening and closing the store from the lose menu leaves time stopped, unlike closing the
        // shop during play.
        play.Do("click PressStoreBtn", "click PressCloseBtnBtn");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("more games: the store page was asked for", play.Do("click PressMoreGamesBtn"));
        // Try restarts the level within 1.2 s with 500 gold and IsLose cleared.
        Assert.Contains("text curGoldNum: 500", play.Do("click PressTryBtn", "wait 1.2", "show"));
        Assert.False(GameManager.Single.IsLose);
        // Another 90 idle seconds lose again, after which PressMainMenuBtn leads to the main menu.
        play.Do("wait 90");
        Assert.Contains("scene MainMenu", play.Do("click PressMainMenuBtn", "show"));
    }

    [Fact]
    public void ThePriestTurnsOrcsAgainstTheirOwn()
    {
        Play play = Level(1);
        Coins(play, 2);
        // Police, armory and church are bought with two rounds of free coins. The fifth troop then
        // appears as muShi(Clone) after 3.1 s.
        play.Do("click pressBuilding03", "wait 5.1", "click pressBuilding04", "wait 10.1", "click pressBuilding06", "wait 10.1", "click pressBuDui05Btn", "wait 3.1");
        Assert.True(Active("muShi(Clone)"));
        ZombieController turned = null;
        // Polls for up to 30 s in half-second steps for an orc whose layer has become 10. The scan
        // keeps the last such orc it sees.
        for (int i = 0; i < 60 && turned == null; i++)
        {
            play.Do("wait 0.5");
            foreach (GameObject go in Engine.SceneObjects)
            {
                ZombieController orc = go.GetComponent<ZombieController>();
                if (orc != null && go.layer == 10) turned = orc;
            }
        }
        Assert.NotNull(turned);
        // The turned orc is flipped to face right (scale x −1).
        Assert.Equal(-1, turned.transform.localScale.x);
        float x = turned.transform.position.x;
        play.Do("wait 0.5");
        // Half a second later it has not moved left; an orc destroyed meanwhile compares equal to
        // null under Unity's == and also passes.
        Assert.True(turned == null || turned.transform.position.x >= x);
    }

    [Fact]
    public void UltimatesCostXPAndWithoutXPOfferToBuyIt()
    {
        Play play = Level(1);
        // Without XP an ultimate offers XP for sale and stops time. No resumes time and removes
        // the BuyLXTile clone.
        string screen = play.Do("click PressDaZhao01Btn", "show");
        Assert.Contains("text tileChar: Do you need more XP?", screen);
        Assert.Equal(0, Time.timeScale);
        play.Do("click PressNoBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("BuyLXTile(Clone)"));
        // Yes opens the shop at full scale.
        play.Do("click PressDaZhao02Btn", "click PressYesBtn");
        Assert.Equal(Vector3.one, Play.Find("Shop").transform.localScale);
        play.Do("click PressCloseBtnBtn");

        // 22500 XP exactly pays all four ultimates in one go, leaving 0.
        MessageManager.Single.AddXPNum_message(22500);
        screen = play.Do("wait 0.1", "click PressDaZhao01Btn", "click PressDaZhao02Btn", "click PressDaZhao03Btn", "click PressDaZhao04Btn", "show");
        Assert.Contains("text curXPNum: 0", screen);
        Assert.Contains("text nameChar: KNIGHTS MOB", screen);
        Assert.Contains("text nameChar: IRON FLYING BEAST", screen);
        // The first ultimate is now on cooldown, so its button cannot be touched.
        Assert.Contains("no button PressDaZhao01Btn can be touched", play.Do("click PressDaZhao01Btn"));
        screen = play.Do("wait 2.1", "show");
        // Within 2.1 s the ultimates bring 5 knights, 3 police and three ultimate units.
        Assert.Equal(5, Play.Count("boy(Clone)"));
        Assert.Equal(3, Play.Count("police(Clone)"));
        Assert.Contains("unit DaZhao_JiQiRen(Clone)", screen);
        Assert.Contains("unit DaZhao_JiaoRouJi(Clone)", screen);
        Assert.Contains("unit DaZhao_FeiJi(Clone)", screen);
        // A second later the explosion sound plays and the toumingBai flash is visible.
        Assert.Contains("sound: Sound/Baozha01", play.Do("wait 1"));
        Assert.NotEqual(Color.clear, Play.Find("toumingBai").GetComponent<SpriteRenderer>().color);
        play.Do("wait 5");
        // Five more seconds end the first ultimate's cooldown.
        Assert.True(Play.Find("PressDaZhao01Btn").GetComponent<tk2dUIItem>().enabled);

        // Speed starts at X2, so two presses reach X4 (jiaSu[3]) and the mob walks faster.
        play.Do("click pressJiaSuBtn", "click pressJiaSuBtn");
        List<Transform> mob = new List<Transform>();
        foreach (GameObject go in Engine.SceneObjects)
        {
            HumanController knight = go.GetComponent<HumanController>();
            // Collects the living mob knights; at least two are needed for mob[0] and mob[1].
            if (knight != null && knight.IsHunHeBuDui && knight.CurStatus != HumanController.HumanStatus.DIE) mob.Add(knight.transform);
        }
        // Splitting on the sound and subtracting 1 counts occurrences. Exactly one Disappear per
        // mob knight reaching the right edge gives 2.
        Assert.Equal(2, play.AtTheRightEdge(mob[0], mob[1]).Split("sound: Sound/Disappear").Length - 1);
    }

    [Fact]
    public void TheInfoTileShowsOnlyTheFirstThreeTimes()
    {
        Play play = Level(1);
        for (int i = 0; i < 4; i++)
        {
            // Each round adds 2000 XP, uses the first ultimate and waits 8 s for its cooldown. The
            // KNIGHTS MOB tile shows in rounds 0 to 2 only.
            MessageManager.Single.AddXPNum_message(2000);
            string screen = play.Do("wait 0.1", "click PressDaZhao01Btn", "show");
            Assert.Equal(i < 3, screen.Contains("KNIGHTS MOB"));
            play.Do("wait 8");
        }
    }

    [Fact]
    public void TheBarricadeStandsUntilBrokenAndTheRepairmanMendsTheCastle()
    {
        Play play = Level(1);
        // Without stock, the barricade and repair buttons each offer a purchase, and No dismisses
        // it.
        Assert.Contains("Will you buy barricades to resist orcs attack?", play.Do("click PressLuZhangBtn", "show"));
        play.Do("click PressNoBtn");
        Assert.Contains("Will you hire a repairman to repair your castle?", play.Do("click PressXiuLiBtn", "show"));
        play.Do("click PressNoBtn");
        // One round of free coins pays for both items.
        Coins(play, 1);
        play.Do("click PressShopBtn", "click PressBuyLuZhangBtn", "click PressBuyXiuLiBtn", "click PressCloseBtnBtn");
        Assert.DoesNotContain("gray PressLuZhangBtn", play.Show());

        // The barricade rises to y = −0.8 and its button greys while it stands.
        play.Do("click PressLuZhangBtn");
        LuZhang barricade = Play.Find("LuZhang").GetComponent<LuZhang>();
        Assert.Equal(-0.8f, barricade.transform.position.y, 3);
        Assert.Contains("gray PressLuZhangBtn", play.Show());
        // After DropBlood(−300) the intact sprite is cleared and the broken one shown.
        barricade.DropBlood(-300);
        Assert.Equal(Color.clear, barricade.luZhang.color);
        Assert.Equal(Color.white, barricade.luZhang_po.color);
        // Within 40 s it sinks to y = −3 and luZhangIsAppear is cleared.
        play.Do("wait 40");
        Assert.Equal(-3f, barricade.transform.position.y, 3);
        Assert.False(GameManager.Single.luZhangIsAppear);

        // The repairman walks for about a second, then works at x = −2.9.
        Assert.Contains("XiuLiGong_walk", play.Do("click PressXiuLiBtn", "wait 1", "show"));
        Assert.Contains("XiuLiGong_work", play.Do("wait 1.1", "show"));
        Assert.Equal(-2.9f, Play.Find("XiuLiGong").transform.position.x, 2);
        string work = play.Do("wait 3.2");
        // 3.2 s of work play the repair sound exactly three times, then he walks back.
        Assert.Equal(3, work.Split("sound: Sound/XiuLi").Length - 1);
        Assert.Contains("XiuLiGong_walk", play.Show());
        play.Do("wait 4");
        // He ends at x = −4.6 and is then gone from the screen.
        Assert.Equal(-4.6f, Play.Find("XiuLiGong").transform.position.x, 2);
        Assert.DoesNotContain("XiuLiGong", play.Show());

        // A second barricade reuses the same object, back at −0.8 with the intact sprite shown.
        play.Do("click PressShopBtn", "click PressBuyLuZhangBtn", "click PressCloseBtnBtn", "click PressLuZhangBtn");
        Assert.Equal(-0.8f, barricade.transform.position.y, 3);
        Assert.Equal(Color.white, barricade.luZhang.color);
        Assert.Equal(Color.clear, barricade.luZhang_po.color);
    }

    [Fact]
    public void TheShopSellsBarricadesRepairmenAndXP()
    {
        Play play = Level(1);
        // Opening the shop stops time and plays the door clip OpenDoor02.
        string screen = play.Do("click PressShopBtn", "wait 0.1", "show");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("OpenDoor02", screen);
        // The starting 500 gold cannot buy a barricade.
        Assert.Contains("Don't have enough coins!", play.Do("click PressBuyLuZhangBtn", "show"));
        play.Do("wait 3");
        // The 3 s wait runs with time stopped; free coins then show 4500 in the shop.
        Assert.Contains("text curGoldNum_shop: 4500", play.Do("click PressGetFreeCoinsBtn", "show"));
        Assert.Contains("Barricades will be available for you on Gameplay screen.", play.Do("click PressBuyLuZhangBtn", "show"));
        // A second barricade can be bought, but only one engineer at a time.
        Assert.Contains("You have successfully bought barricades.", play.Do("click PressBuyLuZhangBtn", "show"));
        Assert.Contains("Engineer will be available for you in on Gameplay screen.", play.Do("click PressBuyXiuLiBtn", "show"));
        Assert.Contains("You just can hire one engineer every time.", play.Do("click PressBuyXiuLiBtn", "show"));
        Assert.Contains("1000XP have been in your XP Bar.", play.Do("click PressBuyXPBtn", "show"));
        screen = play.Do("click PressBuyCoins01Btn", "click PressBuyCoins02Btn", "click PressBuyCoins03Btn", "click PressBuyCoins04Btn", "show");
        // The four coin packs bring gold to 20500, and the XP purchase shows 1000 XP.
        Assert.Contains("text curGoldNum: 20500", screen);
        Assert.Contains("text curXPNum: 1000", screen);
        // Closing restores time and removes the door and the shop gold text.
        screen = play.Do("click PressCloseBtnBtn", "show");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("OpenDoor02", screen);
        Assert.DoesNotContain("curGoldNum_shop", screen);
    }

    [Fact]
    public void PauseStopsTimeAndItsMenuContinuesRestartsOrLeaves()
    {
        Play play = Level(1);
        // Pausing stops time, yet within 1.5 s the menu has slid to y = −1.9.
        play.Do("click PressPauseBtn", "wait 1.5");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(-1.9f, Play.Find("PressMoreGameBtnCallback").transform.position.y, 2);
        string time = Play.Find("timeTestMesh").GetComponent<tk2dTextMesh>().text;
        play.Do("wait 3");
        // With time stopped, the clock text stays the same over 3 s.
        Assert.Equal(time, Play.Find("timeTestMesh").GetComponent<tk2dTextMesh>().text);
        play.Do("click PressContinueBtnCallback");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("PAUSED", play.Show());
        // Close leaves the menu, and pausing again brings PAUSED back.
        play.Do("click PressPauseBtn", "click PressCloseBtnCallback", "click PressPauseBtn");
        Assert.Contains("PAUSED", play.Show());
        Assert.Contains("more games: the store page was asked for", play.Do("click PressMoreGameBtnCallback"));
        play.Do("click pressBuilding01");
        // Reset goes through the Loading scene, and within 1.2 s the level restarts with the
        // building undone and 500 gold.
        Assert.Contains("scene Loading", play.Do("click PressResetBtnCallback", "show"));
        Assert.Contains("text curGoldNum: 500", play.Do("wait 1.2", "show"));
        // Leaving through the pause menu resets timeScale to 1.
        Assert.Contains("scene MainMenu", play.Do("click PressPauseBtn", "click PressMainMenuBtnCallback", "show"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SpeedCyclesAndMusicPausesTheGameMusic()
    {
        Play play = Level(1);
        string[] labels = { "X3", "X4", "X1", "X2" };
        for (int i = 0; i < 4; i++)
        {
            // Starting from X2, clicks cycle X3, X4, X1, X2, and timeScale follows jiaSu[(i + 2) %
            // 4]. Click 1 uses jiaSu[2] and click 3 wraps to jiaSu[0].
            Assert.Contains("text jiaSuText: " + labels[i], play.Do("click pressJiaSuBtn", "show"));
            Assert.Equal(ConfigData.jiaSu[(i + 2) % 4], Time.timeScale);
        }
        // The music button pauses the game music, shows music_off and also turns effects off. A
        // second press resumes the music.
        string screen = play.Do("click pressMusicBtn", "show");
        Assert.Contains("sound: music paused Sound/GameBGM", screen);
        Assert.Contains("text music_off", screen);
        Assert.False(GameManager.Single.SoundIsTurnOn);
        Assert.Contains("sound: music resumed Sound/GameBGM", play.Do("click pressMusicBtn"));
    }

    [Fact]
    public void SidePanelsSlideAndTheExplainButtonExplains()
    {
        Play play = Level(1);
        // Both arrows slide their panels down to about y = 0.215 within 0.4 s. The LX arrow sends
        // its panel back to 1.8.
        play.Do("click PressArrowBtn_daZhao", "click PressArrowBtn_LX", "wait 0.4");
        Assert.Equal(0.215, Play.Find("DaZhaoPanel").transform.position.y, 0.01);
        Assert.Equal(0.215, Play.Find("LXPanel").transform.position.y, 0.01);
        play.Do("click PressArrowBtn_LX", "wait 0.4");
        Assert.Equal(1.8f, Play.Find("LXPanel").transform.position.y, 2);
        play.Do("wait 5");
        // The ultimate panel returns to 2.6 by itself within 5 s.
        Assert.Equal(2.6f, Play.Find("DaZhaoPanel").transform.position.y, 2);

        // An XP gain makes xp_sp blink: within 1.2 s it is seen both clear and white.
        MessageManager.Single.AddXPNum_message(2000);
        bool clear = false, white = false;
        for (int i = 0; i < 12; i++)
        {
            play.Do("wait 0.1");
            Color c = Play.Find("xp_sp").GetComponent<tk2dSprite>().color;
            clear |= c == Color.clear;
            white |= c == Color.white;
        }
        Assert.True(clear && white);

        // Dragging the move button to mouse position 150,120 shows the HACKBUTEER explanation.
        string screen = play.Do("down PressYiDongBtnDown", "mouse 150 120", "wait 0.1", "show");
        Assert.Contains("text Explain2: HACKBUTEER", screen);
        // After release the explanation stays for 1.8 s, is gone by 2.1 s, and the button is back
        // at x = −4.5.
        Assert.Contains("Explain2", play.Do("up PressYiDongBtnUp", "wait 1.8", "show"));
        Assert.DoesNotContain("Explain2", play.Do("wait 0.3", "show"));
        Assert.Equal(-4.5f, Play.Find("YiDongBtn").transform.position.x, 2);
    }

    [Fact]
    public void ALevelWonByPlayIsScoredSavedAndOpensTheNext()
    {
        // A fresh Play with default progress: level 1 is won by play, using one ultimate and
        // sending troops each second for up to 60 s.
        Play play = new Play();
        play.StartLevel("PressDownKnightBtn", "PressLevel01Btn_human");
        play.Do("click PressShopBtn", "click PressGetFreeCoinsBtn", "click PressBuyXPBtn", "click PressBuyXPBtn", "click PressCloseBtnBtn", "wait 0.1", "click PressDaZhao01Btn");
        string log = "";
        for (int i = 0; i < 60 && Play.Find("UI_GameWin(Clone)") == null; i++)
            log += play.Do("click pressBuDui01Btn", "click pressBuDui02Btn", "click pressBuilding03", "wait 1");
        Assert.Contains("sound: Sound/GameWin", log);
        string screen = play.Show();
        Assert.Contains("text daZhaoIsUsed: USED", screen);
        // Score 3000 = 900 for the used ultimate + 2100 time bonus, exactly the goal. Winning
        // stops time.
        Assert.Contains("text daZhao_addScore: +900", screen);
        Assert.Contains("text time_addScore: +2100", screen);
        Assert.Contains("text lastScore: 3000", screen);
        Assert.Contains("text goalScore: 3000", screen);
        Assert.Contains("text consumeTime: " + GameManager.Single.ConsumeTime + "s", screen);
        Assert.Equal(0, Time.timeScale);
        // The score is saved under levelScore_human[0], and level 2's unlock flag,
        // levelIsDeblocking_human[1], becomes "true".
        Assert.Equal(3000, PlayerPrefs.GetInt(ConfigData.levelScore_human[0]));
        Assert.Equal("true", PlayerPrefs.GetString(ConfigData.levelIsDeblocking_human[1]));

        Assert.Contains("more games: the store page was asked for", play.Do("click PressMoreGameBtn"));
        screen = play.Do("click PressMainmenuBtn", "wait 1", "show");
        // The main menu shows the score in green and level 2 no longer grey and playable.
        Assert.Contains("text level01Score: 3000 (green)", screen);
        Assert.DoesNotContain("gray levelSelect02", screen);
        Assert.Contains("scene Loading", play.Do("wait 2", "click PressLevel02Btn_human", "show"));
    }

    [Fact]
    public void TheFullBarWithoutTheLevelsUltimateScoresBelowTheGoal()
    {
        string[] saved = Play.AllOpen();
        // Entry 11 of the saved progress is set to "false" before level 2 starts.
        saved[11] = "false";
        Play play = new Play(saved);
        play.StartLevel("PressDownKnightBtn", "PressLevel02Btn_human");
        // 3500 castle blood fills the bar without an ultimate: 3500 is scored and saved, but below
        // the goal, so level 3 stays locked.
        MessageManager.Single.AddHomeBlood(3500);
        string screen = play.Do("wait 0.1", "show");
        Assert.Contains("text daZhaoIsUsed: NOT USED", screen);
        Assert.Contains("text lastScore: 3500", screen);
        Assert.Equal(3500, PlayerPrefs.GetInt(ConfigData.levelScore_human[1]));
        Assert.Equal("false", PlayerPrefs.GetString(ConfigData.levelIsDeblocking_human[2]));
    }

    [Fact]
    public void ALevelWonAfterItsGoalTimeGetsLessTimeBonus()
    {
        Play play = Level(1);
        // With the spawner off the castle survives alone. Winning at 610 s gives a time bonus of
        // 1450 instead of 2100.
        Play.Find("ZomBieSpawner").GetComponent<ZomBieSpawner>().enabled = false;
        play.Do("wait 610");
        MessageManager.Single.AddHomeBlood(2500);
        Assert.Equal(610, GameManager.Single.ConsumeTime);
        Assert.Contains("text time_addScore: +1450", play.Do("wait 0.1", "show"));
    }

    [Fact]
    public void WinningLevelFourOpensTheOrcsAndTurnsThePlayerToThem()
    {
        string[] saved = Play.AllOpen();
        // Entries 19, 23, 27 and 31 are set to "false"; the loop stops at 35.
        for (int i = 19; i < 34; i += 4) saved[i] = "false";
        Play play = new Play(saved);
        play.StartLevel("PressDownKnightBtn", "PressLevel04Btn_human");
        // Three rounds of free coins buy ten XP packs for the fourth ultimate. With it used and
        // the bar filled, level 4 scores 12000.
        play.Do("click PressShopBtn", "click PressGetFreeCoinsBtn", "click PressGetFreeCoinsBtn", "click PressGetFreeCoinsBtn");
        for (int i = 0; i < 10; i++) play.Do("click PressBuyXPBtn");
        play.Do("click PressCloseBtnBtn", "wait 0.1", "click PressDaZhao04Btn", "wait 2.1");
        MessageManager.Single.AddHomeBlood(5000);
        Assert.Contains("text lastScore: 12000", play.Do("wait 0.1", "show"));
        // Winning it switches the pattern to Occupy and unlocks the first orc level, which the
        // main menu announces.
        Assert.Equal(GameManager.Pattern.Occupy, GameManager.Single.CurPattern);
        Assert.Equal("true", PlayerPrefs.GetString(ConfigData.levelIsDeblocking_zombie[0]));
        string screen = play.Do("click PressMainmenuBtn", "wait 0.5", "show");
        Assert.Contains("text OrcIcon", screen);
        Assert.Contains("text JieSuoTile", screen);
    }

    [Fact]
    public void DecorationsMove()
    {
        Play play = new Play();
        // The bullet hole is hidden at scale zero and pops to full size within 1 s.
        Assert.Equal(Vector3.zero, Play.Find("BulletHole2").transform.localScale);
        play.Do("wait 1");
        Assert.Equal(Vector3.one, Play.Find("BulletHole2").transform.localScale);
        Assert.True(Play.Find("Sun").transform.rotation.eulerAngles.z < -5);
        play.Do("click pressTapToStartBtn", "click PressDownKnightBtn", "wait 1.6", "click PressLevel01Btn_human", "wait 0.5");
        // In the level, the gear's angle changes within 0.2 s and the shop button's scale pulses
        // within 0.3 s.
        float gear = Play.Find("Gear").transform.rotation.eulerAngles.z;
        play.Do("wait 0.2");
        Assert.NotEqual(gear, Play.Find("Gear").transform.rotation.eulerAngles.z);
        play.Do("wait 0.6");
        Vector3 shop = Play.Find("PressShopBtn").transform.localScale;
        play.Do("wait 0.3");
        Assert.NotEqual(shop, Play.Find("PressShopBtn").transform.localScale);
    }
}
