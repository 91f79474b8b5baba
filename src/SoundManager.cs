/*
 * Lazily created singleton that plays effects and two looping music tracks, loading each clip by
 * name from Sound/ under Resources. Effects share one AudioSource made on first use and play only
 * while GameManager's sound switch is on. Menu and game music each keep their own looping source,
 * made on first play and gated by the music switch. Unpausing a track that was never started plays
 * it instead.
 */
using UnityEngine;

//声音管理器
public class SoundManager
{
    private SoundManager() { }
    static private SoundManager single = null;
    static public SoundManager Single
    {
        get
        {
            if (single == null)
            {
                single = new SoundManager();
            }
            return single;
        }
    }

    //游戏音效的类型
    public enum GameEffectType
    {
        ClickBtn,
        Chain,
        BossAppear,
        Buy_Item,
        BuyCoins1000,
        BuyCoins3000_5000,
        BuyCoins10000,
        GetFreeCoins,
        Disappear,
        MuShiAppear,
        HunHeBuDui,
        JiaoRouJi,
        FeiJi,
        Liuxing,
        LuZhang,
        XiuLi,
        PingZiBaoZha,
        Baozha01,
        GameWin,
        GameLose,
    }

    private AudioSource effectSource;
    private AudioSource menuBGM;
    private AudioSource gameBGM;

    //播放游戏音效
    public void PlayGameEffect(GameEffectType type)
    {
        // The enum member's name is the clip name: GameEffectType.GameWin loads Sound/GameWin.
        PlayEffect(type.ToString());
    }

    //播放菜单音效
    public void PlayMenuEffect()
    {
        PlayEffect("MenuClick");
    }

    public void PlaySoundAttack_zombie(ZombieData.ZombieType type)
    {
        // ZombieType.Boss01 plays Sound/Attack_Boss01; the human attack sounds share the same
        // Attack_ prefix.
        PlayEffect("Attack_" + type);
    }

    public void PlaySoundDie_zombie(ZombieData.ZombieType type)
    {
        PlayEffect("Die_" + type);
    }

    public void PlaySoundAttact_human(HumanData.HumanType type)
    {
        PlayEffect("Attack_" + type);
    }

    public void PlaySoundDie_Human()
    {
        PlayEffect("Die_Human");
    }

    //菜单背景音乐
    public void PlayMenuBGM()
    {
        PlayBGM(ref menuBGM, "MenuBGM");
    }

    public void PauseMenuBGM()
    {
        if (menuBGM != null)
        {
            menuBGM.Pause();
        }
    }

    public void UnPauseMenuBGM()
    {
        UnPauseBGM(ref menuBGM, "MenuBGM");
    }

    //游戏背景音乐
    public void PlayGameBGM()
    {
        PlayBGM(ref gameBGM, "GameBGM");
    }

    public void PauseGameBGM()
    {
        if (gameBGM != null)
        {
            gameBGM.Pause();
        }
    }

    public void UnPauseGameBGM()
    {
        UnPauseBGM(ref gameBGM, "GameBGM");
    }

    private void PlayEffect(string clipName)
    {
        if (!GameManager.Single.SoundIsTurnOn)
        {
            return;
        }
        if (effectSource == null)
        {
            effectSource = new GameObject("SoundEffect").AddComponent<AudioSource>();
        }
        // PlayOneShot lets overlapping effects mix on the single source rather than cut each other
        // off.
        effectSource.PlayOneShot(Clip(clipName));
    }

    private void PlayBGM(ref AudioSource source, string clipName)
    {
        if (!GameManager.Single.MusicIsTurnOn)
        {
            return;
        }
        if (source == null)
        {
            // Through ref the new source lands in menuBGM or gameBGM, so later calls reuse it
            // instead of making another object.
            source = new GameObject(clipName).AddComponent<AudioSource>();
            source.loop = true;
        }
        source.clip = Clip(clipName);
        // Calling play again restarts the track from its start, since the clip is reassigned and
        // replayed.
        source.Play();
    }

    //没有播放过的音乐就开始播放
    private void UnPauseBGM(ref AudioSource source, string clipName)
    {
        // A track never started has no source to unpause, so it is started here, still subject to
        // the music switch.
        if (source == null)
        {
            PlayBGM(ref source, clipName);
        }
        else if (GameManager.Single.MusicIsTurnOn)
        {
            source.UnPause();
        }
    }

    private AudioClip Clip(string clipName)
    {
        return Resources.Load("Sound/" + clipName, typeof(AudioClip)) as AudioClip;
    }
}
