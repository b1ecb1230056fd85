using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stages' data. Child 0 of this object holds the normal enemies, child 1 (kept inactive) one
/// boss template per _bossStage entry, in the same order; GM puts boss clones under this object.
/// </summary>
public class StageMN : MonoBehaviour {

	// Boss stage numbers, ascending.
	public List<int> _bossStage = new List<int>();
	// Index in _bossStage of the boss being fought or next to come.
	public int _bossNum;
	public bool _bossLive;
	// Seconds each boss gets (set in the inspector); while a boss lives, the seconds it has left.
	public float _timerForBossLim = 30f;
}
