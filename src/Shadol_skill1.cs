using UnityEngine;

/// <summary>
/// Shadol's strike (skill 3, on each attack) and the boss hero's fire rain: once set off (SetInit, or
/// on being shown) it hits on the next frame for its owner's attack, then hides after a second. The
/// boss hero's rain hits every unit it fights, Shadol's strike only its target.
/// </summary>
public class Shadol_skill1 : MonoBehaviour {

	public player _myOnwer;

	bool _hit;
	float _timer;

	void OnEnable() {
		SetInit();
	}

	public void SetInit() {
		_hit = true;
	}

	void Update() {
		if (_hit) {
			_hit = false;
			_timer = 0;
			if (_myOnwer._bossHero) {
				foreach (GameObject o in _myOnwer._targetList) {
					Hit(o);
				}
			}
			else {
				Hit(_myOnwer._target);
			}
		}
		_timer += Time.deltaTime;
		if (_timer > 1f) {
			gameObject.SetActive(false);
		}
	}

	void Hit(GameObject o) {
		if (o != null && o.activeInHierarchy) {
			o.GetComponent<player>().SetDamage(_myOnwer._charAT, _myOnwer.gameObject, false, 1, false);
		}
	}
}
