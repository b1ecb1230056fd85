/*
 * Toggles and sizes the hero's attack-range indicator: SetArOn flips its visibility, and each
 * frame while it is visible Update scales it to 0.2 × the attack range, so range 5 gives scale 1.
 */
using UnityEngine;

public class UnitEffectMN : MonoBehaviour {

	public player _playerST;
	public GameObject _walking;
	public GameObject _attack;
	public DmgEffectMN _dmgEffectMN;
	public GameObject _attacked;
	public GameObject _hpBarObj;
	public GameObject _stunEff;
	public GameObject _bashEff;
	public GameObject _attackRagne;
	public void SetArOn()
	{
		if(_attackRagne != null)
		{
			if(! _attackRagne.activeInHierarchy)
			{
				_attackRagne.SetActive(true);
			}
			else
			{
				_attackRagne.SetActive(false);
			}

		}
	}
	void Update()
	{
		if(_attackRagne != null)
		{
			if(_attackRagne.activeInHierarchy)
			{
				float sacle = _playerST._charAR * 0.2f;
				_attackRagne.transform.localScale = new Vector3(sacle, sacle, 1f);
			}
		}
	}
}
