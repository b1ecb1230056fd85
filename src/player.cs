/*
 * Runs one combat unit in a Unity scene as a state machine stepped from FixedUpdate. Each physics
 * step loads base stats from GameData once, advances the knockback, target-search, skill and
 * move-order timers, and then lets ChkPlayerState act for the current state: walk toward a target,
 * attack on a timer, count down a stun or die. Attacks either call the target's SetDamage directly
 * or launch pooled projectiles, and SetSkill branches on the skill number. SetDamage applies
 * defence, dodge, knockback, stun, gold rewards and death to the unit being hit. CalBonusStat only
 * fills the _bonus fields from the equipped items, so CalStat, CalAttack or CalHelthPoint must run
 * afterwards for equipment to change the _char stats.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

[Serializable]
public class player : MonoBehaviour {

	public bool _eventBoss =false;
	public bool _bossHero = false;
	public bool _eventClone = false;
	public int _eventID = 9999;
	/// <summary>
	/// Key into GameData.Instance._unitInfoList. FixedUpdate copies that entry's stats once, on the
	/// first step where the key exists.
	/// </summary>
	public int _statusID = 9999;

	/// <summary>
	/// Together with _useSkill, this lets FixedUpdate roll for a skill every two seconds, whatever
	/// state the unit is in.
	/// </summary>
	public bool _idleSkill = false;

	/// <summary>
	/// While set, the walk state steers toward _moveVector and periodic target searching is paused.
	/// It clears when the unit is within 0.1 units (squared distance under 0.01) or after
	/// _timerForMoveOverLim seconds.
	/// </summary>
	public bool _moveOrder = false;
	public Vector3 _moveVector = new Vector3(0,0,0);

	public float _timerForSkill = 0;

	/// <summary>
	/// Inside ChkPlayerState only the stun, walk and attack cases move the unit to another state.
	/// Die is entered from SetDamage, or from FixedUpdate whenever _dieChk is set.
	/// </summary>
	public enum PlayerState
	{
		die,
		idle,
		walk,
		attack,
		skill,
		damage,
		stun
	};

	public enum AttackType
	{
		sword,
		arrow,
		magic
	};

	public Animator _anim = null; // we need animator for animating our units
	public GameObject _spriteIMG;
	
	public enum PlayerType
	{
		Player,
		Enemy,
		NPC,
	};

	public bool _mainPlayer;
	public TargetStrategy _targetStretegy;
	/// <summary>
	/// targetOnly stops SetDamage and ChkEnemy from switching targets. DodgeFirst makes a unit that
	/// is hit step 0.3 units away from its attacker.
	/// </summary>
	public enum TargetStrategy
	{
		normal,
		targetOnly,
		DodgeFirst,
	};

	public AttackStrategy _attackStrategy;
	/// <summary>
	/// Chooses how FindTarget compares the candidates in range: nearest, farthest, lowest _charHP,
	/// or an _eventBoss unit before anything else.
	/// </summary>
	public enum AttackStrategy
	{
		normal,
		longfirst,
		Hpfrsit,
		bossFirst,
	};

	public AttackType _attackType;
	public int _weaponNum;

	/// <summary>
	/// Set by SetTargetList from this object's tag. FindTarget accepts, and ChkEnemy retargets to,
	/// only objects carrying this tag.
	/// </summary>
	public string _myEnemyTag;
	public int _charLV = 0; // level of our character
	public int _charAtLV = 0; // attack level of our character
	public int _charHpLV = 0; // health level of our character
	public float _charEXP = 0; // needed to level-up // not using now
	public float _charExpLM = 100; // maximum EXP   // not using now
	public float _charHP = 0; // current HP // hp

	/// <summary>
	/// Maximum HP, rebuilt by CalStat and CalHelthPoint. SetHeal and CalHelthPoint clamp _charHP to
	/// it.
	/// </summary>
	public float _charHPSave = 0;
	/// <summary>
	/// Reciprocal of max HP, so the HP bar height is 300 * rate * hp. For example, max 200 and hp
	/// 50 give 300 * 0.005 * 50 = 75.
	/// </summary>
	private float _charHPRate = 0;

	public float _charAT = 0; // attack strength // at
	public float _charDF = 0; // defence
	public float _charMF = 0; // mental potential  // +----mf : resistance to stun and bash
	public float _charAS = 0; // seconds between attacks //  + - as : attack speed
	public float _charAR = 0; // attack distance // + - ar, attack range
	public float _charCR = 0; // critical chance  
	public float _charSK = 0; // skill activate chance  
	public int _charSkLV = 0; // skill Level
	public float _charSkFact = 0; // skilll num 
	public float _charSkVal1 = 0; // skill value1
	public float _charSkVal2 = 0; // skill value2
	public int _charSkCost = 0; // skill cost
	public int _charSkCostType = 0; // skill cost
	
	public int _charSN = 0; // skill Num


	/// <summary>
	/// Bash, stun and dodge are probabilities compared with a 0..1 roll. Bash and stun are rolled
	/// per attack and dodge in SetDamage. The hero branch of CalStat caps bash and stun at 1 and
	/// dodge at 0.9. _charMV is the top walk speed.
	/// </summary>
	public float _charBA = 0;
	public float _charST = 0;
	public float _charMV = 0;
	public float _charDG = 0;
	public float _charDR = 0;  // search range


	/// <summary>
	/// Base values that CalStat, CalAttack and CalHelthPoint turn into the _char stats. They come
	/// from the unit info table or, for skill copies, from SetSkill.
	/// </summary>
	public float _StatHp = 0;
	public float _StatAT = 0;
	public float _StatDF = 0;
	public float _StatMF = 0;
	public float _StatAS = 0;
	public float _StatAR = 0;
	public float _StatMV = 0;
	public float _StatCR = 0;
	public float _StatBA = 0;
	public float _StatST = 0;
	public float _StatDG = 0;

	/// <summary>
	/// Summed from both items by CalBonusStat. _bonusAHP and _bonusAAT multiply the totals,
	/// _bonusAS shortens the attack interval by a fraction, and _bonusHP and _bonusAT scale the
	/// level growth of HP and attack.
	/// </summary>
	public float _bonusAT = 0;
	public float _bonusHP = 0;
	public float _bonusAHP = 0;
	public float _bonusDF = 0;
	public float _bonusMF = 0;
	public float _bonusCR = 0;
	public float _bonusAR = 0;
	public float _bonusAS = 0;
	public float _bonusBA = 0;
	public float _bonusST = 0;
	public float _bonusAAT = 0;
	public float _bonusDG = 0;

	public ItemSwordItem _mySword = null;
	public ItemSwordItem _myArmor = null;

	/// <summary>
	/// The state machine and SetDamage use its effect objects without null checks, so it must be
	/// assigned for the unit to run.
	/// </summary>
	public UnitEffectMN _effectMN = null;
	/// <summary>
	/// Copies that skill 2 places beside this unit; that skill only fires while both are inactive.
	/// </summary>
	public GameObject _dummy1;
	public GameObject _dummy2;


	public Vector3 _iniPos = new Vector3 (0, 0, 0);
	public Vector3 _dirVec = new Vector3(0,0,0); // movement direction of our character
	public float _playerDir = 0; // our directions can be {0, 1, 2, 3}, where 0 is down, 1 is left, 2 is right and 3 is up.
	public GameObject _target = null; // variable for saving target // gameobject get..
	
	
	/// <summary>
	/// Seconds between periodic target checks in FixedUpdate.
	/// </summary>
	public float _timerForFindLim = 1f;
	private float _timerForFind = 0;
	/// <summary>
	/// How long a knockback slide lasts once SetDamage sets _move.
	/// </summary>
	public float _timerForMoveLim = 0.1f;
	public float _timerForMove = 0;
	public bool _move = false;
	public Vector3 _moveVec = new Vector3(0,0,0);

	public bool _doAttack = false;

	/// <summary>
	/// While true, a non-magic unit's attack timer is preloaded past _charAS on every attack-state
	/// step, so the first swing fires at once. The flag clears when that swing fires.
	/// </summary>
	private bool _attackFirstChk = true;
	public float _timerForMoveOverLim = 2f;
	public float _timerForMoveOver = 0;
	private float _timerForChk = 0;
	public float _timerForChkLim = 1f;
	/// <summary>
	/// Set when ChkEnemy picks a detour heading. While set, the walk state keeps that heading
	/// instead of aiming at the target, and it clears after _timerForChkLim seconds.
	/// </summary>
	private bool _changeDir = false;


	public float _timerForAT = 0; // timer for attack // timer with as value 
	private bool _attackChk = false;

	/// <summary>
	/// When false, the attack timer never advances and _doAttack is cleared instead of being used,
	/// so no attack fires on the timer.
	/// </summary>
	public bool _autoAttack = true;

	public bool _dieChk = false;
	/// <summary>
	/// Ramps from 0 to 1 during walking and scales speed through the Lerp. Idle, stun and attack
	/// reset it, so each new walk eases in from standstill.
	/// </summary>
	private float _timeDelta  = 0;

	public bool _stunChk = false;
	public float _timerForStunLim = 1f;
	public float _timerForStun = 0;
	public int _stunValue = 1;

	public bool _useSkill = false;

	/// <summary>
	/// When true, _doAttack no longer resets the timer, each fired attack shows _skillForShadl and
	/// calls SetSkill instead of a normal attack, the stat methods shorten _charAS by _charSkVal1,
	/// and an inactive target is kept.
	/// </summary>
	public bool _skillChkForShadol = false;
	public GameObject _skillForShadl;

	public GameObject _skillForPlayerOBJ = null;
	public UISprite _ASBar;
	private float _skillRate = 0.3f;
	public bool _skillUse = false;
	public bool _fisrtAttackChk = false;
	/// <summary>
	/// True for normal units, which report their death through UnityCountDown. When false, SetDie
	/// resets the YHP_dummy_timer component instead.
	/// </summary>
	public bool _skillDummy = true;


	private float _timerForDie = 0f;
	private GameObject _wObj;
	private WeaponListManager _wMN;
	/// <summary>
	/// When set, ranged attacks instantiate the _misile prefabs under _pool instead of taking
	/// pooled projectiles. This is separate from _holy, which blocks incoming damage.
	/// </summary>
	public bool _holyShiled = false;
	public GameObject _misile0;
	public GameObject _misile1;
	public GameObject _misile2;
	public Transform _pool;

	/// <summary>
	/// SetTargetList makes this refer to the shared GameData list itself, so units added to or
	/// removed from that list are seen here directly.
	/// </summary>
	public List<GameObject> _targetList = new List<GameObject>();
	
	public PlayerState _playerState = PlayerState.idle;
	public PlayerType _playerType = PlayerType.Enemy;
	private float _tempDisSave2 =0;
	private float _timerForRay = 0;
	/// <summary>
	/// Seconds between the raycasts in ChkEnemy. The ray length is _disForFindEnemy * 0.08.
	/// </summary>
	public float _timerForRayLim = 0;
	public float _disForFindEnemy = 0;

	public GameObject _lvEff;
	public float _healRate;


	private List<Quaternion> _refQaunternion = new List<Quaternion>();

	/// <summary>
	/// Awake registers the main player as the selected unit and runs one state pass. The idle case
	/// touches _effectMN and _anim, so both must already be assigned.
	/// </summary>
	void Awake(){
		if (_mainPlayer) {
			GameData.Instance._nowSelected = this;
		}
		ChkPlayerState ();

	}
	void Start () 
	{ 
		if (_bossHero) {
			GameData.Instance._gmSt._fireRainForHero.GetComponent<Shadol_skill1>()._myOnwer = this;
		}
		if (_eventBoss) {
			GameData.Instance._gmSt._bossPlayer = this;
		}
		// The starting _charHP is taken as max HP before CalStat rebuilds it.
		_charHPSave = _charHP;
		_charHPRate = 1 / _charHPSave;
		CalStat ();
		SetSkillValue ();
		// SetTargetList sets _playerType from the tag, and SetOwnTag reads _playerType, so these
		// two calls must stay in this order.
		SetTargetList ();
		SetOwnTag ();
		// Player units drift back toward this position whenever targeting is off.
		_iniPos = this.transform.position;
	}
	/// <summary>
	/// Checks run in order, so up wins for diagonals: (0.7, 0.7) gives 3. Any vector that reaches
	/// the last check has y below 0.5 and passes it, so, for example, (0.3, -0.2) gives 0.
	/// </summary>
	private void SetUnitDirection()
	{
		if (_dirVec.y >= 0.5f) 
		{
			_playerDir = 3;
		}			
		else if (_dirVec.x > 0.5f) 
		{
			_playerDir = 2;
		}			
		else if (_dirVec.x < -0.5f) 
		{
			_playerDir = 1;
		}			
		else if (_dirVec.y <= 0.5f) 
		{
			_playerDir = 0;
		}			
		_anim.SetFloat("dir", _playerDir);    
	}
	/// <summary>
	/// Index into the GameData hero arrays. 999999 skips SetSkillValue and the hero branch of
	/// CalStat. The level-up methods write back only when the value is below 1000.
	/// </summary>
	public int _myHeroNum = 999999;
	public bool _statusCHK = true;
	void FixedUpdate()
	{ 

		// One-shot stat load. For hero players, CalStat then recomputes _charAS, _charCR, _charBA,
		// _charST and _charDG from the _Stat fields, so the values loaded for those fields only
		// last on the other branch.
		if (_statusCHK && GameData.Instance._unitInfoList.ContainsKey (_statusID)) {
			_statusCHK = false;
			_StatHp = GameData.Instance._unitInfoList[_statusID]._hp;
			_StatAT = GameData.Instance._unitInfoList[_statusID]._at;
			_charAS = GameData.Instance._unitInfoList[_statusID]._as;
			_charMV = GameData.Instance._unitInfoList[_statusID]._mv;
			_charCR = GameData.Instance._unitInfoList[_statusID]._cr;
			_charBA = GameData.Instance._unitInfoList[_statusID]._ba;
			_charST = GameData.Instance._unitInfoList[_statusID]._st;
			_charDG = GameData.Instance._unitInfoList[_statusID]._dg;
			_charDR = GameData.Instance._unitInfoList[_statusID]._ect1;
			CalStat();
		}

		// The state machine and the shield timer both pause while the map is moving.
		if (!GameData.Instance._gmSt._gmMapMN._move) 
		{

			ChkPlayerState ();


			ChkHolyShield ();

		}

		// Knockback slide. SetDamage points _moveVec toward the attacker, so multiplying by -0.01
		// pushes the unit away by 0.01 * bashValue per step. At 0.02 s steps and a 0.1 s limit,
		// that is about five steps.
		if (_move)
		{
			if(_timerForMove < _timerForMoveLim)
			{
				_timerForAT = 0;
				_timerForMove += Time.deltaTime;
				this.transform.position += _moveVec * -0.01f ;
				if(!_dieChk)
				{
					// Holding idle during the slide keeps the unit from attacking. After the slide
					// it goes to stun if stunned, otherwise to walk.
					_playerState = PlayerState.idle;
				}
				if(_skillChkForShadol)
				{
					_skillForShadl.SetActive(false);
				}
				
			}
			else
			{
				_timerForAT = 0;
				_move = false;
				_timerForMove = 0;
				if(_stunChk)
				{
					_playerState = PlayerState.stun;
				}
				else if(!_dieChk)
				{
					_playerState = PlayerState.walk;
				}
			}							
		}

		if(!_dieChk)
		{
			if(!GameData.Instance._gmSt._targetChk)
			{
				if (_playerType == PlayerType.Player) 
				{	
					// Moves a fraction of the remaining gap each step, so the unit approaches its
					// start position quickly at first and then slows down.
					Vector3 iniDir = _iniPos - this.transform.position;		
					this.transform.position+= iniDir * Time.deltaTime ;
				}
			}
			SetUnitDirection();



			if(!GameData.Instance._gmSt._gmMapMN._move && !GameData.Instance._startMN._moveStop)
			{
				if(!_moveOrder)
				{


					ChkEnemyLive();
					// Every _timerForFindLim seconds this refills an empty Player list, searches
					// when there is no target, or drops a target that has gone too far.
					if(_timerForFind < _timerForFindLim)
					{
						_timerForFind += Time.fixedDeltaTime ;
					}
					else
					{
						if(this.gameObject.tag == "Player" && _targetList.Count == 0)
						{
							SetTargetList();
						}

						_timerForFind = 0;
						if(_target == null)
						{
							FindTarget();
						}
						else if(_target != null)
						{
							float dis = (_target.transform.position - this.transform.position).sqrMagnitude;
							// The drop threshold is _charDR * 0.03, 1.5 times FindTarget's pickup
							// threshold. For example, _charDR 100 picks up within squared distance
							// 2 and drops beyond 3, so a target near the edge is not lost and
							// found again each check.
							if(dis > _charDR * 1.5f * 0.02f)
							{
								_target = null;
							}
						}
					}
				}
			}
			else
			{
				_target = null;
				_playerState = PlayerState.idle;
			}
		}
		else
		{
			_playerState = PlayerState.die;
		}


		// Every two seconds the skill rolls against _charSK. A value of 0.25 gives roughly one
		// skill in four rolls.
		if (_timerForSkill < 2) 
		{
			_timerForSkill += Time.deltaTime;
		}
		else
		{
			_timerForSkill = 0;
			if(_useSkill && _idleSkill)
			{
				float ran = UnityEngine.Random.Range(0,1f);
				if(ran < _charSK)
				{
					if(_bossHero)
					{
						Debug.Log("Shot!!");
					}
					SetSkill(); 
				}
				
			}
		}

		if (_moveOrder)
		{
			if(_timerForMoveOver < _timerForMoveOverLim)
			{
				_timerForMoveOver += Time.deltaTime;
			}
			else
			{
				_timerForMoveOver = 0f;
				_moveOrder = false;
			}
		}

		// Ties z to y at 0.001 per unit, so depth follows vertical position.
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.y * 0.001f );
		// Clamps each side to its own field area. This also sets local z to 0 for Player and
		// Enemy, so only other types keep the y-based z.
		switch(_playerType)
		{
			case PlayerType.Player:
				float fixX = Mathf.Clamp(this.transform.localPosition.x, -300f, 300f);
				float fixY = Mathf.Clamp(this.transform.localPosition.y, -60f, 500f);
				this.transform.localPosition = new Vector3(fixX, fixY,0);
				;break;
			case PlayerType.Enemy:
				float fixXX = Mathf.Clamp(this.transform.localPosition.x, -300f, 300f);
				float fixYY = Mathf.Clamp(this.transform.localPosition.y, -400f, 70f);
				this.transform.localPosition = new Vector3(fixXX, fixYY,0);
				;break;
				
		}
	}
	
	// in our ChkPlayerState() function, we are enumerating our player states
	private void ChkPlayerState()
	{
			
		// Each case switches the effect objects and animator flags for its state. Only stun, walk
		// and attack move the unit to a new state here.
		switch(_playerState)
		{
		case(PlayerState.idle):
		{
			_timerForAT =0;
			_effectMN._stunEff.SetActive(false);
			_effectMN._walking.SetActive(false);
			_effectMN._attack.SetActive(false);
			_timeDelta = 0;
			_anim.SetBool ("runChk", false);
		}
			break;
		case(PlayerState.stun):
		{
			if(_skillChkForShadol)
			{
				_skillForShadl.SetActive(false);
			}
			_timerForAT = 0;
			_effectMN._stunEff.SetActive(true);
			_effectMN._walking.SetActive(false);
			_effectMN._attack.SetActive(false);
			_timeDelta = 0;
			_anim.SetBool ("runChk", false);
			// A stun lasts _timerForStunLim seconds, then the unit returns to walk.
			if(_timerForStun < _timerForStunLim)
			{
				_timerForStun += Time.deltaTime;
			}
			else
			{
				_timerForStun = 0;
				_stunChk = false;
				_playerState = PlayerState.walk;
				_effectMN._stunEff.SetActive(false);
			}
		}
			break;
		case(PlayerState.walk):
		{
			_timerForAT = 0;
			_effectMN._stunEff.SetActive(false);
			_effectMN._walking.SetActive(true);
			_effectMN._attack.SetActive(false);
			_anim.SetBool ("runChk", true);
			if(_skillChkForShadol)
			{
				_skillForShadl.SetActive(false);
			}
			// The unit only moves while targeting is on. Speed ramps up over the first second:
			// with _charMV 5 at _timeDelta 0.5, the step is 2.5 * deltaTime * 0.1.
			if(GameData.Instance._gmSt._targetChk)
			{
				if(_timeDelta < 1f)
				{
					_timeDelta +=Time.deltaTime;
				}
				this.transform.position += _dirVec * Mathf.Lerp(0, _charMV, _timeDelta) * Time.deltaTime * 0.1f;
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.y * 0.001f );
				ChkEnemy();
			}



			if(_moveOrder)
			{
				if((_moveVector - this.transform.position).sqrMagnitude < 0.01f)
				{
					_moveOrder = false;
					
				}
				else
				{
					_dirVec = (_moveVector - this.transform.position).normalized;
					_dirVec = new Vector3(_dirVec.x, _dirVec.y, 0);
				}
			}
			else if(_target != null)
			{
				// After a detour, the unit keeps the detour heading for _timerForChkLim seconds
				// before aiming at the target again.
				if(!_changeDir)
				{
					_dirVec = new Vector3((_target.transform.position - this.transform.position).x, (_target.transform.position - this.transform.position).y, 0).normalized;
				}
			
				else
				{
					if(_timerForChk < _timerForChkLim)
					{
						_timerForChk += Time.fixedDeltaTime;
									
					}
					else
					{
						_timerForChk = 0;
						_changeDir = false;
					}
				}
				// Attack starts inside _charAR*0.02 squared, but only stops past _charAR*0.05.
				// The gap keeps a unit from flipping between walk and attack at the
				// range edge.
				if((_target.transform.position - this.transform.position).sqrMagnitude < _charAR * 0.02f)
				{	
					_dirVec = new Vector3((_target.transform.position - this.transform.position).x, (_target.transform.position - this.transform.position).y, 0).normalized;
					// A one-shot flag set by ResetHero that arms _attackFirstChk, so the first
					// swing after a reset is immediate.
					if(_fisrtAttackChk)
					{
						_fisrtAttackChk = false;
						_attackFirstChk = true;
					}
					_playerState = PlayerState.attack; 
				}
			}
			else if(GameData.Instance._gmSt._targetChk)
			{
				FindTarget();
			}
		};break;
			
		case(PlayerState.attack):
		{
			_effectMN._stunEff.SetActive(false);
			_effectMN._walking.SetActive(false);
			if(_attackType == AttackType.sword)
			{
				_effectMN._attack.SetActive(true);
			}

			_timeDelta = 0;
			if(_target != null)
			{
				// An ordered attack preloads the timer past _charAS so the next check fires. Units
				// with _skillChkForShadol do not get this preload.
				if(_doAttack && _autoAttack )
				{
					if(!_skillChkForShadol)
					{
						_timerForAT = (_charAS + 0.01f);
						
					}
					_doAttack = false;
				}
				_dirVec = new Vector3((_target.transform.position - this.transform.position).x, (_target.transform.position - this.transform.position).y, 0).normalized;
					
				if(_attackFirstChk)
				{
					if(_attackType != AttackType.magic)
					{
						_timerForAT = (_charAS + 0.01f);
						
					}
				}
				
					
				// The attack fires once the timer passes _charAS. With 1.5 s, a swing comes about
				// every 1.5 s plus one step.
				if(_timerForAT > _charAS)
				{
					_timerForAT = 0;
					_anim.SetTrigger("attackChk");
					_anim.SetBool ("runChk", false);
					GameData.Instance._gmSt._soundMN._audio.PlayOneShot(GameData.Instance._gmSt._soundMN._effSoundList[1]);
					_attackChk = true;
					_attackFirstChk = false;
					if(_skillChkForShadol)
					{
						_skillForShadl.SetActive(true);
					}
				}
				else
				{
					if(!_autoAttack)
					{
						_doAttack = false;
					}
					else{
						_timerForAT += Time.deltaTime ;
					}
					if(_ASBar != null)
					{
						// Fill runs from 0 to 1 across one attack interval.
						_ASBar.fillAmount = _timerForAT /_charAS  * 1f  ;
					}
				}

				if(_attackChk)
				{
					_attackChk = false;
					// Hero 5 and units with _skillChkForShadol always use their skill. Heroes 0
					// and 1 roll _charSK each swing. Everyone else makes a plain attack, and magic
					// shares the projectile path with arrows.
					if(_skillChkForShadol || _myHeroNum == 5)
					{
						SetSkill(); 
					}
				    else{

						bool _useSk = false;


						if(_myHeroNum == 0  || _myHeroNum == 1 ){
							float ran = UnityEngine.Random.Range(0,1f);
							if(ran < _charSK)
							{
								_useSk = true;     
							}
						}

						if(_useSk)
						{
							SetSkill();
						}
						else
						{
							
							switch(_attackType)
							{
							case(AttackType.sword):
								SetAttack();
								break;
							case(AttackType.arrow):
								SetArrowAttack();
								break;
							case(AttackType.magic):
								SetArrowAttack();
								break;
								
							}

				        }


					}

				}
				// Leaving attack needs squared distance above _charAR * 0.05, a wider band than
				// the 0.02 needed to start attacking.
				if((_target.transform.position - this.transform.position).sqrMagnitude > (_charAR * 0.05f))
				{
					_playerState = PlayerState.walk;
				}
			}
			else
			{
				_playerState = PlayerState.walk;
			}
		}
			break;
		case(PlayerState.skill):
		{
			// This state sets the trigger on every pass and has no exit of its own.
			_anim.SetTrigger("skillChk");
		}
			break;
		case(PlayerState.damage):
			break;
		case(PlayerState.die):
		{
			_timerForAT =0;
			// SetDie deactivates the object, so FixedUpdate stops running for it.
			SetDie();
		}
			break;
		
		}
	}
	
	public void SetAttack()
	{
		float dmg = 0;
		bool bash = false;
		bool stun = false;

		// Lunges 10 local units toward the target on each swing.
		this.transform.localPosition += _dirVec * 10;





		// A crit roll under _charCR doubles damage. For example, 0.2 gives a 20% chance of 2x
		// _charAT.
		if(_charCR != 0)
		{
			float ran = UnityEngine.Random.Range(0,1f);
			if(ran < _charCR)
			{
				dmg = _charAT * 2f;
			}
			else
			{
				dmg = _charAT;

			}																		
		}
		else
		{
			dmg = _charAT;
		}
		if(_charBA != 0)
		{
			float ran = UnityEngine.Random.Range(0,1f);
			if(ran < _charBA)
			{
				bash = true;
				if(_effectMN._bashEff != null)
				{
					_effectMN._bashEff.SetActive(true);
				}
				
			}
		}
		else
		{
			bash = false;
		}
		if(_charST != 0)
		{
			float ran = UnityEngine.Random.Range(0,1f);
			if(ran < _charST)
			{
				stun = true;
			}
		}
		else
		{
			stun = false;
		}
		if(_target != null && _target.GetComponent<player>() != null)
		{
			// Melee bashes use a fixed knockback strength of 1.
			_target.GetComponent<player>().SetDamage(dmg, this.gameObject, bash, 1, stun);
		}
	}
	public void SetArrowAttack()
	{


		if(_target != null)
		{
			if(!_holyShiled)
			{
				_wMN = GameData.Instance._gmSt._weaponListMN;

				// Takes the next projectile round-robin from the shared pool: weapon 2 uses the
				// arrow list and weapon 1 the magic list. The index wraps to 0 when it reaches the
				// count, so 10 entries cycle 0 to 9.
				switch(_weaponNum)
				{
				case(2):
					if(_wMN._arrowList1Num  == _wMN._arrowList1.Count)
					{
						_wMN._arrowList1Num = 0;
					}
					_wObj = _wMN._arrowList1[_wMN._arrowList1Num];
					_wMN._arrowList1Num ++;;break;
				case(1):
						if(_wMN._MagicList1Num == _wMN._MagicList1.Count)
						{
							_wMN._MagicList1Num = 0;
						}
					_wObj = _wMN._MagicList1[_wMN._MagicList1Num];
					_wMN._MagicList1Num ++;
					break;
				}

				WeaponArrow _arrow = _wObj.GetComponent<WeaponArrow>();

				if( _wObj.activeInHierarchy == false)
				{
					_wObj.SetActive(true);
				}

				Vector3 dirVec = (_target.transform.position - this.transform.position).normalized;

				// Spawns the projectile 0.1 units toward the target, with its up axis aligned to
				// the flight direction.
				_wObj.transform.position = this.transform.position + dirVec * 0.1f;

				_wObj.transform.up = dirVec;

				_arrow._use = true;				
				_arrow._dirVec = dirVec;
				_arrow._playerST = this;
				_arrow._target = _target;
				float dmg = 0;
				
				// Damage, bash and stun are rolled at launch and stored on the projectile with
				// this unit as the source.
				if(_charCR != 0)
				{
					float ran = UnityEngine.Random.Range(0,1f);
					if(ran < _charCR)
					{
						dmg = _charAT * 2f;
					}
					else
					{
						dmg = _charAT;
						
					}																		
				}
				else
				{
					dmg = _charAT;
				}
				
				
				bool bash = false;
				
				if(_charBA != 0)
				{
					float ran = UnityEngine.Random.Range(0,1f);
					if(ran < _charBA)
					{
						bash = true;
					}
				}
				else
				{
					bash = false;
				}
				bool stun = false;
				
				if(_charST != 0)
				{
					float ran = UnityEngine.Random.Range(0,1f);
					if(ran < _charST)
					{
						stun = true;
					}
				}
				else
				{
					stun = false;
				}				

				_arrow._bash = bash;
				_arrow._stun = stun;
				_arrow._dmg =dmg;
				_arrow._obj = this.gameObject;
			}
			else
			{
				var clone = (GameObject)Instantiate(_misile0, this.transform.position, Quaternion.identity);
				clone.transform.parent = _pool;
				clone.transform.position = this.transform.position;
				clone.GetComponent<HolyShieldMisile>()._myonwer = this;
				clone.GetComponent<HolyShieldMisile>()._target = _target;
				

				// One missile always fires, a second when _charSkVal2 is 2 or more, and a third at
				// 3 or more. The thresholds sit just below whole numbers, so float values near
				// those integers still count.
				if(_charSkVal2 > 1.9f)
				{
					var clone2 = (GameObject)Instantiate(_misile1, this.transform.position, Quaternion.identity);
					clone2.transform.parent = _pool;
					clone2.transform.position = this.transform.position;
					clone2.GetComponent<HolyShieldMisile>()._myonwer = this;
					clone2.GetComponent<HolyShieldMisile>()._target = _target;
				}
				if(_charSkVal2 > 2.9f)
				{
					var clone2 = (GameObject)Instantiate(_misile2, this.transform.position, Quaternion.identity);
					clone2.transform.parent = _pool;
					clone2.transform.position = this.transform.position;
					clone2.GetComponent<HolyShieldMisile>()._myonwer = this;
					clone2.GetComponent<HolyShieldMisile>()._target = _target;
				}
				
			}

		}
	}

	public void SetSkill()
	{


		// Chooses the skill effect by _charSN. Numbers with no case do nothing.
		switch(_charSN)
		{
		case(0):
		   if(_target != null)
			{
				// Hits for _charAT * _charSkVal1 with a forced bash, using _charSkVal2 as the
				// knockback strength.
				_target.GetComponent<player>().SetDamage( _charAT * _charSkVal1, this.gameObject, true, _charSkVal2 , false);			
				_skillForPlayerOBJ.SetActive(true);	
				GameData.Instance._gmSt._camTween.enabled = true;
			}
			break;
		case(1):
			if(_target != null)
			{
				_skillForPlayerOBJ.SetActive(true);
				_skillForPlayerOBJ.GetComponent<CudaSkill1>()._rate = _charSkVal1;
				_skillForPlayerOBJ.GetComponent<CudaSkill1>().SetArrow();
			}
			
			break;
		case(2):
			
			// Both copies get this unit's current HP and attack scaled by _charSkVal1: 400 HP at
			// 0.5 gives 200 each. Their CalStat then rebuilds from these _Stat values. On the
			// level branch, a copy at level 3 ends with 1.4 times that HP.
			if(!_dummy1.activeInHierarchy && !_dummy2.activeInHierarchy)
			{
				
				float skillRate = _charSkVal1;
				
				
				_skillForPlayerOBJ.SetActive(true);
				_dummy1.SetActive(true);
				_dummy2.SetActive(true);
				float hp = _charHP * skillRate;
				float at  = _charAT * skillRate;
				
				
				_dummy1.transform.localPosition = new Vector3(this.transform.localPosition.x + 60f, this.transform.localPosition.y, 0);
				_dummy1.GetComponent<player>()._charHP = hp;
				_dummy1.GetComponent<player>()._charHPSave = hp;
				
				_dummy1.GetComponent<player>()._StatHp = hp;
				_dummy1.GetComponent<player>()._charAT = at;
				_dummy1.GetComponent<player>()._StatAT = at;
				_dummy1.GetComponent<player>()._charLV = _charLV;
				
				
				
				_dummy1.GetComponent<player>().CalStat();
				
				_dummy1.GetComponent<player>()._dieChk = false;
				_dummy1.GetComponent<player>()._playerState = player.PlayerState.walk;
				
				_dummy2.transform.localPosition = new Vector3(this.transform.localPosition.x - 60f, this.transform.localPosition.y, 0);
				_dummy2.GetComponent<player>()._charHP = hp;
				_dummy2.GetComponent<player>()._charHPSave = hp;
				
				_dummy2.GetComponent<player>()._StatHp = hp;
				_dummy2.GetComponent<player>()._charAT = at;
				_dummy2.GetComponent<player>()._StatAT = at;
				_dummy2.GetComponent<player>()._charLV = _charLV;
				
				_dummy2.GetComponent<player>().CalStat();
				_dummy2.GetComponent<player>()._dieChk = false;
				
				_dummy2.GetComponent<player>()._playerState = player.PlayerState.walk;
				
				GameData.Instance._gmSt.SetPlayerPool();
	
			}
			break;
		case(3):
			_skillForPlayerOBJ.GetComponent<Shadol_skill1>()._myOnwer = this;
			_skillForPlayerOBJ.GetComponent<Shadol_skill1>().SetInit();
			_skillForPlayerOBJ.SetActive(true);
			break;
		case(4):		
			_skillForPlayerOBJ.SetActive(true);
			_skillForPlayerOBJ.transform.GetChild(0).GetComponent<Anolta_skill1>()._rate = _charSkVal1;
			GameData.Instance._gmSt._camTween.enabled = true;
			break;
		case(5):
			_skillForPlayerOBJ.SetActive(true);
			foreach(var item in GameData.Instance._gmSt._playerList)
			{
				// Heals every player-list unit by _charAT * _charSkVal1 through SetHeal.
				item.GetComponent<player>()._healRate = _charAT * _charSkVal1;
				item.GetComponent<player>().SetHeal();
			}
			
			break;
		case(6):

			_skillForPlayerOBJ.SetActive(true);
			foreach(var item in GameData.Instance._gmSt._playerList)
			{
				// Shields last _charSkVal1 seconds. Units already shielded keep their current
				// timer, so casting again does not extend it.
				if(!item.GetComponent<player>()._holy)
				{
					item.GetComponent<player>()._holy = true;
					item.GetComponent<player>()._timerForHolyLim = _charSkVal1;
				}
			}
			
			break;
		case(7):
			
			_skillForPlayerOBJ.SetActive(true);
			GameData.Instance._gmSt._fireRainForHero.SetActive(true);

			break;	
		default:
			break;
	
		}
	}
	

	

	

	
	public void SetDamage(float _at, GameObject _attacker, bool _bash, float _bashValue, bool _stun)
	{
		// Dead units and hits while the map is moving are ignored. An active _holy shield blocks
		// the whole hit, including the gold reward.
		if(!_dieChk && !GameData.Instance._gmSt._gmMapMN._move)
		{

			if(this.gameObject.tag == "Enemy")
			{
				_at *= (1f + GameData.Instance._damageRateForAds);
			}
			if(!_holy)
			{
				if(_spriteIMG != null)
				{
					_spriteIMG.GetComponent<TweenColor>().enabled = true;
				}
				
				GameData.Instance._gmSt._soundMN._audio.PlayOneShot(GameData.Instance._gmSt._soundMN._effSoundList[0]);

				if(_ASBar != null && _skillChkForShadol)
				{
					_timerForAT = 0;
					_ASBar.fillAmount = 0;
				}

				if(!_effectMN._attacked.activeInHierarchy)
				{
					_effectMN._attacked.SetActive(true);
				}

				
				
				float temp_distance = 10f;
				
				// The attacker becomes the new target only if a target already exists, the
				// strategy allows switching, and the attacker is within attack range, nearer than
				// the current target and on the other side.
				if(_target != null && _targetStretegy != player.TargetStrategy.targetOnly)
				{
					temp_distance = (_target.transform.position - this.transform.position).sqrMagnitude;
					
					float attacker_distance = (_attacker.transform.position - this.transform.position).sqrMagnitude;
					
					if(attacker_distance < _charAR * 0.02f && attacker_distance < temp_distance && _attacker.tag !=  this.gameObject.tag)
					{
						_target = _attacker;										
					}
					
					if(_targetStretegy == player.TargetStrategy.DodgeFirst)
					{
						
						_moveOrder = true;
						
						// DodgeFirst steps 0.3 units directly away from the attacker through a
						// move order.
						_moveVector = this.transform.position + (_attacker.transform.position - this.transform.position ).normalized * -0.3f; 
						
						_playerState = PlayerState.walk;
						
						_timerForMoveOver = 0;
						
						
					}											
				}
				
				
				
				if(_charDG != 0)
				{
					float ran = UnityEngine.Random.Range(0,1f);
					// The hit lands only when the roll exceeds _charDG. A dodge zeroes _at, which
					// later shows as "miss".
					if(ran > _charDG)
					{
						// Defence scales damage by 1 - 0.6 * atan(DF * 0.04). DF 25 gives atan(1)
						// ≈ 0.785 and a factor of about 0.53. Large DF approaches about 0.06, so
						// damage never reaches zero.
						_charHP -= _at * (1 - Mathf.Atan(_charDF * 0.04f) * 0.6f); 
						
					}
					else
					{
						_at = 0;
					}
				}
				else
				{
					_charHP -= _at * (1 - Mathf.Atan(_charDF * 0.04f) * 0.6f); 
					
				}



				

				// Bosses ignore knockback. Other units resist when the roll is at or below
				// _charMF.
				if(_bash && !_eventBoss)
				{
					float ran = UnityEngine.Random.Range(0,1f);
					if(ran > _charMF)
					{
						_move = true;
						_timerForMove = 0;
						Vector3 moveDirVec = (_attacker.transform.position - this.transform.position ).normalized;
						Vector3 newDir = new Vector3(moveDirVec.x, moveDirVec.y, 0);
						_moveVec = newDir * _bashValue;
						
					}
				}
				string effDmg = string.Empty;
				bool miss = false;
				if(_at == 0)
				{
					effDmg = "miss";
					miss = true;
				}
				else
				{
					// The number shown is the incoming _at before defence.
					effDmg = _at.ToString("N2");
				}
				_effectMN._dmgEffectMN.SetNowEffectDmg(effDmg, miss);		
				if(this.gameObject.tag == "Enemy")
				{
					GameData.Instance._gmSt._coinMN.CallCoinUse(this.transform.position);
					
					// Gold per hit is (stage + _s_goldR) * (1 + ad rate) * idle bonus, times 1.5
					// past stage 1000. For example, stage 10, rate 5, no ad and bonus 1 give 15.
					long passOutGold = (long)((GameData.Instance._gmSt._nowStage + GameData.Instance._s_goldR * 1) * (1f + GameData.Instance._goldRateForAds) * GameData.Instance._idleGoldBonus);
					if( GameData.Instance._gmSt._nowStage > 1000)
					{
						passOutGold = (long)((float) passOutGold * 1.5f);
					}
					GameData.Instance._playerTotalGold +=passOutGold;
					GameData.Instance._gmSt._uiMN._UILabelList[3].text = string.Format("{0:#,###}",GameData.Instance._playerTotalGold);
					GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;
				}
			   
				// HP at or below 0.1 counts as dead, and the HP bar is collapsed to zero height.
				if(_charHP <= 0.1)
				{
					_dieChk = true;
					_charHP = 0;
					_playerState = PlayerState.die;
					_effectMN._hpBarObj.transform.GetChild (1).transform.localScale = new Vector3(200,0,300);
					_effectMN._hpBarObj.GetComponent<HPbarShow>()._use = true;
					_effectMN._hpBarObj.GetComponent<HPbarShow>()._firstChk = true;
				
					
					
					if(this.gameObject.tag == "Enemy")
					{
						// The kill reward uses the same base as a hit, doubled, or quadrupled past
						// stage 1000.
						long passOutGold = (long)((GameData.Instance._gmSt._nowStage + GameData.Instance._s_goldR * 1) * (1f + GameData.Instance._goldRateForAds) * GameData.Instance._idleGoldBonus);
						if( GameData.Instance._gmSt._nowStage > 1000)
						{
							passOutGold = (long)((float) passOutGold * 4f);
						}
						else
						{
							passOutGold = (long)((float) passOutGold * 2f);
						}
						GameData.Instance._playerTotalGold +=passOutGold;
						GameData.Instance._gmSt._uiMN._UILabelList[3].text =  string.Format("{0:#,###}",GameData.Instance._playerTotalGold);
						GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;
					}		
				
				} 
				else
				{					
					_effectMN._hpBarObj.transform.GetChild (1).transform.localScale = new Vector3(200,300 * _charHPRate * _charHP,300);
					_effectMN._hpBarObj.GetComponent<HPbarShow>()._use = true;
					_effectMN._hpBarObj.GetComponent<HPbarShow>()._firstChk = true;
					
					if(_stun)
					{
						// An already stunned unit cannot be stunned again. Otherwise _charMF
						// resists the stun the same way it resists bash.
						if(_playerState != PlayerState.stun)
						{
							float ran = UnityEngine.Random.Range(0,1f);
							if(ran > _charMF)
							{
								_stunChk = true;
								_playerState = PlayerState.stun;
							}
						}
					}
				}				
			}
		}
	}

	public void SetDie()
	{
		// Player deaths report true and Enemy deaths false. Other types report nothing.
		if(_skillDummy){
			switch(_playerType)
			{
			case PlayerType.Player:
				GameData.Instance._gmSt.UnityCountDown(true);
				break;
			case PlayerType.Enemy:
				GameData.Instance._gmSt.UnityCountDown(false);
				break;
			}
		}
		else
		{
			this.gameObject.GetComponent<YHP_dummy_timer>()._timer = 0;
		}
		// Deactivating the unit makes FindTarget skip it and ChkEnemyLive clear it from other
		// units' targets.
		this.gameObject.SetActive(false);
	}
	
	public void SetTargetList()
	{		
		// Objects tagged anything other than Player or Enemy keep their current side, list and
		// enemy tag.
		switch(this.gameObject.tag)
		{
		case "Player":
			_playerType = PlayerType.Player;
			_targetList = GameData.Instance._gmSt._enemyList;
			_myEnemyTag = "Enemy";
			break;
		case "Enemy":
			_playerType = PlayerType.Enemy;
			_targetList = GameData.Instance._gmSt._playerList;
			_myEnemyTag = "Player";
			break;
		}
	}
	

	/// <summary>
	/// Candidates must be non-null, active and within squared distance _charDR * 0.02. The first
	/// one in range becomes the baseline, and each later one is compared using _attackStrategy. For
	/// normal, candidates at 0.5 and 0.2 yield the 0.2 one.
	/// </summary>
	private void FindTarget()
	{
		if(GameData.Instance._gmSt._targetChk)
		{
			SetTargetList();
			
			GameObject temp_target = null;
			
			float target_distance = 0;
			float target_hp = 0;
			
			bool bossBool = false; // bool to check boss
			
			for (int i = 0; i<_targetList.Count; i++)
			{ 					
				if(_targetList[i] != null && _targetList[i].activeInHierarchy)
				{
					
					float check_distance = (_targetList[i].transform.position - this.transform.position).sqrMagnitude;
					float check_hp = _targetList[i].GetComponent<player>()._charHP ;
					
					if(check_distance < _charDR * 0.02f )
					{
						if(temp_target == null)
						{
							
							if(_attackStrategy == AttackStrategy.bossFirst)
							{
								if(_targetList[i].GetComponent<player>()._eventBoss)
								{
									temp_target = _targetList[i];
									bossBool = true;
								}
							}
							
							
							temp_target = _targetList[i];
							target_distance = check_distance;
							target_hp = check_hp;                     
						}					
						else
						{
							switch(_attackStrategy)
							{
							case AttackStrategy.normal:
								if(check_distance < target_distance)
								{
									temp_target = _targetList[i];
									target_distance = check_distance;
								}
								break;
							case AttackStrategy.longfirst:
								if(check_distance > target_distance)
								{
									temp_target = _targetList[i];
									target_distance = check_distance;
								}
								break;
							case AttackStrategy.Hpfrsit:
								if(check_hp < target_hp)
								{
									temp_target = _targetList[i];
									target_hp = check_hp;
								}
								break;
							case AttackStrategy.bossFirst:
								// Once a boss is chosen it is kept. Before that, bossFirst acts
								// like normal.
								if(!bossBool)
								{
									if(_targetList[i].GetComponent<player>()._eventBoss)
									{
										temp_target = _targetList[i];
										bossBool = true;
									}
									else
									{
										if (check_distance < target_distance)
										{
											temp_target = _targetList[i];
											target_distance = check_distance;
										}
									}
								}
								
								break;	
							}											
						}
					}					
				}
			}
			
			
			// The result is accepted only if it carries the enemy tag. Otherwise any existing
			// _target stays, and having any target switches to walk.
			if(temp_target != null &&
			   temp_target.tag != this.tag && 
			   temp_target.tag == _myEnemyTag)
			{	
				
				_target = temp_target; 
			}
			
			if(_target != null)
			{
				_playerState = PlayerState.walk;
			}										
		}		
	}

	private void ChkEnemy()
	{
		// Obstacles cannot be targets.
		if(_target != null && _target.gameObject.tag == "obstacle")
		{
			_target = null;
		}
		if(_timerForRay < _timerForRayLim)
		{
			_timerForRay +=Time.fixedDeltaTime;
		}
		else
		{
			_timerForRay = 0;
			bool _change = false;
			float plusAngle = 0;
			
			
			RaycastHit hit;
			// The ray starts at z -0.01 and uses 3D physics, so it only hits 3D colliders in the
			// plane.
			Ray ray = new Ray(new Vector3(this.transform.position.x, this.transform.position.y, -0.01f) , _dirVec);
			Debug.DrawLine(this.transform.position, this.transform.position + _dirVec * (_disForFindEnemy * 0.08f), Color.red);
			
			if(Physics.Raycast (ray,out hit, _disForFindEnemy * 0.08f)
			    
			   )
			{
				// An ally or obstacle ahead triggers a detour. An enemy ahead becomes the target
				// unless the strategy is targetOnly.
				if(hit.collider.tag == this.transform.tag ||
				   hit.collider.tag == "obstacle")
				{
					_change = true;
				}
				else if(hit.collider.tag == _myEnemyTag && _targetStretegy != player.TargetStrategy.targetOnly)
				{
					_target = hit.collider.gameObject;
					_dirVec = new Vector3((_target.transform.position - this.transform.position).x, (_target.transform.position - this.transform.position).y, 0).normalized;
					_change = false;
				}
			}
			
			if(_change)
			{
				bool searching = true;
				
				// Tries +10, -10, +30, -30, +40, -40 degrees and then 180 degrees around the
				// forward axis. The first clear ray becomes the heading and sets _changeDir. A ray
				// that hits an enemy retargets but keeps searching, and if every ray hits
				// something the heading stays as it was.
				for (int i= 1; i < 8; i++)
				{
					if(searching)
					{
						
						switch(i)
						{
						case(1):
							plusAngle = 10;
							break;
						case(2):
							plusAngle =- 10;
							break;
						case(3):
							plusAngle = 30f;
							break;
						case(4):
							plusAngle = -30f;
							break;
						case(5):
							plusAngle = 40f;
							break;
						case(6):
							plusAngle =- 40f;
							break;
						case(7):
							plusAngle = 180f;
							break;
						}
						
						Vector3 detourVec = (Quaternion.AngleAxis(plusAngle, this.transform.forward) * _dirVec).normalized; 
						
						RaycastHit detourHit;
						Ray detourRay = new Ray(new Vector3(this.transform.position.x, this.transform.position.y, -0.01f) , detourVec);
						if(Physics.Raycast (detourRay,out detourHit, _disForFindEnemy * 0.08f ))
						{
							if(detourHit.collider.tag == _myEnemyTag)
							{
								_target = detourHit.collider.gameObject;
								_dirVec = new Vector3((_target.transform.position - this.transform.position).x, (_target.transform.position - this.transform.position).y, 0).normalized;
							}
						}
						else
						{
							searching = false;
							
							Debug.DrawLine(this.transform.position, this.transform.position + detourVec * _disForFindEnemy * 0.08f, Color.red);
							_changeDir = true;
							_dirVec = detourVec.normalized;
						}
					}
				}
			}
		}
	}

	private void ChkEnemyLive()
	{
		// Units with _skillChkForShadol keep an inactive target.
		if(_target != null && !_target.activeInHierarchy && !_skillChkForShadol)
		{
			_target = null;									
		}
	}

	private void SetOwnTag()
	{
		
		// Sets the starting facing: Player units face up, Enemy units face down, and NPCs keep
		// their current _dirVec.
		switch(_playerType)
		{
		case PlayerType.Player:
			_dirVec = new Vector3(0, 1, 0);
			break;
		case PlayerType.Enemy:
			_dirVec = new Vector3(0, -1, 0);
			break;
		case PlayerType.NPC:
			break;
			
		}
	}

	public void SetSkillValue()
	{
		if (_myHeroNum != 999999) {
		
			int skillLV = GameData.Instance._heroSkillLV[_myHeroNum];

			if(_myHeroNum == 0)
			{
				Debug.Log(GameData.Instance._heroSkillLV[0]);
			}
			_charSkLV = skillLV;




			if(_myHeroNum == 0)
			{
				Debug.Log(_charSkLV);
			}
			// The table is indexed by hero and then by skill level minus one, so the hero's skill
			// level must be at least 1 and within the table.
			ToxinRnDSkill.SkillData skillData = GameData.Instance._toxinRnDSkillMN._heroSkill[_myHeroNum][skillLV -1];
		
		

			_charSK = skillData._sk;
			if(_myHeroNum == 0)
			{
				Debug.Log(_charSK);
			}
			if(_myHeroNum == 0)
			{
				Debug.Log(skillData._sk);
			}
			_charSkVal1 = skillData._skVal1;
			_charSkVal2 = skillData._skVal2;
		}
	}
	
	public void SetLevelUP()
	{
		if(_lvEff != null)
		{
			_lvEff.SetActive(true);
		}
		
		// CalStat also fully heals the unit, so levelling up restores HP.
		_charLV++;


		if (_myHeroNum < 1000) {
			GameData.Instance._heroLV [_myHeroNum] = _charLV;
		}
		CalStat();
	}

	public void SetATLevelUP()
	{
		if(_lvEff != null)
		{
			_lvEff.SetActive(true);
		}
		_charAtLV++;
		if (_myHeroNum < 1000) {
			GameData.Instance._heroAttackLV [_myHeroNum] = _charAtLV;
		}
		// Only the attack-side stats are rebuilt, and HP is left untouched.
		CalAttack();
	}

	public void SetHPLevelUP()
	{
		if(_lvEff != null)
		{
			_lvEff.SetActive(true);
		}
		_charHpLV++;
		if (_myHeroNum < 1000) {
			GameData.Instance._heroHelathLV [_myHeroNum] = _charHpLV;
		}
		// Max HP grows but current HP is not raised. It is only clamped down if it now exceeds the
		// new max.
		CalHelthPoint(); 
	}
	
	
	public void CalStat()
	{
		// HP is restored to the old max before the max is rebuilt, and the end of CalStat sets it again, so
		// every CalStat call fully heals the unit.
		if (_charHPSave != 0) {
			_charHP = _charHPSave;	
		}
		

		if(_playerType == PlayerType.Player && _myHeroNum != 999999)
		{

			// StatHp 1000, HP level 10 and _bonusHP 5 give 1000 + 50 before the flat bonuses and
			// the (1 + _bonusAHP) multiplier. Levels multiply by _bonusHP, so with no bonus they
			// add nothing.
			_charHPSave = (((_StatHp + _StatHp * _charHpLV * 0.001f * _bonusHP + GameData.Instance._allbonusHp + GameData.Instance._heroAddHP [_myHeroNum])  * (1f + _bonusAHP) )); 
			// StatAT 100, attack level 5 and _bonusAT 2 give 100 + 20 before the flat bonuses. As
			// with HP, levels need a nonzero bonus to count.
			_charAT = ((_StatAT + _StatAT * _charAtLV * 0.02f  * _bonusAT + GameData.Instance._allbonusAt + GameData.Instance._heroAddAT [_myHeroNum])  * (1f + _bonusAAT ));  
			_charDF = _StatDF + _bonusDF;
			_charMF = _StatMF + _bonusMF;
			_charAR = _StatAR + _bonusAR;
			// _bonusAS shortens the interval: 1.0 s with 0.2 becomes 0.8 s.
			_charAS = _StatAS * (1f - _bonusAS );
			if(_skillChkForShadol)
			{
				_charAS = _charAS * (1f - _charSkVal1);
			}
			_charBA = _StatBA + _bonusBA;
			if(_charBA >= 1f)
			{
				_charBA = 1f;
			}
			_charCR = _StatCR + _bonusCR;
			if(_charCR >= 1f)
			{
				_charCR = 1f;
			}
			
			
			_charST = _StatST + _bonusST;
			if(_charST >= 1f)
			{
				_charST = 1f;
			}
			_charDG = _StatDG + _bonusDG;
			if(_charDG >= 0.9f)
			{
				_charDG = 0.9f;
			}
		}
		else
		{
			// Non-heroes gain 20% of base per level above 1: level 5 gives 1.8 times. The default
			// level 0 gives 0.8 times.
			_charHPSave = _StatHp + _StatHp  * (_charLV - 1) * 0.2f;  
			_charAT = _StatAT + _StatAT  * (_charLV - 1) * 0.2f; 
		}
		
		_charHP = _charHPSave;
		// Zero max HP sets the rate to 0 instead of dividing by zero.
		if(_charHP <= 0)
		{
			_charHPRate = 0;
		}
		else
		{
			_charHPRate = 1 / _charHPSave;
		}
		if(_effectMN._hpBarObj != null)
		{
			_effectMN._hpBarObj.transform.GetChild (1).transform.localScale = new Vector3(200,300 * _charHPRate * _charHP,300);
			_effectMN._hpBarObj.GetComponent<HPbarShow>()._use = true;
			_effectMN._hpBarObj.GetComponent<HPbarShow>()._firstChk = true;
		}
		
	}
	
	
	public void CalBonusStat()
	{
		// Bonuses are reset and summed from both items on every call. The _char stats only change
		// when a Cal method runs afterwards.
		_bonusAT = 0;
		_bonusHP = 0;
		_bonusAHP = 0;
		_bonusDF = 0;
		_bonusMF = 0;
		_bonusCR = 0;
		_bonusAR = 0;
		_bonusAS = 0;
		_bonusBA = 0;
		_bonusST = 0;
		_bonusAAT = 0;
		_bonusDG = 0;
		
		
		if(_mySword != null)
		{
			_bonusAT += _mySword._at;   
			_bonusHP += _mySword._hp;   
			_bonusAHP += _mySword._addAHP;
			_bonusDF += _mySword._addDF;   
			_bonusMF += _mySword._addMF;   
			_bonusCR += _mySword._addCR;   
			_bonusAR += _mySword._addAR;   
			_bonusAS += _mySword._addAS;   
			_bonusBA += _mySword._addBA;   
			_bonusST += _mySword._addST;   
			_bonusAAT += _mySword._addAAT; 
			_bonusDG += _mySword._addDG;   
		}
		if(_myArmor != null)
		{
			
			_bonusAT += _myArmor._at;   
			_bonusHP += _myArmor._hp;   
			_bonusAHP += _myArmor._addAHP;
			_bonusDF += _myArmor._addDF;   
			_bonusMF += _myArmor._addMF;   
			_bonusCR += _myArmor._addCR;   
			_bonusAR += _myArmor._addAR;   
			_bonusAS += _myArmor._addAS;   
			_bonusBA += _myArmor._addBA;   
			_bonusST += _myArmor._addST;   
			_bonusAAT += _myArmor._addAAT; 
			_bonusDG += _myArmor._addDG;   
		}
	}
	
	
	public void CalAttack()
	{
		if(_playerType == PlayerType.Player)
		{
			// Hero arrays are indexed by _myHeroNum for any Player type, so Player units need a
			// valid hero number here.
			_charAT = ((_StatAT + _StatAT * _charAtLV * 0.02f  * _bonusAT + GameData.Instance._allbonusAt + GameData.Instance._heroAddAT [_myHeroNum])  * (1f + _bonusAAT ));  
			_charDF = _StatDF + _bonusDF;
			_charMF = _StatMF + _bonusMF;
			_charAR = _StatAR + _bonusAR;
			
			
			_charAS = _StatAS * (1f - _bonusAS );
			if(_skillChkForShadol)
			{
				_charAS = _charAS * (1f - _charSkVal1);
			}
			
			_charBA = _StatBA + _bonusBA;
			if(_charBA >= 1f)
			{
				_charBA = 1f;
			}
			_charCR = _StatCR + _bonusCR;
			if(_charCR >= 1f)
			{
				_charCR = 1f;
			}
			
			
			_charST = _StatST + _bonusST;
			if(_charST >= 1f)
			{
				_charST = 1f;
			}
			_charDG = _StatDG + _bonusDG;
			if(_charDG >= 0.9f)
			{
				_charDG = 0.9f;
			}
		}
	}
	
	public void CalHelthPoint()
	{
		if(_playerType == PlayerType.Player)
		{
			// Rebuilds max HP with the same formula as CalStat, but without healing.
			_charHPSave = (((_StatHp + _StatHp * _charHpLV * 0.001f * _bonusHP + GameData.Instance._allbonusHp + GameData.Instance._heroAddHP [_myHeroNum])  * (1f + _bonusAHP) ));
			_charHPRate = 1 / _charHPSave;
			
			_charDF = _StatDF + _bonusDF;
			_charMF = _StatMF + _bonusMF;
			_charAR = _StatAR + _bonusAR;
			
			
			_charAS = _StatAS * (1f - _bonusAS );
			if(_skillChkForShadol)
			{
				_charAS = _charAS * (1f - _charSkVal1);
			}
			
			_charBA = _StatBA + _bonusBA;
			if(_charBA >= 1f)
			{
				_charBA = 1f;
			}
			_charCR = _StatCR + _bonusCR;
			if(_charCR >= 1f)
			{
				_charCR = 1f;
			}
			
			
			_charST = _StatST + _bonusST;
			if(_charST >= 1f)
			{
				_charST = 1f;
			}
			_charDG = _StatDG + _bonusDG;
			if(_charDG >= 0.9f)
			{
				_charDG = 0.9f;
			}
			
			if(_charHP > _charHPSave)
			{
				_charHP = _charHPSave;
			}
			_effectMN._hpBarObj.transform.GetChild (1).transform.localScale = new Vector3(200,300 * _charHPRate * _charHP,300);
		}
	}
	
	
	public void ResetHero(bool _resetMove)
	{
		// Revives and fully heals through CalStat, and re-arms the immediate first swing. The unit
		// restarts in walk and, if requested, at its start position.
		_fisrtAttackChk = true;
		_target = null;
		_moveOrder = false;
		
		_anim.SetFloat("dir", 0);
		_timerForAT	= 0;
		_dieChk = false;
		CalStat();
		
		_playerState = PlayerState.walk;
		
		if(_resetMove)
		{
			this.transform.position = _iniPos;
		}
		if(_playerType == PlayerType.Player)
		{
			_dirVec = Vector3.up; 
		} 
	}
	
	
	public void SetHeal()
	{
		// Needs _healEffect assigned. The heal is capped at max HP: max 500, HP 450 and a heal of
		// 80 end at 500.
		if(_healEffect != null && !_dieChk)
		{
			_healEffect.SetActive(true);
			float heal = _healRate;
			if(_charHP + heal >= _charHPSave)
			{
				_charHP = _charHPSave;
			}
			else
			{
				_charHP += heal;
			}
			
		}
	}
	public GameObject _healEffect;
	public GameObject _holyShiledEff;
	
	/// <summary>
	/// While _holy is set, SetDamage ignores hits. It lasts _timerForHolyLim seconds, and its timer
	/// only advances while the map is not moving.
	/// </summary>
	public bool _holy = false;
	public float _timerForHoly = 0;
	public float _timerForHolyLim = 0;
	public void ChkHolyShield()
	{
		if(_holy)
		{
			if(_timerForHoly < _timerForHolyLim)
			{
				if(_holyShiledEff != null)
				{
					_holyShiledEff.SetActive(true);
				}
				
				_timerForHoly += Time.deltaTime;
				
			}
			else
			{
				if(_holyShiledEff != null)
				{
					_holyShiledEff.SetActive(false);
				}
				
				_holy = false;
				_timerForHoly = 0;
			}
		}
	}
	
	
	
	
}
