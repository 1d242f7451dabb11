using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using TelreTia.Common.ImportExport;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange of a department with its ERP system, over files in the folders the department's settings name:
    /// orders come in as files in ExportPathEx (a line of ExternalOrders column names - RefNo, ClientName, ProductName,
    /// VehicleRegNo, Quantity - then a line for each order) and become external orders; files named Partners*,
    /// Vehicles* or Products* there are primary data. Each finished weighing goes out as a file in ExportPath.
    /// </summary>
    public abstract class RemoteOrderBase : IDisposable
    {
        /// <summary>
        /// File names are matched by prefix, ignoring case: "partners_2.csv" goes to Partners.
        /// </summary>
        private static readonly string[] PrimaryData = { "Partners", "Vehicles", "Products" };
        private Timer m_Timer;
        private readonly object m_Reading = new object();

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

        /// <summary>True when the ERP system also sends primary data (clients, vehicles, products): when input is read.</summary>
        public bool ProcessPrimaryData
        {
            get { return ProcessInput; }
        }

        /// <summary>True when orders are taken from the program's own external orders: when input is read.</summary>
        public bool UseInternalOrders
        {
            get { return ProcessInput; }
        }

        /// <summary>
        /// Reports a finished weighing to the ERP system: a file "&lt;running number&gt;.csv" in ExportPath with a line
        /// for each product (weights in the weighing unit); the weighing is marked exported. False when it failed.
        /// </summary>
        public bool EndWeighing(Order order)
        {
            try
            {
                Unit unit = BOLibrary.CurrentMU;
                // The number of grams in one weighing unit; with no unit the weights are written
                // in grams.
                decimal grams = unit == null ? 1 : unit.BaseFactor;
                StringBuilder text = new StringBuilder("OrderNo;RefNo;Date;VehicleRegNo;ClientName;ProductName;FirstWeight;SecondWeight;Net;Unit\r\n");
                foreach (OrderLine line in order.Lines)
                    text.AppendLine(string.Join(";", Array.ConvertAll(new string[] { order.DepRunningNo, Convert.ToString(order.ExternalOrder["RefNo"]),
                        order.OrderDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), order.VehicleRegNo, order.Client.ToString(),
                        line.Product.ToString(), Weight(line.FirstWeight, grams), Weight(line.SecondWeight, grams), Weight(line.Net, grams), Convert.ToString(unit) }, DataExport.CsvValue)));
                // The name is the running number, so writing the same weighing again overwrites
                // its file.
                File.WriteAllText(Path.Combine(Folder("ExportPath"), order.DepRunningNo + ".csv"), text.ToString());
                // The weighing is marked exported only after its file is written; when anything
                // throws, it stays unexported and the error is logged.
                order.Exported = true;
                order.Write();
                return true;
            }
            catch (Exception ex)
            {
                OnLogRequest(ex);
                return false;
            }
        }

        /// <summary>False when the weighing may not be changed any more: exported while LockExportedWeighings is set.</summary>
        public bool CanEditWeighing(Order order)
        {
            // A missing order can always be edited.
            return order == null || !(BOLibrary.LockExportedWeighings && order.Exported);
        }

        /// <summary>Reads the primary data files of the incoming folder into the department's company.</summary>
        public void StartProcessPrimaryData()
        {
            try
            {
                foreach (string file in Directory.GetFiles(Folder("ExportPathEx")))
                {
                    string table = PrimaryDataTable(file);
                    if (table != null)
                        Take(file, delegate { DataImport.ImportFile(table, file, "CompanyID", Department.Company.ID.ToString()); });
                }
            }
            catch (Exception ex)
            {
                OnLogRequest(ex);
            }
        }

        /// <summary>Reads the incoming orders now and every 10 seconds (when input is read).</summary>
        public void ReadRemoteOrders()
        {
            // There is only one timer, so repeated calls do nothing. The first read starts at once
            // and then runs every 10000 ms on a thread-pool thread, so NewRemoteOrders handlers
            // run off the UI thread.
            if (ProcessInput && m_Timer == null)
                m_Timer = new Timer(delegate
                {
                    // a read still running when the next one is due goes on alone
                    if (!Monitor.TryEnter(m_Reading))
                        return;
                    try
                    {
                        ReadOrders();
                    }
                    finally
                    {
                        Monitor.Exit(m_Reading);
                    }
                }, null, 0, 10000);
        }

        /// <summary>Stops the exchange.</summary>
        public void Dispose()
        {
            // A read that is already running is not waited for.
            if (m_Timer != null)
                m_Timer.Dispose();
            m_Timer = null;
        }

        /// <summary>Reads the order files of the incoming folder into ExternalOrders; raises NewRemoteOrders when there were any.</summary>
        internal void ReadOrders()
        {
            try
            {
                int count = 0;
                // Every file that is not primary data is taken for an order file.
                foreach (string file in Directory.GetFiles(Folder("ExportPathEx")))
                    if (PrimaryDataTable(file) == null)
                        Take(file, delegate
                        {
                            // Each imported order gets the company, the department, the New state
                            // and the name of its source file.
                            count += DataImport.ImportFile("ExternalOrders", file, "CompanyID, DepartmentID, Processed, SourceFile",
                                Department.Company.ID + ", " + Department.ID + ", " + (int)ProcessStates.New + ", " + DBAccess.Quote(Path.GetFileName(file)));
                        });
                // The event is raised only when some rows were imported.
                if (count > 0)
                    OnNewRemoteOrders();
            }
            catch (Exception ex)
            {
                OnLogRequest(ex);
            }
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

        /// <summary>A folder of the department's settings; an error when it is not set or does not exist.</summary>
        private string Folder(string setting)
        {
            // A setting that is not set, or that names a missing folder, throws; the callers log
            // it.
            string folder = DBAccess.GetAppSetting(setting, string.Empty, null, Department).Value;
            if (!Directory.Exists(folder))
                throw new DirectoryNotFoundException(setting + ": \"" + folder + "\"");
            return folder;
        }

        /// <summary>The table of a primary data file (named after it), or null for an order file.</summary>
        private static string PrimaryDataTable(string file)
        {
            return Array.Find(PrimaryData, name => Path.GetFileName(file).StartsWith(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Reads a file and moves it into the Processed folder beside it.</summary>
        private static void Take(string file, Action read)
        {
            // The file is read first; when reading throws, it stays in place and is tried again on
            // the next pass. A file of the same name already in Processed is replaced.
            read();
            string processed = Path.Combine(Path.GetDirectoryName(file), "Processed");
            Directory.CreateDirectory(processed);
            File.Copy(file, Path.Combine(processed, Path.GetFileName(file)), true);
            File.Delete(file);
        }

        private static string Weight(decimal? grams, decimal factor)
        {
            // A missing weight is an empty field; 12500 g at a factor of 1000 is written "12.5".
            return grams.HasValue ? (grams.Value / factor).ToString(CultureInfo.InvariantCulture) : string.Empty;
        }
    }
}
