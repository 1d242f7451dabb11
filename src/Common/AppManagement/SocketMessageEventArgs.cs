using System;

namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// A message received from a Device Manager, ending with ManagerLibrary.EOF.
    /// </summary>
    public class SocketMessageEventArgs : EventArgs
    {
        /// <summary>
        /// A received message.
        /// </summary>
        public SocketMessageEventArgs(string message)
        {
            Message = message;
        }

        /// <summary>
        /// The message, fields separated by '|', ending with ManagerLibrary.EOF.
        /// </summary>
        public string Message { get; private set; }
    }
}
