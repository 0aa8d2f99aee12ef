/// <summary>
/// Languages the Language table has texts for.
/// </summary>
public enum LanguageType
{
    Chinese,
    English,
}
