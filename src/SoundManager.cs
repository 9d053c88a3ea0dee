/*
 * Keeps one sound player alive across scene loads and sends music, UI clicks and gameplay sounds
 * to three separate audio sources. Mute states come from stored player preferences, where 1 or a
 * missing key means sound on. Clips are picked from serialized lists by index, so each new clip
 * replaces the one already playing on that source.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake, and any later copy destroys its own game object.
    /// </summary>
    public static SoundManager instance = null;
    //Music
    [SerializeField]
    private AudioSource BgMusic;
    [SerializeField]
    private List<AudioClip> MusicList;
    //UI
    [SerializeField]
    private List<GameObject> UIEffect;
    [SerializeField]
    private AudioSource UISound;
    [SerializeField]
    private List<AudioClip> UISoundList;
    //Music in game play
    [SerializeField]
    private AudioSource GamePlaySound;
    [SerializeField]
    private List<AudioClip> GamePlaySoundList;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    void Setup()
    {
    }

    public void UpdateMusic()
    {
        // Any stored value other than 1, such as 0, mutes the music.
        int status_Music = PlayerPrefs.GetInt(Utils.KEY_MUSIC, 1);
        if (status_Music == 1)
        {
            BgMusic.mute = false;
        }
        else
        {
            BgMusic.mute = true;
        }

    }

    public void UpdateSound()
    {
        // Only the UI source is muted here, and the gameplay source keeps playing.
        int status_Sound = PlayerPrefs.GetInt(Utils.KEY_SOUND, 1);
        if (status_Sound == 1)
        {
            UISound.mute = false;
        }
        else
        {
            UISound.mute = true;
        }
    }

    public void PlaySoundUIByClick()
    {
        // The click effect appears at the pointer's world position with z set to 0.
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        GameObject obj = Instantiate(UIEffect[0]);
        UISound.clip = UISoundList[0];
        UISound.Play();
        obj.transform.position = new Vector3(pos.x, pos.y, 0f);
        obj.SetActive(true);
    }

    public void PlayGamePlay_Read()
    {
        GamePlaySound.clip = GamePlaySoundList[0];
        GamePlaySound.Play();
    }
    public void PlayGamePlay_Win()
    {
        GamePlaySound.clip = GamePlaySoundList[1];
        GamePlaySound.Play();
    }

    public void GamePlaySound_InGame(int id)
    {
        GamePlaySound.clip = GamePlaySoundList[id];
        GamePlaySound.Play();
    }
}
