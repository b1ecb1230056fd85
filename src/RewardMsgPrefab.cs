/*
 * CallReward passes this button's type, count and index to StartGameMN.GetReward, then has
 * StartGameMN remove this object.
 */
using UnityEngine;

public class RewardMsgPrefab : MonoBehaviour
{
    public int _index;
    public int _type;
    public long _count;
    public StartGameMN _startMN;
    public UILabel _label;

    public void CallReward()
    {
        _startMN.GetReward(_type, _count, true,_index);
        _startMN.EndOfRewardObj(this.gameObject);
    }
}
