using UnityEngine;

/* 
 * 파워툴즈에서 타일을 배치한후,에디터에서 좀더 효율성 좋게 배치 변경하기 위한 스크립트
 * 적용 방법: tile 오브젝트 자식에 EmptyObject를 생성한 후에, 타일 오브젝트를 자식으로 넣고, EmptyObject에 이 스크립트를 적용
 * 필요한 곳: 스테이지에서 나가는 문지방,배경 건물 등 다음 배치가 제한 되는 곳에 대해서 에디터가 제공하는 Snap 기능을 이용해서 타일들을 배치하기 위해 만들어진 스크립트
 */

[ExecuteInEditMode]
public class TileEditor : MonoBehaviour {


	public int _x;
	public int _y;

	public int _scaleX;
	public int _scaleY;
	public int _ScaleZ;

	public string _tileName; //타일 오브젝트의 이름 설정

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
		// Runs only in the editor before play time advances; once the level has run, the component
		// removes itself.
		if(Time.timeSinceLevelLoad == 0.0f)
		{
			float TilePosX = transform.localPosition.x ;
			float TilePosY = transform.localPosition.y;

			// Snaps toward zero to a multiple of _x, e.g. 23 with _x 10 gives 20, -23 gives -20;
			// _x or _y of zero would divide by zero.
			TilePosX = _x *(int)(TilePosX / _x);
			TilePosY = _y *(int)(TilePosY / _y);


			// Z is forced to 0, discarding any depth offset.
			transform.localPosition = new Vector3(TilePosX,TilePosY,0);
			transform.localScale = new Vector3(_scaleX,_scaleY,_ScaleZ);
			name = _tileName;
		}
		else
		{
			DestroyImmediate(this);
			
		}
		
	}
}
