/*
 * Fires one arrow from the unit toward its current target, dealing the unit's attack times _rate,
 * e.g. 40 * 1.5 = 60.
 */
using UnityEngine;

	public class CudaSkill1 : MonoBehaviour
	{
		public player _myUnit;//현재 유닛
		public Transform _pool;
		public GameObject _myArrow;
		public float _rate;
	
		// Use this for initialization
		void Start ()
		{
		}
	
		public void SetArrow ()
		{
			GameObject _arrow = Instantiate (_myArrow, transform.position, Quaternion.identity)as GameObject;
			
			_arrow.transform.parent = _pool;
			_arrow.transform.position = _myUnit.transform.position;
			_arrow.transform.localScale = new Vector3 (1, 1, 1);
			_arrow.GetComponent<WeaponArrow>()._target = _myUnit._target;
			_arrow.GetComponent<WeaponArrow>()._dmg = _myUnit._charAT * _rate;
			// The unit must have a target before this is called, since the target's position is
			// read for the direction.
			_arrow.GetComponent<WeaponArrow>()._dirVec =
				(_myUnit._target.transform.position - _arrow.transform.position).normalized;
			_arrow.GetComponent<WeaponArrow>()._obj = _myUnit.gameObject;
			_arrow.GetComponent<WeaponArrow>()._playerST = _myUnit;
		}
	}
