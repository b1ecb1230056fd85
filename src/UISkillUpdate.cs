using UnityEngine;

public class UISkillUpdate : MonoBehaviour {

    public UILabel _text;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (GameData.Instance._nowSelected != null)
            _text.text = GameData.Instance._nowSelected._charSkLV.ToString("N0");
	}
}
