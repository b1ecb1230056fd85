/*
 * Each frame moves this object onto the selected object's active target. With no selection it
 * stays where it is.
 */
using UnityEngine;

public class NowTarget : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (GameData.Instance._nowSelected != null)
        {
            if (GameData.Instance._nowSelected._target != null && GameData.Instance._nowSelected._target.activeInHierarchy)
            {
                transform.position = GameData.Instance._nowSelected._target.transform.position;
            }
            else {
                // Parks the marker far away from the play area.
                transform.position = new Vector3(10000, 10000, 0);
            }
        }
	}
}
