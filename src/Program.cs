/*
 * Starts the desktop application. Main reads the command line, handles the "registered" and
 * "renewed" switches, and uses a named mutex to bring an already running copy's window to the
 * front instead of starting a second copy. Otherwise Run deletes the TelreTia folder under local
 * application data, installs global exception handlers, runs an external updater and waits for it,
 * then checks the license and setup. It then logs in through either a web service or a direct SQL
 * connection. Both login paths check the schema with ValidateDB, load the user and block in
 * Application.Run(new MainForm()). The restart flag and any command-line credentials live in
 * static fields that the login methods read.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.DBEngine;
using TelreTia.Common.DDL;
using TelreTia.Common.Editors;
using TelreTia.Common.Settings;

namespace TelreTia
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the named mutex created by IsAlreadyRunning stays open for the
        /// life of the process, and later copies find the name already taken.
        /// </summary>
        static Mutex mutex;

        /// <summary>
        /// Set only by Main from the command line. A true value suppresses the splash progress
        /// messages, and empty credentials force the login dialog to appear.
        /// </summary>
        private static bool m_IsRestart = false;
        private static string m_UserName = string.Empty;
        private static string m_Password = string.Empty;

        #region - PInvoke -

        /// <summary>
        /// Win32 ShowWindow command that restores a minimized window to its previous size and
        /// position.
        /// </summary>
        const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int IsIconic(IntPtr hWnd);
        #endregion

        #region - Application controll -

        /// <summary>
        /// GetUpperBound(0) is the argument count minus one, so 0 means exactly one argument and -1
        /// means none. The "registered" and "renewed" switches are handled before the mutex check,
        /// so they never start the UI.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.GetUpperBound(0) == 0 && args[0].ToLower() == "registered")
            {
                ManagerLibrary.ForceRegister();
            }
            else if (args.GetUpperBound(0) == 0 && args[0].ToLower() == "renewed")
            {
                ManagerLibrary.ForceRenew();
            }
            else if (IsAlreadyRunning() && args.GetUpperBound(0) == -1 | (args.GetUpperBound(0) >= 0 && args[0].ToLower() != "restart"))
            {
                SwitchToCurrentInstance();
            }
            else 
            {
                // Accepted shapes: one argument is the restart flag, two are user and password,
                // three are the restart flag, user and password. Any other count leaves the
                // defaults.
                if (args.GetUpperBound(0) == 0)
                {
                    m_IsRestart = args[0].ToLower() == "restart";
                }
                else if (args.GetUpperBound(0) == 1)
                {
                    m_UserName = args[0];
                    m_Password = args[1];
                }
                else if (args.GetUpperBound(0) == 2)
                {
                    m_IsRestart = args[0].ToLower() == "restart";
                    m_UserName = args[1];
                    m_Password = args[2];
                }
               Run();
            }
        }

        /// <summary>
        /// Picks the first other process with the same name and the same executable path that has a
        /// main window. It returns IntPtr.Zero when none is found, for example while the other copy
        /// has not yet shown a window.
        /// </summary>
        private static IntPtr GetCurrentInstanceWindowHandle()
        {
            IntPtr hWnd = IntPtr.Zero;

            Process currentProcess = Process.GetCurrentProcess();
            Process[] instances =
              Process.GetProcessesByName(currentProcess.ProcessName);

            foreach (Process instance in instances)
            {
                if (instance.Id != currentProcess.Id &&
                     instance.MainModule.FileName == currentProcess.MainModule.FileName &&
                     instance.MainWindowHandle != IntPtr.Zero)
                {
                    hWnd = instance.MainWindowHandle;

                    break;
                }
            }

            return hWnd;
        }

        /// <summary>
        /// Switches to the main window of the instance that is already running.
        /// </summary>
        private static void SwitchToCurrentInstance()
        {
            IntPtr hWnd = GetCurrentInstanceWindowHandle();

            // When no window handle was found, nothing happens and this copy simply exits after
            // Main returns.
            if (hWnd != IntPtr.Zero)
            {
                // Restore window if minimized
                if (IsIconic(hWnd) != 0)
                {
                    ShowWindow(hWnd, SW_RESTORE);
                }

                SetForegroundWindow(hWnd);
            }
        }

        #endregion
        #region - Run - 

        /// <summary>
        /// Run
        /// </summary>
        public static void Run()
        {
            // Any exception that escapes startup or the login flow ends here and is reported with
            // the dock manager's form and the current user's name when those exist.
            try
            {
                try
                {
                    // Turns the roaming AppData path into its Local sibling by replacing
                    // "\Roaming", then recursively deletes the TelreTia folder there. A failure,
                    // such as the folder not existing, is ignored.
                    System.IO.Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Replace("\\Roaming", "\\Local"), "TelreTia"), true);
                }
                catch (System.Exception)
                {
                }

                // Both calls must come before any window is created;
                // SetCompatibleTextRenderingDefault throws once a window exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                // CatchException sends UI-thread exceptions to Application_ThreadException instead
                // of terminating. Exceptions on other threads still reach
                // CurrentDomain_UnhandledException.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                
                #region - Check for updates -

                try
                {
                    string updatesURLPath = "https://www.updates.example/Updates/Desktop";
                    // Passes the updater the quoted executable name with "vshost." removed, the
                    // quoted update path, this process id, the assembly version and "true". It
                    // then blocks until the updater exits. Any failure to start it is ignored.
                    Process p = Process.Start("TelreTia.Common.Updater.exe", "\"" + AppDomain.CurrentDomain.FriendlyName.Replace("vshost.", string.Empty) + "\" \"" + updatesURLPath + "\" " + Process.GetCurrentProcess().Id + " " + Assembly.GetExecutingAssembly().GetName().Version + " true");
                    p.WaitForExit();
                }
                catch
                {
                }

                #endregion
                #region - Initial setup -

                EDLibrary.CurrentApplication = TelreTiaApplications.TelreTia;
                BOLibrary.CurrentApplication = TelreTiaApps.TelreTia;

                // When the application does not validate, Run returns before any UI or login is
                // shown.
                if (!ManagerLibrary.ValidateApplication())
                {
                    return;
                }

                #endregion

                #region - Renew license -

                try
                {
                    // Tries to renew once ten or fewer days remain. Renewal errors are swallowed
                    // so startup continues.
                    if (ManagerLibrary.LicenseManager.ExpireDays <= 10) ManagerLibrary.LicenseManager.RenewLicense();
                }
                catch
                {
                }

                #endregion

                #region - RegisterOrRenew -

                AppLibrary.RegisterOrRenew();

                #endregion
                #region - Configuration - 

                // The setup dialog appears only when neither a database nor a web-service
                // connection has been configured.
                if (string.IsNullOrEmpty(TelreTia.Properties.Settings.Default.DBConnection) && string.IsNullOrEmpty(TelreTia.Properties.Settings.Default.WSConnection))
                {
                    EasySetup easySetup = new EasySetup();
                    easySetup.ShowDialog();
                }

                #endregion
                EDLibrary.SplashScreen = new SplashScreen(EDLibrary.CurrentApplication);
                if(!m_IsRestart) EDLibrary.SplashScreen.ShowMessage("Initializing...");

                #region - Validate database - 

                // Looks for DBStructure.xsd beside the executing assembly. A null value later
                // makes ValidateDB skip schema validation and report success.
                AppLibrary.DatabaseStructureFile = Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName, "DBStructure.xsd");
                if (!File.Exists(AppLibrary.DatabaseStructureFile)) AppLibrary.DatabaseStructureFile = null;

                if (TelreTia.Properties.Settings.Default.UseWS)
                {
                    EDLibrary.SplashScreen.ShowMessage("Using web service connection...");
                    // DoWSLogin returns false only when it catches an exception, so the SQL login
                    // runs only as a fallback after a web-service failure, not after a cancelled
                    // login.
                    if (!DoWSLogin()) DOSQLLogin();
                }
                else
                {
                    EDLibrary.SplashScreen.ShowMessage("Using SQL server connection...");
                    DOSQLLogin();
                }
                #endregion

                try
                {
                    // Reached after the main form closes, because Application.Run blocks. It
                    // deletes Events rows whose RecordCreated is more than six month boundaries
                    // old, and ignores errors.
                    Engine.ExtecuteSQLReturnResult("DELETE Events WHERE datediff(m, RecordCreated, getdate()) > 6");
                }
                catch
                {
                }
           }
            catch (Exception ex)
            {
                ManagerLibrary.ShowException(EDLibrary.MainDockManager == null ? null : EDLibrary.MainDockManager.FindForm(), ex, true, BOLibrary.CurrentDepartment, EDLibrary.CurrentUser == null ? string.Empty : EDLibrary.CurrentUser.Name);
            }
        }

        /// <summary>
        /// Logs in through the direct SQL connection, validates the schema, and then runs the main
        /// form until it closes. If the login is cancelled or validation fails, it returns without
        /// showing the main form.
        /// </summary>
        private static void DOSQLLogin()
        {
            #region - Validation and user check -

            bool dataOK = true;

            Login lg = new Login("default");
            // Closes the splash when either credential is missing so the login dialog is not
            // hidden behind it.
            if (string.IsNullOrEmpty(m_UserName) | string.IsNullOrEmpty(m_Password)) EDLibrary.SplashScreen.Close();
            // Short-circuit ||: the dialog is shown only when the command-line credentials fail
            // ValidateUser.
            if (lg.ValidateUser(m_UserName, m_Password) || lg.ShowDialog() == DialogResult.OK)
            {
                if (string.IsNullOrEmpty(DBAccess.WebServiceAddrress))
                {
                    if (EDLibrary.SplashScreen == null | EDLibrary.SplashScreen.IsDisposed) EDLibrary.SplashScreen = new SplashScreen(EDLibrary.CurrentApplication);
                    EDLibrary.SplashScreen.ShowMessage("Database validation started...");
                    // ValidateDB can overwrite DBAccess.ConnectionString in SQL mode, so the
                    // current value is saved here and restored after validation.
                    string connectionString = DBAccess.ConnectionString;
                    DateTime time = System.DateTime.Now;
                    
                    dataOK = ValidateDB(Engine.EngineInformation.ConnectionName);
                    double seconds = System.DateTime.Now.Subtract(time).TotalSeconds;
                    // Durations over one second are shown with one decimal and group separators,
                    // for example 2.34 becomes "2.3". Shorter runs just report success.
                    if (seconds > 1)
                        EDLibrary.SplashScreen.ShowMessage("Database validation completed in " + seconds.ToString("###,##0.0") + " seconds");
                    else
                        EDLibrary.SplashScreen.ShowMessage("Database validation succeeded");

                    EDLibrary.SplashScreen.ShowReplication(Engine.IsReplication);

                    // Pauses 1.5 seconds so the validation and replication messages stay readable
                    // on the splash.
                    Thread.Sleep(1500);

                    DBAccess.ConnectionString = connectionString;
                }
                if (dataOK)
                {
                    // Reloads the user by the ID the login form resolved, and then creates the
                    // splash again if the login closed it.
                    EDLibrary.CurrentUser = new User();
                    EDLibrary.CurrentUser.Read(lg.User.ID);

                    if (EDLibrary.SplashScreen == null | EDLibrary.SplashScreen.IsDisposed) EDLibrary.SplashScreen = new SplashScreen(EDLibrary.CurrentApplication);

                    EDLibrary.SplashScreen.ShowUser(EDLibrary.CurrentUser.Name);
                    SetLibrary.InitializeCultureInfo();

                    // Blocks until the main form closes; only then does control return to Run.
                    Application.Run(new MainForm());
                }
            }

            #endregion
        }

        /// <summary>
        /// Logs in through the web service. It fetches the available connection strings, lets the
        /// user manage connections when there are none, and sets the engine's service address and
        /// connection name. The login, validation and main-form steps then repeat the SQL flow.
        /// Because Application.Run is inside the try, the method returns only after the main form
        /// closes.
        /// </summary>
        private static bool DoWSLogin()
        {
            bool dataOK = true;
            #region - Check web service -

            try
            {
                using (TelreTia.Connectivity.Connectivity connectivity = new TelreTia.Connectivity.Connectivity())
                {
                    connectivity.Url = TelreTia.Properties.Settings.Default.WSConnectivity;

                    //Check if connection is OK
                    TelreTia.Connectivity.SerializableConnectionString[] connectionStrings = connectivity.GetConnectionStrings();

                    // Done is called on the splash as soon as the service answers, before the
                    // connection count is checked.
                    EDLibrary.SplashScreen.Done();

                    // An empty list means the service is reachable but has no connections. The
                    // user is told, the connection manager is opened, and all returned connections
                    // are validated with an empty name.
                    if (connectionStrings.Length > 0)
                    {
                        dataOK = true;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(TelreTia.Properties.Resources.msg_no_connection_available);
                        dataOK = ManageConnections();
                        if (EDLibrary.SplashScreen == null | EDLibrary.SplashScreen.IsDisposed) EDLibrary.SplashScreen = new SplashScreen(EDLibrary.CurrentApplication);
                        EDLibrary.SplashScreen.ShowMessage("Database validation started...");
                        DateTime time = System.DateTime.Now;
                        // The && keeps a cancelled connection dialog from running validation at
                        // all.
                        dataOK = dataOK && ValidateDB();
                        double seconds = System.DateTime.Now.Subtract(time).TotalSeconds;
                        if (seconds > 1)
                            EDLibrary.SplashScreen.ShowMessage("Database validation completed in " + seconds.ToString("###,##0.0") + " seconds");
                        else
                            EDLibrary.SplashScreen.ShowMessage("Database validation succeeded");
                        EDLibrary.SplashScreen.ShowReplication(Engine.IsReplication);
                        Thread.Sleep(1000);
                    }

                    // Strips the "/connectivity.asmx" endpoint from the lowercased proxy URL to
                    // get the service base address.
                    Engine.EngineInformation.WebServiceAddress = connectivity.Url.ToLower().Replace("/connectivity.asmx", string.Empty);
                    // Uses the configured WSConnection name. When that is empty, it falls back to
                    // the first name in the list fetched at the start, even if connections were
                    // added afterwards.
                    Engine.EngineInformation.ConnectionName = string.IsNullOrEmpty(TelreTia.Properties.Settings.Default.WSConnection) && connectionStrings.Length > 0 ? connectionStrings[0].Name : TelreTia.Properties.Settings.Default.WSConnection;

                    #region - Validation and user check -

                    if (dataOK)
                    {
                        if (dataOK)
                        {
                            if (EDLibrary.SplashScreen == null | EDLibrary.SplashScreen.IsDisposed) EDLibrary.SplashScreen = new SplashScreen(EDLibrary.CurrentApplication);
                            if(!m_IsRestart) EDLibrary.SplashScreen.ShowMessage("TelreTia is initializing...");
                            Login lg = new Login("default");
                            if(!m_IsRestart) EDLibrary.SplashScreen.ShowMessage("TelreTia initialization completed");
                            Thread.Sleep(2000);
                            // As in DOSQLLogin, missing credentials close the splash so the login
                            // dialog shows.
                            if (string.IsNullOrEmpty(m_UserName) | string.IsNullOrEmpty(m_Password)) EDLibrary.SplashScreen.Close();
                            if (lg.ValidateUser(m_UserName, m_Password) || lg.ShowDialog() == DialogResult.OK)
                            {
                                // Validation here runs only when DBAccess has no web service
                                // address. It saves and restores the connection string just as the
                                // SQL path does.
                                if (string.IsNullOrEmpty(DBAccess.WebServiceAddrress))
                                {
                                    if (EDLibrary.SplashScreen == null | EDLibrary.SplashScreen.IsDisposed) EDLibrary.SplashScreen = new SplashScreen(EDLibrary.CurrentApplication);
                                    EDLibrary.SplashScreen.ShowMessage("Database validation started...");
                                    string connectionString = DBAccess.ConnectionString;
                                    DateTime time = System.DateTime.Now;
                                    dataOK = ValidateDB(Engine.EngineInformation.ConnectionName);
                                    double seconds = System.DateTime.Now.Subtract(time).TotalSeconds;
                                    if (seconds > 1)
                                        EDLibrary.SplashScreen.ShowMessage("Database validation completed in " + seconds.ToString("###,##0.0") + " seconds");
                                    else
                                        EDLibrary.SplashScreen.ShowMessage("Database validation succeeded");
                                    EDLibrary.SplashScreen.ShowReplication(Engine.IsReplication);
                                    Thread.Sleep(1000);
                                    DBAccess.ConnectionString = connectionString;
                                }
                                if (dataOK)
                                {
                                    EDLibrary.CurrentUser = new User();
                                    EDLibrary.CurrentUser.Read(lg.User.ID);

                                    if (EDLibrary.SplashScreen == null | EDLibrary.SplashScreen.IsDisposed) EDLibrary.SplashScreen = new SplashScreen(EDLibrary.CurrentApplication);

                                    EDLibrary.SplashScreen.ShowUser(EDLibrary.CurrentUser.Name);
                                    SetLibrary.InitializeCultureInfo();

                                    Application.Run(new MainForm());
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception)
            {
                // Any exception, including one that escapes the main form's run, makes Run fall
                // back to the SQL login.
                return false;
            }

            #endregion   
            return true;
        }

        /// <summary>
        /// Returns true when DBAccess has a web service address or no structure file exists.
        /// Otherwise it returns the DatabaseManager's result, or false when no manager could be
        /// built or an exception was caught and shown.
        /// </summary>
        private static bool ValidateDB(string connectionName)
        {
            if (!string.IsNullOrEmpty(DBAccess.WebServiceAddrress)) return true;
            
            bool ret = false;

            try
            {
                if (AppLibrary.DatabaseStructureFile != null)
                {
                    DatabaseManager dbm = null;
                    TelreTia.Connectivity.SerializableConnectionString[] cs = null;
                    // In web-service mode, the connections come from the service again rather than
                    // from the list DoWSLogin already fetched.
                    if (TelreTia.Properties.Settings.Default.UseWS)
                    {
                        using (TelreTia.Connectivity.Connectivity c = new TelreTia.Connectivity.Connectivity())
                        {
                            c.Url = TelreTia.Properties.Settings.Default.WSConnectivity;
                            cs = c.GetConnectionStrings();
                            if (cs.Length > 0)
                            {
                                // An empty name validates every returned connection. A given name
                                // keeps only the exact matches, with their connection strings
                                // decrypted. If nothing matches, the collection is empty.
                                if (string.IsNullOrEmpty(connectionName))
                                    dbm = new DatabaseManager(AppLibrary.ConvertToConnectionStringSettingsCollection(cs));
                                else
                                {
                                    ConnectionStringSettingsCollection scs = new ConnectionStringSettingsCollection();
                                    Encryptor encyptor = new Encryptor();
                                    for (int i = 0; i < cs.Length; i++)
                                        if (cs[i].Name == connectionName) scs.Add(new ConnectionStringSettings(cs[i].Name, encyptor.Decrypt(cs[i].ConnectionString), cs[i].ProviderName));
                                    dbm = new DatabaseManager(scs);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(TelreTia.Properties.Settings.Default.DBConnection))
                        {
                            // Expects the setting to contain a ':' and decrypts the second part. A
                            // value without ':' throws IndexOutOfRangeException, which the catch
                            // below shows, and the result stays false. The decrypted string also
                            // replaces DBAccess.ConnectionString, which is why callers restore it.
                            string[] dbConnection = TelreTia.Properties.Settings.Default.DBConnection.Split(':');
                            TelreTia.Common.BusinessObjects.DBAccess.ConnectionString = new TelreTia.Common.Cryptography.Encryptor().Decrypt(dbConnection[1]);
                            ConnectionStringSettingsCollection scs = new ConnectionStringSettingsCollection();
                            scs.Add(new ConnectionStringSettings(dbConnection[1], new TelreTia.Common.Cryptography.Encryptor().Decrypt(dbConnection[1]), "System.Data.SqlClient"));
                            dbm = new DatabaseManager(scs);
                        }
                    }

                    // A null manager, when the service returns no connections or DBConnection is
                    // empty, leaves the result false.
                    if (dbm != null)
                    {
                        // Both the execution and validation failures go to the same message-box
                        // handler.
                        dbm.ExecutionFailed += new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                        dbm.ValidationFailed += new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                        dbm.Validated += new DatabaseManagerEventHandler(dbm_Validated);
                        ret = dbm.Validate();
                        // Unsubscribing with new delegate instances works because delegates with
                        // the same static method compare equal. This keeps the static handlers
                        // from piling up across calls.
                        dbm.ExecutionFailed -= new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                        dbm.ValidationFailed -= new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                        dbm.Validated -= new DatabaseManagerEventHandler(dbm_Validated);
                    }
                }
                else ret = true;
            }
            catch (Exception ex)
            {
                // The exception is shown with the user's name when a user is logged in; otherwise
                // it is shown against the dock manager's form, if any, with no department.
                if (EDLibrary.CurrentUser != null) ManagerLibrary.ShowException(ex, BOLibrary.CurrentDepartment, EDLibrary.CurrentUser.Name);
                else ManagerLibrary.ShowException(EDLibrary.MainDockManager == null ? null : EDLibrary.MainDockManager.FindForm(), ex, true, null, string.Empty);
            }

            return ret;
        }

        private static bool ValidateDB()
        {
            return ValidateDB(string.Empty);
        }

        /// <summary>
        /// Shows the exception's message when there is one, else the event's own message.
        /// </summary>
        private static void dbm_ExecutionFailed(object sender, DatabaseManagerEventArgs e)
        {
            MessageBox.Show(e.Exception == null ? e.Message : e.Exception.Message);
        }

        private static void dbm_Validated(object sender, DatabaseManagerEventArgs e)
        {
            // An Update action shows a warning on the splash and holds startup for ten seconds.
            if (e.Action == ActionType.Update)
            {
                EDLibrary.SplashScreen.ShowMessage("Warning! This application needs to be updated!");
                Thread.Sleep(10000);
            }
        }

        #endregion
        #region - Utilities -

        /// <summary>
        /// Names the mutex after the executable file name in the session-local namespace. The first
        /// copy creates it and releases ownership at once but keeps it open through the static
        /// field. Later copies get createdNew false and report that a copy is running.
        /// </summary>
        private static bool IsAlreadyRunning()
        {
            string strLoc = Assembly.GetExecutingAssembly().Location;
            FileSystemInfo fileInfo = new FileInfo(strLoc);

            string sProcessName = fileInfo.Name;

            bool createdNew;

            mutex = new Mutex(true, @"Local\" + sProcessName, out createdNew);

            if (createdNew)
                mutex.ReleaseMutex();

            return !createdNew;
        }

        /// <summary>
        /// Opens the connection editor for the configured connectivity service. It returns true
        /// only when the editor was shown modally and closed with OK.
        /// </summary>
        internal static bool ManageConnections()
        {
            bool ret = false;
            ManageConnections manageConnections = new ManageConnections(TelreTia.Properties.Settings.Default.WSConnectivity);
            manageConnections.DatabaseStructureFile = AppLibrary.DatabaseStructureFile;

            // Hides the splash and pumps messages so it disappears before the editor opens.
            EDLibrary.SplashScreen.Visible = false;
            Application.DoEvents();

            // Once the main dock manager exists, the editor opens non-modally and the method
            // returns false right away. The position comes from the editor's current size; for
            // example, a 1920x1040 working area and a 700x400 editor give (610, 320).
            if (EDLibrary.MainDockManager != null)
            {
                Point location = new Point((Screen.PrimaryScreen.WorkingArea.Width - manageConnections.Width) / 2,
                    (Screen.PrimaryScreen.WorkingArea.Height - manageConnections.Height) / 2);

                manageConnections.BoundsEx = new Rectangle(location, new Size(700, 400));
                manageConnections.Show(EDLibrary.MainDockManager);
            }
            else ret = manageConnections.ShowDialog() == DialogResult.OK;

            return ret;
        }

        #endregion
        #region - UI exceptions handler -

        /// <summary>
        /// Reporting by email and database is wrapped so a failure there cannot block the prompt.
        /// OK keeps the application running; Cancel ends the UI thread's message loop.
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                EDLibrary.SendUnhandledExceptionByEmail("W8 unhandled error on UI thread", e.Exception);
                ManagerLibrary.LogEventIntoDatabase(EventLogEntryType.Error, "Unhandled exception", e.Exception.ToString(), string.Empty, BOLibrary.CurrentDepartment, null, string.Empty);
            }
            catch { }

            if (MessageBox.Show("An unhandled error has ocurred on UI thread! Press OK to continue or Cancel to exit application\r\n\r\n" + e.Exception.ToString(), "Error",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                Application.ExitThread();
        }
        /// <summary>
        /// Handles exceptions from threads other than the UI thread. It reports them the same way,
        /// but only informs the user; it does not prevent the process from ending.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                EDLibrary.SendUnhandledExceptionByEmail("W8 unhandled error on non UI thread - crash", e.ExceptionObject);
                ManagerLibrary.LogEventIntoDatabase(EventLogEntryType.Error, "Unhandled exception", e.ExceptionObject.ToString(), string.Empty, BOLibrary.CurrentDepartment, null, string.Empty);
            }
            catch { }

            MessageBox.Show("A fatal error has occurred on non UI thread, the application will crash! \r\n\r\n" + e.ExceptionObject.ToString(), "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
    }
}
