/*
 * Places one ring segment: UpdateData reads the current radius and count, colours the child mesh,
 * positions it at its slot and records its angle. For the first segment of a crit cycle under
 * power, it shows a prompt once and clears the crit flag. It then pools the segment if power mode
 * covers its index.
 */
using UnityEngine;

public class CircleInfo : MonoBehaviour
{
    float r;
    int count;
    public float angle;
    int Index;

    public void UpdateData(int index, int i)
    {
        Index = index;
        r = SingtonTemplet<LevelModel>.Instance.GetCurR();
        count = SingtonTemplet<LevelModel>.Instance.GetCurCount();
        SingtonTemplet<LevelModel>.Instance.SetColorToObj(transform.Find("zhuan").GetComponent<MeshRenderer>());
        SingtonTemplet<LevelModel>.Instance.GetCyclePos(this.gameObject, r, count, index);
        // The same step as GetCyclePos: with a count of 7 it is 51.43 degrees.
        angle = 360f / count * index;
        if (i == 0 && SingtonTemplet<LevelModel>.Instance.CurCycleIsCrit && SingtonTemplet<PowerModel>.Instance.IsPower)
        {
            SingtonTemplet<LevelModel>.Instance.levelManager.ShowPromptDesc(this);
            SingtonTemplet<LevelModel>.Instance.CurCycleIsCrit = false;
        }
        CheckRemoveObj();
    }

    public void CheckRemoveObj()
    {
        // Pooled only when power is on, the parent's pool matches the current cycle's pool and
        // Index is at or past PowerIndex; e.g. PowerIndex 4 with 7 segments removes indices 4 to
        // 6.
        if (SingtonTemplet<PowerModel>.Instance.IsPower && PoolConfig.GetCirclePool(SingtonTemplet<LevelModel>.Instance.CurCycle) == transform.parent.name && Index >= SingtonTemplet<PowerModel>.Instance.PowerIndex)
        {
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.GetCirclePool(SingtonTemplet<LevelModel>.Instance.CurCycle), this.gameObject);
        }
    }
}
