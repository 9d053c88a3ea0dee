/*
 * A settings popup that shows and toggles the music and sound switches. Each is stored in
 * PlayerPrefs as 1 for on or 0 for off, and defaults to on. Every toggle saves its key, then calls
 * SoundManager to apply it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsUI : MonoBehaviour
{

    public GameObject SwipeMusic;
    public GameObject SwipeSound;
    public GameObject MusicOn;
    public GameObject MusicOff;
    public GameObject SoundOn;
    public GameObject SoundOff;

	void Start ()
    {
		
	}
	
    public void ShowPopup()
    {
        GetComponent<Animator>().SetBool("show", true);
        // Missing keys read as 1, so both switches start on.
        int music = PlayerPrefs.GetInt(Utils.KEY_MUSIC, 1);
        int sound = PlayerPrefs.GetInt(Utils.KEY_SOUND, 1);
        SetMusic(music == 1);
        SetSound(sound == 1);
    }

    /// <summary>
    /// Only MusicOn is toggled; SetSound likewise touches only SoundOn.
    /// </summary>
    public void SetMusic(bool check)
    {
        MusicOn.SetActive(check);
    }

    public void SetSound(bool check)
    {
        SoundOn.SetActive(check);
    }

    public void SwipeMusicEvent()
    {
        SoundManager.instance.PlaySoundUIByClick();
        var key = PlayerPrefs.GetInt(Utils.KEY_MUSIC, 1);
        // Any stored value other than 1 flips to 1.
        if (key == 1)
        {
            key = 0;
            SetMusic(false);
        }
        else
        {
            key = 1;
            SetMusic(true);
        }
        PlayerPrefs.SetInt(Utils.KEY_MUSIC, key);
        SoundManager.instance.UpdateMusic();
    }

    public void SwipeSoundEvent()
    {
        SoundManager.instance.PlaySoundUIByClick();
        var key = PlayerPrefs.GetInt(Utils.KEY_SOUND, 1);
        if (key == 1)
        {
            key = 0;
            SetSound(false);
        }
        else
        {
            key = 1;
            SetSound(true);
        }
        PlayerPrefs.SetInt(Utils.KEY_SOUND, key);
        SoundManager.instance.UpdateSound();
    }

    public void OKCLick()
    {
        // Closing goes through MenuMN, which clears the "show" bool on SettingUi.
        MenuMN.instance.settingOkClick();
    }
}
