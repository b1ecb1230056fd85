using UnityEngine;

/// <summary>
/// The life of a YHP clone: _timer (set in the inspector, seconds) counts down from each showing;
/// at 0 the clone leaves the field. player.SetDie sets it to 0 when the clone falls.
/// </summary>
public class YHP_dummy_timer : MonoBehaviour {

	public float _timer;

	float _timerLim;

	void Awake() {
		_timerLim = _timer;
	}

	void OnEnable() {
		_timer = _timerLim;
	}

	void Update() {
		_timer -= Time.deltaTime;
		if (_timer <= 0) {
			gameObject.SetActive(false);
		}
	}
}
