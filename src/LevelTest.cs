/*
 * Sets LevelModel's level pair from the inspector in Awake, before any Start method reads it.
 */
using UnityEngine;

public class LevelTest : MonoBehaviour
{
    public int BigLevel = 1;
    public int SmallLevel = 2;
    void Awake()
    {
        SingtonTemplet<LevelModel>.Instance.CurTotalLevelId = BigLevel;
        SingtonTemplet<LevelModel>.Instance.CurLevelIndex = SmallLevel;
    }
}
