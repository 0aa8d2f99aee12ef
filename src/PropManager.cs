/// <summary>
/// The prop in use. None by default; EX while the EX skill runs.
/// </summary>
public enum PropType
{
    None,
    EX,
    FiveBezier,
}

public class PropManager : SingtonTemplet<PropManager>
{
    public PropType CurPropType = PropType.None;

    public void SetPropType(PropType type)
    {
        CurPropType = type;
    }
}
