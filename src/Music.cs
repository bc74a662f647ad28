/*
 * Plays the game's background music and sound effects from clips assigned in the Inspector. Music
 * uses one looping AudioSource, MusicSource, and playMusic picks its clip from a MusicIndex.Music
 * value. playSound (by MusicIndex.Sound value) and PlayCombatMusic (by a string equal to a clip
 * field's name) pass short clips to SoundRes. SoundRes owns a pool of AudioSources so that several
 * effects can overlap. Every entry point first checks a GameData flag, yinyue for music and
 * yinxiao for effects, and returns at once when it is 0. Awake publishes the static instance that
 * Instance() returns.
 */
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so Instance() returns null until a Music object has woken. If several exist,
    /// the last one to wake replaces the earlier ones.
    /// </summary>
    private static Music instance;  //单例

    /// <summary>
    /// Static, so it is shared across the whole game. playMusic writes it before checking the id,
    /// so it can hold an id that matched no clip. It is not updated when the music flag is 0.
    /// </summary>
    public static int musicID;  //当前播放的音乐ID
    //音乐
    public AudioClip starMusic;
    /// <summary>
    /// With starMusic, these five clips are the only ones playMusic can choose.
    /// </summary>
    public AudioClip bg_chapter1;
    public AudioClip bg_chapter2;
    public AudioClip bg_chapter3;
    public AudioClip bg_boss;
    //音效
    public AudioClip sd_click;
    public AudioClip sd_exit;
    public AudioClip sd_lvup;
    public AudioClip sd_get;
    /// <summary>
    /// playSound reaches these two sets of five through MusicIndex.Sound values whose names differ
    /// from the field names. For example, sdMinjie0 plays hv_zhu3_0 and sdZhongxun1 plays
    /// hv_zhu5_1.
    /// </summary>
    public AudioClip hv_zhu1_0;
    public AudioClip hv_zhu2_0;
    public AudioClip hv_zhu3_0;
    public AudioClip hv_zhu4_0;
    public AudioClip hv_zhu5_0;
    public AudioClip hv_zhu1_1;
    public AudioClip hv_zhu2_1;
    public AudioClip hv_zhu3_1;
    public AudioClip hv_zhu4_1;
    public AudioClip hv_zhu5_1;
    public AudioClip hv_lvup1;
    public AudioClip hv_lvup2;
    public AudioClip hv_lvup3;
    public AudioClip hv_lvup4;
    public AudioClip hv_lvup5;
    public AudioClip hv_bzhu1;
    public AudioClip hv_bzhu2;
    public AudioClip hv_bzhu3;
    public AudioClip hv_bzhu4;
    public AudioClip hv_bzhu5;
    public AudioClip sd_win;
    public AudioClip sd_fail;
    public AudioClip sd_flop;
    public AudioClip sd_gdup;
    public AudioClip sd_allget;
    public AudioClip sd_shop;

    public AudioClip sd_relife;
    public AudioClip sd_warning;
    //战斗音效
    public AudioClip sd_hurt;
    /// <summary>
    /// From sd_hurt through sd_bosshv, PlayCombatMusic selects each clip by a string spelled
    /// exactly like its field name, e.g. "hvc_zhu1".
    /// </summary>
    public AudioClip sd_coin;//示例怪物金币爆炸
    public AudioClip sd_go;//通关
    public AudioClip sd_life;//体力恢复
    public AudioClip sd_strong;//敌方强化
    public AudioClip hvc_zhu1;
    public AudioClip hvc_zhu2;
    public AudioClip hvc_zhu3;
    public AudioClip hvc_zhu4;
    public AudioClip hvc_zhu5;
    public AudioClip sd_att1;
    public AudioClip sd_att2;
    public AudioClip sd_att3;
    public AudioClip sd_att4;
    public AudioClip sd_att5;
    public AudioClip sd_die;//敌方死亡

    public AudioClip sd_winhv;

    public AudioClip sd_goldemy;

    public AudioClip emy_die;
    public AudioClip emy_break;
    public AudioClip emy_get;
    public AudioClip emy_sed;
    public AudioClip emy_bigboom;
    public AudioClip emy_run;
    public AudioClip sd_lvhv;
    public AudioClip emy_att;
    public AudioClip trap_hit;
    public AudioClip trap_electric;
    public AudioClip trap_fire;
    public AudioClip trap_stone;
    public AudioClip trap_die;
    public AudioClip sd_mh;
    public AudioClip sd_bosshv;
    //音源
    public AudioSource MusicSource;
    //音效
    public SoundRes ss;
    //音量
    [Range(0, 1)]
    public float musicVolume;

    /// <summary>
    /// Runs before any Start, so other scripts can call Instance() from their own Start.
    /// </summary>
    public void Awake()
    {
        instance = this;
    }

    void Start () {
        // Overwrites any Inspector value with 1, so the Range slider matters only until Start
        // runs. Effects are played at this same volume.
        musicVolume = 1f;
        // The start clip is assigned and set to loop, but Start does not call Play. Sound begins
        // only once MusicSource.Play is called, for example through playMusic.
        MusicSource.clip = starMusic;
        MusicSource.volume = musicVolume;
        MusicSource.loop = true;
    }

    /// <summary>
    /// 获取音乐管理唯一实例
    /// </summary>
    /// <returns></returns>
    public static Music Instance()
    {
        return instance;
    }

    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="id"></param>
    public void playMusic(int id)
    {
        // Returning before Stop leaves whatever is already playing untouched.
        if (GameData.yinyue==0)
        {
            return;
        }
        // An id outside the five cases still overwrites musicID. The previously assigned clip then
        // stays on MusicSource and is restarted.
        musicID = id;
        // Stopping before Play restarts the clip from its beginning, even when the requested id is
        // the one already playing.
        MusicSource.Stop();
        switch (id)
        {
            case (int)MusicIndex.Music.starMusic:
                MusicSource.clip = starMusic;
                break;
            case (int)MusicIndex.Music.bg_chapter1:
                MusicSource.clip = bg_chapter1;
                break;
            case (int)MusicIndex.Music.bg_chapter2:
                MusicSource.clip = bg_chapter2;
                break;
            case (int)MusicIndex.Music.bg_chapter3:
                MusicSource.clip = bg_chapter3;
                break;
            case (int)MusicIndex.Music.bg_boss:
                MusicSource.clip = bg_boss;
                break;
        }
        // Volume is reapplied on each call, so changes to musicVolume since the last call take
        // effect here.
        MusicSource.volume = musicVolume;
        MusicSource.loop = true;
        MusicSource.Play();
    }

    //暂停音乐
    public void PauseMusic()
    {
        Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
        // Only the music flag is checked. Pausing keeps the current clip assigned on MusicSource.
        if (GameData.yinyue == 0)
        {
            return;
        }
        Debug.Log("bbbbbbbbbbbbbbbbbbbbbbbbbbbbbb");
        MusicSource.Pause();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="id"></param>
    public void playSound(int id)
    {
        // Effects have their own flag, separate from the music flag, so either can be switched off
        // without the other.
        if (GameData.yinxiao==0)
        {
            return;
        }
        // Each case hands one clip to the SoundRes pool at musicVolume. An id with no case plays
        // nothing, and a sound is dropped without error when every pooled source is busy.
        switch (id)
        {
            case (int)MusicIndex.Sound.sdClick:
                ss.playSound(sd_click, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdExit:
                ss.playSound(sd_exit, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdLvup:
                ss.playSound(sd_lvup, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdGet:
                ss.playSound(sd_get, musicVolume);
                break;
            // Enum and field names do not line up here, so check MusicIndex.Sound before adding or
            // renaming a case.
            case (int)MusicIndex.Sound.sdBweigai0:
                ss.playSound(hv_zhu1_0, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdChangxing0:
                ss.playSound(hv_zhu2_0, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdMinjie0:
                ss.playSound(hv_zhu3_0, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdGuangzu0:
                ss.playSound(hv_zhu4_0, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdZhongxun0:
                ss.playSound(hv_zhu5_0, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdBweigai1:
                ss.playSound(hv_zhu1_1, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdChangxing1:
                ss.playSound(hv_zhu2_1, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdMinjie1:
                ss.playSound(hv_zhu3_1, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdGuangzu1:
                ss.playSound(hv_zhu4_1, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdZhongxun1:
                ss.playSound(hv_zhu5_1, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdLv1:
                ss.playSound(hv_lvup1, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdLv2:
                ss.playSound(hv_lvup2, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdLv3:
                ss.playSound(hv_lvup3, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdLv4:
                ss.playSound(hv_lvup4, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdLv5:
                ss.playSound(hv_lvup5, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdRestrain1:
                ss.playSound(hv_bzhu1, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdRestrain2:
                ss.playSound(hv_bzhu2, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdRestrain3:
                ss.playSound(hv_bzhu3, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdRestrain4:
                ss.playSound(hv_bzhu4, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdRestrain5:
                ss.playSound(hv_bzhu5, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdWin:
                ss.playSound(sd_win, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdFail:
                ss.playSound(sd_fail, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdFlop:
                ss.playSound(sd_flop, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdGDup:
                ss.playSound(sd_gdup, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdAllget:
                ss.playSound(sd_allget, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdShop:
                ss.playSound(sd_shop, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdRelife:
                ss.playSound(sd_relife, musicVolume);
                break;
            case (int)MusicIndex.Sound.sdWarning:
                ss.playSound(sd_warning, musicVolume);
                break;
        }
    }

    /// <summary>
    /// 播放战斗音效
    /// </summary>
    /// <param name="musicName"></param>
    public void PlayCombatMusic(string musicName)
    {
        if (GameData.yinxiao == 0)
        {
            return;
        }
        // Matching is exact and case-sensitive. An unknown or null name falls through every case
        // and nothing plays; a null string in a switch does not throw.
        switch (musicName)
        {
            case "sd_att1":
                ss.playSound(sd_att1, musicVolume);
                break;
            case "sd_att2":
                ss.playSound(sd_att2, musicVolume);
                break;
            case "sd_att3":
                ss.playSound(sd_att3, musicVolume);
                break;
            case "sd_att4":
                ss.playSound(sd_att4, musicVolume);
                break;
            case "sd_att5":
                ss.playSound(sd_att5, musicVolume);
                break;
            case "sd_hurt":
                ss.playSound(sd_hurt, musicVolume);
                break;
            case "sd_coin":
                ss.playSound(sd_coin, musicVolume);
                break;
            case "sd_go":
                ss.playSound(sd_go, musicVolume);
                break;
            case "sd_life":
                ss.playSound(sd_life, musicVolume);
                break;
            case "sd_strong":
                ss.playSound(sd_strong, musicVolume);
                break;
            case "hvc_zhu1":
                ss.playSound(hvc_zhu1, musicVolume);
                break;
            case "hvc_zhu2":
                ss.playSound(hvc_zhu2, musicVolume);
                break;
            case "hvc_zhu3":
                ss.playSound(hvc_zhu3, musicVolume);
                break;
            case "hvc_zhu4":
                ss.playSound(hvc_zhu4, musicVolume);
                break;
            case "hvc_zhu5":
                ss.playSound(hvc_zhu5, musicVolume);
                break;
            case "sd_die":
                ss.playSound(sd_die, musicVolume);
                break;
            case "sd_winhv":
                ss.playSound(sd_winhv, musicVolume);
                break;
            case "sd_goldemy":
                ss.playSound(sd_goldemy, musicVolume);
                break;
            case "emy_die":
                ss.playSound(emy_die, musicVolume);
                break;
            case "emy_break":
                ss.playSound(emy_break, musicVolume);
                break;
            case "emy_get":
                ss.playSound(emy_get, musicVolume);
                break;
            case "emy_sed":
                ss.playSound(emy_sed, musicVolume);
                break;
            case "emy_bigboom":
                ss.playSound(emy_bigboom, musicVolume);
                break;
            case "emy_run":
                ss.playSound(emy_run, musicVolume);
                break;
            case "sd_lvhv":
                ss.playSound(sd_lvhv, musicVolume);
                break;
            case "emy_att":
                ss.playSound(emy_att, musicVolume);
                break;
            case "trap_hit":
                ss.playSound(trap_hit, musicVolume);
                break;
            case "trap_electric":
                ss.playSound(trap_electric, musicVolume);
                break;
            case "trap_fire":
                ss.playSound(trap_fire, musicVolume);
                break;
            case "trap_stone":
                ss.playSound(trap_stone, musicVolume);
                break;
            case "trap_die":
                ss.playSound(trap_die, musicVolume);
                break;
            case "sd_mh":
                ss.playSound(sd_mh, musicVolume);
                break;
            case "sd_bosshv":
                ss.playSound(sd_bosshv, musicVolume);
                break;
        }
    }

}

/// <summary>
/// A pool of 15 one-shot AudioSources, all added to this component's GameObject in Start. Any call
/// before Start finds the list empty and plays nothing.
/// </summary>
public class SoundRes : MonoBehaviour
{

    private List<AudioSource> SoundSourceList = new List<AudioSource>();
    /// <summary>
    /// Configured like the pooled sources but never added to SoundSourceList, so getAS_idle never
    /// hands it out.
    /// </summary>
    private AudioSource gunSoundSource;  //枪音专用
    // Use this for initialization
    void Start()
    {
        //为同时播放的音效准备若干待机的音源组件
        for (int i = 0; i < 15; i++)
        {
            // The 0.5 volume is only a default. playSound and playSoundLoop set each source's
            // volume again on every use.
            AudioSource new_as = this.gameObject.AddComponent<AudioSource>();
            new_as.clip = null;
            new_as.volume = 0.5f;
            new_as.loop = false;
            SoundSourceList.Add(new_as);
        }

        gunSoundSource = this.gameObject.AddComponent<AudioSource>();
        gunSoundSource.clip = null;
        gunSoundSource.volume = 0.5f;
        gunSoundSource.loop = false;

    }

    /// <summary>
    /// Takes the first idle source. When all 15 are playing, the clip is dropped; nothing is queued
    /// or retried.
    /// </summary>
    public void playSound(AudioClip ac, float volume)
    {
        //查找待机的音源
        AudioSource source = getAS_idle();
        //直接播放
        if (source != null)
        {
            source.clip = ac;
            // The caller's volume replaces the pool default. Music passes musicVolume here.
            source.volume = volume;
            source.loop = false;
            source.Play();
        }
    }

    //循环播放，游戏中播放背景音乐专用
    public void playSoundLoop(AudioClip ac, float volume)
    {
        //查找待机的音源
        AudioSource source = getAS_idle();
        //直接播放
        if (source != null)
        {
            // A looping source keeps isPlaying true, so getAS_idle never returns it again. Each
            // call therefore leaves one fewer source for playSound until that source is stopped
            // elsewhere.
            source.clip = ac;
            source.volume = volume;
            source.loop = true;
            source.Play();

        }
    }


    /// <summary>
    /// Scans in list order, so lower-index sources are reused first. Returns null when every source
    /// reports isPlaying.
    /// </summary>
    private AudioSource getAS_idle()
    {
        for (int i = 0; i < SoundSourceList.Count; ++i)
        {
            AudioSource as_temp = SoundSourceList[i];
            if (as_temp.isPlaying == false)
            {
                return as_temp;
            }
        }
        return null;
    }

}
