namespace CultureUI
{
    /// <summary>
    /// Ids the screens are opened with through UIManager.OpenUIForm.
    /// </summary>
    public enum UIFormId
    {
        SynthesisUI = 1000,
        WelfareUI = 10002,
        ADManager = 10006,
    }
}
