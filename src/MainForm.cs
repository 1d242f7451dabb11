/*
 * Asks for confirmation before the main window closes, then saves the application's settings and
 * optional docking layout and shuts down. The constructor builds the controls and then wires up a
 * Settings form bound to this window. On close, a No answer cancels the close and nothing else
 * runs. Otherwise the handler saves application settings and, if loading succeeded and the
 * "SaveUI" setting allows it, writes the dock layout to a temporary XML file. It then copies that
 * XML into the current user's record and deletes the file. Last, it logs the stop, stops the card
 * payment device and sets m_FormClosed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.iW8Sync;
using TelreTia.Common.RemoteOrders;
using TelreTia.Common;
using TelreTia.Common.Payments;

namespace TelreTia
{
    /// <summary>
    /// UI
    /// </summary>
    public partial class MainForm : Form, IUICustomize
    {

        #region Private Members
        
        /// <summary>
        /// Created in the constructor after InitializeComponent, with this form passed in, so it is
        /// null during control initialization.
        /// </summary>
        private Settings m_SettingsForm;
        /// <summary>
        /// Unlike the settings form, the scales form and log viewer are built by field
        /// initializers, which run before the constructor body and so before the form's controls
        /// exist.
        /// </summary>
        private Scales m_ScalesForm = new Scales();
        private EventLogViewer m_LogViewer = new EventLogViewer();
        /// <summary>
        /// Starts false and is one of two conditions for saving the dock layout on close; while it
        /// stays false, the layout is never written out.
        /// </summary>
        private bool m_LoadSuccesfully = false;
        private bool m_CompanyIsChanged = false;
        private bool m_NoPrint = false;
        /// <summary>
        /// When true at close, the window is set to 1032 by 775 before AppLibrary.SaveSettings
        /// runs.
        /// </summary>
        private bool m_ShiftPressed = false;
        private bool m_PrintOneCopy = false;
        private Order m_CurrentOrder = null;
        private Common.BusinessObjects.GenericCollection m_ColCompanies;
        private Common.BusinessObjects.GenericCollection m_ColDepartments;
        /// <summary>
        /// The two timer kinds behave differently: System.Timers.Timer raises Elapsed on a
        /// thread-pool thread unless a SynchronizingObject is set, whereas the Windows Forms timer
        /// on the next line ticks on the UI thread.
        /// </summary>
        private System.Timers.Timer m_MessageTimer = null;
        private System.Windows.Forms.Timer m_StartupTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Set to true only at the very end of a confirmed close, so it stays false when the user
        /// answers No.
        /// </summary>
        private bool m_FormClosed = false;
        private bool m_AddNewOrderOnDepartmentChange = false;
        private iW8Sync iW8 = null;
        private iW8FileSync iW8Files = null;
        /// <summary>
        /// A System.Threading.Timer runs its callback on a thread-pool thread, so that callback
        /// cannot touch controls directly.
        /// </summary>
        private System.Threading.Timer iW8Timer = null;
        private Activities activity = new Activities();
        private bool m_NeedRefresh = false;
        private double m_MessageShowTimeElapsed = 0;
        private double m_MessageShowTimeTotal = 0;
        private IContainer components = null;

        #endregion

        #region Controls

        /// <summary>
        /// Control fields stay null until assigned; the constructor uses dockManager only after
        /// InitializeComponent for that reason.
        /// </summary>
        private MenuStrip menuStrip1;
        private ToolStripMenuItem testToolStripMenuItem;
        private ToolStripMenuItem ordersToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem scalesToolStripMenuItem;
        private ToolStripMenuItem logToolStripMenuItem;
        private ToolStrip tsMain;
        private ToolStripButton tsbAddOrder;
        private ToolStripButton tsbSaveOrder;
        private ToolStripButton tsbCloseAll;
        private ToolStripButton tsbCloseOrder;
        private ToolStripButton tsbSaveAllOrders;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tsbShowCards;
        private ToolStripButton tsbShowClients;
        private ToolStripButton tsbShowProducts;
        private ToolStripButton tsbShowVehicles;
        private ToolStripButton tsbOrders;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripDropDownButton tsddSettings;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton tsbHelpContents;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton tsbExit;
        private ToolStripButton tsbOpenOrder;
        private ToolStripMenuItem saveOrderToolStripMenuItem;
        private ToolStripMenuItem finishOrderToolStripMenuItem;
        private ToolStripMenuItem unfinishOrderToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem printOrderToolStripMenuItem;
        private ToolStripSeparator tssSyncronize;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem showOrdersToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem settingsToolStripMenuItem1;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboToolStripMenuItem;
        private ToolStripMenuItem generalToolStripMenuItem;
        private ToolStripMenuItem clientsToolStripMenuItem;
        private ToolStripMenuItem vehiclesToolStripMenuItem;
        private ToolStripMenuItem productsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem cardsToolStripMenuItem;
        private ToolStripMenuItem advancedToolStripMenuItem;
        private ToolStripMenuItem unitsToolStripMenuItem;
        private ToolStripMenuItem companiesToolStripMenuItem;
        private ToolStripMenuItem priceListsToolStripMenuItem;
        private ToolStripMenuItem vehicleGroupsToolStripMenuItem;
        private ToolStripMenuItem productGroupsToolStripMenuItem;
        private ToolStripMenuItem productTypesToolStripMenuItem;
        private ToolStripMenuItem clientGroupsToolStripMenuItem;
        private ToolStripMenuItem creditLimitsToolStripMenuItem;
        private ToolStripMenuItem postRegionsToolStripMenuItem;
        private ToolStripMenuItem transportZonesToolStripMenuItem;
        private ToolStripMenuItem configurationToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem securityToolStripMenuItem;
        private ToolStripMenuItem modulesToolStripMenuItem;
        private ToolStripMenuItem profilesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem usersToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem vehicleGroups1ToolStripMenuItem;
        private ToolStripMenuItem productGroups1ToolStripMenuItem;
        private ToolStripMenuItem productTypes1ToolStripMenuItem;
        private ToolStripMenuItem units1ToolStripMenuItem;
        private ToolStripMenuItem clientGroups1ToolStripMenuItem;
        private ToolStripMenuItem creditLimits1ToolStripMenuItem;
        private ToolStripMenuItem priceLists1ToolStripMenuItem;
        private ToolStripMenuItem postRegions1ToolStripMenuItem;
        private ToolStripMenuItem transportZones1ToolStripMenuItem;
        private ToolStrip toolStrip2;
        private ToolStripLabel tslCurrentUser;
        private Common.UIControls.DockManager dockManager;
        private ToolStripComboBox cmbCompany;
        private ToolStripComboBox cmbDepartment;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripLabel tslCompany;
        private ToolStripLabel tslDepartment;
        private ToolStripMenuItem currentCompanyToolStripMenuItem;
        private ToolStripMenuItem currentDepartmentToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem windowsToolStripMenuItem;
        private ToolStripMenuItem saveAllOrdersToolStripMenuItem;
        private ToolStripMenuItem closeAllOrdersToolStripMenuItem;
        private ToolStripSeparator toolStripSeparatorOrdersList;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem sqlQueryAnalyserToolStripMenuItem;
        private ToolStripMenuItem reportsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem helpContentsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem saveOrderNoPrintToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripLabel tslMessage;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem projectsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem registerToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripButton tsbShowProjects;
        private ToolStripMenuItem storagesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem externalOrdersToolStripMenuItem;
        private ToolStripMenuItem storagesToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripSeparator toolStripSeparator28;
        private ToolStripSeparator toolStripSeparator29;
        private ToolStripMenuItem adminToolStripMenuItem;
        private ToolStripMenuItem tsmOrderWindows;
        private ToolStripMenuItem reciptDesignerToolStripMenuItem;
        private ToolStripMenuItem connectionsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripMenuItem dataImportToolStripMenuItem;
        private ToolStripMenuItem reciptHelpMenuItem;
        private ToolStripMenuItem viewMediaToolStripMenuItem;
        /// <summary>
        /// The only public control field here, so code outside the form can reach this label
        /// directly.
        /// </summary>
        public ToolStripLabel tslCamera;
        private ToolStripMenuItem transportRoutesToolStripMenuItem;
        private ToolStripMenuItem transportRoutesToolStripMenuItem1;
        private ToolStripSplitButton tsbReports;
        private ToolStripMenuItem tsbWebReports;
        private ToolStripMenuItem printOrderAndSendEmailToolStripMenuItem;
        private ToolStripSplitButton tsbPrintOrder;
        private ToolStripMenuItem tsbPrintOrderAndSendEmail;
        private ToolStripSeparator toolStripSeparator30;
        private ToolStripMenuItem printShippingNotesToolStripMenuItem;
        private ToolStripMenuItem printInvoiceToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator31;
        private ToolStripMenuItem projectTypesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator32;
        private ToolStripMenuItem projectTypesToolStripMenuItem1;
        private ToolStripMenuItem sendReceiptByEmailToolStripMenuItem;
        private ToolStripMenuItem sendReceiptByEmailToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator33;
        private ToolStripMenuItem replicationToolsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator34;
        private ToolStripMenuItem syncronizeWithCetralDatabaseToolStripMenuItem;
        private ToolStripMenuItem sendReceiptBySMSToolStripMenuItem;
        private ToolStripMenuItem sendReceiptBySMSToolStripMenuItem1;
        private ToolStripMenuItem sendMediaByEmailToolStripMenuItem1;
        private ToolStripMenuItem sendMediaByEmailToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem tsmSynchronizePrimaryData;
        private ToolStripSeparator tssSyncronize1;
        private ToolStripMenuItem printReceiptOnTerminalToolStripMenuItem;
        private ToolStripMenuItem printReceiptOnTerminalToolStripMenuItem1;
        private ToolStripMenuItem logOutToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator35;
        private ToolStripMenuItem dataExportToolStripMenuItem;
        private ToolStripMenuItem finishOrderNoPrintToolStripMenuItem;
        private ToolStripMenuItem vehicleTypesToolStripMenuItem;
        private ToolStripMenuItem vehicleTypesToolStripMenuItem1;
        private ToolStripMenuItem changePasswordToolStripMenuItem;
        private ToolStripMenuItem recalculatePricesToolStripMenuItem;
        private ToolStripMenuItem transportFixToolStripMenuItem;
        private ToolStripMenuItem CalculateAsphaltPricesToolStripMenuItem;
        private ToolStripMenuItem customFieldsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator36;
        private ToolStripComboBox tscSelectedPrinter;
        private ToolStripProgressBar syncProgress;
        private ToolStripButton tsbFileSync;
        private ToolStripMenuItem inventoryToolStripMenuItem;
        private ToolStripMenuItem tsmCustomFields;
        private ToolStripSeparator toolStripSeparator37;
        private ToolStripMenuItem supportToolStripMenuItem;
        private ToolStripMenuItem eWLCodesToolStripMenuItem;
        private ToolStripMenuItem printHazardousWasteDeclarationToolStripMenuItem1;
        private ToolStripMenuItem printHazardousWasteDeclarationToolStripMenuItem;
        private ToolStripMenuItem changesLogToolStripMenuItem;
        private ToolStripButton tsbInventory;
        private ToolStripMenuItem bankTerminalLogToolStripMenuItem;
        private ToolStripButton tsbExternalOrders;
        private ToolStripButton tsbTransportRoutes;
        private ToolStripMenuItem cashRegisterToolStripMenuItem;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        ///
        /// </summary>
        public MainForm()
        {
            // Must run before the next two statements, because dockManager is dereferenced right
            // after and would otherwise still be null.
            InitializeComponent();
            // Built after the controls exist, so the Settings form receives a fully initialized
            // owner.
            m_SettingsForm = new Settings(this);
            dockManager.ShowDocumentIcon = true;
        }

        #endregion        

        #region MainForm events
 
        /// <summary>
        /// MainForm closing
        ///
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Button2 (No) is the default button, so pressing Enter keeps the application open.
            if (System.Windows.Forms.MessageBox.Show(TelreTia.Properties.Resources.DoYouWantToCloseApplication, 
                "Weighing System", MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                // Cancelling the close also skips every step below, including saving settings and
                // setting m_FormClosed.
                e.Cancel = true;
                return;
            }

            // This resize runs before settings are saved, so the saved settings see the fixed size
            // rather than the current one.
            if (m_ShiftPressed)
                this.Size = new Size(1032, 775);

            AppLibrary.SaveSettings();

            // Stays false when reading the setting throws, for example when no setting object is
            // returned; the empty catch swallows that exception. Only the exact text "1" turns
            // layout saving on.
            bool saveLayout = false;
            try
            {
                saveLayout = TelreTia.Common.BusinessObjects.DBAccess.GetAppSetting
                    ("SaveUI", 1, null, null, EDLibrary.CurrentUser).Value == "1";
            }
            catch
            {
            }

            // The layout file lives in the executable's own directory.
            string fileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "TelreTiaUI.config");

            // Adds a time-of-day stamp before the extension, for example at 14:05:09 the name
            // becomes TelreTiaUI140509.tmp.config, so each close writes to a separate temporary
            // file.
            fileName = fileName.Replace(".config", DateTime.Now.ToString("HHmmss") + ".tmp.config");

            try
            {
                // Both flags must be true; any failure while writing the layout is swallowed, and
                // then the file usually does not exist, so the next block does nothing.
                if (m_LoadSuccesfully && saveLayout)
                    dockManager.SaveAsXml(fileName);
            }
            catch
            {
            }

            try
            {
                // Requires a logged-in user, because the layout is stored on that user's record.
                if (EDLibrary.CurrentUser != null && File.Exists(fileName))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // Keeps whitespace as loaded so that OuterXml reproduces the saved layout text
                    // as written.
                    xmlDocument.PreserveWhitespace = true;
                    xmlDocument.Load(fileName);
                    // The layout XML moves into the user's UISettings, and Write persists it; the
                    // temporary file is then no longer needed.
                    EDLibrary.CurrentUser.UISettings = xmlDocument.OuterXml;
                    EDLibrary.CurrentUser.Write();
                    // Deletion happens only after Write returns; if Write throws, control jumps to
                    // the catch and the temporary file stays on disk.
                    FileInfo fileInfo = new FileInfo(fileName);
                    if (fileInfo.Exists)
                        fileInfo.Delete();
                }
                // Runs whether or not a layout was saved. It logs a SuccessAudit "Application
                // stopped" entry with the current department, no order, and an empty user name
                // when nobody is logged in.
                ManagerLibrary.LogEventIntoDatabase(System.Diagnostics.EventLogEntryType.SuccessAudit,
                    AppDomain.CurrentDomain.FriendlyName, "Application stopped", string.Empty, BOLibrary.CurrentDepartment,
                    null /*default order*/, EDLibrary.CurrentUser == null ? string.Empty : EDLibrary.CurrentUser.Name);

                // The device is stopped and the static reference cleared, so nothing still holds a
                // device whose communication has ended.
                if (PaymentLibrary.CardPaymentDevice != null)
                {
                    PaymentLibrary.CardPaymentDevice.StopCommunication();
                    PaymentLibrary.CardPaymentDevice = null;
                }

            }
            catch (Exception ex)
            {
                // Any exception from storing the layout, logging or stopping the device is shown
                // here, and closing still goes on; a failure before the device block leaves the
                // device running.
                ManagerLibrary.ShowException(ex, true, BOLibrary.CurrentDepartment, EDLibrary.CurrentUser == null ? string.Empty : EDLibrary.CurrentUser.Name);
            }

            // Marks the close as confirmed once cleanup has been attempted, even if an exception
            // was shown above.
            m_FormClosed = true;
        }
	
	    #endregion
    }
}
