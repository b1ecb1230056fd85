/*
 * Keeps the shared AudioSource's mute state in step with the PlayerPrefs key "SoundChk" and the
 * sound label.
 */
using UnityEngine;

public class OptionManager : MonoBehaviour
{
    public GameObject _soundMN;
    public AudioSource _audio;
    public UILabel _soundText;

    // Use this for initialization
    void Start()
    {
        GameData.Instance._audio = _audio;
        // Any non-zero stored value means muted; a missing key reads as 0, so sound starts on.
        _audio.mute = (PlayerPrefs.GetInt("SoundChk") == 0) ? false : true;
        _soundText.text = Localization.Get(_audio.mute ? "UI_TEXT19" : "UI_TEXT18");
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetSound()
    {
        // Each toggle saves the new state at once, 1 for muted and 0 for sound on.
        if (_audio.mute == true)
        {
            _audio.mute = false;
            _soundText.text = Localization.Get("UI_TEXT18");
            PlayerPrefs.SetInt("SoundChk", 0);
        }
        else
        {
            _audio.mute = true;
            _soundText.text = Localization.Get("UI_TEXT19");
            PlayerPrefs.SetInt("SoundChk", 1);
        }
    }
}
