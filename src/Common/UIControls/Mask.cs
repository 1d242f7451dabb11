namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// Input masks of an InputTextBox.
    /// </summary>
    public enum Mask
    {
        /// <summary>Any text.</summary>
        None
    }
}
