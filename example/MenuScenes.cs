/*
 * Builds the menu scenes in code with the Build helpers. Each public method lays out one scene's
 * objects and fills their fields. Title and Loading only place objects. SelectRole and MainMenu
 * both start from Menu, which creates the MainMenuBtnCallback with a hidden settings panel.
 * MainMenu then adds a SceneSelectBtnCallback whose human and orc level buttons come from one
 * loop, and copies the references that loop collects into the callback's per-level fields.
 */
using UnityEngine;

/// <summary>The title, role select, level select and loading scenes, wired as the Unity scenes were.</summary>
static class MenuScenes
{
    public static void Title()
    {
        TapToStartBtn tap = Build.Make<TapToStartBtn>("TapToStart", 0, -1.5f);
        tap.tapToStartBtn = Build.Sprite<tk2dSlicedSprite>("TapToStartSprite", 0, 0, tap.gameObject);
        tap.startBtn = Build.Button("StartBtn", 0, 0, tap.gameObject, "pressTapToStartBtn", tap.gameObject);
        Build.Text("TapToStartText", "TAP TO START", 0, 0, tap.startBtn.gameObject);
        // Four bullet holes in a row at y 2 and x = -3, -1, 1, 3, named BulletHole1 to 4 with type
        // 0 to 3; for i = 2 that is BulletHole3 at x 1 with type 2.
        for (int i = 0; i < 4; i++) Build.Make<BulletHole>("BulletHole" + (i + 1), -3 + 2 * i, 2).type = i;
        SunShine sun = Build.Make<SunShine>("SunShine", 3.5f, 2.5f);
        sun.sprite = Build.Sprite<tk2dSprite>("Sun", 0, 0, sun.gameObject);
    }

    public static void SelectRole()
    {
        // Role select passes true, so Menu hides the knight and orc labels and adds no back
        // button; the two side buttons then sit either side of centre.
        MainMenuBtnCallback menu = Menu(true);
        Build.Button("KnightsBtn", -2, 0, menu.gameObject, "PressDownKnightBtn");
        Build.Button("OrcsBtn", 2, 0, menu.gameObject, "PressDownOrcBtn");
    }

    public static void MainMenu()
    {
        Build.Make<MenuSound>("MenuSound", 0, 0);
        Menu(false);
        SceneSelectBtnCallback select = Build.Make<SceneSelectBtnCallback>("SceneSelect", 0, 0);
        select.popupWindow = Popup("PopupWindow", "Pass the level before to unlock this one.");
        select.popupWindow_zombie = Popup("PopupWindow_zombie", "Pass the level before to unlock this one.");
        JieSuoZombieText unlocked = Build.Make<JieSuoZombieText>("JieSuoZombieText", 0, 0);
        unlocked.jieSuoTile = Build.Text("JieSuoTile", "The Orcs' scenes are unlocked!", 0, 0, unlocked.gameObject);
        // The callback gets what Build.Prefab returns for the unlock message, not the scene object
        // it was made from; the two popups are handed over the same way.
        select.jieSuoTile = Build.Prefab(unlocked.gameObject);

        string[] sides = { "human", "zombie" };
        // Jagged arrays indexed [side][level], with side 0 human and 1 zombie, keep every button,
        // background and score text so the named fields can be filled after the loop.
        tk2dUIItem[][] buttons = { new tk2dUIItem[4], new tk2dUIItem[4] };
        tk2dSlicedSprite[][] backgrounds = { new tk2dSlicedSprite[4], new tk2dSlicedSprite[4] };
        tk2dTextMesh[][] scores = { new tk2dTextMesh[4], new tk2dTextMesh[4] };
        for (int side = 0; side < 2; side++)
            for (int i = 0; i < 4; i++)
            {
                string level = "Level0" + (i + 1);
                // Human buttons go on the row y = 1 and zombie ones on y = -1, at x = -3 + 2i; for
                // side 1 and i 2 that is Level03Btn_zombie at (1, -1) with the handler name
                // PressLevel03Btn_zombie.
                tk2dUIItem button = Build.Button(level + "Btn_" + sides[side], -3 + 2 * i, 1 - 2 * side, select.gameObject, "Press" + level + "Btn_" + sides[side]);
                buttons[side][i] = button;
                backgrounds[side][i] = Build.Sprite<tk2dSlicedSprite>("levelSelect0" + (i + 1) + (side == 0 ? "" : "_zombie"), 0, 0, button.gameObject);
                // The score name lowercases the level, so level one reads level01Score for humans
                // and level01Score_zombie for orcs; the text starts empty.
                scores[side][i] = Build.Text(level.ToLower() + "Score" + (side == 0 ? "" : "_zombie"), "", 0, -0.5f, button.gameObject);
                Suo suo = Build.Make<Suo>("Suo" + (side * 4 + i + 1), 0, 0, button.gameObject);
                // Lock indexes run 0 to 7 across both sides, human levels first: side 1 and i 2
                // give Suo7 with levelIndex 6.
                suo.levelIndex = side * 4 + i;
                suo.bg = backgrounds[side][i];
                suo.obj = Build.Sprite<tk2dSprite>("Lock", 0, 0, suo.gameObject).gameObject;
                Build.Text("LockText", "locked", 0, 0.3f, suo.obj);
            }
        select.allLevelBtn_human = buttons[0];
        select.allLevelBtn_zombie = buttons[1];
        select.level01Btn_human = buttons[0][0].gameObject; select.level02Btn_human = buttons[0][1].gameObject;
        select.level03Btn_human = buttons[0][2].gameObject; select.level04Btn_human = buttons[0][3].gameObject;
        select.level01Btn_zombie = buttons[1][0].gameObject; select.level02Btn_zombie = buttons[1][1].gameObject;
        select.level03Btn_zombie = buttons[1][2].gameObject; select.level04Btn_zombie = buttons[1][3].gameObject;
        // Only levels 2 to 4 get a levelSelect field; the level 1 backgrounds are reached only
        // through their locks' bg.
        select.levelSelect02 = backgrounds[0][1]; select.levelSelect03 = backgrounds[0][2]; select.levelSelect04 = backgrounds[0][3];
        select.levelSelect02_zombie = backgrounds[1][1]; select.levelSelect03_zombie = backgrounds[1][2]; select.levelSelect04_zombie = backgrounds[1][3];
        select.level01Score = scores[0][0]; select.level02Score = scores[0][1]; select.level03Score = scores[0][2]; select.level04Score = scores[0][3];
        select.level01Score_zombie = scores[1][0]; select.level02Score_zombie = scores[1][1];
        select.level03Score_zombie = scores[1][2]; select.level04Score_zombie = scores[1][3];
    }

