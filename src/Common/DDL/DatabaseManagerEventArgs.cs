using System;

namespace TelreTia.Common.DDL
{
    /// <summary>
    /// Handles the events of a DatabaseManager.
    /// </summary>
    public delegate void DatabaseManagerEventHandler(object sender, DatabaseManagerEventArgs e);

    /// <summary>
    /// Data of a DatabaseManager event: the error or the outcome of a validation.
    /// </summary>
    public class DatabaseManagerEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data.
        /// </summary>
        public DatabaseManagerEventArgs(string message, Exception exception, ActionType action)
        {
            Message = message;
            Exception = exception;
            Action = action;
        }

        /// <summary>
        /// The message of the event.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// The error, when the event reports one.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// What the validated database needs.
        /// </summary>
        public ActionType Action { get; private set; }
    }
}
