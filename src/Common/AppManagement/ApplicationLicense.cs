using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// The licence of this copy: only what the licence server issued. It is kept in TelreTia.license beside the
    /// program and is valid only while it has not expired and the licence server confirms it. The address of the
    /// licence server is the setting LicenseServer of the program's configuration.
    /// </summary>
    public class ApplicationLicense
    {
        #region - Private members -

        private readonly string m_File;

        #endregion

        #region - Constructors -

        /// <summary>
        /// The licence kept in the licence file beside the program (none when the file does not exist).
        /// </summary>
        internal ApplicationLicense()
        {
            m_File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelreTia.license");
            ServerAddress = ConfigurationManager.AppSettings["LicenseServer"];
            TrialMode = true;
            Load();
        }

        #endregion

        #region - Public properties -

        /// <summary>The key of the licence ("" when no licence was issued).</summary>
        public string LicenseKey { get; private set; }

        /// <summary>The last day of the licence.</summary>
        public DateTime EndLicenseDate { get; private set; }

        /// <summary>Days left until the licence ends (0 or less when it has ended or none was issued).</summary>
        public int ExpireDays
        {
            get { return string.IsNullOrEmpty(LicenseKey) ? 0 : (int)Math.Ceiling((EndLicenseDate - DateTime.Now).TotalDays); }
        }

        /// <summary>True when the licence is on hold (no new weighings).</summary>
        public bool LicenseOnHold { get; private set; }

        /// <summary>True when the licence includes hazardous waste.</summary>
        public bool LicenseHazardousWasteEnabled { get; private set; }

        /// <summary>True when the licence includes the iW8 cloud.</summary>
        public bool LicenseIW8Enabled { get; private set; }

        /// <summary>True when no licence was issued yet: the copy can be registered.</summary>
        public bool CanRegister
        {
            get { return string.IsNullOrEmpty(LicenseKey); }
        }

        /// <summary>True when a licence was issued: it can be renewed.</summary>
        public bool CanRenew
        {
            get { return !string.IsNullOrEmpty(LicenseKey); }
        }

        /// <summary>When set, Register asks for a trial licence.</summary>
        public bool TrialMode { get; set; }

        #endregion

        #region - Internal properties -

        /// <summary>The address of the licence server.</summary>
        internal string ServerAddress { get; set; }

        /// <summary>A licence action granted that the Device Manager was not told about yet.</summary>
        internal LicenseActions PendingAction { get; set; }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Asks the licence server for a licence of this copy; false (after telling the user why) when it refuses.
        /// </summary>
        public bool Register()
        {
            try
            {
                Ask(TrialMode ? "trial" : "register");
                PendingAction = LicenseActions.Register;
                Save();
                return true;
            }
            catch (LicenseException ex)
            {
                ManagerLibrary.ShowMessage(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Asks the licence server to renew the licence; returns the new end date, throws when it refuses.
        /// </summary>
        public DateTime RenewLicense()
        {
            Ask("renew");
            PendingAction = LicenseActions.Renew;
            Save();
            return EndLicenseDate;
        }

        #endregion

        #region - Internal methods -

        /// <summary>
        /// True when a licence was issued, has not expired and the licence server confirms it; the reason otherwise.
        /// </summary>
        internal string Validate()
        {
            if (string.IsNullOrEmpty(LicenseKey))
                return Properties.Resources.LicenseNotRegistered;
            if (EndLicenseDate < DateTime.Today)
                return Properties.Resources.LicenseExpired.Replace("%1", EndLicenseDate.ToString("dd/MM/yyyy"));
            try
            {
                Ask("validate");
                return null;
            }
            catch (LicenseException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Sends a request to the licence server; a reply "OK|key|yyyy-MM-dd|flags" updates the licence, any other
        /// reply or no reply is a refusal.
        /// </summary>
        internal void Ask(string request)
        {
            string reply;
            try
            {
                if (string.IsNullOrEmpty(ServerAddress))
                    throw new WebException("LicenseServer is not set.");
                using (WebClient client = new WebClient())
                {
                    NameValueCollection values = new NameValueCollection();
                    values["key"] = LicenseKey ?? string.Empty;
                    values["machine"] = ManagerLibrary.ComputerNameInRealEnvironment;
                    values["product"] = "TelreTia";
                    reply = Encoding.UTF8.GetString(client.UploadValues(ServerAddress.TrimEnd('/') + "/" + request, values));
                }
            }
            catch (WebException ex)
            {
                throw new LicenseException(Properties.Resources.LicenseServerNotReached.Replace("%1", ex.Message));
            }

            string[] fields = reply.Trim().Split('|');
            DateTime end;
            if (fields.Length < 4 || fields[0] != "OK" || fields[1].Length == 0
                || !DateTime.TryParseExact(fields[2], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
                throw new LicenseException(Properties.Resources.LicenseRefused.Replace("%1", fields.Length > 1 ? fields[1] : reply));

            LicenseKey = fields[1];
            EndLicenseDate = end;
            LicenseOnHold = fields[3].Contains("H");
            LicenseHazardousWasteEnabled = fields[3].Contains("W");
            LicenseIW8Enabled = fields[3].Contains("I");
        }

        /// <summary>Keeps the licence in the licence file.</summary>
        internal void Save()
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("License");
            root.SetAttribute("Key", LicenseKey ?? string.Empty);
            root.SetAttribute("End", EndLicenseDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            root.SetAttribute("Pending", PendingAction.ToString());
            document.AppendChild(root);
            document.Save(m_File);
        }

        #endregion

        #region - Private methods -

        private void Load()
        {
            LicenseKey = string.Empty;
            if (!File.Exists(m_File))
                return;
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(m_File);
                LicenseKey = document.DocumentElement.GetAttribute("Key");
                EndLicenseDate = DateTime.ParseExact(document.DocumentElement.GetAttribute("End"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                LicenseActions pending;
                if (Enum.TryParse(document.DocumentElement.GetAttribute("Pending"), out pending))
                    PendingAction = pending;
            }
            catch (Exception)
            {
                LicenseKey = string.Empty;
            }
        }

        #endregion

        #region - Nested types -

        /// <summary>A refusal of the licence server.</summary>
        private class LicenseException : Exception
        {
            public LicenseException(string message) : base(message)
            {
            }
        }

        #endregion
    }
}
