using UnityEngine;

/// <summary>
/// Holds the enabled and disabled colours for a selected-button highlight.
/// </summary>
public class NowSelectedBTN : MonoBehaviour
{
    public Color _enable;
    public Color _disable;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
