using UnityEngine;

[ExecuteInEditMode]
public class TreeTileEditor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Time.timeSinceLevelLoad is zero only on the first frame after a level load, so
		// RePosition runs once per load rather than every editor frame.
		if(Time.timeSinceLevelLoad == 0)
			this.RePosition ();
	}

	public void RePosition(){
		// Depth follows height: a tile at y = 250 gets z = 0.25, so tiles higher on screen sit
		// further back and lower tiles draw in front.
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y * 0.001f);
	}
}
