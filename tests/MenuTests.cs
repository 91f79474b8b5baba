/*
 * Drives the menu scenes through Play, which starts the game with its own save file and returns
 * what the game printed while a batch of commands ran. Assertions match that text or read
 * GameManager.Single directly. Each test builds a new Play, so the save and the seeded random
 * state begin fresh. Screens are reached in a player's order: tap to start, pick a side, wait for
 * level select to settle, then press a level or setting.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstStartWritesTheSaveAndTheStartButtonGoesToRoleSelect()
    {
        // With no save lines, no file is written beforehand, so the keys checked below come from
        // the file the game writes on its first start.
        Play play = new Play();
        string saved = File.ReadAllText(play.Prefs);
        Assert.Contains("level01IsDeblocking_human\ttrue", saved);
        Assert.Contains("level02IsDeblocking_human\tfalse", saved);
        Assert.Contains("level01IsDeblocking_zombie\tfalse", saved);
        Assert.Contains("level04Score_zombie\t0", saved);

        Vector3 before = Play.Find("StartBtn").transform.localScale;
        // The start button's scale changes within half a second, so the button is animated.
        play.Do("wait 0.5");
        Assert.NotEqual(before, Play.Find("StartBtn").transform.localScale);
        Assert.Contains("scene SelectRole", play.Do("click pressTapToStartBtn", "show"));
    }

    [Fact]
    public void LaterStartReadsWhichLevelsAreOpen()
    {
        // Reading an all-open save marks the unlock animation as already played for these levels,
        // so nothing on the select screen shows locked or gray.
        Play play = new Play(Play.AllOpen());
        Assert.True(GameManager.Single.deblockingActionIsMaked[3]);
        Assert.True(GameManager.Single.deblockingActionIsMaked[7]);
        string screen = play.Do("click pressTapToStartBtn", "click PressDownKnightBtn", "wait 1.6", "show");
        Assert.DoesNotContain("locked", screen);
        Assert.DoesNotContain("gray", screen);
    }

    [Fact]
    public void RoleSelectLeadsToThatSidesLevels()
    {
        Play play = new Play();
        string knights = play.Do("click pressTapToStartBtn", "click PressDownKnightBtn", "wait 1.6", "show");
        Assert.Contains("text KnightIcon", knights);
        Assert.DoesNotContain("text OrcIcon", knights);
        Assert.Equal(GameManager.Pattern.Resistance, GameManager.Single.CurPattern);
        Assert.Contains("scene SelectRole", play.Do("click PressDownBackBtn", "show"));
        string orcs = play.Do("click PressDownOrcBtn", "wait 1.6", "show");
        Assert.Contains("text OrcIcon", orcs);
        Assert.Contains("level01Score_zombie", orcs);
        // The colon separates the knights' score label from level01Score_zombie, so only orc
        // labels are on screen.
        Assert.DoesNotContain("level01Score:", orcs);
    }

    [Fact]
    public void SettingsPauseAndResumeTheMenuMusicAndMuteEffects()
    {
        Play play = new Play();
        string menu = play.Do("click pressTapToStartBtn", "click PressDownKnightBtn", "wait 0.1");
        Assert.Contains("sound: music Sound/MenuBGM", menu);
        string panel = play.Do("click PressDownSetBtn", "wait 1.2", "show");
        Assert.Contains("text MusicOn: Music: ON", panel);
        Assert.Contains("text SoundOn: Sound: ON", panel);
        // After 1.2 seconds the settings panel has settled at y 0.23, checked to two decimals.
        Assert.Equal(0.23f, Play.Find("ui_setObj").transform.position.y, 2);

        Assert.Contains("sound: music paused Sound/MenuBGM", play.Do("click PressDownMusicBtn"));
        Assert.Contains("sound: music resumed Sound/MenuBGM", play.Do("click PressDownMusicBtn"));
        play.Do("click PressDownSoundBtn");
        Assert.False(GameManager.Single.SoundIsTurnOn);
        // With effects muted, a button press prints no sound line, while the label still shows the
        // change.
        Assert.DoesNotContain("sound:", play.Do("click PressDownHowToPlayBtn"));
        Assert.Contains("Sound: OFF", play.Show());

        play.Do("click PressDownCloseBtn_Set", "wait 1.2");
        Assert.Null(Play.Find("ui_set"));
        string more = play.Do("click PressDownMoreGameBtn", "click PressDownSecenSelectBtn");
        Assert.Contains("more games: the store page was asked for", more);
        Assert.Contains("PressDownSecenSelectBtn", more);
    }

    [Fact]
    public void LevelSelectShowsLocksScoresAndPopups()
    {
        Play play = new Play();
        string screen = play.Do("click pressTapToStartBtn", "click PressDownKnightBtn", "wait 1.6", "show");
        Assert.Contains("gray levelSelect02", screen);
        Assert.Contains("text level01Score: 0 (red)", screen);
        Assert.DoesNotContain("PopupText", screen);

        Assert.Contains("text PopupText", play.Do("click PressLevel02Btn_human", "show"));
        // One second after the click the popup is still up and the scene has not changed; by 2.5
        // seconds in all it is gone.
        Assert.Contains("scene MainMenu", play.Do("wait 1", "show"));
        Assert.DoesNotContain("PopupText", play.Do("wait 1.5", "show"));

        play.Do("click PressDownBackBtn", "click PressDownOrcBtn", "wait 1.6");
        Assert.Contains("Only when all the 4 scenes of Knights are completed", play.Do("click PressLevel01Btn_zombie", "show"));
        Assert.Contains("scene Loading", play.Do("click PressDownBackBtn", "click PressDownKnightBtn", "wait 1.6", "click PressLevel01Btn_human", "show"));
    }

    [Fact]
    public void ANewlyOpenedLevelShakesItsLockAwayOnce()
    {
        string[] saved = Play.AllOpen();
        // In AllOpen's layout, 20 + 4 × 0 holds the first orc level's score key and 21 its value,
        // so that level shows 5000 in green.
        saved[21] = "5000";
        Play play = new Play(saved);
        play.Do("click pressTapToStartBtn");
        // Clearing entries 1 and 4 after the save is read makes them count as not yet animated, so
        // the lock shake plays on the next visit to each side's select screen.
        GameManager.Single.deblockingActionIsMaked[1] = false;
        GameManager.Single.deblockingActionIsMaked[4] = false;
        play.Do("click PressDownOrcBtn", "wait 0.5");
        Assert.Contains("text JieSuoTile", play.Show());
        Assert.Contains("text level01Score_zombie: 5000 (green)", play.Show());

        play.Do("click PressDownBackBtn", "click PressDownKnightBtn", "wait 0.5");
        Assert.Contains("text LockText", play.Show());
        // After 2.5 more seconds the lock is gone and entry 1 is set again, so the shake runs
        // once.
        play.Do("wait 2.5");
        Assert.DoesNotContain("text LockText", play.Show());
        Assert.True(GameManager.Single.deblockingActionIsMaked[1]);

        // Index 7 is the value of the second knight level's unlock key (3 + 4 × 1), so this start
        // has that level locked.
        saved[7] = "false";
        play = new Play(saved);
        play.Do("click pressTapToStartBtn", "click PressDownOrcBtn", "wait 0.5");
        Assert.False(Play.Find("Suo6").transform.FindChild("Lock").gameObject.activeSelf);
    }

    [Fact]
    public void LoadingEntersTheChosenSidesGameAfterASecond()
    {
        Play play = new Play(Play.AllOpen());
        play.Do("click pressTapToStartBtn", "click PressDownOrcBtn", "wait 1.6", "click PressLevel02Btn_zombie", "wait 0.9");
        Assert.Contains("scene Loading", play.Show());
        // The second orc button sets CurLevel to 6 while Loading still shows; the game scene
        // follows about a second after the click.
        Assert.Equal(6, GameManager.Single.CurLevel);
        Assert.Contains("scene Game_Orcs", play.Do("wait 0.2", "show"));
    }
}
