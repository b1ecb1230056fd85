/*
 * While the object is active, shows _10Dia before stage 100 and _750Dia from stage 100 on, and
 * enables the grid again every frame.
 */
using UnityEngine;

public class DiaStoreShow : MonoBehaviour {
	public GameObject _10Dia;
	public GameObject _750Dia;
	public UIGrid _uiGridChk;
	void Update () {
		if(gameObject.activeInHierarchy)
		{
			Debug.Log("show Check");
			if(GameData.Instance._gmSt._nowStage < 100)
			{
				_10Dia.SetActive(true);
				_750Dia.SetActive(false);
				_uiGridChk.enabled = true;
			}
			else
			{
				_10Dia.SetActive(false);
				_750Dia.SetActive(true);
				_uiGridChk.enabled = true;
			}
			
		}
	}
}
