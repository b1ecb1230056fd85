using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shared projectile pools: arrows and magic bolts (each with WeaponArrow), handed out in turn by
/// player.SetArrowAttack through the cursors.
/// </summary>
public class WeaponListManager : MonoBehaviour {

	public List<GameObject> _arrowList1 = new List<GameObject>();
	public int _arrowList1Num;
	public List<GameObject> _MagicList1 = new List<GameObject>();
	public int _MagicList1Num;
}
