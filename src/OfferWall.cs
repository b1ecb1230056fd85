/*
 * Links the game to the Nas.Plugin offer wall. Start initializes it with the stored user number.
 * The open and point requests show the loading overlay, which SetUserPoint or CloseLoading later
 * hide. Point results are stored in GameData._offerDiamond and shown on _nowCoin.
 */
using UnityEngine;

public class OfferWall : MonoBehaviour {
	public string _handlerName;
	public string _userNo;
	public GameObject _OfferWallItem;
	public UILabel _nowCoin;
	
	void Awake () {
		GameData.Instance._offerWallMN = this;
	}
	
	void Start () {
        // The offer-wall entry is visible only when the device language is Korean; the plugin is
        // initialized either way.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            _OfferWallItem.SetActive(true);
            Debug.Log("Open OfferWall");
        }
        else {
            _OfferWallItem.SetActive(false);
            Debug.Log("close OfferWall");
        }
		
		bool mode = false;
		
		_userNo = PlayerPrefs.GetString("userNo");
		
		
		Nas.Plugin.Instance.init(mode, _userNo, _handlerName);
	}
	
	public void OpenOfferWall() {
		Nas.Plugin.Instance.open(_userNo);
		GameData.Instance._startMN.OpenLoading();
	}
	
	public void GetUserPoint() {
		//Point Update
		Nas.Plugin.Instance.getUserPoint();
		GameData.Instance._startMN.OpenLoading();
	}

	public void SetUserPoint(int _point) {
		GameData.Instance._offerDiamond = _point;
		GameData.Instance._startMN.CloseLoading();
        _nowCoin.text = GameData.Instance._offerDiamond.ToString();
    }
	
	public void Buy5diamonds() {
		Nas.Plugin.Instance.purchaseItem("416");
	}

    public void GetFree10Diamond()
    {
        // Adds 3 diamonds, refreshes and pulses the diamond label, and saves. It then requests a
        // fresh point total, which shows the loading overlay again.
        GameData.Instance._playerTotalDiamond += 3;
        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
        GameData.Instance._startMN.CloseLoading();
        GameData.Instance._uiMN.SetMSG(string.Format(Localization.Get("REWARD_DIAMOND_MSG"), 3));
        GameData.Instance._serialData.Save();
        GetUserPoint();
    }

    public void CloseLoading(string _str)
    {
        GameData.Instance._startMN.CloseLoading();
        GameData.Instance._uiMN.SetMSG(_str);
    }
}
