/*
 * Runs the main window's start-up and handles the messages its devices send back. When a user is
 * signed in, MainForm_Load loads the settings and wires the order-editor collection and dock
 * manager events. It then restores the dock layout, records an activity, may start iW8 database
 * and file sync on a timer, connects the sockets and restores the window size. Socket messages may
 * arrive off the UI thread, so the Do... handlers check InvokeRequired before rereading the order
 * from the database, refreshing the order selectors and printing or mailing receipts. The toolbar
 * and menu items are enabled according to how many order editors are open.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Timers;
using Microsoft.Win32;

using TelreTia.Common.Editors;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.AppManagement;
using TelreTia.Common.UIControls;
using TelreTia.Common.Localization;
using TelreTia.Common.Settings;
using TelreTia.Common.RemoteOrders;
using TelreTia.Common.Payments;
using TelreTia.Common.iW8Sync;
using TelreTia.Common.ImportExport;

namespace TelreTia
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form, IUICustomize
	{
		#region Event handlers
		/// <summary>
		/// Does nothing unless EDLibrary.CurrentUser is set. Settings, security and devices are
		/// loaded inside one try block, so a failure at any step shows the exception, logs it and
		/// skips the steps after it. The window size is restored afterwards in its own try.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
            AppLibrary.MainDockManager = dockManager;

			// The UI culture comes from LocLibrary rather than from the Windows display language,
			// so resources load in the language the application is set to.
			Thread.CurrentThread.CurrentUICulture =	LocLibrary.CultureInfo;
			//Because some users have their "preferred" windows language differently.

            if (EDLibrary.CurrentUser != null)
            {
                try
                {
                    DBAccess.UseCachedObjects = true;
                    EDLibrary.MainDockManager = dockManager;

                    // A splash screen that was closed earlier is replaced, because the ShowMessage
                    // calls below need a live one.
                    if (EDLibrary.SplashScreen == null || (EDLibrary.SplashScreen != null && EDLibrary.SplashScreen.IsDisposed)) EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.TelreTia);

                    EDLibrary.SplashScreen.ShowMessage("Loading application settings...");
                    AppLibrary.LoadSettings();
                    BOLibrary.CreateDepartmentsSQLSettings();

                    AppLibrary.SetApplicationSettings();

                    // The collection is created only after the settings are loaded, and a new
                    // instance replaces any earlier one.
                    EDLibrary.EditedOrdersCollections = new MainOrderEditorCollection(); //because this can be changed after the user block settings are loaded
                    EDLibrary.ScaleWeightsManager = new ScaleWeightsManager(m_ScalesForm);

                    // Each handler is removed before it is added, so it stays attached only once.
                    // On the new collection the removals find nothing to remove.
                    EDLibrary.EditedOrdersCollections.OrdersCountChanged -= new EventHandler(EditedOrdersCollections_OrdersCountChanged);
                    EDLibrary.EditedOrdersCollections.ActiveOrderChanged -= new EventHandler(EditedOrdersCollections_ActiveOrderChanged);
                    EDLibrary.EditedOrdersCollections.ActiveOrderFinished -= new EventHandler(EditedOrdersCollections_ActiveOrderFinished);
                    EDLibrary.EditedOrdersCollections.ShowMessage -= new MessageEventHandler(EditedOrdersCollections_ShowMessage);

                    EDLibrary.EditedOrdersCollections.OrdersCountChanged += new EventHandler(EditedOrdersCollections_OrdersCountChanged);
                    EDLibrary.EditedOrdersCollections.ActiveOrderChanged += new EventHandler(EditedOrdersCollections_ActiveOrderChanged);
                    EDLibrary.EditedOrdersCollections.ActiveOrderFinished += new EventHandler(EditedOrdersCollections_ActiveOrderFinished);
                    EDLibrary.EditedOrdersCollections.ShowMessage += new MessageEventHandler(EditedOrdersCollections_ShowMessage);

                    // This remove-then-add pair keeps a second run of Load from attaching
                    // dockManager_ActiveDocumentChanged twice.
                    this.dockManager.ActiveDocumentChanged -= new EventHandler(dockManager_ActiveDocumentChanged);
                    this.dockManager.ActiveDocumentChanged += new EventHandler(dockManager_ActiveDocumentChanged);

                    LoadCombos();

                    if (EDLibrary.DefaultDepartment != null) SetDefaultDepartment(); //only one department so the combobox must be changed to a label

                    // The layout is restored only while the dock manager holds no content. The
                    // user's stored UISettings string comes first, and the TelreTiaUI.config file
                    // next to the executable is used only when that string is null or blank.
                    string configFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "TelreTiaUI.config");
                    if (this.dockManager.Contents.Count == 0)
                    {
                        if (EDLibrary.CurrentUser.UISettings != null && EDLibrary.CurrentUser.UISettings.Trim().Length > 0)
                        {
                            // The UISettings text is encoded as UTF-16 bytes and read back from a
                            // memory stream, so LoadFromXml reads the same text that was stored.
                            // GetContentFromPersistString is called for each persisted window.
                            System.Text.UnicodeEncoding Unicode = new System.Text.UnicodeEncoding();
                            byte[] MessageBytes = Unicode.GetBytes(EDLibrary.CurrentUser.UISettings);
                            using (MemoryStream stream = new MemoryStream(MessageBytes, 0, MessageBytes.Length))
                            {
                                stream.Position = 0;
                                dockManager.LoadFromXml(stream, new DeserializeDockContent(GetContentFromPersistString));
                            }
                        }
                        else if (File.Exists(configFile)) dockManager.LoadFromXml(configFile, new DeserializeDockContent(GetContentFromPersistString));
                    }
             

                    // Writes an Activities record for the current user, with the next reference
                    // number for the current company.
                    activity = new Activities();
                    activity.UserID = EDLibrary.CurrentUser.ID;
                    activity.RefNo = (int)DBAccess.GetNextRefNo("Activities", BOLibrary.CurrentCompany);
                    activity.Type = 3;
                    activity.Presence = 1;
                    activity.Write();

                    //Sync iW8
					if (BOLibrary.CurrentCompany.iW8_CompanyId !=0 && BOLibrary.CurrentCompany.iW8_LocationId != 0){
						try{
							if (ManagerLibrary.LicenseManager.LicenseIW8Enabled)
                            {
								
                                iW8 = new TelreTia.Common.iW8Sync.iW8Sync();
                                iW8Files = new iW8FileSync();
                                EDLibrary.SplashScreen.ShowMessage("Checking iW8 Connection...");
                                // TelretiaSyncEnabled depends on whether the connection strings
                                // could be set up from the license key. Everything below relies on
                                // that flag.
                                EDLibrary.TelretiaSyncEnabled = iW8.InitializeConnectionStrings(ManagerLibrary.LicenseManager.LicenseKey);
                                if (EDLibrary.TelretiaSyncEnabled) 
                                {
								    //datafile
                                    EDLibrary.TelretiaFileSyncEnabled = iW8Files.CloudContainerExist();
                                    // A missing cloud container is created and then checked again.
                                    // The file sync button is shown only if the container exists
                                    // after that second check.
                                    if (!EDLibrary.TelretiaFileSyncEnabled) { iW8Files.CreateCloudContainer(); EDLibrary.TelretiaFileSyncEnabled = iW8Files.CloudContainerExist(); }
								    if (EDLibrary.TelretiaFileSyncEnabled) this.tsbFileSync.Visible = true; else this.tsbFileSync.Visible = false;

                                    if (!Directory.Exists( BOLibrary.MediaPath + "\\iW8_images\\"))
                                    {
                                        EDLibrary.SplashScreen.ShowMessage("Creating iW8 Image Directory...");
                                        Directory.CreateDirectory(BOLibrary.MediaPath + "\\iW8_images\\");
                                    }

									EDLibrary.SplashScreen.ShowMessage("Good iW8 Connection...");
									this.syncProgress.Visible = true;
									
									// The databases are provisioned when either iW8 or BOLibrary
									// reports that it is needed. Otherwise only the existing sync
									// setup is run.
									if(iW8.ProvisioningNeeded() || BOLibrary.iW8ProvisioningNeeded){
										EDLibrary.SplashScreen.ShowMessage("Provisioning Databases...");
										iW8.SetupSyncAndProvisionDatabases();
									}else{
										iW8.SetupSync();
									}
									iW8.ProgressChanged -= new TelreTia.Common.iW8Sync.iW8Sync.EventHandler(iW8_ProgressChanged);
                                    iW8.ProgressChanged += new TelreTia.Common.iW8Sync.iW8Sync.EventHandler(iW8_ProgressChanged);

                                    int time = 0;
									// Maps the sync interval setting to a period in milliseconds.
									// For example, setting 1 gives 900000, which is 15 minutes.
									// Setting 4, or any value outside 0 to 4, leaves time at or
									// below zero.
									switch(BOLibrary.CurrentCompany.iW8_SyncInterval){
                                        case 0: time = 300000;
                                            break;
                                        case 1: time = 900000;
                                            break;
                                        case 2: time = 1800000;
                                            break;
                                        case 3: time = 3600000;
                                            break;
                                        case 4: time = -1;
                                            break;
                                    }
                                    // The first sync always starts one second after load. A period
                                    // of -1 means the timer fires only that once, so no repeated
                                    // sync takes place.
                                    if (time > 0) { iW8Timer = new System.Threading.Timer(new TimerCallback(iW8Sync), null, 1000, time); } // 5 min=300000, 15 min=900000, 30 min=1800000;1 hr=3600000
                                    else { iW8Timer = new System.Threading.Timer(new TimerCallback(iW8Sync), null, 1000, -1); }
								}
								else this.syncProgress.Visible = false;
							}else this.syncProgress.Visible = false;

						}catch(Exception e1){
							// An error while setting up iW8 is written as an Event and does not
							// stop the load. The syncProgress visibility is left as it was set
							// before the error.
							Event ev = new Event();
							ev.ApplicationName = EDLibrary.CurrentApplication.ToString();  //to include the correct software name in the iW8 event log
							ev.Department = BOLibrary.CurrentDepartment;
							ev.Description = "IW8 Sync Error";
							ev.EventDate = DateTime.Now;
							ev.EventType = System.Diagnostics.EventLogEntryType.Error;
							ev.ExtraInfo = e1.Message;

							// The host is resolved from the local host name. If there are several
							// IPv4 addresses, the last one in the list is recorded.
							System.Net.IPAddress[] arrIPAddresses = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostEntry("LocalHost").HostName).AddressList;
							string ipAddress = string.Empty;
							foreach (System.Net.IPAddress adress in arrIPAddresses)
							{
								if (adress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) ipAddress = adress.ToString();
							}
							ev.Host = System.Net.Dns.GetHostEntry("LocalHost").HostName + " (" + ipAddress + ")  ";
							ev.UserName = EDLibrary.CurrentUser.Name;
							ev.Module = "IW8 Setup";
							ev.Write();
						}
					} else this.syncProgress.Visible = false;
                    //Sync iW8

                    m_LoadSuccesfully = true;
                    // m_LoadSuccesfully is set before the status bar, culture, security and
                    // selector steps run, so a later failure in this block leaves it true.
                    DisplayInfoOnStatusBar();
                    
                    SetLibrary.InitializeCultureInfo();
                    AppLibrary.SetApplicationSecurity();

                    // The order selector opens at start-up unless ExternalOrdersAdvanced is set.
                    // The Escape key in MainForm_KeyUp follows the same rule.
                    if (!BOLibrary.ExternalOrdersAdvanced) AppLibrary.ShowSelector(Editors.Orders);
                    UpdateLanguage();
                    UpdateSecurity(); // removing buttons that's unallowed in main menu and toolbar

                    //Set visible menus here in stead of the InitializeComponent to determine if MonitorActivity is ticked
                    SetVisibleMenus();	//Set visible menus

                    //Sockets
                    EDLibrary.SplashScreen.ShowMessage("Connecting devices...");
                    // Devices are connected only after the menus and security are set, and before
                    // the start-up event is logged and the splash closes.
                    InitializeSockets();

                    ManagerLibrary.LogEventIntoDatabase(System.Diagnostics.EventLogEntryType.SuccessAudit,
                        AppDomain.CurrentDomain.FriendlyName,
                        "Application started",
                        string.Empty,
                        BOLibrary.CurrentDepartment,
                        null,
                        EDLibrary.CurrentUser.Name);

                    EDLibrary.SplashScreen.Done();

                    // The register item is shown when the license can be either registered or
                    // renewed.
                    registerToolStripMenuItem.Visible = (ManagerLibrary.LicenseManager.CanRegister || ManagerLibrary.LicenseManager.CanRenew);

                    // This creates a three-second message timer and attaches its handler, but the
                    // timer is not started here.
                    m_MessageTimer = new System.Timers.Timer(3000);
                    m_MessageTimer.Elapsed -= new ElapsedEventHandler(m_MessageTimer_Elapsed);
                    m_MessageTimer.Elapsed += new ElapsedEventHandler(m_MessageTimer_Elapsed);

                    CheckLicenseOnHold();
                    CheckLicenseHazardousWasteEnabled();
                    Stimulsoft.Base.StiLicense.Key = "<STIMULSOFT_LICENSE_KEY>";

                    DoSomething();
                }
                catch (Exception ex)
                {
                    // Any start-up failure shows the full exception text to the user and also logs
                    // the message and stack trace to the database.
                    MessageBox.Show(ex.ToString());
                    ManagerLibrary.LogEventIntoDatabase(System.Diagnostics.EventLogEntryType.Error,
                        AppDomain.CurrentDomain.FriendlyName,
                        ex.Message,
                        ex.StackTrace,
                        BOLibrary.CurrentDepartment,
                        null,
                        EDLibrary.CurrentUser.Name);
                }
                finally
                {
                    // The cached-objects flag is set back to true whether or not start-up
                    // succeeded. The window is maximized on a screen exactly 1024 pixels wide.
                    DBAccess.UseCachedObjects = true;
                    if (Screen.PrimaryScreen.Bounds.Width == 1024) this.WindowState = FormWindowState.Maximized;
                }

                try
                {
                    // The saved size is read as "width,height". A missing or malformed value
                    // throws, and the empty catch keeps the default size.
                    string savedSize = TelreTia.Properties.Settings.Default.Size;
                    this.Size = new Size (Convert.ToInt32(savedSize.Split(',')[0]), Convert.ToInt32(savedSize.Split(',')[1]));
                    // A saved size larger than the working area is reduced to the working area
                    // minus 50 pixels, and the window is maximized.
                    if (Size.Width > Screen.PrimaryScreen.WorkingArea.Width | Size.Height > Screen.PrimaryScreen.WorkingArea.Height)
                    {
                        this.Size = new Size(Screen.PrimaryScreen.WorkingArea.Size.Width - 50, Screen.PrimaryScreen.WorkingArea.Size.Height - 50);
                        this.WindowState = FormWindowState.Maximized;
                    }
                    // Centers the window in the working area. For example, a 1200 by 800 window on
                    // a 1920 by 1040 area is placed at 360, 120.
                    this.Location = new Point((Screen.GetWorkingArea(this.Location).Width - this.Width) / 2, (Screen.GetWorkingArea(this.Location).Height - this.Height) / 2);
                }
                catch { }
            }
		}

        /// <summary>
        /// Progress is reported off the UI thread, so Invoke runs the update on the UI thread. The
        /// sync thread waits until the update has finished.
        /// </summary>
        private void iW8_ProgressChanged(int itemsTotal, int itemsCompleted)
        {
            this.Invoke((Action)(() => IncrementProgressBar(itemsTotal, itemsCompleted)));
        }

        /// <summary>
        /// Maximum is set before Value so that the completed count is checked against the new
        /// total. For example, 4 of 10 gives the tooltip "4 of 10" and a bar at 40 percent.
        /// </summary>
        private void IncrementProgressBar(int itemsTotal, int itemsCompleted)
        {
            this.syncProgress.ToolTipText = itemsCompleted.ToString() + " of " + itemsTotal.ToString();
            this.syncProgress.Step = 1;
            this.syncProgress.Maximum = itemsTotal;
            this.syncProgress.Value = itemsCompleted;
            if (itemsTotal == 0 && itemsCompleted == 0) this.syncProgress.Value = 0;
        }

        /// <summary>
        /// Runs on a thread-pool thread each time iW8Timer fires, and ignores its state argument.
        /// File sync runs after the database sync, and only when the cloud container was found at
        /// start-up.
        /// </summary>
        private void iW8Sync(object obj)
        {
            iW8.Sync();
            if(EDLibrary.TelretiaFileSyncEnabled) iW8Files.SyncFiles();
        }

        /// <summary>
        /// The timer is stopped on its first tick, so at most one new order is added, and only in
        /// single weighing interface mode.
        /// </summary>
        void m_StartupTimer_Tick(object sender, EventArgs e)
        {
            m_StartupTimer.Stop();
            if (EDLibrary.SingleWeighingInterface) EDLibrary.EditedOrdersCollections.AddNewOrder();
        }

		#region Sockets
        /// <summary>
        /// The scale form's sockets are torn down first, so connections that dropped are rebuilt
        /// and the equipment renewed. The application sockets are then opened with the data handler
        /// before the scale form reconnects.
        /// </summary>
        protected internal void InitializeSockets()
        {
            //Disconnected connections need to be reconnected and the equipments renewed
            m_ScalesForm.DeInitializeSockets();
            AppLibrary.InitializeSockets(new SocketMessageEventHandler(SocketClient_DataReceived));
            m_ScalesForm.InitializeSockets();
        }

        /// <summary>
        /// Only messages that end with the EOF marker are handled. The two checks are independent,
        /// and other messages are ignored.
        /// </summary>
        private void SocketClient_DataReceived(object sender, SocketMessageEventArgs e)
        {
            if (e.Message.StartsWith("WeighingComplete") && e.Message.EndsWith(ManagerLibrary.EOF))
                DoWeighingCompleted(e.Message);

            if (e.Message.StartsWith("BatchComplete") && e.Message.EndsWith(ManagerLibrary.EOF))
                DoRemoteOrderDone(e.Message);
        }

        /// <summary>
        /// These delegates let the handlers below and RefreshOrderList call themselves again
        /// through Invoke on the UI thread.
        /// </summary>
        delegate void DoWeighingCompletedCallback(string message);
        delegate void DoRemoteOrderDoneCallback(string message);
        delegate void RefreshUICallback(int orderID);

        /// <summary>
        /// The message is expected to be "WeighingComplete|orderId" with optional further fields.
        /// The second field, with EOF removed, is the order id. For example, "WeighingComplete|42"
        /// followed by EOF gives 42. A missing or non-numeric field leaves the id at 0.
        /// </summary>
        private void DoWeighingCompleted(string message)
        {
            if (this.InvokeRequired)
            {
                DoWeighingCompletedCallback b = new DoWeighingCompletedCallback(DoWeighingCompleted);
                this.Invoke(b, new object[] { message });
            }
            else
            {
                try
                {
                    string[] stringParts = message.Split('|');
                    int orderID = 0;
                    try
                    {
                        orderID = Convert.ToInt32(stringParts[1].Replace(ManagerLibrary.EOF, string.Empty));
                    }
                    catch { };

                    // The selectors are refreshed, and the order's open editor is closed, before
                    // the order is reread.
                    RefreshOrderList(orderID);

                    try
                    {
                        // Caching is turned off so the order is read fresh from the database with
                        // the weighing results. The finally block turns it back on.
                        DBAccess.UseCachedObjects = false;
                        Order dataOrder = new Order();
                        dataOrder.Read(orderID);

                        CheckProductDeliveryTrigger(dataOrder);
                        CheckProductGroupDeliveryTrigger(dataOrder);

                        // An auto-run report is set up only for a ready order whose client is
                        // saved and has at least one contact.
                        if (dataOrder.Status == OrderStatuses.Ready && !dataOrder.Client.IsNew && dataOrder.Client.Contacts.Count > 0) EDLibrary.SetupAutoRunReport();


                        // The receipt is suppressed only when there are at least four fields and
                        // the third is NORECEIPT.
                        if (stringParts.GetUpperBound(0) > 2 && stringParts[2] == "NORECEIPT") return;

                        if (dataOrder.Status == OrderStatuses.Ready)
                        {
                            //Print receipt on printer
                            Department currentDepartment = BOLibrary.CurrentDepartment;
                            // CurrentDepartment is switched to the order's department while the
                            // template, printer and SendMail settings are read, so they come from
                            // that department. It is then restored.
                            BOLibrary.CurrentDepartment = dataOrder.Department;
                            AppSetting ticketTemplate = AppLibrary.TemplateFileName;
                            AppSetting printerName = AppLibrary.PrinterName;
                            AppSetting sendMailToCustomer = DBAccess.GetAppSetting("SendMail", false, null, dataOrder.Department, null);
                            BOLibrary.CurrentDepartment = currentDepartment;
                            /*
                             * geschikt voor de datamax printer met recipt printer. wordt alleen getriggerd
                             * als orders gelabeld zijn, en kan eigenlijk niet gebruikt worden voor
                             * normale printer of terminal. Aangepast voor stimul... rapporten
                             */
                            bool isStimulSoftReceipt = ticketTemplate.Value.EndsWith("mrt");

                            // A template ending in "mrt" is printed as a Stimulsoft report. It
                            // prints when DM printing is active, or when the order is paid through
                            // the cash register. Whether the customer is mailed comes from the
                            // SendMail setting.
                            if (isStimulSoftReceipt) PrintOrderInStimulSoftFormat(dataOrder, EDLibrary.DMPrintActivated | (BOLibrary.UseCashRegister && dataOrder.Payment), Convert.ToBoolean(sendMailToCustomer.Value), "dmrecipt");
                            else
                            {
                                if (EDLibrary.DMPrintActivated | (BOLibrary.UseCashRegister && dataOrder.Payment))
                                {
                                    // If this machine has cash register keys and the transaction
                                    // cannot print a receipt, the method returns. That skips both
                                    // printing and the emails below.
                                    if (dataOrder.Payment && BOLibrary.UseCashRegister && DBAccess.Exists("AppSettings", "Name = 'CashRegisterKeys' AND NOT ValueEx IS NULL AND MachineID = '" + (ManagerLibrary.ComputerNameInRealEnvironment ?? string.Empty).Replace("'", "''") + "'")
                                        && !dataOrder.CashRegisterTransaction(ManagerLibrary.ComputerNameInRealEnvironment).CanPrintReceipt) return;

                                    OrderPrint orderPrint = new OrderPrint(dataOrder);
                                    orderPrint.PrintOrder(ticketTemplate.Value, printerName.Value);

                                    // Start the print through the cash register
                                    if (dataOrder.Payment && BOLibrary.UseCashRegister && DBAccess.Exists("AppSettings", "Name = 'CashRegisterKeys' AND NOT ValueEx IS NULL AND MachineID = '" + (ManagerLibrary.ComputerNameInRealEnvironment ?? string.Empty).Replace("'", "''") + "'"))
                                        dataOrder.CashRegisterTransaction(ManagerLibrary.ComputerNameInRealEnvironment).RegisterReceipt();
                                }
                                
                                // Emails go out for a ready order whether or not a receipt was
                                // printed above.
                                SendEmails(dataOrder, string.Empty);
                            }
                        }
                    }
                    finally
                    {
                        DBAccess.UseCachedObjects = true;
                    }
                }
                catch (Exception ex)
                {
                    ManagerLibrary.ShowException(ex, true, BOLibrary.CurrentDepartment, EDLibrary.CurrentUser.Name);
                }
            }
        }

        /// <summary>
        /// Handles "BatchComplete|orderId". Only orders owned by the current user are processed. A
        /// parse or read failure is shown as an exception, and the external order list is still
        /// refreshed afterwards.
        /// </summary>
        private void DoRemoteOrderDone(string message)
        {
            if (this.InvokeRequired)
            {
                DoRemoteOrderDoneCallback b = new DoRemoteOrderDoneCallback(DoRemoteOrderDone);
                this.Invoke(b, new object[] { message });
            }
            else
            {
                Order dataOrder = new Order();

                try
                {
                    string[] stringParts = message.Split('|');
                    int orderID = Convert.ToInt32(stringParts[1]);
                    dataOrder.Read(orderID);

                    // Returning here also skips the external order list refresh at the end.
                    if (dataOrder.User.ID != EDLibrary.CurrentUser.ID) return;

                    // For a RemoteOrderSitos remote order, EndWeighing is called here regardless
                    // of the external order. It may be called again just below.
                    if (EDLibrary.CurrentRemoteOrder != null && EDLibrary.CurrentRemoteOrder is RemoteOrderSitos) EDLibrary.CurrentRemoteOrder.EndWeighing(dataOrder);

                    if (EDLibrary.CurrentRemoteOrder != null && !dataOrder.ExternalOrder.IsNew)
                    {
                        // The outcome of EndWeighing is stored on the external order as Done or
                        // Failed and written back.
                        if (EDLibrary.CurrentRemoteOrder.EndWeighing(dataOrder)) dataOrder.ExternalOrder.Processed = ProcessStates.Done;
                        else dataOrder.ExternalOrder.Processed = ProcessStates.Failed;

                        dataOrder.ExternalOrder.Write();
                    }
                    else if (EDLibrary.CurrentRemoteOrder != null && dataOrder.ExternalOrder.IsNew)
                    {
                        // With a remote order active but no external order linked, the order is
                        // printed only when the PrintOrder setting equals 1.
                        AppSetting appPrintOrder = SetLibrary.GetAppSetting(AppSettingsItems.PrintOrder);
                        if (Convert.ToInt32(appPrintOrder.Value) == 1)
                        {
                            PrintOrder(dataOrder, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ManagerLibrary.ShowException(ex, true, BOLibrary.CurrentDepartment, EDLibrary.CurrentUser.Name);
                }

                try
                {
                    AppLibrary.RefreshExternalOrderList();
                }
                catch (Exception)
                {
                }
            }

        }

        /// <summary>
        /// When no form is active or the reports viewer has focus, nothing is refreshed and
        /// m_NeedRefresh is set instead.
        /// </summary>
        private void RefreshOrderList(int orderID)
        {
            System.Diagnostics.Debug.WriteLine( (MainForm.ActiveForm == null) ? "null" : MainForm.ActiveForm.Name );
            if(MainForm.ActiveForm == null || (MainForm.ActiveForm != null && MainForm.ActiveForm.Name == "ReportsViewer"))
            {
                m_NeedRefresh = true;
                return;
            }

            // A call from another thread is sent to the UI thread through Invoke, and any error is
            // ignored.
            if (EDLibrary.MainDockManager.InvokeRequired)
            {
                try
                {
                    RefreshUICallback b = new RefreshUICallback(RefreshOrderList);
                    this.Invoke(b, new object[] { orderID });
                }
                catch { }
            }
            else
            {
                Control currentControl = this.ActiveControl;

                foreach (IDockContent oldContent in EDLibrary.MainDockManager.Contents)
                {
                    Content windowContent = (Content)oldContent;

                    foreach (Control ctrl in windowContent.Controls)
                    {
                        // Only selectors that show orders are refreshed, and each one is scrolled
                        // back to the top.
                        if (ctrl is SelectorControl && ((SelectorControl)ctrl).ObjectType == Editors.Orders)
                        {
                            ((SelectorControl)ctrl).RefreshFindObjects();
                            ((SelectorControl)ctrl).SetFocusOnTop();
                        }
                    }
    
                }

                // Puts the focus back on the control that was active before the refresh. Errors,
                // such as a DockPane without the expected nested controls, are ignored.
                try
                {
                    if (currentControl is DockPane)
                    {
                        currentControl.Focus();
                        currentControl.Controls[2].Controls[0].Select();
                    }
                    else (currentControl.FindForm() as Content).Activate();
                }
                catch { }

                // An editor that still has the weighed order open is closed, so it does not keep
                // stale data. When the order id is 0, no editor is closed.
                for (int i = 0; i < EDLibrary.EditedOrdersCollections.Count; i++)
                {
                    MainOrderEditor current = EDLibrary.EditedOrdersCollections[i];

                    if (orderID != 0 && current.EditedOrder.ID == orderID) ((Form)current.ContentEditor).Close();
                }
            }
        }

        #endregion Sockets

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape opens the order selector again, but only when no order editor is open and
            // ExternalOrdersAdvanced is off.
            if(e.KeyCode == Keys.Escape && EDLibrary.EditedOrdersCollections.Count == 0 && !BOLibrary.ExternalOrdersAdvanced) AppLibrary.ShowSelector(Editors.Orders);
            if (e.KeyCode == Keys.ShiftKey) m_ShiftPressed = false;
        }

		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			// m_ShiftPressed follows the Shift key, which is set here and cleared in
			// MainForm_KeyUp.
			if (e.KeyCode == Keys.ShiftKey) m_ShiftPressed = true;
		}
		

		/// <summary>
		/// The save, close, finish and open items are enabled only while at least one order editor
		/// is open. Unfinish is also blocked while all weighings are locked.
		/// </summary>
		private void EditedOrdersCollections_OrdersCountChanged(object sender, EventArgs e)
		{
            bool anyOrderOpened = ((MainOrderEditorCollection)sender).Count > 0;

			tsbSaveAllOrders.Enabled = saveAllOrdersToolStripMenuItem.Enabled = anyOrderOpened;
			tsbCloseAll.Enabled = closeAllOrdersToolStripMenuItem.Enabled = toolStripSeparatorOrdersList.Visible = anyOrderOpened;

            tsbSaveOrder.Enabled = saveOrderToolStripMenuItem.Enabled = saveOrderNoPrintToolStripMenuItem.Enabled = tsbCloseOrder.Enabled = finishOrderToolStripMenuItem.Enabled = tsbOpenOrder.Enabled = unfinishOrderToolStripMenuItem.Enabled = anyOrderOpened;
			unfinishOrderToolStripMenuItem.Enabled = unfinishOrderToolStripMenuItem.Enabled & !EDLibrary.LockAllWeighings; // Als yarderingen zijn geblokt dan ook niet naar 'not ready' kunnen!

			MainOrderEditor activeOrder = (sender as MainOrderEditorCollection).GetActiveOrderEditor;

			// Printing needs an active order that is Ready or Invoiced, has a label printer
			// active, or is a saved order in a PrintReceipt department.
			tsbPrintOrder.Enabled = printOrderToolStripMenuItem.Enabled = printReceiptOnTerminalToolStripMenuItem.Enabled = printReceiptOnTerminalToolStripMenuItem1.Enabled =
				anyOrderOpened && activeOrder != null && (activeOrder.EditedOrder.Status == OrderStatuses.Ready || activeOrder.EditedOrder.Status == OrderStatuses.Invoiced || LabelPrinterActivated(activeOrder.EditedOrder) || (activeOrder.EditedOrder.Department.SpecialType == Common.BusinessObjects.SpecialTypes.PrintReceipt && !activeOrder.EditedOrder.IsNew));

			printInvoiceToolStripMenuItem.Enabled = EDLibrary.InvoicePrinterActivated;
			printShippingNotesToolStripMenuItem.Enabled = EDLibrary.ShippingNotesPrinterActivated;

			// The active-order handler is called again so that the items that depend on the active
			// order match the new count.
			if (activeOrder != null) EditedOrdersCollections_ActiveOrderChanged(activeOrder.EditedOrder, null);
		}

		#endregion
	}
}
