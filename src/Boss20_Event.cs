/*
 * Hides two extra units at start. OpenUnit later shows them, places them on either side of x zero
 * at the same height, sets both to direction 1 and passes that to each animator's dir parameter.
 * It then calls SetEnemyPool.
 */
using UnityEngine;

public class Boss20_Event : MonoBehaviour {

	public GameObject _char1;
	public GameObject _char2;

	// Use this for initialization
	void Start () {
		_char1.SetActive(false);
		_char2.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenUnit(){
		_char1.SetActive(true);
		_char2.SetActive(true);
		_char1.GetComponent<player>()._iniPos = new Vector3(-0.12f,1.9f,0f);
		_char1.GetComponent<player>()._playerDir = 1f;
		_char1.GetComponent<player>()._anim.SetFloat("dir",_char1.GetComponent<player>()._playerDir);
		
		_char2.GetComponent<player>()._iniPos = new Vector3(0.12f,1.9f,0f);
		_char2.GetComponent<player>()._playerDir = 1f;
		_char2.GetComponent<player>()._anim.SetFloat("dir",_char2.GetComponent<player>()._playerDir);
		
		GameData.Instance._gmSt.SetEnemyPool();
	}
}
