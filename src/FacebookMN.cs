using UnityEngine;

/// <summary>
/// Opens the game's page (an inspector value).
/// </summary>
public class FacebookMN : MonoBehaviour {

	public string _pageURL = "https://www.facebook.com/";

	void Awake () {
		GameData.Instance._facebookMN = this;
	}

	public void LikeFaceBook () {
		Application.OpenURL(_pageURL);
	}
}
