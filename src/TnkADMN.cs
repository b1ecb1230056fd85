/*
 * Connects the game to the ad SDK. It registers itself in GameData so that TnkAdEvent callbacks
 * can reach it. Point queries and purchases open a loading screen first, and the matching callback
 * later closes it, updates the balance or credits diamonds.
 */
using UnityEngine;

public class TnkADMN : MonoBehaviour {

	public string _userNo;
	public string _handler;

	public GameObject _OfferWallItem;

	public UILabel _nowCoin;

	void Awake () {

		// This is set in Awake so the event handler finds this instance through GameData once
		// callbacks start.
		GameData.Instance._tnkAdMN = this;

	}
	

	void Start () {
		
		_userNo =  PlayerPrefs.GetString("userNo");

		TnkAd.Plugin.Instance.setUserName(_userNo);
		
	}

	public void TnkCloseOfferWall()
	{
		_OfferWallItem.SetActive(false);

	}


	public void TnkShowAdList()
	{
		TnkAd.Plugin.Instance.showAdList("Get Free Diamond!!");
	}

	public void TnkShowMyPoint()
	{
		GameData.Instance._startMN.OpenLoading();
		TnkAd.Plugin.Instance.queryPoint(_handler);
	}

	public void TnkBuyDiamond()
	{
		GameData.Instance._startMN.OpenLoading();
		// The result arrives in TnkAdEvent.onReturnPurchaseItem, which calls TnkBuySuccess or
		// closes the loading with a message.
		TnkAd.Plugin.Instance.purchaseItem (1, "diamonds", _handler);
	}


	public void TnkBuySuccess()
	{
		// Each success credits a fixed 3 diamonds, saves, and then re-queries the balance, which
		// reopens the loading until onReturnQueryPoint arrives.
		GameData.Instance._playerTotalDiamond += 3;
		GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
		GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
		TnkCloseLoading(string.Format(Localization.Get("REWARD_DIAMOND_MSG"),3));
		GameData.Instance._serialData.Save ();

		TnkShowMyPoint();
	}



	public void TnkSetUserPoint(int _point)
	{
		GameData.Instance._offerDiamond = _point;
		GameData.Instance._startMN.CloseLoading();
		_nowCoin.text = GameData.Instance._offerDiamond.ToString();
	}

	public void TnkCloseLoading(string _str)
	{

		GameData.Instance._startMN.CloseLoading();
		// An empty string only closes the loading and shows no message.
		if(_str.Length>0)GameData.Instance._uiMN.SetMSG(_str);
		
	}
}
