namespace CultureUI
{
    /// <summary>
    /// Marks the screen manager (UIManager). Nothing calls through it, so it declares no members.
    /// </summary>
    public interface IUIManager
    {
    }
}
