/*
 * Waits two seconds after start, then moves this object once to local position (0, 340, 0).
 */
using UnityEngine;
using System.Collections;

public class EnemyHoldPosition : MonoBehaviour {

	void Start () {
        StartCoroutine(HoldPosition());
	}

    public IEnumerator HoldPosition()
    {
        yield return new WaitForSeconds(2);
        transform.localPosition = new Vector3(0, 340, 0);
    }
}
