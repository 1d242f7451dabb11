namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// A window the dock manager hosts.
    /// </summary>
    public interface IDockContent
    {
        /// <summary>
        /// The handler that links the content to its form.
        /// </summary>
        DockContentHandler DockHandler { get; }
    }
}
