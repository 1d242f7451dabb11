namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Handles a message to show in the status bar.
    /// </summary>
    public delegate void MessageEventHandler(object sender, MessageEventArgs e);
}
