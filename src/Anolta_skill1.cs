/*
 * On trigger contact, this skill hitbox damages any Enemy- or Player-tagged unit whose tag differs
 * from its owner's, using the owner's _charAT times _rate.
 */
using UnityEngine;

public class Anolta_skill1 : MonoBehaviour {

	public player _player;

	public float _rate;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider _col){
		if(_col.CompareTag("Enemy") || _col.CompareTag("Player")){
			if(!_col.CompareTag(_player.tag)){
				_col.GetComponent<player>().SetDamage(_player._charAT*_rate,_player.gameObject,true,1.5f,true);
			}
		}
	}
}
