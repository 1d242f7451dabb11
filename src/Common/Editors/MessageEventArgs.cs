using System;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// A message to show in the status bar for a while.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// A message shown for some milliseconds.
        /// </summary>
        public MessageEventArgs(string message, int displayMiliseconds)
        {
            Message = message;
            DisplayMiliseconds = displayMiliseconds;
        }

        /// <summary>The message.</summary>
        public string Message { get; private set; }

        /// <summary>How long the message is shown.</summary>
        public int DisplayMiliseconds { get; private set; }
    }
}
