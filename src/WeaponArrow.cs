using UnityEngine;

/// <summary>
/// An arrow or magic bolt. While _use it flies along _dirVec, turned towards _target each frame; on
/// reaching it, it deals _dmg for _obj (player.SetAttack's knockback value 1) and switches off.
/// </summary>
public class WeaponArrow : MonoBehaviour {

	public bool _use;
	public Vector3 _dirVec;
	public player _playerST;
	public GameObject _target;
	public bool _bash;
	public bool _stun;
	public float _dmg;
	public GameObject _obj;

	float _speed = 3f;

	void Update() {
		if (!_use) {
			return;
		}
		if (_target == null || !_target.activeInHierarchy) {
			_use = false;
			gameObject.SetActive(false);
			return;
		}
		Vector3 gap = _target.transform.position - transform.position;
		float step = _speed * Time.deltaTime;
		if (gap.sqrMagnitude <= step * step) {
			_use = false;
			_target.GetComponent<player>().SetDamage(_dmg, _obj, _bash, 1, _stun);
			gameObject.SetActive(false);
			return;
		}
		_dirVec = gap.normalized;
		transform.position += _dirVec * step;
	}
}
