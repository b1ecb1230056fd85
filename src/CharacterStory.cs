/*
 * Shows a character's localized name and story. Index num picks the same entry from both key
 * lists, so the lists must be in matching order and num must be in range for both.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterStory : MonoBehaviour {

	public UILabel _text;
	public UILabel _name;
	public List<string> _namenameList = new List<string> ();
	public List<string> _nameList = new List<string> ();
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void SetText(int num)
	{
		_name.text = Localization.Get (_namenameList[num]);
		_text.text = Localization.Get (_nameList[num]);
	}
}
