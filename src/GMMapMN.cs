using UnityEngine;

/// <summary>
/// The battle map. GM sets _move when a stage begins: the map scrolls for _moveTime seconds (units
/// hold still meanwhile) and then shows the ground of the stage's area, one area per boss passed,
/// through the SwitchMapTile beside it.
/// </summary>
public class GMMapMN : MonoBehaviour {

	public bool _move;

	float _moveTime = 1f;
	float _timer;

	void Update() {
		if (!_move) {
			return;
		}
		_timer += Time.deltaTime;
		if (_timer >= _moveTime) {
			_timer = 0;
			_move = false;
			GM gm = GameData.Instance._gmSt;
			int area = 0;
			foreach (int bossStage in gm._stageMN._bossStage) {
				if (gm._nowStage > bossStage) {
					area++;
				}
			}
			SwitchMapTile tiles = GetComponent<SwitchMapTile>();
			tiles.SwitchTile(area % tiles._mapTiles.Count);
		}
	}
}
