using UnityEngine;

/// <summary>
/// A holy-shield missile: flies to _target and hits it for its owner's attack, then is removed.
/// </summary>
public class HolyShieldMisile : MonoBehaviour {

	public player _myonwer;
	public GameObject _target;

	float _speed = 3f;

	void Update() {
		if (_target == null || !_target.activeInHierarchy) {
			Destroy(gameObject);
			return;
		}
		Vector3 gap = _target.transform.position - transform.position;
		float step = _speed * Time.deltaTime;
		if (gap.sqrMagnitude <= step * step) {
			_target.GetComponent<player>().SetDamage(_myonwer._charAT, _myonwer.gameObject, false, 1, false);
			Destroy(gameObject);
			return;
		}
		transform.position += gap.normalized * step;
	}
}