    public static void Loading()
    {
        Build.Make<Loading>("Loading", 0, 0);
        Build.Make<Gear>("Gear", 3.5f, -2.5f);
        Build.Text("LoadingText", "LOADING...", 0, 0);
    }

    /// <summary>MainMenuBtnCallback with its settings panel and a button for each of its handlers (the play button excepted).</summary>
    static MainMenuBtnCallback Menu(bool selectRole)
    {
        MainMenuBtnCallback menu = Build.Make<MainMenuBtnCallback>("MainMenuBtnCallback", 0, 0);
        GameObject target = menu.gameObject;
        menu.IsSelectRole = selectRole;
        menu.knightIcon = Build.Text("KnightIcon", "KNIGHTS", -4, 2.8f).gameObject;
        menu.orcIcon = Build.Text("OrcIcon", "ORCS", -4, 2.8f).gameObject;
        // Both labels share the spot (-4, 2.8); in role select both start hidden.
        if (selectRole) { menu.knightIcon.SetActive(false); menu.orcIcon.SetActive(false); }
        menu.ui_set = Build.Obj("ui_set", 0, 0);
        menu.ui_setObj = Build.Obj("ui_setObj", 0, 4.3f, menu.ui_set);
        menu.musicTurnOn = Toggle("MusicOn", "Music: ON", -0.8f, menu.ui_setObj);
        menu.musicTurnOff = Toggle("MusicOff", "Music: OFF", -0.8f, menu.ui_setObj);
        menu.soundTurnOn = Toggle("SoundOn", "Sound: ON", 0.8f, menu.ui_setObj);
        menu.soundTurnOff = Toggle("SoundOff", "Sound: OFF", 0.8f, menu.ui_setObj);
        Build.Button("MusicBtn", -0.8f, 0, target, "PressDownMusicBtn", menu.ui_setObj);
        Build.Button("SoundBtn", 0.8f, 0, target, "PressDownSoundBtn", menu.ui_setObj);
        menu.setBackBtn = Build.Button("SetBackBtn", 0, 3.6f, target, "PressDownCloseBtn_Set", menu.ui_set).gameObject;
        // The settings panel is built in full and then hidden, so its toggles and buttons exist
        // from the start but stay out of view until ui_set is activated again.
        menu.ui_set.SetActive(false);
        Build.Button("SetBtn", 4, 2.8f, target, "PressDownSetBtn");
        Build.Button("MoreGameBtn", 4, -2.8f, target, "PressDownMoreGameBtn");
        Build.Button("HowToPlayBtn", 3, -2.8f, target, "PressDownHowToPlayBtn");
        Build.Button("SecenSelectBtn", 2, -2.8f, target, "PressDownSecenSelectBtn");
        // Only the main menu, not role select, gets a back button.
        if (!selectRole) Build.Button("BackBtn", -4, -2.8f, target, "PressDownBackBtn");
        return menu;
    }

    static tk2dSprite Toggle(string name, string label, float x, GameObject parent)
    {
        // Each toggle is a sprite at height 0.5 under the panel, with its label as a text mesh on
        // the same object; the ON and OFF of a pair share one x.
        tk2dSprite sprite = Build.Sprite<tk2dSprite>(name, x, 0.5f, parent);
        sprite.gameObject.AddComponent<tk2dTextMesh>().text = label;
        return sprite;
    }

    static GameObject Popup(string name, string text)
    {
        PopupWindow popup = Build.Make<PopupWindow>(name, 0, 0);
        popup.gameObject.AddComponent<SpriteRenderer>();
        popup.charText = Build.Text("PopupText", text, 0, 0, popup.gameObject);
        return Build.Prefab(popup.gameObject);
    }
}
