/*
 * NGUI click handler that shows the story at _num in the linked CharacterStory.
 */
using UnityEngine;

public class CharacterStrotBTN : MonoBehaviour {

	public int _num;
	public CharacterStory _stroyMN;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnClick()
	{
		_stroyMN.SetText (_num);
	}
}
