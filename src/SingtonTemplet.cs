/// <summary>
/// 单例模板
/// 切换场景不需要重新写对应的脚本
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingtonTemplet<T> where T : new()
{
    private static T instance;

    /// <summary>
    /// Built on first read with T's parameterless constructor, after which the same object is
    /// returned. Each closed T holds its own instance.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }
}
