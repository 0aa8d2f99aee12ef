namespace CultureUI
{
    /// <summary>
    /// Marks a screen (UIForm). Nothing calls through it, so it declares no members.
    /// </summary>
    public interface IUIForm
    {
    }
}
