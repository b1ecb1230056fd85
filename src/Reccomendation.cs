/*
 * Fills a recommendation panel's title, text and value labels from localized formats at start, and
 * shows the clear object if GameData's recommendation count has already reached _titleValue;
 * SetClear can also be called directly.
 */
using UnityEngine;

public class Reccomendation : MonoBehaviour
{
    public UILabel _title;
    public int _titleValue;
    public UILabel _reccomendText;
    public UILabel _valueText;
    public int _value;
    public GameObject _clearObj;

    // Use this for initialization
    void Start ()
    {
        _title.text = string.Format(Localization.Get("GAMEMSG_TXT135"), _titleValue);
        _reccomendText.text = string.Format(Localization.Get("GAMEMSG_TXT136"), _value);
        _valueText.text = _value.ToString();

        if (GameData.Instance._reccomendationNum >= _titleValue)
        {
            SetClear();
        }
    }

    public void SetClear()
    {
        _clearObj.SetActive(true);
    }
}
