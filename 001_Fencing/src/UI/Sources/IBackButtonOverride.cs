namespace UI.Sources
{
    /// <summary>
    /// A screen that handles the back button itself instead of simply going back.
    /// </summary>
    public interface IBackButtonOverride
    {
        void OnBackButtonPressed();
    }
}
