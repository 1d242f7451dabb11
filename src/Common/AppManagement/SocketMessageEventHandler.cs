namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// Handles a message of a Device Manager connection.
    /// </summary>
    public delegate void SocketMessageEventHandler(object sender, SocketMessageEventArgs e);
}
