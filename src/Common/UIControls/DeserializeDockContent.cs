namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// Gives the content that a saved layout names by its persist string, or null to skip it.
    /// </summary>
    public delegate IDockContent DeserializeDockContent(string persistString);
}
