using UnityEngine;
using System.Collections.Generic;
using System.IO;
using MiniJSON;

/// <summary>
/// Sign-in, the cloud copy of the save and achievements, through Unity's Social API. The cloud
/// service is stood in for by a plain folder (CloudPath).
/// </summary>
public class SocialMN : MonoBehaviour {

	public static string CloudPath {
		get { return Application.persistentDataPath + "/cloud/e_1.json"; }
	}

	void Awake () {
		GameData.Instance._socialMN = this;
	}

	// Signs in, then StartGameMN goes on whether it worked or not.
	public void SocialChk () {
		Social.localUser.Authenticate(success => {
			GameData.Instance._startMN._socialAuth = success;
			GameData.Instance._socialLogin = success;
			GameData.Instance._startMN.NickNameChk2();
		});
	}

	// A readable cloud copy becomes the local save.
	public void LoadFile () {
		StartGameMN _startMN = GameData.Instance._startMN;
		if (!File.Exists(CloudPath)) {
			_startMN.OpenUseSocialWarning();
		}
		else if (Json.Deserialize(File.ReadAllText(CloudPath)) is Dictionary<string, object>) {
			File.Copy(CloudPath, GameData.Instance._serialData.path, true);
			_startMN.StartLoadDataGame();
		}
		else {
			_startMN.CloseGameEndUseSocial();
		}
	}

	// No achievement id list exists, so the number is the id.
	public void ReportProgress (int _num) {
		Social.ReportProgress(_num.ToString(), 100.0, ok => { });
	}
}
