namespace TelreTia.Common.Editors
{
    /// <summary>
    /// A window that follows the settings: language, measurement unit, prices and security.
    /// </summary>
    public interface IUICustomize
    {
        /// <summary>Raised to show a message in the status bar.</summary>
        event MessageEventHandler ShowMessage;

        /// <summary>Shows the texts in the current language.</summary>
        void UpdateLanguage();

        /// <summary>Shows the weights in the current unit.</summary>
        void UpdateMU();

        /// <summary>Shows or hides the prices.</summary>
        void UpdatePrices();

        /// <summary>Enables what the user's permissions allow.</summary>
        void UpdateSecurity();
    }
}
