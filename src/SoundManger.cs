/*
 * Plays background music, a looping scene sound and one-shot sounds through three AudioSource
 * components that it finds by GameObject name on first use and caches in static fields. Two flags
 * gate playback: the music flag guards the background source, and the sound flag guards one-shots
 * and the scene sound. The flags are saved to PlayerPrefs as strings whenever a setter changes
 * them. They are loaded back only when the background source is looked up while its cache is
 * empty.
 */
using UnityEngine;
public class SoundManger  {

    public static bool _isOpenSound = true;
    public static bool _isOpenMusic = true;

    protected static AudioSource _bgSource;
    protected static AudioSource _mainSource;
    protected static AudioSource _soundSource;

    //获取背景音乐播放组件
    public  static AudioSource GetBgSource()
    {
        // Unity's overloaded == also treats a destroyed component as null, so the lookup and the
        // reload of saved flags repeat after the cached source is destroyed.
        if (_bgSource == null)
        {
            // If no active object named bgSource exists, Find returns null and GetComponent throws
            // NullReferenceException.
            _bgSource = GameObject.Find("bgSource").GetComponent<AudioSource>();        
            ReadEnble();
        }
        return _bgSource;
    }

    //获取场景特效播放组件
    public static AudioSource GetScensSource()
    {
        if (_soundSource == null)
        {
            _soundSource = GameObject.Find("sceneSource").GetComponent<AudioSource>();
        }
        return _soundSource;
    }

    //获取角色音效组件
    public static AudioSource GetSoundSource()
    {
        if (_mainSource == null)
        {
            _mainSource = GameObject.Find("Camera").GetComponent<AudioSource>();
        }
        return _mainSource;
    }
    //设置音效开关
    public static void setSoundEnabled(bool value)
    {
        _isOpenSound = value;
        SaveEnble();
    }

    //加载包中音乐片段文件
    public static AudioClip LoadMusic(string file)
    {
        string path = "Music/" + file;
        AudioClip audioClip = Resources.Load(path) as AudioClip;
        // The warning does not stop the call; a missing clip is still returned as null, which
        // playOneShot skips but playMusic assigns to the source.
        if (audioClip == null || audioClip.length <=0)
        {
            Debug.LogWarning("cannot load sfx:" + path);
        }
        return audioClip;
    }
    //播放UI音效
    public static void playOneShot(string file, float volume=1)
    {
        AudioClip audioClip = LoadMusic(file);
        playOneShot(audioClip, volume);
    }
    //播放UI音效
    public static void playOneShot(AudioClip clip, float volume=1.0f)
    {
        if (clip != null && _isOpenSound)
        {
            AudioSource soundSource = GetSoundSource();
            // The volume is set on the shared source itself, not passed to PlayOneShot as a scale.
            soundSource.volume = volume;
            soundSource.PlayOneShot(clip);
        }
    }
    //暂停音效
    public static void PaseSound()
    {
        GetSoundSource().enabled = false;
    }
    //继续播放音效
    public static void PlaySound()
    {
        GetSoundSource().enabled = true;
    }
    //设置音乐开关
    public static void setMusicEnabled(bool value)
    {
        // The first background lookup reads the saved flags, so it is done before the new flag
        // is set.
        GetBgSource();
        // An unchanged flag returns early, so nothing is stopped, resumed or saved.
        if (_isOpenMusic == value)
        {
            return;
        }
        _isOpenMusic = value;
        if (!_isOpenMusic)
        {
            stopMusic();
        }
        else
        {
            resumeMusic();
        }
        SaveEnble();
    }
    //播放指定路径的背景音乐
    public static void playMusic(string musicName, bool loop, float volume=0.4f)
    {

        AudioClip audio = LoadMusic(musicName);
        AudioSource bgSource = GetBgSource();
        bgSource.clip = audio;
        bgSource.loop = loop;
        bgSource.volume = volume;
        // With music off, the clip, loop and volume are still set but not played, so a later
        // setMusicEnabled(true) starts this clip.
        resumeMusic();
    }
    //停止背景音乐公开接口
    public static void stopMusic()
    {
        GetBgSource().Stop();
    }
    //暂停
    public static void pauseMusic()
    {
        GetBgSource().Pause();
    }
    //恢复音乐播放
    public static void resumeMusic()
    {
        if (_isOpenMusic)
        {
            GetBgSource().Play();
        }
    }
    //保存音效、背景音乐
    public static void SaveEnble()
    {
        // bool.ToString writes "True" or "False", which ReadEnble compares against.
        PlayerPrefs.SetString("m_strMusic",_isOpenMusic.ToString());
        PlayerPrefs.SetString("m_strSound", _isOpenSound.ToString());
    }
    //加载读取开关保存值
    public static void ReadEnble()
    {
        // With nothing saved, both defaults read "true", so music and sound start on.
        string strMusic = PlayerPrefs.GetString("m_strMusic", "true");
        string strSound = PlayerPrefs.GetString("m_strSound", "true");

        //背景音乐
        if (strMusic == "True"  || strMusic == "true")
        {
            _isOpenMusic = true;
        }
        else
        {
            _isOpenMusic = false;
        }
        //音效
        if (strSound == "True" || strSound == "true")
        {
            _isOpenSound = true;
        }
        else
        {
            _isOpenSound = false;
        }
    }
    //播放场景特效音乐
    public static void playAnotherMusic(string file, bool loop, float volume = 0.3f)
    {
        AudioClip mainClip = LoadMusic(file);
        AudioSource mainSource = GetScensSource();
        mainSource.clip = mainClip;
        mainSource.loop = loop;
        mainSource.volume = volume;
        // Only the sound flag is checked here; the music flag does not affect this source.
        if (_isOpenSound)
        {
            GetScensSource().Play();
        }
    }
    //关闭场景特效音乐
    public static void StopAnotherMusic()
    {
        GetScensSource().Stop();
        // Clearing the clip leaves this source with nothing to play until playAnotherMusic assigns
        // another.
        GetScensSource().clip = null;
    }
    //暂停场景特效音乐
    public static void PauseAnotherMusic()
    {
        GetScensSource().Pause();
    }
    //停止音乐和场景音效
    public static void StopAllSounds()
    {
        stopMusic();
        StopAnotherMusic();
    }
}
