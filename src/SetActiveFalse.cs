/*
 * Makes the attached label fully transparent, then deactivates its object.
 */
using UnityEngine;
public class SetActiveFalse : MonoBehaviour 
{
	public void SetActiveFalseFN () 		
	{ 		
		gameObject.GetComponent<UILabel> ().color =new Color32 (255,255,255,0);
		gameObject.SetActive(false);
	} 
}
