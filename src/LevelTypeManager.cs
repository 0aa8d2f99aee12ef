using UnityEngine;

//定义关卡枚举类型
public enum LevelType
{
    Normal,  //正常关卡
    Special,  //特殊关卡
}

/// <summary>
/// GetLevelCenter branches on this type. It defaults to Normal until SetLevelType runs.
/// </summary>
public class LevelTypeManager:SingtonTemplet<LevelTypeManager>
{
    /// <summary>
    /// 定义枚举变量，记录当前关卡类型
    /// </summary>
    public LevelType CurLevelType=LevelType.Normal;

    /// <summary>
    /// 设置当前的关卡类型
    /// </summary>
    /// <param name="type"></param>
    public void SetLevelType(LevelType type)
    {
        CurLevelType = type;
    }

    
}
