using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#if UNITY_ADVERTISEMENTS
		using UnityEngine.Advertisements;
#endif

#if UNITY_EDITOR
		using UnityEditor;
#endif


public class LevelZeroLinkMN : MonoBehaviour {

		public UITexture _bannerImg;
		public UILabel _bannerText;

		public GameObject _doneChk;

		public List<Texture> _bannerImgList = new List<Texture>();
		public List<string> _textList = new List<string>();

		public string _linkURL;

		void Start()
		{
				SetInit();
		}
		
		void Update()
		{
		}

		void OnEnable()
		{
				SetInit();
		}

		public void SetInit()
		{
				if(PlayerPrefs.GetInt("BannerGet1") != 1)
				{
						_doneChk.SetActive(false);
				}else{
						_doneChk.SetActive(true);
				}
				
				Debug.Log("/////////////////////////////////");
				Debug.Log(Localization.language);
				Debug.Log("/////////////////////////////////");
				_bannerImg.mainTexture = _bannerImgList[0];
				_bannerText.text = _textList[0];

				if(Localization.language == "Korean")
				{
						_bannerImg.mainTexture = _bannerImgList[1];
						_bannerText.text = _textList[1];
						
				}else if(Localization.language == "Japanese")
				{
						_bannerImg.mainTexture = _bannerImgList[2];
						_bannerText.text = _textList[2];
						
				}else if(Localization.language == "English")
				{
						_bannerImg.mainTexture = _bannerImgList[0];
						_bannerText.text = _textList[0];
						
				}
		}

		public void SetPost()
		{
				if(PlayerPrefs.GetInt("BannerGet1") != 1)
				{
						GameData.Instance._startMN.OpenLoading();
						ProcessBanner();
				}
		}

		public void ProcessBanner()
		{
				string _serverUrl = GameData.Instance._startMN._mainURL;
				string _myNo = GameData.Instance._startMN._userNo;

				string url = string.Format("{0}/install/google/click/{1}", _serverUrl, _myNo);
				Debug.Log(url);
				StartCoroutine(this.RequestServer(url, null, this.CallbackBanner));
				
		}

		
		private IEnumerator RequestServer(string URL, WWWForm form = null, System.Action<string> callback = null)
		{
				WWW www;
				if (form == null)
				{
						www = new WWW(URL);
				}
				else
				{
						www = new WWW(URL, form);
				}
				
				yield return(www);
				
				GameData.Instance._startMN.CloseLoading();
				
				
				Debug.Log (www.error);
				
				
				if (www.error == null) {
						Debug.Log(www.text);
						if(callback != null)
						{
								callback(www.text);
						}
				} else {
						Debug.Log ("Server Error");
				}//////End If 연결 ok
		}

		private void CallbackBanner(string result)
		{
				var dic = MiniJSON.Json.Deserialize (result) as Dictionary<string, object>;
				var _retResult = (long)dic["result"];
				
				switch (_retResult)
				{
				case 0:
						PlayerPrefs.SetInt("BannerGet1", 1);
						GameData.Instance._uiMN.CloseNewBTN();
						GameData.Instance._playerTotalDiamond = GameData.Instance._playerTotalDiamond +1;
						
						GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
						GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled =true;
						GameData.Instance._itmeMN._itemMessageBox.transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("GAMEMSG_TXT8"), 1);
						GameData.Instance._serialData.Save();
						SetInit();

						string _pathStr = string.Format("{0}{1}", _linkURL, GameData.Instance._userNo);
						Application.OpenURL(_pathStr);
						break;
				}
		}		


}
