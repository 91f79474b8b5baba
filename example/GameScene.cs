/*
 * Builds one whole game scene in code for either side: Knights and Orcs both call Game, and its
 * flag swaps which home stands on the left, which spawner is made, which controller each unit
 * prefab gets and which four ultimates are offered. Game works in sections (background, lane,
 * effect and unit prefabs, then the troop, building, ultimate, item, shop, HUD and explain
 * panels), creating objects and wiring them into each other's fields. Small helpers make buttons
 * named after their click message, grey cooldown masks, labelled sprites and tiles. Many objects
 * are finished first and then turned into prefabs with Build.Prefab, so their children travel with
 * them. Later sections read fields set earlier, such as spawnPoint, buyLXTile and the item panel's
 * button sprites, so the sections must keep this order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The two game scenes: build index 3 the knights' defence (levels 1-4), 4 the orcs' attack (levels 5-8), wired as the Unity scenes were.</summary>
static class GameScene
{
    public static void Knights() { Game(false); }
    public static void Orcs() { Game(true); }

    /// <summary>
    /// The y of both homes, the spawn point and the spawner, so every unit walks on this one line.
    /// </summary>
    const float Lane = -0.8f;
    /// <summary>Unit boxes: tall enough that units on the random row offsets of both sides meet.</summary>
    const float UnitWidth = 0.3f, UnitHeight = 1.2f;

    /// <summary>Knights in the index order of BuDuiBtnsCallback.HumanSpawner.</summary>
    static readonly string[] KnightNames = { "boy", "police", "tank", "boShi", "muShi", "bingRen", "gongRen02", "yuanGong01", "jiuGui", "gongRen01", "yuanGong02" };
    /// <summary>Orcs in the index order of BuDuiBtnsCallback.ProductZombie.</summary>
    static readonly string[] OrcNames = { "zombie01", "dog", "hou", "ziBao", "boss01", "boss02", "boss03", "boss04" };
    static readonly string[] KnightTroops = { "FOOTMAN", "HACKBUTEER", "CHARIOT", "BOMBER", "SORCERESS" };
    static readonly string[] OrcTroops = { "ORC", "WOLF", "WEREWOLF", "BAT", "BOSS" };
    static readonly string[] Buildings = { "BANK: more gold", "YURT: +5 population", "HACKBUTEER CAMP", "CHARIOT WORKSHOP", "SMITHY", "SORCERESS HOUSE" };

    static void Game(bool orcs)
    {
        Build.Make<InitGameData>("InitGameData", 0, 0);

        ChangeGameBg bg = Build.Make<ChangeGameBg>("GameBg", 0, 0);
        bg.gameObject.AddComponent<SpriteRenderer>();
        // Eight sprites that carry only a name, game_bg1 to game_bg8; whichever one the renderer
        // holds shows up by that name in Host.Show(name).
        bg.sprite = new Sprite[8];
        for (int i = 0; i < 8; i++) bg.sprite[i] = new Sprite { name = "game_bg" + (i + 1) };
        Build.Make<GameSound>("GameSound", 0, 0);
        // Its SpriteRenderer is tinted fully transparent.
        Build.Make<ToumingBai>("toumingBai", 0, 0).gameObject.AddComponent<SpriteRenderer>().color = Color.clear;

        // the lane: the player's home on the left, the enemy's on the right
        MakeHome("KnightsCastle", Home.HomeType.HumanHome, "HumanHome", orcs ? 4.0f : -3.3f);
        // The flag swaps the two x values: with orcs true the knights' castle stands at 4.0 and
        // the orcs' camp at -3.3, so the player's home is on the left in both scenes.
        MakeHome("OrcsCamp", Home.HomeType.ZombieHome, "ZombieHome", orcs ? -3.3f : 4.0f);
        LuZhang barricade = Build.Make<LuZhang>("LuZhang", 0, 0);
        // A world position is set after Make has put the barricade at the origin: x -1.1, below
        // the lane at y -3, with z -1.
        barricade.transform.position = new Vector3(-1.1f, -3, -1);
        // The intact sprite sits on the barricade object itself and the broken one on a child; the
        // item panel later takes this same intact sprite.
        barricade.luZhang = barricade.gameObject.AddComponent<tk2dSprite>();
        barricade.luZhang_po = Build.Sprite<tk2dSprite>("luZhang_po", 0, 0, barricade.gameObject);
        // The box goes on the layer named LuZhang, which Host.Start maps to 12.
        Build.Box(barricade.gameObject, "LuZhang", UnitWidth, UnitHeight);
        // The spawn point is shared by the troop panel and the ultimates panel.
        GameObject spawnPoint = Build.Obj("addHumanPoint", -2.8f, Lane);

        // prefabs: effects, units, tiles
        tk2dSpriteAnimator burstAnim = Auto("PingZiBaoZha", Build.Clip("pingZiBaoZha", 4, 12, true));
        // The burst effect plays its single once clip as soon as it exists, and its own component
        // is handed that animator.
        burstAnim.gameObject.AddComponent<PingZiBaoZha>().animation_baozha = burstAnim;
        // This one burst prefab is passed to every knight and every orc.
        GameObject burst = Build.Prefab(burstAnim.gameObject);
        // The bomb's clip fires an attack event on frame 1 of its 6 frames; the bomb goes only to
        // the plane.
        tk2dSpriteAnimator bombAnim = Auto("BaoZha", Build.Clip("baoZha", 6, 12, true, 1, "attack"));
        bombAnim.gameObject.AddComponent<BaoZha>().animaticSprite = bombAnim;
        GameObject bomb = Build.Prefab(bombAnim.gameObject);
        GameObject[] knights = new GameObject[KnightNames.Length];
        // The flag is passed as the knights' enemy flag, because in the orcs' scene the knights
        // are the opponents.
        for (int i = 0; i < knights.Length; i++) knights[i] = Knight(KnightNames[i], orcs, burst);
        GameObject[] orcUnits = new GameObject[OrcNames.Length];
        // The same flag is passed as the orcs' player flag, since in the orcs' scene the player
        // commands the orcs.
        for (int i = 0; i < orcUnits.Length; i++) orcUnits[i] = Orc(OrcNames[i], orcs, burst);
        GameObject buyLXTile = BuyLXTilePrefab();

        // Only the opposing side gets a spawner, at x 4.2 beside the enemy home. ByType reorders
        // its prefabs into enum order.
        if (orcs) Build.Make<HumanSpawner>("HumanSpawner", 4.2f, Lane).humanPrefabs = ByType<HumanData.HumanType>(knights, KnightNames);
        else Build.Make<ZomBieSpawner>("ZomBieSpawner", 4.2f, Lane).zombiePrefabs = ByType<ZombieData.ZombieType>(orcUnits, OrcNames);

        // troops
        BuDuiBtnsCallback buDui = Build.Make<BuDuiBtnsCallback>("BuDuiBtns", 0, 0);
        // The lists must exist before Masked fills them.
        buDui.items = new List<tk2dUIItem>();
        buDui.maskEffects = new List<RectMaskEffect>();
        // The five troop buttons sit 0.7 apart, from -4 to -1.2.
        float[] troopX = { -4, -3.3f, -2.6f, -1.9f, -1.2f };
        for (int i = 0; i < 5; i++)
            buDui.items.Add(Masked("pressBuDui0" + (i + 1) + "Btn", troopX[i], -2.6f, buDui.gameObject, buDui.maskEffects));
        buDui.addHumanPoint = spawnPoint;
        // Both unit arrays are handed over in their name-list order, not through ByType.
        buDui.humanPrefabs = knights;
        buDui.zombiePrefabs = orcUnits;
        MadeManTile made = Build.Make<MadeManTile>("MadeManTile", 0, 0);
        made.sp = TileBg(made);
        made.tileText = Build.Text("tileText", "", 0, 0, made.gameObject);
        // The tile becomes a prefab only after its sp and tileText children exist, so every copy
        // carries them.
        buDui.madeManTileText = Build.Prefab(made.gameObject);
        ChangeBuDuiBtnSp pictures = buDui.gameObject.AddComponent<ChangeBuDuiBtnSp>();
        // Each field gets the ButtonGraphic sprite of one troop button, in button order.
        pictures.buDuiBtn01_sp = Build.Graphic(buDui.items[0]);
        pictures.buDuiBtn02_sp = Build.Graphic(buDui.items[1]);
        pictures.buDuiBtn03_sp = Build.Graphic(buDui.items[2]);
        pictures.buDuiBtn04_sp = Build.Graphic(buDui.items[3]);
        pictures.buDuiBtn05_sp = Build.Graphic(buDui.items[4]);
        // Both collections are new and empty.
        pictures.collectionData = new tk2dSpriteCollectionData();
        pictures.collectionData_zombie = new tk2dSpriteCollectionData();

        // buildings
        BuildingBtnsCallback building = Build.Make<BuildingBtnsCallback>("BuildingBtns", 0, 0);
        building.items = new List<tk2dUIItem>();
        building.maskEffects = new List<RectMaskEffect>();
        building.allXiaoGouGou = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            // The six building buttons sit at x 0, 0.7, 1.4, 2.1, 2.8 and 3.5.
            tk2dUIItem button = Masked("pressBuilding0" + (i + 1), 0.7f * i, -2.6f, building.gameObject, building.maskEffects);
            building.items.Add(button);
            // Each building button gets a hidden FULL check mark as a child, kept at the same
            // index as the button.
            building.allXiaoGouGou.Add(Thing("CheckMark" + (i + 1), "FULL", 0.2f, 0.3f, button.gameObject, false));
        }
        // Banks are spaced 0.35 apart, so bank 5 stands at -2.4 + 4 × 0.35 = -1.0. Only bank 1
        // starts visible.
        building.banks = Row("Bank", "BANK", 5, -2.4f, 0.6f);
        // Thirteen farms, a row higher, end at -2.4 + 12 × 0.35 = 1.8.
        building.nongChangs = Row("Farm", "YURT", 13, -2.4f, 1.2f);
        // The four single buildings are scene roots and start hidden.
        building.police = Thing("Police", "HACKBUTEER CAMP", 0.4f, 0.6f, null, false);
        building.junYing = Thing("Armory", "CHARIOT WORKSHOP", 1.1f, 0.6f, null, false);
        building.rengZhaDan = Thing("BombTower", "SMITHY", 1.8f, 0.6f, null, false);
        building.jiaoTang = Thing("Church", "SORCERESS HOUSE", 2.5f, 0.6f, null, false);
        BuildingsTile buildingsTile = Build.Make<BuildingsTile>("BuildingsTile", 0, 0);
        buildingsTile.sp = TileBg(buildingsTile);
        buildingsTile.tileText = Build.Text("tileText", "", 0, 0, buildingsTile.gameObject);
        building.buildingsTileText = Build.Prefab(buildingsTile.gameObject);

        // the ultimates panel, hanging above the screen until its arrow pulls it down
        DaZhaoBtnsCallback daZhao = Build.Make<DaZhaoBtnsCallback>("DaZhaoPanel", -4.4f, 2.6f);
        daZhao.items = new List<tk2dUIItem>();
        daZhao.maskEffects = new List<RectMaskEffect>();
        daZhao.intervalMaskEffects = new List<RectMaskEffect>();
        for (int i = 0; i < 4; i++)
        {
            // The four ultimate buttons stack downwards at y 0.9, 0.5, 0.1 and -0.3.
            tk2dUIItem button = Masked("PressDaZhao0" + (i + 1) + "Btn", 0, 0.9f - 0.4f * i, daZhao.gameObject, daZhao.maskEffects);
            daZhao.items.Add(button);
            // Each button gets a second grey mask named IntervalMask, kept in a separate list at
            // the same index as the button.
            daZhao.intervalMaskEffects.Add(Mask("IntervalMask", button));
        }
        daZhao.addHumanPoint = spawnPoint;
        // The same BuyLXTile prefab is also given to the item panel.
        daZhao.buyXPTileText = buyLXTile;
        DaZhaoInfoTile infoTile = Build.Make<DaZhaoInfoTile>("DaZhaoInfoTile", 0, 0);
        infoTile.sp = TileBg(infoTile);
        infoTile.nameChar = Build.Text("nameChar", "", 0, 0.2f, infoTile.gameObject);
        infoTile.infoTile = Build.Text("infoTile", "", 0, -0.1f, infoTile.gameObject);
        daZhao.daZhaoInfoTile = Build.Prefab(infoTile.gameObject);
        // Four empty slots; only the orcs' scene fills one of them.
        daZhao.daZhaoPrefabs_zombie = new GameObject[4];
        if (orcs)
        {
            GameObject psz = Psz();
            // The order here is mob, mailed knight, psz, then meteors. The knights' list keeps mob
            // and mailed knight in the first two slots, with rhino and plane after them.
            daZhao.daZhaoPrefabs = new[] { OrcMob(orcUnits), Robot<DaZhao_JiQiRen_zombie>("DaZhao_JiQiRen_zombie", "jiQiRen_orc", "Zombie"), psz, Meteors() };
            // The psz prefab is also stored at index 2 of the zombie array, the same slot it holds
            // in daZhaoPrefabs.
            daZhao.daZhaoPrefabs_zombie[2] = psz;
        }
        else
            daZhao.daZhaoPrefabs = new[] { KnightMob(knights), Robot<DaZhao_JiQiRen>("DaZhao_JiQiRen", "jiQiRen", "Human"), Rhino(), Plane(bomb) };

        // the items panel: barricade and repairman
        LuZhangAndXiuLiBrnCallback items = Build.Make<LuZhangAndXiuLiBrnCallback>("LXPanel", -3.7f, 1.8f);
        // The panel is both the button's parent and its message target. The field keeps the
        // button's sprite rather than the tk2dUIItem.
        items.luZhangBtn = Build.Graphic(Btn("PressLuZhangBtn", 0, 0.5f, items.gameObject, items.gameObject));
        items.xiuLiBtn = Build.Graphic(Btn("PressXiuLiBtn", 0, 0.1f, items.gameObject, items.gameObject));
        // The repairman starts at the same point as addXiuLiGongPosition. Its work clip plays once
        // and fires a work event on frame 2.
        items.xiuLiGongAnimate = Build.Animated(Build.Obj("XiuLiGong", -4.6f, -0.54f),
            Build.Clip("XiuLiGong_walk", 4, 8, false), Build.Clip("XiuLiGong_work", 4, 4, true, 2, "work"));
        items.addXiuLiGongPosition = Build.Obj("addXiuLiGongPosition", -4.6f, -0.54f);
        items.xiuLiGongTargetPosition = Build.Obj("xiuLiGongTargetPosition", -2.9f, -0.54f);
        // This is the same sprite component as the barricade's intact sprite, not a copy.
        items.luZhang = barricade.luZhang;
        items.buyLXTileText = buyLXTile;

        ArrowbtnCallback arrows = Build.Make<ArrowbtnCallback>("ArrowBtns", 0, 0);
        arrows.daZhaoObj = daZhao.gameObject;
        arrows.LXObj = items.gameObject;
        // Each arrow button is a child of ArrowBtns but sends its click to the panel it moves, and
        // holds its own sprite child.
        arrows.xp_sp = Build.Sprite<tk2dSprite>("xp_sp", 0, 0, Btn("PressArrowBtn_daZhao", 0, -0.7f, arrows.gameObject, daZhao.gameObject).gameObject);
        arrows.lx_sp = Build.Sprite<tk2dSprite>("lx_sp", 0, 0, Btn("PressArrowBtn_LX", 0, -0.3f, arrows.gameObject, items.gameObject).gameObject);

        // the shop, hidden until opened, with its door
        ShopBtnCallback shop = Build.Make<ShopBtnCallback>("Shop", 0, 0);
        shop.ShopObj = shop.gameObject;
        // A zero scale hides the shop and all its children, and Host.Show skips anything under a
        // zero scale.
        shop.transform.localScale = Vector3.zero;
        Build.Text("ShopTitle", "SHOP", 0, 2.2f, shop.gameObject);
        string[] shopButtons = { "PressBuyLuZhangBtn", "PressBuyXiuLiBtn", "PressBuyXPBtn", "PressBuyCoins01Btn", "PressBuyCoins02Btn",
            "PressBuyCoins03Btn", "PressBuyCoins04Btn", "PressGetFreeCoinsBtn", "PressCloseBtnBtn" };
        // The first three buy buttons sit at y 0 (x -4, -3.1, -2.2). The other six continue at y
        // -1.5 with the same step, up to the close button at x 3.2.
        for (int i = 0; i < shopButtons.Length; i++) Btn(shopButtons[i], -4 + 0.9f * i, i < 3 ? 0 : -1.5f, shop.gameObject, shop.gameObject);
        // The shop shares the item panel's two button sprites.
        shop.xiuLiBtn = items.xiuLiBtn;
        shop.luZhangBtn = items.luZhangBtn;
        ShopTile shopTile = Build.Make<ShopTile>("ShopTile", 0, 0);
        shopTile.sp = TileBg(shopTile);
        shopTile.tileChar = Build.Text("tileChar", "", 0, 0, shopTile.gameObject);
        shop.shopTileText = Build.Prefab(shopTile.gameObject);
        // The door's once clip is a child of the shop, so it stays hidden while the shop has zero
        // scale.
        Build.Animated(Build.Obj("OpenDoor02", 0, 1.2f, shop.gameObject), Build.Clip("OpenDoor", 6, 12, true)).gameObject.AddComponent<OpenDoor>();

        // the HUD: numbers, bar, time, the top buttons
        GameNumController num = Build.Make<GameNumController>("NumBg", -2.6f, 2.8f);
        num.curGoldNum = Build.Text("curGoldNum", "", 0, 0, num.gameObject);
        num.curPopulationNum = Build.Text("curPopulationNum", "", 0.6f, 0, num.gameObject);
        num.maxPopulationNum = Build.Text("maxPopulationNum", "", 0.9f, 0, num.gameObject);
        num.curXPNum = Build.Text("curXPNum", "", 1.5f, 0, num.gameObject);
        // The shop's gold text is parented to the shop, so it only appears when the shop is shown.
        num.curGoldNum_shop = Build.Text("curGoldNum_shop", "", 3, 2.2f, shop.gameObject);

        XueCaoController bar = Build.Make<XueCaoController>("XueCao", 0.6f, 2.8f);
        bar.humanBar = Build.Make<tk2dUIProgressBar>("humanBar", -0.5f, 0, bar.gameObject);
        bar.zombieBar = Build.Make<tk2dUIProgressBar>("zombieBar", 0.5f, 0, bar.gameObject);
        // The win screen is handed over as a prefab, while the lose screen stays in the scene at
        // zero scale.
        bar.winObj = WinScreen(orcs);
        bar.loseObj = LoseScreen(orcs, shop.gameObject);

        GameTimeController time = Build.Make<GameTimeController>("GameTime", 1.8f, 2.8f);
        time.timeTestMesh = Build.Text("timeTestMesh", "", 0, 0, time.gameObject);

        BtnsCallBack_game game = Build.Make<BtnsCallBack_game>("GameBtns", 0, 0);
        GameObject g = game.gameObject;
        Btn("PressPauseBtn", 4.4f, 2.8f, g, g);
        // The X2 label is a child of the speed button.
        game.jiaSuText = Build.Text("jiaSuText", "X2", 0, 0, Btn("pressJiaSuBtn", 2.6f, 2.8f, g, g).gameObject);
        tk2dUIItem music = Btn("pressMusicBtn", 3.2f, 2.8f, g, g);
        // Both music labels are children of the music button and are stored as GameObjects.
        game.music_on = Build.Text("music_on", "MUSIC ON", 0, 0, music.gameObject).gameObject;
        game.music_off = Build.Text("music_off", "MUSIC OFF", 0, 0, music.gameObject).gameObject;
        ShopBtnAni shopAni = Build.Make<ShopBtnAni>("ShopBtnAni", 3.8f, 2.8f);
        shopAni.shopBg = Build.Sprite<tk2dSprite>("shopBg", 0, 0, shopAni.gameObject);
        // The shop button is a child of GameBtns but sends its click to ShopBtnAni.
        shopAni.shopBtnObj = Btn("PressShopBtn", 0, 0, g, shopAni.gameObject).gameObject;
        game.shopObj = shop.gameObject;
        game.pauseObj = PausePanel();

        // the explain button: drag it over a troop or building button
        YiDongBtnCallback yiDong = Build.Make<YiDongBtnCallback>("YiDong", 0, 0);
        // The click message is empty; only the press and release messages, PressYiDongBtnDown and
        // PressYiDongBtnUp, go to YiDong.
        yiDong.yiDongBtn = Build.Button("YiDongBtn", -4.5f, -2.0f, yiDong.gameObject, "", yiDong.gameObject, "PressYiDongBtnDown", "PressYiDongBtnUp");
        game.yiDongBtn = yiDong.yiDongBtn;
        yiDong.humanAndBuildingExplains = new GameObject[11];
        // Entries 0 to 4 describe troops and 5 to 10 describe buildings, all hidden at y -1. For
        // example, i = 7 reads Buildings[2], HACKBUTEER CAMP, with ConfigData.buildingPrice[2].
        for (int i = 0; i < 11; i++)
        {
            // The troop names depend on the side, but the prices and population costs come from
            // the same ConfigData index.
            string text = i < 5
                ? (orcs ? OrcTroops : KnightTroops)[i] + ": " + ConfigData.buDuiPrice[i] + " coins, " + ConfigData.productHumanExpendPopulationNum[i] + " population"
                : Buildings[i - 5] + ": " + ConfigData.buildingPrice[i - 5] + " coins";
            yiDong.humanAndBuildingExplains[i] = Build.Text("Explain" + (i + 1), text, 0, -1, yiDong.gameObject).gameObject;
            yiDong.humanAndBuildingExplains[i].SetActive(false);
        }
    }

    /// <summary>A button named after its click message.</summary>
    static tk2dUIItem Btn(string click, float x, float y, GameObject target, GameObject parent)
    {
        // The object's name equals its click message, so the click command in Host finds a button
        // by this name.
        return Build.Button(click, x, y, target, click, parent);
    }

    /// <summary>A button with its cooldown mask.</summary>
    static tk2dUIItem Masked(string click, float x, float y, GameObject target, List<RectMaskEffect> masks)
    {
        // The target also serves as the parent, so the button moves and hides with its panel.
        tk2dUIItem button = Btn(click, x, y, target, target);
        masks.Add(Mask("Mask", button));
        return button;
    }

    static RectMaskEffect Mask(string name, tk2dUIItem button)
    {
        RectMaskEffect mask = Build.Make<RectMaskEffect>(name, 0, 0, button.gameObject);
        // The mask is tinted grey, which is the tint Host.Show reports.
        mask.gameObject.AddComponent<tk2dSlicedSprite>().color = Color.gray;
        return mask;
    }

    /// <summary>A visible thing: a sprite with a label.</summary>
    static GameObject Thing(string name, string label, float x, float y, GameObject parent, bool active)
    {
        GameObject go = Build.Sprite<tk2dSprite>(name, x, y, parent).gameObject;
        // The label is a text mesh on the same object as the sprite.
        go.AddComponent<tk2dTextMesh>().text = label;
        go.SetActive(active);
        return go;
    }

    /// <summary>A row of buildings, the first one standing.</summary>
    static GameObject[] Row(string name, string label, int count, float x, float y)
    {
        GameObject[] row = new GameObject[count];
        // Each building sits 0.35 to the right of the last, and only index 0 starts active.
        for (int i = 0; i < count; i++) row[i] = Thing(name + (i + 1), label, x + 0.35f * i, y, null, i == 0);
        return row;
    }

    static tk2dSprite TileBg(Component tile)
    {
        return Build.Sprite<tk2dSprite>("sp", 0, 0, tile.gameObject);
    }

    /// <summary>An object whose animator plays its first clip by itself.</summary>
    static tk2dSpriteAnimator Auto(string name, params tk2dSpriteAnimationClip[] clips)
    {
        tk2dSpriteAnimator animator = Build.Animated(Build.Obj(name, 0, 0), clips);
        // The first clip in the library plays without being started by any other call.
        animator.playAutomatically = true;
        return animator;
    }

    static void MakeHome(string name, Home.HomeType type, string layer, float x)
    {
        Home home = Build.Make<Home>(name, x, Lane);
        home.curType = type;
        // Both homes get the same two child sprites, knightHome and knightHome_po, whatever their
        // type.
        home.knightHome = Build.Sprite<tk2dSprite>("knightHome", 0, 0, home.gameObject);
        home.knightHome_po = Build.Sprite<tk2dSprite>("knightHome_po", 0, 0, home.gameObject);
        // The box is 0.6 wide and 3 tall, on the layer named after the home type.
        Build.Box(home.gameObject, layer, 0.6f, 3);
    }

    /// <summary>The prefabs put in the order of the type enum (the spawners' order).</summary>
    static GameObject[] ByType<T>(GameObject[] prefabs, string[] names) where T : struct
    {
        GameObject[] result = new GameObject[prefabs.Length];
        // Each name must match an enum member, ignoring case, or Enum.Parse throws. Two names with
        // the same value would leave the later prefab in that slot, and a value at or past the
        // array's length throws.
        for (int i = 0; i < prefabs.Length; i++) result[Convert.ToInt32(Enum.Parse(typeof(T), names[i], true))] = prefabs[i];
        return result;
    }

    /// <summary>A knight: HumanController on the player's side (scene 3), HumanController_Occupy on the enemy's (scene 4).</summary>
    static GameObject Knight(string name, bool enemy, GameObject burst)
    {
        GameObject go = Build.Obj(name, 0, 0);
        tk2dSpriteAnimator animator = Build.Animated(go, Build.UnitClips(name));
        // The same case-insensitive parse, so every knight name must also be a HumanType member.
        HumanData.HumanType type = (HumanData.HumanType)Enum.Parse(typeof(HumanData.HumanType), name, true);
        if (enemy)
        {
            HumanController_Occupy c = go.AddComponent<HumanController_Occupy>();
            c.curType = type; c.animaticSprite = animator; c.baozha = burst;
        }
        else
        {
            HumanController c = go.AddComponent<HumanController>();
            c.curType = type; c.animaticSprite = animator; c.baozha = burst;
        }
        // Every knight's box is on the Human layer, whichever controller it has.
        Build.Box(go, "Human", UnitWidth, UnitHeight);
        return Build.Prefab(go);
    }

    /// <summary>An orc: root "obj", the body child named as the code finds it; ZombieController (scene 3) or ZombieController_Occupy (scene 4).</summary>
    static GameObject Orc(string name, bool player, GameObject burst)
    {
        GameObject root = Build.Obj("obj", 0, 0);
        // The controller and box go on the named body, while the prefab is made from the root obj
        // that holds it.
        GameObject body = Build.Obj(name, 0, 0, root);
        List<tk2dSpriteAnimationClip> extra = new List<tk2dSpriteAnimationClip>();
        // The extra clips go before the walk, attack and die clips, so for hou and ziBao they come
        // first in the library.
        if (name == "hou") extra.Add(Build.Clip("Werwolf_jump", 6, 8, false, 5, "jumpend"));
        if (name == "ziBao") extra.Add(Build.Clip("Bat_zibao", 4, 8, false));
        tk2dSpriteAnimator animator = Build.Animated(body, Build.UnitClips(name, extra.ToArray()));
        ZombieData.ZombieType type = (ZombieData.ZombieType)Enum.Parse(typeof(ZombieData.ZombieType), name, true);
        if (player)
        {
            ZombieController_Occupy c = body.AddComponent<ZombieController_Occupy>();
            c.obj = root; c.animaticSprite = animator; c.curType = type; c.baoZha = burst;
        }
        else
        {
            ZombieController c = body.AddComponent<ZombieController>();
            c.obj = root; c.animaticSprite = animator; c.curType = type; c.baoZha = burst;
        }
        Build.Box(body, "Zombie", UnitWidth, UnitHeight);
        return Build.Prefab(root);
    }

    static GameObject KnightMob(GameObject[] knights)
    {
        DaZhao_HunHeBuDui mob = Build.Make<DaZhao_HunHeBuDui>("DaZhao_HunHeBuDui", 0, 0);
        // By the KnightNames order, these picks are boy, police, bingRen, yuanGong01 and
        // gongRen01.
        mob.boy = knights[0]; mob.policePrefab = knights[1]; mob.bingRen = knights[5]; mob.yuanGong01 = knights[7]; mob.gongRen01 = knights[9];
        return Build.Prefab(mob.gameObject);
    }

    static GameObject OrcMob(GameObject[] orcUnits)
    {
        DaZhao_HunHeBuDui_zombie mob = Build.Make<DaZhao_HunHeBuDui_zombie>("DaZhao_HunHeBuDui_zombie", 0, 0);
        // By the OrcNames order, these picks are zombie01, dog and ziBao.
        mob.zombiePrefab = orcUnits[0]; mob.dogPrefab = orcUnits[1]; mob.ziBao = orcUnits[3];
        return Build.Prefab(mob.gameObject);
    }

    /// <summary>The mailed knight (DaZhao_JiQiRen or DaZhao_JiQiRen_zombie): the same fields, its own clips and side.</summary>
    static GameObject Robot<T>(string name, string clips, string layer) where T : Component, new()
    {
        tk2dSpriteAnimator animator = Build.Animated(Build.Obj(name, 0, 0), Build.UnitClips(clips));
        T robot = animator.gameObject.AddComponent<T>();
        // This works only if T has a public field named animaticSprite that accepts the animator.
        // Without one, GetField returns null and the call throws.
        typeof(T).GetField("animaticSprite").SetValue(robot, animator);
        // The layer puts the mailed knight on the side whose units it fights alongside: Human or
        // Zombie.
        Build.Box(animator.gameObject, layer, UnitWidth, UnitHeight);
        return Build.Prefab(animator.gameObject);
    }

    static GameObject Rhino()
    {
        // The rhino plays its attack clip on its own, with an attack event on frame 2, and gets no
        // box.
        tk2dSpriteAnimator animator = Auto("DaZhao_JiaoRouJi", Build.Clip("jiaoRouJi_attack", 4, 4, false, 2, "attack"));
        animator.gameObject.AddComponent<DaZhao_JiaoRouJi>().animaticSprite = animator;
        return Build.Prefab(animator.gameObject);
    }

    static GameObject Plane(GameObject bomb)
    {
        tk2dSpriteAnimator animator = Auto("DaZhao_FeiJi", Build.Clip("feiJi_fly", 4, 4, false, 2, "attack"));
        DaZhao_FeiJi plane = animator.gameObject.AddComponent<DaZhao_FeiJi>();
        plane.animaticSprite = animator;
        plane.position = new Vector3(-4.5f, 0.7f, 0); // its bombs' blast line then runs along the lane
        plane.baozha = bomb;
        return Build.Prefab(animator.gameObject);
    }

    static GameObject Psz()
    {
        // The spit effect plays its once clip on its own and is turned into a prefab for psz
        // below.
        tk2dSpriteAnimator spit = Auto("NianYe", Build.Clip("nianYe", 4, 8, true));
        spit.gameObject.AddComponent<NianYe>();
        tk2dSpriteAnimator animator = Build.Animated(Build.Obj("Psz", 0, 0),
            Build.Clip("psz_walk", 4, 8, false, 3, "walkEnd"), Build.Clip("psz_attack", 4, 4, false, 1, "attack", 3, "attackEnd"));
        PszController psz = animator.gameObject.AddComponent<PszController>();
        psz.animaticSprite = animator;
        psz.nianYe = Build.Prefab(spit.gameObject);
        return Build.Prefab(animator.gameObject);
    }

    static GameObject Meteors()
    {
        LiuXing meteors = Build.Make<LiuXing>("LiuXing", 0, 0);
        meteors.liuXinAnis = new tk2dSpriteAnimator[5];
        for (int i = 0; i < 5; i++)
            meteors.liuXinAnis[i] = Build.Animated(Build.Obj("huoLiuXing" + (i + 1), -3 + 1.5f * i, 1, meteors.gameObject),
                Build.Clip("huoLiuXing", 6, 8, true, 4, "attack"));
        return Build.Prefab(meteors.gameObject);
    }

    static GameObject BuyLXTilePrefab()
    {
        BuyLXTile tile = Build.Make<BuyLXTile>("BuyLXTile", 0, 0);
        tile.tileChar = Build.Text("tileChar", "", 0, 0.3f, tile.gameObject);
        // Both answers are sent to the tile itself.
        Btn("PressNoBtn", -0.6f, -0.4f, tile.gameObject, tile.gameObject);
        Btn("PressYesBtn", 0.6f, -0.4f, tile.gameObject, tile.gameObject);
        return Build.Prefab(tile.gameObject);
    }

    static GameObject WinScreen(bool orcs)
    {
        GameObject win = Build.Obj(orcs ? "UI_GameWin_orcs" : "UI_GameWin", 0, 0);
        GameWinInfo info = win.AddComponent<GameWinInfo>();
        win.AddComponent<GameWinBtnsCallback>();
        Build.Text("WinTitle", orcs ? "THE ORCS HAVE TAKEN THE CASTLE!" : "THE KNIGHTS HAVE HELD THE CASTLE!", 0, 2, win);
        info.consumeTime = Build.Text("consumeTime", "", -1, 1.4f, win);
        info.goalTime = Build.Text("goalTime", "", 0, 1.4f, win);
        info.time_addScore = Build.Text("time_addScore", "", 1, 1.4f, win);
        info.daZhaoIsUsed = Build.Text("daZhaoIsUsed", "", -1, 0.8f, win);
        info.daZhao_addScore = Build.Text("daZhao_addScore", "", 1, 0.8f, win);
        info.lastScore = Build.Text("lastScore", "", -1, 0.2f, win);
        info.goalScore = Build.Text("goalScore", "", 1, 0.2f, win);
        info.daZhaoSp = Build.Sprite<tk2dSprite>("daZhaoSp", -2, 0.8f, win);
        // Both collections are new and empty.
        info.data1 = new tk2dSpriteCollectionData();
        info.data2 = new tk2dSpriteCollectionData();
        Btn("PressMainmenuBtn", -1, -1.5f, win, win);
        Btn("PressMoreGameBtn", 1, -1.5f, win, win);
        return Build.Prefab(win);
    }

    /// <summary>The lose menu, hidden by a zero scale until the bar empties.</summary>
    static GameObject LoseScreen(bool orcs, GameObject shop)
    {
        GameLoseBtnsCallback lose = Build.Make<GameLoseBtnsCallback>("GameLose", 0, 0);
        GameObject l = lose.gameObject;
        Build.Text("LoseTitle", orcs ? "THE KNIGHTS HAVE DRIVEN THE ORCS BACK!" : "THE ORCS HAVE TAKEN THE CASTLE!", 0, 1.2f, l);
        lose.tryGainChar = Btn("PressTryBtn", 0, -0.15f, l, l).gameObject;
        lose.shopChar = Btn("PressStoreBtn", 0, -0.7f, l, l).gameObject;
        lose.mainmenuChar = Btn("PressMainMenuBtn", 0, -1.25f, l, l).gameObject;
        lose.moreGamesChar = Btn("PressMoreGamesBtn", 0, -1.8f, l, l).gameObject;
        lose.shopObj = shop;
        // The lose screen is scaled to zero only after all its children exist, and it stays in the
        // scene.
        l.transform.localScale = Vector3.zero;
        return l;
    }

    /// <summary>The pause menu, hidden by a zero scale until the pause button.</summary>
    static GameObject PausePanel()
    {
        PauseGamenBtnsCallback pause = Build.Make<PauseGamenBtnsCallback>("Pause", 0, 0);
        GameObject p = pause.gameObject;
        pause.pauseObj = p;
        Build.Text("PauseTitle", "PAUSED", 0, 1.2f, p);
        pause.continueChar = Btn("PressContinueBtnCallback", 0, -0.15f, p, p).gameObject;
        pause.resumeChar = Btn("PressResetBtnCallback", 0, -0.75f, p, p).gameObject;
        pause.mainmenuChar = Btn("PressMainMenuBtnCallback", 0, -1.3f, p, p).gameObject;
        pause.moreGamesChar = Btn("PressMoreGameBtnCallback", 0, -1.9f, p, p).gameObject;
        Btn("PressCloseBtnCallback", 1.5f, 1.2f, p, p);
        // The pause panel is its own pauseObj and is hidden the same way as the lose screen.
        p.transform.localScale = Vector3.zero;
        return p;
    }
}
