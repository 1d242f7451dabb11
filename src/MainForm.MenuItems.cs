/*
 * Handles the main form's menu and toolbar events for the order workflow. When the active docked
 * document or edited order changes, it enables or disables the save, close, print, email and SMS
 * commands, and it switches the application's current company and department to match the order.
 * After an order is finished it runs printing, export, editor cleanup and follow-up actions. It
 * also shows timed status-bar messages and forwards menu items to toolbar handlers or to selectors
 * and tools. Several handlers share m_CurrentOrder, which is set in
 * EditedOrdersCollections_ActiveOrderChanged, as well as the m_NoPrint flag and the message timer
 * counters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Timers;

using TelreTia.Common.UIControls;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.Cryptography;
using TelreTia.Common.Localization;
using TelreTia.Common.AppManagement;
using TelreTia.Common.Settings;

namespace TelreTia
{
    public partial class MainForm : Form, IUICustomize
    {
        /// <summary>
        /// Recomputes command availability when the docked document changes. The try block treats
        /// the first control on the active document's form as an order editor, focuses it, and
        /// passes its edited object to EditedOrdersCollections_ActiveOrderChanged so that
        /// m_CurrentOrder and the save, close and print states follow the document. If there is no
        /// document or the control is not an editor, the exception is swallowed and the checks
        /// below use whatever m_CurrentOrder already holds.
        /// </summary>
        private void dockManager_ActiveDocumentChanged(object sender, EventArgs e)
        {
            try
            {
                (dockManager.ActiveDocument.DockHandler.Form.Controls[0] as OrderEditorControlEx).SetFocus();
                EditedOrdersCollections_ActiveOrderChanged((dockManager.ActiveDocument.DockHandler.Form.Controls[0] as OrderEditorControlEx).EditedObject, new EventArgs());
            }
            catch
            {
            }

            // An active media viewer keeps printing available but turns off save, close and
            // reopen, overriding the states just set by
            // EditedOrdersCollections_ActiveOrderChanged.
            if (ExistMediaViewerActive)
            {
                tsbPrintOrder.Enabled = printOrderToolStripMenuItem.Enabled = true;
                tsbSaveOrder.Enabled = saveOrderToolStripMenuItem.Enabled = saveOrderNoPrintToolStripMenuItem.Enabled = tsbCloseOrder.Enabled = finishOrderToolStripMenuItem.Enabled = tsbOpenOrder.Enabled = unfinishOrderToolStripMenuItem.Enabled = false;
            }

            // With no active document, printing is turned off again even if the media-viewer
            // branch above enabled it.
            if (dockManager.ActiveDocument == null)
                tsbPrintOrder.Enabled = printOrderToolStripMenuItem.Enabled = false;

            // One expression drives the toolbar button and all three menu items: the order must be
            // closed and an ExchangeServer must be configured.
            tsbPrintOrderAndSendEmail.Enabled = printOrderAndSendEmailToolStripMenuItem.Enabled = sendReceiptByEmailToolStripMenuItem.Enabled = sendReceiptByEmailToolStripMenuItem1.Enabled = m_CurrentOrder != null && m_CurrentOrder.Status == OrderStatuses.Closed && !String.IsNullOrEmpty(EDLibrary.ExchangeServer);

            // SMS and media email use the same closed-order rule, each gated by its own setting;
            // media email also needs the order to have media.
            sendReceiptBySMSToolStripMenuItem.Enabled = sendReceiptBySMSToolStripMenuItem1.Enabled = m_CurrentOrder != null && m_CurrentOrder.Status == OrderStatuses.Closed && EDLibrary.SendReceiptBySMS;
            sendMediaByEmailToolStripMenuItem.Enabled = sendMediaByEmailToolStripMenuItem1.Enabled = m_CurrentOrder != null && m_CurrentOrder.Status == OrderStatuses.Closed && EDLibrary.SendReceiptByEmail && m_CurrentOrder.HasMedia;

            viewMediaToolStripMenuItem.Enabled = m_CurrentOrder != null && m_CurrentOrder.HasMedia;

            // These items are hidden rather than disabled when no terminal printer GUID is
            // configured.
            printReceiptOnTerminalToolStripMenuItem.Visible = printReceiptOnTerminalToolStripMenuItem1.Visible = !String.IsNullOrEmpty(EDLibrary.TerminalPrinterGUID);
            // The declaration can only be printed for a saved order, not a new one, that contains
            // hazardous waste.
            printHazardousWasteDeclarationToolStripMenuItem.Enabled = printHazardousWasteDeclarationToolStripMenuItem1.Enabled = m_CurrentOrder != null && !m_CurrentOrder.IsNew && m_CurrentOrder.ContainsHazardousWaste;
        }

        #region OrderEvents

        /// <summary>
        /// Stores the sender as the current order and sets command states from its dirty, close and
        /// reopen status. If the order belongs to a department other than the current one, it
        /// switches the application's company and department to match. A sender that is not an
        /// Order sets m_CurrentOrder to null and returns before UpdateSecurity, leaving the command
        /// states unchanged.
        /// </summary>
        private void EditedOrdersCollections_ActiveOrderChanged(object sender, EventArgs e)
        {
            m_CurrentOrder = sender as Order;

            if (m_CurrentOrder == null)
                return;

            saveOrderToolStripMenuItem.Enabled = saveOrderNoPrintToolStripMenuItem.Enabled = tsbSaveOrder.Enabled = m_CurrentOrder.IsDirty;
            finishOrderToolStripMenuItem.Enabled = tsbCloseOrder.Enabled = m_CurrentOrder.IsValidToClose;
            
            // Reopening is also blocked while LockAllWeighings is set; the non-short-circuit &
            // evaluates both sides.
            unfinishOrderToolStripMenuItem.Enabled = tsbOpenOrder.Enabled = m_CurrentOrder.IsValidToUnClose 
                & !EDLibrary.LockAllWeighings;
            
            // Save-all depends on whether any order in the collection is dirty, not just the
            // current one.
            saveAllOrdersToolStripMenuItem.Enabled = tsbSaveAllOrders.Enabled = EDLibrary.EditedOrdersCollections.HasDirtyObjects;

            // & binds tighter than |, so the last term means an external-department order that is
            // not new. For example, a new open order in an external department is printable only
            // if the label-printer check passes.
            tsbPrintOrder.Enabled = printOrderToolStripMenuItem.Enabled = m_CurrentOrder.Status == OrderStatuses.Closed | m_CurrentOrder.Status == OrderStatuses.Cancelled
                | LabelPrinterActivated(m_CurrentOrder) | m_CurrentOrder.Department.SpecialType == SpecialTypes.External & !m_CurrentOrder.IsNew;

            // The finally block resets UseCachedAppSettings to false even when switching
            // department throws; the exception then propagates and UpdateSecurity is not reached.
            try
            {
                if (!m_CurrentOrder.IsNew && !m_CurrentOrder.IsDirty && m_CurrentOrder.Status != OrderStatuses.Closed && EDLibrary.DefaultDepartment != null && BOLibrary.CurrentDepartment.ID != EDLibrary.DefaultDepartment.ID)
                {
                    foreach (OrderLine myOrderLine in m_CurrentOrder.Lines)
                    {
                        int myLog = myOrderLine.FakeID;
                    }
                }

                if (m_CurrentOrder.Department.ID != BOLibrary.CurrentDepartment.ID)
                {
                    DBAccess.UseCachedAppSettings = true;
                    // The combo change handlers are detached while LoadCombos and
                    // SetCurrentDepartment change the selections, so those programmatic changes do
                    // not run the user-driven handlers; they are reattached below.
                    cmbCompany.SelectedIndexChanged -= new EventHandler(cmbCompany_SelectedValueChanged);
                    cmbDepartment.SelectedIndexChanged -= new EventHandler(cmbDepartment_SelectedValueChanged);

                    // The company is set before the department so the department belongs to the
                    // selected company when the combos are reloaded.
                    AppLibrary.CurrentCompany = m_CurrentOrder.Department.Company;
                    AppLibrary.CurrentDepartment = m_CurrentOrder.Department;

                    LoadCombos();

                    SetCurrentDepartment();

                    // The active editor may be absent, so it is checked before its object is
                    // refreshed for the new department and again before it is focused.
                    if (EDLibrary.EditedOrdersCollections.GetActiveOrderEditor != null)
                        EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl.RefreshObjectOnNewDepartment();

                    cmbCompany.SelectedIndexChanged += new EventHandler(cmbCompany_SelectedValueChanged);
                    cmbDepartment.SelectedIndexChanged += new EventHandler(cmbDepartment_SelectedValueChanged);

                    // Shows the department change in the status bar for 5000 ms via the message
                    // timer.
                    EditedOrdersCollections_ShowMessage(this, new MessageEventArgs(TelreTia.Properties.Resources.YourCurrentDepartmentChanged, 5000));
                    if (EDLibrary.EditedOrdersCollections.GetActiveOrderEditor != null)
                        EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl.Focus();
                }
            }
            finally
            {
                DBAccess.UseCachedAppSettings = false;
            }

            // Permissions are recomputed after any department switch.
            UpdateSecurity();
        }

        /// <summary>
        /// Runs after an order is finished. In order, it produces ticket output unless suppressed,
        /// prints shipping notes and invoices, ends the remote weighing and closes editors. It then
        /// resets the department, checks delivery triggers, saves a PDF receipt, sets up reports,
        /// syncs, validates periodically and sends the cash transaction. Some steps read
        /// m_CurrentOrder and others cast the sender, so both are expected to be the finished
        /// order.
        /// </summary>
        private void EditedOrdersCollections_ActiveOrderFinished(object sender, EventArgs e)
        {
            // Output is skipped when either flag is set. m_NoPrint is true only while
            // finishOrderNoPrintToolStripMenuItem_Click is running.
            if (!m_NoPrint & !m_ShiftPressed)
            {
                // Tickets are produced when the client, supplier or haulier wants tickets and the
                // order lines want them too.
                if ((m_CurrentOrder.Client.PrintTicket | m_CurrentOrder.Supplier.PrintTicket | m_CurrentOrder.Haulier.PrintTicket) & m_CurrentOrder.Lines.PrintTicket)
                {
                    AppSetting myPrintMethod = SetLibrary.GetAppSetting(AppSettingsItems.PrintMethod);
                    // A PrintMethod value of 1, or the global email-receipt flag, routes output
                    // through the print-and-email handler.
                    if (Convert.ToInt32(myPrintMethod.Value) == 1 | EDLibrary.SendReceiptByEmail)
                        tsbPrintOrderAndSendEmail_Click(null, null);

                    AppSetting sendSMS;
                    if (m_CurrentOrder != null && m_CurrentOrder.HasMedia)
                    {
                        // The scheduled-mail setting is read for the current department. When
                        // mailing is not scheduled, media is output immediately, with the print
                        // and email flags each combining the global setting and the order's own
                        // PrintMedia.
                        bool isScheduled = Convert.ToBoolean(TelreTia.Common.BusinessObjects.DBAccess.GetAppSetting("SendMailScheduled", false, null, BOLibrary.CurrentDepartment, null).Value);

                        if (!isScheduled)
                            PrintOrderInStimulSoftFormat(m_CurrentOrder, EDLibrary.PrintMedia | m_CurrentOrder.PrintMedia, EDLibrary.SendMediaByEmail | m_CurrentOrder.PrintMedia, "media");
                    }

                    // The SMS setting is read for the order's department, not the current one.
                    sendSMS = TelreTia.Common.BusinessObjects.DBAccess.GetAppSetting("SendSMS", false, null, m_CurrentOrder.Department, null);
                    if (m_CurrentOrder != null && Convert.ToBoolean(sendSMS.Value))
                        sendReceiptBySMSToolStripMenuItem_Click(null, null);
                }
            }

            // Failures in shipping-note and invoice printing are swallowed so the remaining finish
            // steps still run.
            try
            {
                if (EDLibrary.ShippingNotesPrinterActivated)
                    PrintShippingNotes(m_CurrentOrder);
                if (EDLibrary.InvoicePrinterActivated)
                    PrintInvoice(m_CurrentOrder);
            }
            catch { }
            
            try
            {
                // The remote end-weighing runs for every export type except Export. If the order's
                // external order exists, it is marked Done or Failed from the result and written
                // back; the user is warned only in Import mode. Any exception here is swallowed.
                if (BOLibrary.CurrentDepartment.ExportType != ExportTypes.Export)
                {
                    bool exported = EDLibrary.CurrentRemoteOrder.EndWeighing(sender as Order);
                    if (!(sender as Order).ExternalOrder.IsNew)
                    {
                        (sender as Order).ExternalOrder.Processed = exported ? ProcessStates.Done : ProcessStates.Failed;
                        (sender as Order).ExternalOrder.Write();
                    }
                    if (!exported && BOLibrary.CurrentDepartment.ExportType == ExportTypes.Import)
                        MessageBox.Show(TelreTia.Properties.Resources.WeighingNotExported, "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    RefreshOrderList(0);
                }
            }
            catch (System.Exception)
            {

            }

            // Any open editor showing the order linked to this one is closed as well.
            if (!(sender as Order).LinkedOrder.IsNew)
            {
                for (int i = 0;i < EDLibrary.EditedOrdersCollections.Count;i++)
                {
                    MainOrderEditor myEditor = EDLibrary.EditedOrdersCollections[i];
                    if (myEditor.EditedOrder.ID == (sender as Order).LinkedOrder.ID)
                        myEditor.ContentEditor.Close();
                }
            }

            try
            {
                // Closes the active editor. Errors from this, the department reset or opening a
                // new order are shown in a message box rather than stopping the remaining steps.
                EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.ContentEditor.Close();

                // After finishing an order from another department, the application returns to the
                // default department.
                if (EDLibrary.DefaultDepartment != null && m_CurrentOrder.Department.ID != EDLibrary.DefaultDepartment.ID)
                {
                    SetDefaultDepartment();
                    SetCurrentDepartment();

                    EditedOrdersCollections_ShowMessage(this, new MessageEventArgs(TelreTia.Properties.Resources.YourCurrentDepartmentChanged, 5000));
                }

                // In single-weighing mode a fresh order is opened straight away.
                if (EDLibrary.SingleWeighingInterface)
                    EDLibrary.EditedOrdersCollections.AddNewOrder();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            CheckProductDeliveryTrigger(sender as Order);
            CheckProductGroupDeliveryTrigger(sender as Order);

            // A PDF receipt is saved only for closed orders, and only when both the path and the
            // template are set.
            if ((sender as Order).Status == OrderStatuses.Closed && !String.IsNullOrEmpty(BOLibrary.PDFTicketsPath) && !String.IsNullOrEmpty(BOLibrary.PDFTicketsTemplate))
                EDLibrary.SavePDFReceipt(sender as Order);

            // Auto-run reports are set up when the client is saved and has at least one contact:
            // first for that client, then through the overload with no arguments.
            if ((sender as Order).Status == OrderStatuses.Closed && !(sender as Order).Client.IsNew && (sender as Order).Client.Contacts.Count > 0)
            {
                EDLibrary.SetupAutoRunReport((sender as Order).Client);
                EDLibrary.SetupAutoRunReport();
            }

            if (EDLibrary.TelretiaSyncEnabled)
            {
                iW8.Sync();
            }

            // Orders whose ID is a multiple of 10 (for example 120, but not 121) trigger
            // ValidateApplication; if it returns false, the UI thread's message loop is ended.
            if ((sender as Order).ID % 10 == 0)
                if (!ManagerLibrary.ValidateApplication())
                    Application.ExitThread();

            EDLibrary.SendNewCashTransaction(sender as Order);
        }

        /// <summary>
        /// System.Timers.Timer raises this on a pool thread, so MessageClear and ChangeMessageColor
        /// marshal to the UI thread. Each 500 ms tick toggles the colour and adds the interval. For
        /// a 5000 ms message, elapsed reaches 5500 after 11 toggles, and the 12th tick (about 6 s)
        /// clears the message.
        /// </summary>
        private void m_MessageTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (m_MessageShowTimeTotal < m_MessageShowTimeElapsed)
                MessageClear();
            else
            {
                ChangeMessageColor();
                m_MessageShowTimeElapsed += m_MessageTimer.Interval;
            }
        }

        /// <summary>
        /// Calling this while a message is showing restarts the countdown with the new text and
        /// duration.
        /// </summary>
        private void EditedOrdersCollections_ShowMessage(object sender, MessageEventArgs e)
        {
            m_MessageShowTimeTotal = e.DisplayMiliseconds;
            m_MessageShowTimeElapsed = 0;
            m_MessageTimer.Interval = 500;
            m_MessageTimer.Start();

            tslMessage.Text = e.Message;
        }
        #endregion

        #region Functions

        /// <summary>
        /// Clears the status message, zeroes both counters and stops the timer. When called from
        /// the timer thread, it re-enters itself on the UI thread through Invoke.
        /// </summary>
        private void MessageClear()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    MessageClearCallback d = new MessageClearCallback(MessageClear);
                    this.Invoke(d);
                }
                catch
                {
                    ////Cannot access a disposed object named form
                }
            }
            else
            {
                this.tslMessage.Text = String.Empty;
                m_MessageShowTimeElapsed = m_MessageShowTimeTotal = 0;
                m_MessageTimer.Stop();
            }
        }

        /// <summary>
        /// Alternates the message between red and black; any colour other than red becomes red on
        /// the next tick.
        /// </summary>
        private void ChangeMessageColor()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    ChangeMessageColorCallback d = new ChangeMessageColorCallback(ChangeMessageColor);
                    this.Invoke(d);
                }
                catch
                {
                    ////Cannot access a disposed object named form
                }
            }
            else
                this.tslMessage.ForeColor = tslMessage.ForeColor == Color.Red ? Color.Black : Color.Red;
        }

        #endregion

        #region menu item events

        /// <summary>
        /// Menu items in this region forward to the toolbar button handlers with null sender and
        /// arguments, so both entry points run the same code.
        /// </summary>
        private void showOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbOrders_Click(null, null);
        }

        private void ordersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbAddOrder_Click(null, null);
        }

        private void scalesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_ScalesForm.Show(dockManager);
        }

        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The log viewer docks at the bottom when end-user docking is allowed and floats
            // otherwise.
            m_LogViewer.Show(dockManager, EDLibrary.MainDockManager.AllowEndUserDocking ? DockState.DockBottom : DockState.Float);
        }

        private void bankTerminalLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EventLogViewer frmViewer = new EventLogViewer();
            frmViewer.Filter = "Reconciliation";
            frmViewer.Show(dockManager, DockState.Document);
        }

        private void changesLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangesLogViewer frmViewer = new ChangesLogViewer();
            frmViewer.Show(dockManager, DockState.Document);
        }

        private void unitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each catalogue menu item opens the selector for one Editors value through
            // AppLibrary.ShowSelector.
            AppLibrary.ShowSelector(Editors.UnitEditor);
        }

        private void companiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.CompanyEditor);
        }

        private void priceListsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.PriceListEditor);
        }

        private void vehicleGroupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.TransportGroupEditor);
        }

        private void vehiclesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.TransportEditor);
        }

        private void cardsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.CardEditor);
        }

        private void productsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ProductEditor);
        }

        private void productGroupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ProductGroupEditor);
        }

        private void productTypesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ProductTypeEditor);
        }

        private void clientGroupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ClientGroupEditor);
        }

        private void clientsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ClientEditor);
        }

        private void creditLimitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ClientCreditEditor);
        }

        private void postRegionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.DispatchEditor);
        }

        private void transportZonesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.TransportZoneEditor);
        }

        private void ordersToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.OrderReportEditor);
        }

        private void profilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ProfileEditor);
        }

        private void usersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.UserEditor);
        }

        private void modulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ModuleEditor);
        }

        private void saveOrderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbSaveOrder_Click(null, null);
        }

        private void finishOrderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbCloseOrder_Click(null, null);
        }

        /// <summary>
        /// The finally block clears m_NoPrint even if closing throws, so later closes print
        /// normally. Because EditedOrdersCollections_ActiveOrderFinished reads the flag, output is
        /// suppressed only for a finish that happens while tsbCloseOrder_Click runs.
        /// </summary>
        private void finishOrderNoPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                m_NoPrint = true;
                tsbCloseOrder_Click(null, null);
            }
            finally
            {
                m_NoPrint = false;
            }
        }

        private void unfinishOrderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbOpenOrder_Click(null, null);
        }

        private void printOrderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbPrintOrder_Click(null, null);
        }

        private void printAndOrderSendEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbPrintOrderAndSendEmail_Click(null, null);
        }

        private void saveAllOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbSaveAllOrders_Click(null, null);
        }

        private void closeAllOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbCloseAll_Click(null, null);
        }

        private void currentCompanyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cmbCompany.Focus();
        }

        private void currentDepartmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cmbDepartment.Focus();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbExit_Click(null, null);
        }

        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without any Settings permission the menu item does nothing.
            if (EDLibrary.GetPermission(Editors.Settings) != PermStatuses.NONE)
                m_SettingsForm.Show(dockManager, EDLibrary.MainDockManager.AllowEndUserDocking ? DockState.DockRight : DockState.Float);
        }

        private void sqlQueryAnalyserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SqlQueryAnalyzer frmSQLAnalyser = new SqlQueryAnalyzer();
            frmSQLAnalyser.Show(dockManager);
        }

        private void reportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbReports_Click(null, null);
        }

        private void aboToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About frmAboutBox = new About();
            frmAboutBox.ShowDialog();
        }

        private void helpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbHelpContents_Click(null, null);
        }

        #endregion

        private void projectsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ProjectEditor);
        }

        private void storagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.StorageEditor);
        }

        #region Register/Renew

        /// <summary>
        /// If registration is possible, trial mode is turned off and registration is attempted; a
        /// failed registration ends the message loop. Otherwise, if renewal is possible, the user
        /// confirms with the key and end date filled into %1 and %2, and the new end date from
        /// RenewLicense is shown. AppLibrary.RegisterOrRenew runs even if the user answers No, and
        /// errors are shown as warnings.
        /// </summary>
        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ManagerLibrary.LicenseManager.CanRegister)
            {
                ManagerLibrary.LicenseManager.TrialMode = false;

                if (!ManagerLibrary.LicenseManager.Register())
                    Application.ExitThread();

                AppLibrary.RegisterOrRenew();
            }
            else if (ManagerLibrary.LicenseManager.CanRenew)
            {
                try
                {
                    if (MessageBox.Show(TelreTia.Properties.Resources.DoYouWantRenew.Replace("%1", ManagerLibrary.LicenseManager.LicenseKey).Replace("%2", ManagerLibrary.LicenseManager.EndLicenseDate.ToString("dd/MM/yyyy")), "Telretia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        MessageBox.Show(TelreTia.Properties.Resources.LicenseWasRenewed.Replace("%1", ManagerLibrary.LicenseManager.RenewLicense().ToString("dd/MM/yyyy")), "Telretia", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    AppLibrary.RegisterOrRenew();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, TelreTia.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // The menu item stays visible only while registering or renewing is still possible.
            registerToolStripMenuItem.Visible = (ManagerLibrary.LicenseManager.CanRegister | ManagerLibrary.LicenseManager.CanRenew);
        }
        #endregion

        private void tsmOrderWindows_Click(object sender, EventArgs e)
        {
            OrderEditorDockForm frm = new OrderEditorDockForm();
            frm.Show(dockManager, DockState.Document);
        }

        private void reciptDesignerToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The updater is refreshed before it is launched.
                EDLibrary.UpdateUpdater("https://updates.example/Updates");

                string myUpdatesURL = "https://updates.example/Updates/Desktop";
                // The updater receives the quoted executable name with any "vshost." removed, the
                // quoted updates address, the current process ID, the assembly version and
                // "false".
                Process myProcess = Process.Start("TelreTia.Common.Updater.exe", "\"" + AppDomain.CurrentDomain.FriendlyName.Replace("vshost.", String.Empty) + "\" \"" + myUpdatesURL + "\" " + Process.GetCurrentProcess().Id + " " + Assembly.GetExecutingAssembly().GetName().Version + " false");
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString(), TelreTia.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void externalOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ExternalOrderViewer);
        }

        /// <summary>
        /// The toolbar button and externalOrdersToolStripMenuItem open the same external order
        /// viewer.
        /// </summary>
        private void tsbExternalOrders_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ExternalOrderViewer);
        }

        private void connectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TelreTia.Program.ManageConnections();
        }

        private void dataImportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TelreTia.Common.ImportExport.DataImport dataImport = new TelreTia.Common.ImportExport.DataImport();
            dataImport.ShowDialog(this);

            // Application settings are re-applied after the modal import dialog returns.
            AppLibrary.SetApplicationSettings();
        }

        private void dataExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TelreTia.Common.Editors.DataExport dataExport = new TelreTia.Common.Editors.DataExport();
            dataExport.ShowDialog(this);
        }

        private void viewMediaToolStripMenuItem_Click(object sender, EventArgs e)
        { 
            if (m_CurrentOrder == null)
                return;

            try
            {
                OrderMediaViewer frmMedia = new OrderMediaViewer();
                frmMedia.Order = m_CurrentOrder;
                // The media ticket template path comes from the current department's
                // MediaTicketTemplate setting, which defaults to an empty string.
                AppSetting mySetting = DBAccess.GetAppSetting("MediaTicketTemplate", String.Empty, null, BOLibrary.CurrentDepartment, null, null);
                frmMedia.MediaTicketTemplatePath = mySetting.Value;
                frmMedia.Show(EDLibrary.MainDockManager);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void transportRoutesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.TransportRouteEditor);
        }

        private void projectTypesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ProjectTypesEditor);
        }

        private void syncronizeWithCetralDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs the replication tool from the application folder with the arguments "all
                // v". WaitForExit blocks the UI thread until the tool ends, and failures to start
                // it are shown in a message box.
                Process myTelreTiaReplication = Process.Start(AppDomain.CurrentDomain.BaseDirectory + "telretia.common.replication.exe", "all v");
                myTelreTiaReplication.WaitForExit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
