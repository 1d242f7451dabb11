using System;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// An error of an ERP exchange to show and log.
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        /// <summary>An error to log.</summary>
        public LogEventArgs(Exception exceptionToLog)
        {
            ExceptionToLog = exceptionToLog;
        }

        /// <summary>The error.</summary>
        public Exception ExceptionToLog { get; private set; }
    }
}
