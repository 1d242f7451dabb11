using System;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange of a department with its ERP system: orders in, finished weighings out.
    /// </summary>
    public abstract class RemoteOrderBase : IDisposable
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        protected RemoteOrderBase(Department department, bool processInput)
        {
            Department = department;
            ProcessInput = processInput;
        }

        /// <summary>Raised when new orders came in.</summary>
        public event EventHandler NewRemoteOrders;

        /// <summary>Raised with an error to log.</summary>
        public event EventHandler<LogEventArgs> LogRequest;

        /// <summary>The department of the exchange.</summary>
        internal Department Department { get; private set; }

        /// <summary>True when incoming orders are read.</summary>
        internal bool ProcessInput { get; private set; }

        /// <summary>True when the ERP system also sends primary data (clients, products).</summary>
        public bool ProcessPrimaryData
        {
            get { return false; }
        }

        /// <summary>True when orders are taken from the program's own external orders.</summary>
        public bool UseInternalOrders
        {
            get { return false; }
        }

        /// <summary>Reports a finished weighing to the ERP system.</summary>
        public bool EndWeighing(Order order)
        {
            throw new NotImplementedException();
        }

        /// <summary>False when the weighing may not be changed any more (exported).</summary>
        public bool CanEditWeighing(Order order)
        {
            throw new NotImplementedException();
        }

        /// <summary>Reads the primary data of the ERP system.</summary>
        public void StartProcessPrimaryData()
        {
            throw new NotImplementedException();
        }

        /// <summary>Reads the incoming orders.</summary>
        public void ReadRemoteOrders()
        {
            throw new NotImplementedException();
        }

        /// <summary>Stops the exchange.</summary>
        public void Dispose()
        {
        }

        /// <summary>Raises NewRemoteOrders.</summary>
        protected void OnNewRemoteOrders()
        {
            if (NewRemoteOrders != null)
                NewRemoteOrders(this, EventArgs.Empty);
        }

        /// <summary>Raises LogRequest.</summary>
        protected void OnLogRequest(Exception ex)
        {
            if (LogRequest != null)
                LogRequest(this, new LogEventArgs(ex));
        }
    }
}
