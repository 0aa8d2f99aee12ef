/*
 * Marks a level list entry as completed: ShowState turns the State object on when the cleared id
 * matches the stored level, and disabling the entry turns it off again.
 */
using UnityEngine;
using ConfigModel;

public class LevelItemInfo : MonoBehaviour
{
    GameObject State;
    private bool IsInit = false;
    Level level = null;
    private void Init()
    {
        if (!IsInit)
        {
            State = transform.Find("State").gameObject;
            IsInit = true;
        }
    }
    public void SetInfo(Level lev)
    {
        Init();
        level = lev;
    }
    // 这里的参数是已经通关的关卡id，如果满足条件则显示为已完成的状态
    public void ShowState(int id)
    {
        if (level == null) return;
        if (level.Id == id)
        {
            State.SetActive(true); 
        }
    }
    /// <summary>
    /// Init here covers an entry disabled before SetInfo ever ran.
    /// </summary>
    private void OnDisable()
    {
        Init();
        State.SetActive(false);
    }
}
