using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// Management of the application: the licence, error reporting, the event log and the Device Manager connections.
    /// </summary>
    public static class ManagerLibrary
    {
        #region - Private members -

        private static readonly Dictionary<string, SocketClient> m_SocketClients = new Dictionary<string, SocketClient>();
        private static readonly Dictionary<string, List<string>> m_SocketSettings = new Dictionary<string, List<string>>();
        private static ApplicationLicense m_License;

        #endregion

        #region - Public properties -

        /// <summary>The end of every message exchanged with a Device Manager.</summary>
        public static string EOF
        {
            get { return "<EOF>"; }
        }

        /// <summary>
        /// The name of the computer of the user: the client's name in a remote session, else the machine's.
        /// </summary>
        public static string ComputerNameInRealEnvironment
        {
            get
            {
                string client = Environment.GetEnvironmentVariable("CLIENTNAME");
                return string.IsNullOrEmpty(client) || client == "Console" ? Environment.MachineName : client;
            }
        }

        /// <summary>The licence of this copy.</summary>
        public static ApplicationLicense LicenseManager
        {
            get
            {
                if (m_License == null)
                    m_License = new ApplicationLicense();
                return m_License;
            }
        }

        /// <summary>A registration or renewal granted that the Device Manager has still to be told about.</summary>
        public static LicenseActions LastLicenseAction
        {
            get { return LicenseManager.PendingAction; }
        }

        /// <summary>Which events are logged into the database.</summary>
        public static LogType LogType { get; set; } = LogType.All;

        /// <summary>The Device Manager connections by address.</summary>
        public static Dictionary<string, SocketClient> SocketClients
        {
            get { return m_SocketClients; }
        }

        #endregion

        #region - Licence -

        /// <summary>
        /// True when this copy has a licence the licence server issued and confirms, which has not expired;
        /// otherwise tells the user why and returns false.
        /// </summary>
        public static bool ValidateApplication()
        {
            string reason = LicenseManager.Validate();
            if (reason == null)
                return true;
            ShowMessage(reason);
            return false;
        }

        /// <summary>
        /// Completes a registration the Device Manager started: asks the licence server to register this copy.
        /// </summary>
        public static void ForceRegister()
        {
            LicenseManager.TrialMode = false;
            if (LicenseManager.Register())
            {
                LicenseManager.PendingAction = LicenseActions.NONE;
                LicenseManager.Save();
            }
        }

        /// <summary>
        /// Completes a renewal the Device Manager started: asks the licence server to renew the licence.
        /// </summary>
        public static void ForceRenew()
        {
            try
            {
                LicenseManager.RenewLicense();
                LicenseManager.PendingAction = LicenseActions.NONE;
                LicenseManager.Save();
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        #endregion

        #region - Errors and events -

        /// <summary>Shows an error.</summary>
        public static void ShowException(Exception ex, Department department, string userName)
        {
            ShowException(null, ex, false, department, userName);
        }

        /// <summary>Shows an error and logs it when asked.</summary>
        public static void ShowException(Exception ex, bool log, Department department, string userName)
        {
            ShowException(null, ex, log, department, userName);
        }

        /// <summary>Shows an error over a window and logs it into the event log when asked.</summary>
        public static void ShowException(Form owner, Exception ex, bool log, Department department, string userName)
        {
            if (log)
            {
                try
                {
                    LogEventIntoDatabase(EventLogEntryType.Error, ex.Source ?? AppDomain.CurrentDomain.FriendlyName, ex.Message, ex.ToString(), department, null, userName);
                }
                catch (Exception)
                {
                }
            }
            if (owner != null && !owner.IsDisposed)
                MessageBox.Show(owner, ex.Message, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(ex.Message, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Writes an event into the event log (Events) as LogType allows: None logs nothing, Errors only errors.
        /// </summary>
        public static void LogEventIntoDatabase(EventLogEntryType type, string source, string description, string extraInfo, Department department, Order order, string userName)
        {
            if (LogType == LogType.None || (LogType == LogType.Errors && type != EventLogEntryType.Error && type != EventLogEntryType.FailureAudit))
                return;
            Event entry = new Event();
            entry.ApplicationName = BOLibrary.CurrentApplication.ToString();
            entry.EventType = type;
            entry.Module = source;
            entry.Description = description;
            entry.ExtraInfo = extraInfo;
            entry.EventDate = DateTime.Now;
            entry.Department = department;
            entry.Order = order;
            entry.UserName = userName;
            entry.Host = Environment.MachineName;
            entry.MachineName = ComputerNameInRealEnvironment;
            entry.Write();
        }

        /// <summary>Shows a message of the application management.</summary>
        internal static void ShowMessage(string message)
        {
            MessageBox.Show(message, "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region - Device Manager connections -

        /// <summary>
        /// Connects to the Device Managers that a company setting lists ("host:port" separated by ';' or ',').
        /// </summary>
        public static void InitializeSocketClients(string settingName)
        {
            InitializeSocketClients(settingName, string.Empty);
        }

        /// <summary>
        /// Connects to the Device Managers that a company setting lists, with a default list; connections the
        /// setting no longer lists are closed.
        /// </summary>
        public static void InitializeSocketClients(string settingName, string defaultValue)
        {
            string value = DBAccess.GetAppSetting(settingName, defaultValue, BOLibrary.CurrentCompany).Value;
            List<string> addresses = new List<string>();
            foreach (string address in value.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                if (address.Trim().Contains(":"))
                    addresses.Add(address.Trim());

            List<string> previous;
            if (m_SocketSettings.TryGetValue(settingName, out previous))
            {
                foreach (string address in previous)
                {
                    SocketClient client;
                    if (!addresses.Contains(address) && m_SocketClients.TryGetValue(address, out client))
                    {
                        client.Stop();
                        m_SocketClients.Remove(address);
                    }
                }
            }
            foreach (string address in addresses)
                if (!m_SocketClients.ContainsKey(address))
                    m_SocketClients[address] = new SocketClient(address);
            m_SocketSettings[settingName] = addresses;
        }

        #endregion
    }
}
