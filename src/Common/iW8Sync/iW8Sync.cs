using System;
using System.Data;
using System.Globalization;
using System.Net;
using System.Text;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;

namespace TelreTia.Common.iW8Sync
{
    /// <summary>
    /// Synchronizes the finished weighings of the company with the iW8 cloud at the company setting iW8Address: they
    /// are added, oldest first, to the file &lt;iW8 company&gt;/&lt;iW8 location&gt;/weighings.csv of the cloud.
    /// </summary>
    public class iW8Sync
    {
        /// <summary>
        /// One header line of the CSV; Sync posts its columns in this same order, each line ended
        /// by "\n".
        /// </summary>
        private const string Header = "ID;OrderNo;Date;VehicleRegNo;ClientName;Net\n";
        private int m_LastID;

        /// <summary>Handles the progress of a synchronization.</summary>
        public delegate void EventHandler(int itemsTotal, int itemsCompleted);

        /// <summary>Raised while a synchronization runs.</summary>
        public event EventHandler ProgressChanged;

        /// <summary>True when a licence key is given and the cloud answers.</summary>
        public bool InitializeConnectionStrings(string licenseKey)
        {
            try
            {
                // The licence key is only checked for being present; the cloud counts as answering
                // when a GET of the root gives text, and a 404 there counts as not answering.
                return !string.IsNullOrEmpty(licenseKey) && Call("GET", string.Empty, null) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>True when the cloud holds no weighings of the company's location yet.</summary>
        public bool ProvisioningNeeded()
        {
            // Only a 404 gives null here; any other failure of the call throws to the caller.
            return Call("GET", Weighings, null) == null;
        }

        /// <summary>Provisions the location's weighings in the cloud and sets up the synchronization.</summary>
        public void SetupSyncAndProvisionDatabases()
        {
            // A PUT replaces the file with the header alone, so SetupSync then finds no weighing
            // and starts from ID 0.
            Call("PUT", Weighings, Header);
            SetupSync();
        }

        /// <summary>Sets up the synchronization: it goes on after the last weighing the cloud holds.</summary>
        public void SetupSync()
        {
            // Empty or missing file: lines is one empty string, start stays 0 and the ID falls
            // back to 0.
            string[] lines = (Call("GET", Weighings, null) ?? string.Empty).Trim().Split('\n');
            int last, start = 0, quotes = 0;
            // the last weighing starts at the last line that no quoted value runs into
            for (int i = 0; i < lines.Length - 1; i++)
                if ((quotes += lines[i].Split('"').Length - 1) % 2 == 0)
                    start = i + 1;
            // Example: lines "ID;…", "5;…;\"A", "B\";…" give quote counts 0 and 1, so start is 1
            // and the last ID is 5. A header-only file leaves start at 0, and "ID" does not parse,
            // so 0.
            m_LastID = int.TryParse(lines[start].Split(';')[0], out last) ? last : 0;
        }

        /// <summary>Sends the finished weighings the cloud does not hold yet.</summary>
        public void Sync()
        {
            // Ascending ID order keeps m_LastID at the highest ID sent so far; only closed,
            // undeleted orders of the current company count.
            DataTable orders = Engine.GetDataTable("SELECT o.ID, o.DepRunningNo, o.OrderDate, o.VehicleRegNo, p.Name, (SELECT SUM(l.Net) FROM OrderLines l WHERE l.OrderID = o.ID AND l.RecordDeleted = 0) AS Net "
                + "FROM Orders o LEFT JOIN Partners p ON p.ID = o.ClientID WHERE o.RecordDeleted = 0 AND o.Status = " + (int)OrderStatuses.Closed
                + " AND o.CompanyID = " + BOLibrary.CurrentCompany.ID + " AND o.ID > " + m_LastID + " ORDER BY o.ID");
            for (int i = 0; i < orders.Rows.Count; i++)
            {
                DataRow order = orders.Rows[i];
                // The date is written in the invariant sortable form yyyy-MM-ddTHH:mm:ss, and Net
                // with the invariant culture, so neither depends on the machine's culture.
                Call("POST", Weighings, string.Join(";", order["ID"], DataExport.CsvValue(Convert.ToString(order["DepRunningNo"])), Convert.ToDateTime(order["OrderDate"]).ToString("s", CultureInfo.InvariantCulture),
                    DataExport.CsvValue(Convert.ToString(order["VehicleRegNo"])), DataExport.CsvValue(Convert.ToString(order["Name"])), Convert.ToString(order["Net"], CultureInfo.InvariantCulture)) + "\n");
                // Moved on only after the POST returned; a failed POST throws first, so the next
                // Sync resends from that order.
                m_LastID = Convert.ToInt32(order["ID"]);
                if (ProgressChanged != null)
                    ProgressChanged(orders.Rows.Count, i + 1);
            }
        }

        /// <summary>The folder of the company's location in the cloud.</summary>
        internal static string Location
        {
            get { return BOLibrary.CurrentCompany.iW8_CompanyId + "/" + BOLibrary.CurrentCompany.iW8_LocationId + "/"; }
        }

        /// <summary>
        /// Calls the cloud: GET gives the text of a path (null when it does not exist), PUT writes it, POST adds to it.
        /// </summary>
        internal static string Call(string method, string path, string text)
        {
            byte[] answer = CallData(method, path, text == null ? null : Encoding.UTF8.GetBytes(text));
            return answer == null ? null : Encoding.UTF8.GetString(answer);
        }

        /// <summary>Calls the cloud with bytes; GET gives null for a path that does not exist.</summary>
        internal static byte[] CallData(string method, string path, byte[] data)
        {
            // Trailing slashes are trimmed so exactly one "/" joins the setting and the path.
            string address = DBAccess.GetAppSetting("iW8Address", string.Empty, BOLibrary.CurrentCompany).Value.TrimEnd('/') + "/" + path;
            using (WebClient client = new WebClient())
            {
                try
                {
                    return method == "GET" ? client.DownloadData(address) : client.UploadData(address, method, data);
                }
                catch (WebException ex)
                {
                    HttpWebResponse response = ex.Response as HttpWebResponse;
                    // Only a 404 on GET becomes null; every other error is rethrown.
                    if (method == "GET" && response != null && response.StatusCode == HttpStatusCode.NotFound)
                        return null;
                    throw;
                }
            }
        }

        private static string Weighings
        {
            get { return Location + "weighings.csv"; }
        }
    }
}
