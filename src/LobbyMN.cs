using UnityEngine;

/// <summary>
/// Loads the play scene by name, so that scene must be in the build settings under exactly this
/// name.
/// </summary>
public class LobbyMN : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {


		}

		public void LoadPlayScene()
		{
				Application.LoadLevel("1_PlayScene");
		}
}
