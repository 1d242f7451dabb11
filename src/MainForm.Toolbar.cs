/*
 * Handles the main window's menu and toolbar commands. These commands open selectors and dialogs,
 * save, close and reopen the active order editor, print or email receipts, labels, shipping notes
 * and invoices, start reports and helper programs, and rebuild docked contents from saved layout
 * names. The print and email handlers read the shared m_CurrentOrder and choose a path from the
 * template setting's file extension: names ending in "mrt" go through
 * PrintOrderInStimulSoftFormat, and other names go through PrintOrder, SendEmails and the related
 * methods. The flags m_PrintOneCopy, m_NoPrint and m_ShiftPressed are set or consumed here so that
 * the print and save routines they call can change their behaviour for a single call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.UIControls;
using TelreTia.Common.Editors;
using TelreTia.Common.ImportExport;

namespace TelreTia
{
    public partial class MainForm : Form, IUICustomize
    {
        /// <summary>
        /// Starts primary-data processing for the current remote order, but only when there is one
        /// and its ProcessPrimaryData flag is set. In every other case the click only updates the
        /// status message.
        /// </summary>
        private void tsmSynchronizePrimaryData_Click(object sender, EventArgs e)
        {
            // The start time is taken before the try, so the finally block can report the elapsed
            // time even when processing throws.
            DateTime dtStart = DateTime.Now;

            try
            {
                Cursor = Cursors.WaitCursor;

                if (EDLibrary.CurrentRemoteOrder != null && EDLibrary.CurrentRemoteOrder.ProcessPrimaryData)
                    EDLibrary.CurrentRemoteOrder.StartProcessPrimaryData();
            }
            finally
            {
                // Shows Ready followed by the elapsed seconds in the format "###,##0.0". For
                // example, 1234.56 seconds appears as "(1,234.6 s)" when the current culture
                // groups digits with commas. This runs in the finally block, so the message also
                // appears after a failure.
                EditedOrdersCollections_ShowMessage(this, new TelreTia.Common.Editors.MessageEventArgs(TelreTia.Properties.Resources.Ready + "   (" +
                    DateTime.Now.Subtract(dtStart).TotalSeconds.ToString("###,##0.0") + " s)", 5000));

                // Restores the normal cursor last, whatever happened in the try block.
                Cursor = Cursors.Default;
            }
        }

        private void sendReceiptBySMSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing when no order is current. Otherwise the order goes to SendSMS together
            // with an empty string as the second argument.
            if (m_CurrentOrder != null)
                EDLibrary.SendSMS(m_CurrentOrder, string.Empty);
        }

        private void sendMedialByEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Requires both a current order and HasMedia. The call asks for no printed receipt,
            // asks for an email, and uses the ticket type "media".
            if (m_CurrentOrder != null && m_CurrentOrder.HasMedia)
                PrintOrderInStimulSoftFormat(m_CurrentOrder, false, true, "media");
        }

        private void vehicleTypesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.VehicleTypeList);
        }

        private void changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The confirmation appears only when the dialog returns OK. Cancelling stays silent.
            if (new ChangePassword().ShowDialog() == DialogResult.OK)
                MessageBox.Show(TelreTia.Properties.Resources.YourPasswordHasBeenChanged, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void recalculatePricesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RecalcPricesEx form = new RecalcPricesEx();

            form.ShowDialog();
        }

        private void transportFixToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TransportFix form = new TransportFix();

            form.ShowDialog();
        }

        private void CalculateAsphaltPricesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is modal. The current user is assigned before ShowDialog, so the form has
            // it from the moment it opens.
            BitumenPrices form = new BitumenPrices();
            // Assigned here rather than after ShowDialog, which would block until the dialog
            // closes.
            form.User = EDLibrary.CurrentUser;
            form.ShowDialog();
        }

        private void customFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.CustomFields);
        }

        private void inventoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the inventory window as a floating dock window. A saved size from the
            // "SS_Inventory" setting is applied first when one exists.
            InventoryDefinition inventoryDef = new InventoryDefinition();

            try
            {
                AppSetting sett = DBAccess.GetAppSetting("SS_Inventory", string.Empty,
                    null, null, EDLibrary.CurrentUser);

                // A new (unsaved) setting means no size was stored, so the dock manager keeps its
                // current default float size.
                if (!sett.IsNew)
                {
                    // The stored value is expected as "width,height". The numbers are padded by 16
                    // and 39 before use, so "800,600" becomes a float size of 816 x 639.
                    string[] sizes = sett.Value.Split(',');

                    // The size is set on the shared MainDockManager and is not put back
                    // afterwards, so it stays as that manager's default float size after this
                    // call.
                    EDLibrary.MainDockManager.DefaultFloatWindowSize = new Size(Convert.ToInt32(sizes[0]) + 16, Convert.ToInt32(sizes[1]) + 39);
                }
            }
            catch { }

            // Shown even when reading or parsing the size failed, because the empty catch above
            // swallows any error from a missing part, bad number or database call.
            inventoryDef.Show(EDLibrary.MainDockManager, DockState.Float);
        }

        private void toolStrip1_MouseEnter(object sender, EventArgs e)
        {
        }

        private void tsbAddOrder_Click(object sender, EventArgs e)
        {
            // Adds a new order through the shared edited-orders collection, which decides where
            // its editor appears.
            EDLibrary.EditedOrdersCollections.AddNewOrder();
        }

        private void tsbSaveOrder_Click(object sender, EventArgs e)
        {
            // Saves the active order editor and then decides whether to close it. In
            // single-weighing mode it also closes the hosting form and opens a fresh order.
            try
            {
                MainOrderEditor editor = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor;

                if (editor != null)
                {
                    // A failed save returns immediately. This skips both the close and the new
                    // order that single-weighing mode would otherwise add.
                    if (!editor.EditorControl.SaveObject())
                        return;

                    // A weighted order is closed after saving. Other statuses stay open, except
                    // that single-weighing mode closes the editor's form when it has one.
                    if (editor.EditedOrder.Status == OrderStatuses.Weighted)
                        editor.EditorControl.CloseOrder();
                    else
                    {
                        if (EDLibrary.SingleWeighingInterface && editor.EditorControl.FindForm() != null)
                            editor.EditorControl.FindForm().Close();
                    }
                }

                // Runs even when no editor was active, so in single-weighing mode a click with
                // nothing open still creates a new order.
                if (EDLibrary.SingleWeighingInterface)
                    EDLibrary.EditedOrdersCollections.AddNewOrder();
            }
            catch (Exception ex)
            {
                // Shows the full exception text, including the stack trace, rather than only the
                // message.
                MessageBox.Show(ex.ToString(), "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tsbCloseAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Order editors are closed through the collection first. The loop below then
                // closes the remaining document windows.
                EDLibrary.EditedOrdersCollections.CloseAll();

                // Walks the contents backwards, because closing a form can remove it from Contents
                // and shift the later indexes.
                for (int i = dockManager.Contents.Count - 1; i >= 0; i--)
                {
                    Content content = dockManager.Contents[i] as Content;

                    // Only windows in the Document dock state are closed. Order editor forms are
                    // skipped because CloseAll already handled them.
                    if (content.VisibleState == DockState.Document && !(content is OrderEditorForm))
                        ((Form)content).Close();
                }

                // Leaves the weighings list open as the starting view. Single-weighing mode also
                // gets a new blank order.
                AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.WeighingsList);

                if (EDLibrary.SingleWeighingInterface)
                    EDLibrary.EditedOrdersCollections.AddNewOrder();
            }
            catch (Exception ex)
            {
                // Only the exception message is shown here, unlike the save handler, which shows
                // the whole exception text.
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tsbCloseOrder_Click(object sender, EventArgs e)
        {
            MainOrderEditor editor = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor;

            // Does nothing when no order editor is active.
            if (editor != null)
                editor.EditorControl.CloseOrder();
        }

        private void tsbOpenOrder_Click(object sender, EventArgs e)
        {
            MainOrderEditor editor = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor;

            if (editor != null)
            {
                // A remote order can refuse editing of this order, and then a warning replaces the
                // reopen. With no remote order set, the order is always reopened.
                if (EDLibrary.CurrentRemoteOrder != null && !EDLibrary.CurrentRemoteOrder.CanEditWeighing(editor.EditorControl.EditedObject as Order))
                {
                    MessageBox.Show(TelreTia.Properties.Resources.OrderAlreadyExported, "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                    editor.EditorControl.UnCloseOrder();
            }
        }

        private void tsbPrintOrder_Click(object sender, EventArgs e)
        {
            // Prints the current order once. Closed orders get a receipt. Active, Last, Incomplete
            // and WeightedFromTerminal orders get a label when a label printer is activated and a
            // receipt otherwise. Any other status prints nothing.
            if (m_CurrentOrder == null)
                return;

            bool stimulSoft = false;
            AppSetting ticketTemplate = AppLibrary.TemplateFileName;

            // The check is case-sensitive and looks only at the end of the name, so "ticket.mrt"
            // selects the template path while "ticket.MRT" uses PrintOrder.
            if (ticketTemplate.Value.EndsWith("mrt"))
                stimulSoft = true;

            try
            {
                // The flag is set for the duration of the print calls and cleared in the finally
                // block, so only this print runs in one-copy mode.
                m_PrintOneCopy = true;

                switch (m_CurrentOrder.Status)
                {
                    case OrderStatuses.Closed:
                        if (stimulSoft)
                            PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "recipt");
                        else
                            PrintOrder(m_CurrentOrder, false);
                        break;
                    case OrderStatuses.Active:
                    case OrderStatuses.Last:
                    case OrderStatuses.Incomplete:
                    case OrderStatuses.WeightedFromTerminal:
                        // With a label printer activated, open orders get a label instead of a
                        // receipt.
                        if (EDLibrary.LabelPrinterActivated)
                        {
                            PrintLabel(m_CurrentOrder);
                        }
                        else
                        {
                            if (stimulSoft)
                                PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "recipt");
                            else
                                PrintOrder(m_CurrentOrder, false);
                        }
                        break;
                }
            }
            finally
            {
                m_PrintOneCopy = false;
            }
        }

        private void tsbPrintOrderAndSendEmail_Click(object sender, EventArgs e)
        {
            // Like the print handler, but closed orders may also be emailed at once or queued for
            // scheduled sending. This handler does not touch m_PrintOneCopy.
            if (m_CurrentOrder == null)
                return;

            bool stimulSoft = false;
            AppSetting ticketTemplate = AppLibrary.TemplateFileName;

            if (ticketTemplate.Value.EndsWith("mrt"))
                stimulSoft = true;

            switch (m_CurrentOrder.Status)
            {
                case OrderStatuses.Closed:
                    // The scheduled-mail switch is read for the current department, while the
                    // send-to-customer switch is read for the order's own department.
                    bool isScheduled = Convert.ToBoolean(DBAccess.GetAppSetting("SendMailScheduled", false,
                        null, BOLibrary.CurrentDepartment, null).Value);

                    bool sendMailToCustomer = Convert.ToBoolean(DBAccess.GetAppSetting("SendMail", false,
                        null, m_CurrentOrder.Department, null).Value);

                    // When scheduled sending is on, the order is queued here, and the immediate
                    // email below is suppressed.
                    if (isScheduled)
                        EDLibrary.SetupSendEmailScheduled(m_CurrentOrder);

                    if (stimulSoft)
                    {
                        // A receipt is printed only when the NoReceiptCopies setting equals 1. An
                        // immediate email is requested only when SendMail is on and scheduling is
                        // off. For example, SendMail=true with Scheduled=false prints and emails,
                        // while Scheduled=true only queues the email.
                        PrintOrderInStimulSoftFormat(m_CurrentOrder, Convert.ToInt32(TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.NoReceiptCopies).Value) == 1,
                            (sendMailToCustomer == true && isScheduled == false), "receipt");
                    }
                    else
                    {
                        // The order is reloaded before PrintOrder, which receives !isScheduled, so
                        // the non-template path also skips the immediate email when scheduled.
                        m_CurrentOrder.Reload();
                        PrintOrder(m_CurrentOrder, !isScheduled);
                    }
                    break;
                case OrderStatuses.Active:
                case OrderStatuses.Last:
                case OrderStatuses.Incomplete:
                case OrderStatuses.WeightedFromTerminal:
                    // Open orders are handled exactly as in the print-only handler: a label when a
                    // label printer is activated, otherwise a printed receipt with no email.
                    if (EDLibrary.LabelPrinterActivated)
                    {
                        PrintLabel(m_CurrentOrder);
                    }
                    else
                    {
                        if (stimulSoft)
                            PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "recipt");
                        else
                            PrintOrder(m_CurrentOrder, false);
                    }
                    break;
            }
        }

        private void sendReceiptByEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Emails the receipt of a closed order. When Shift was held, the user first types an
            // address, and the send goes there instead of the default address argument.
            try
            {
                if (m_CurrentOrder == null)
                    return;

                string mailTo = string.Empty;

                if (m_ShiftPressed)
                {
                    // The Shift flag is cleared before the dialog opens, so a later click without
                    // Shift goes back to the default address even if this one is cancelled.
                    m_ShiftPressed = false;

                    UserTextInput input = new UserTextInput(TelreTia.Properties.Resources.SendReceiptByEmail, TelreTia.Properties.Resources.PleaseEnterEmailAddress);

                    if (input.ShowDialog() == DialogResult.OK)
                    {
                        System.Text.RegularExpressions.Regex expr = new System.Text.RegularExpressions.Regex(@"^[-!#$%&'*+/0-9=?A-Z^_a-z{|}~](\.?[-!#$%&'*+/0-9=?A-Z^_a-z{|}~])*@[a-zA-Z](-?[a-zA-Z0-9])*(\.[a-zA-Z](-?[a-zA-Z0-9])*)+$");
                        if (expr.IsMatch(input.UserInput))
                            mailTo = input.UserInput;
                        else
                        {
                            MessageBox.Show(TelreTia.Properties.Resources.InvalidInput, TelreTia.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // An invalid address stops here with a warning. Nothing is printed or
                            // sent.
                            return;
                        }
                    }
                    else
                        return;
                }

                bool stimulSoft = false;
                AppSetting ticketTemplate = AppLibrary.TemplateFileName;

                if (ticketTemplate.Value.EndsWith("mrt"))
                    stimulSoft = true;

                // Only closed orders are sent. For other statuses the handler ends without a
                // message.
                if (m_CurrentOrder.Status == OrderStatuses.Closed)
                {
                    if (stimulSoft)
                        PrintOrderInStimulSoftFormat(m_CurrentOrder, false, true, "receipt", mailTo);
                    else
                        SendEmails(m_CurrentOrder, mailTo);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tsbReports_Click(object sender, EventArgs e)
        {
            // Requires the Reports permission to be Allow; otherwise the click does nothing. The
            // button's Name decides between the built-in report viewer and the web reports page.
            try
            {
                Cursor = Cursors.WaitCursor;

                if (EDLibrary.GetPermission(Editors.Reports) == Permissions.Allow)
                {
                    ToolStripItem item = (ToolStripItem)sender;

                    // A null sender, as when the handler is called from code, is treated as the
                    // tsbReports button, so it opens the built-in viewer.
                    if (item == null)
                    {
                        item = new ToolStripMenuItem();
                        item.Name = "tsbReports";
                    }

                    // Names other than the two cases fall through the switch without any action.
                    switch (item.Name)
                    {
                        case "tsbReports":

                            ReportsViewer rv = new ReportsViewer();

                            // System reports are hidden in this viewer, and it opens at a fixed
                            // size of 1032 x 775.
                            rv.ShowSystemReports = false;
                            rv.Size = new System.Drawing.Size(1032, 775);
                            rv.Show();

                            break;
                        case "tsbWebReports":

                            // An empty ReportsURL gives a warning instead of launching anything.
                            if (AppLibrary.ReportsURL.Length != 0)
                            {
                                System.Diagnostics.Process p = new System.Diagnostics.Process();
                                System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo("IExplore.exe");
                                pi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;

                                // The user name is URL-escaped and a null name becomes empty, so a
                                // name such as "a b" is sent as "?user=a%20b".
                                pi.Arguments = AppLibrary.ReportsURL + "?user=" + Uri.EscapeDataString(EDLibrary.CurrentUser.Name ?? string.Empty);

                                p.StartInfo = pi;
                                p.Start();
                            }
                            else
                            {
                                MessageBox.Show(TelreTia.Properties.Resources.PleaseCheckReportsURLSettings, "Weighing System",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a failed browser launch, is shown with the full exception
                // text. The finally block then restores the cursor.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void tsbSaveAllOrders_Click(object sender, EventArgs e)
        {
            // Saves every order currently open in the edited-orders collection.
            EDLibrary.EditedOrdersCollections.SaveAll();
        }

        private void tsbShowCards_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Cards);
        }

        private void tsbShowClients_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.ClientsList);
        }

        private void tsbShowProducts_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.ProductsList);
        }

        private void tsbShowVehicles_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.VehiclesList);
        }

        private void tsbOrders_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.WeighingsList);
        }

        private void tsbExit_Click(object sender, EventArgs e)
        {
            try
            {
                // If Application.Exit throws, the handler falls back to ending only the current
                // thread's message loop.
                Application.Exit();
            }
            catch (Exception)
            {
                Application.ExitThread();
            }
        }

        private void tsbHelpContents_Click(object sender, EventArgs e)
        {
            // The help browser is docked into this form's dockManager. The third argument is empty
            // here, while the receipt help passes "Recipt".
            Browser helpForm = new Browser(TelreTia.Properties.Resources.ICOHelp, "Help", string.Empty);
            helpForm.Show(dockManager);
        }

        private void reciptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Browser helpForm = new Browser(TelreTia.Properties.Resources.ICOHelp, "Recipt", "Recipt");
            helpForm.Show(dockManager);
        }

        private void saveOrderNoPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the normal save handler with printing suppressed. The save handler receives
            // null sender and args.
            try
            {
                m_NoPrint = true;
                saveOrderToolStripMenuItem_Click(null, null);
            }
            finally
            {
                // Cleared in the finally block, so a failing save cannot leave later saves
                // unprinted.
                m_NoPrint = false;
            }
        }

        private void tsbShowProjects_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.TransInvoicesList);
        }

        private void storagesToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The same menu entry opens either the inventory window or the storages view,
            // depending on the UseInventory switch.
            if (EDLibrary.UseInventory)
                inventoryToolStripMenuItem_Click(null, null);
            else
                storagesToolStripMenuItem_Click(null, null);
        }

        private void printShippingNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Prints shipping notes for closed orders only. The template setting is read for this
            // computer's name, so each workstation can have its own template.
            if (m_CurrentOrder == null)
                return;

            bool stimulSoft = false;
            AppSetting shippingNotesTemplate = DBAccess.GetAppSetting("ShippingNotesTemplate", string.Empty,
                    null, null, null, TelreTia.Common.AppManagement.ManagerLibrary.ComputerNameInRealEnvironment);

            // As with receipts, a case-sensitive "mrt" ending chooses the template path with the
            // ticket type "shippingNote".
            if (shippingNotesTemplate.Value.EndsWith("mrt"))
                stimulSoft = true;

            switch (m_CurrentOrder.Status)
            {
                case OrderStatuses.Closed:

                    if (stimulSoft)
                        PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "shippingNote");
                    else
                        PrintShippingNotes(m_CurrentOrder);
                    break;
            }
        }

        private void printInvoiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Prints an invoice for closed orders only. The template comes from the per-computer
            // InvoiceTemplate setting, and an "mrt" ending selects the template path with the
            // ticket type "invoice".
            if (m_CurrentOrder == null)
                return;

            bool stimulSoft = false;
            AppSetting invoiceTemplate = DBAccess.GetAppSetting("InvoiceTemplate", string.Empty,
                    null, null, null, TelreTia.Common.AppManagement.ManagerLibrary.ComputerNameInRealEnvironment);

            if (invoiceTemplate.Value.EndsWith("mrt"))
                stimulSoft = true;

            switch (m_CurrentOrder.Status)
            {
                case OrderStatuses.Closed:

                    if (stimulSoft)
                        PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "invoice");
                    else
                        PrintInvoice(m_CurrentOrder);
                    break;
            }
        }

        private void replicationToolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();

            // The helper program is looked up in the application's base directory. Any failure to
            // start it is not handled in this method.
            p.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "telretia.common.replication.exe";
            p.Start();
        }

        private void printReceiptOnTerminalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends the receipt to the terminal printer when an order is current. The order's
            // status is not checked.
            if (m_CurrentOrder != null)
                PrintTerminalReceipt(m_CurrentOrder);
        }

        /// <summary>
        /// Points company- and department-bound selectors at the current company or department
        /// after a switch. Only the direct child controls of each dock content are examined.
        /// </summary>
        private void SetCompanyOnContents()
        {
            foreach (IDockContent content in dockManager.Contents)
            {
                // This direct cast expects every dock content to be a Content and throws on any
                // other type.
                Content c = (Content)content;

                foreach (Control control in c.Controls)
                {
                    if (control is TelreTia.Common.Editors.SelectorControl)
                    {
                        // The selector's old parent type decides the new parent: a Company is
                        // replaced by AppLibrary.CurrentCompany and a Department by
                        // AppLibrary.CurrentDepartment. Each replaced selector then reloads its
                        // list.
                        if (((TelreTia.Common.Editors.SelectorControl)control).ParentObject is Company)
                        {
                            ((TelreTia.Common.Editors.SelectorControl)control).ParentObject = AppLibrary.CurrentCompany;
                            ((TelreTia.Common.Editors.SelectorControl)control).RefreshFindObjects();
                        }
                        else if (((TelreTia.Common.Editors.SelectorControl)control).ParentObject is Department)
                        {
                            ((TelreTia.Common.Editors.SelectorControl)control).ParentObject = AppLibrary.CurrentDepartment;
                            ((TelreTia.Common.Editors.SelectorControl)control).RefreshFindObjects();
                        }
                    }
                }
            }

            // Runs after the selectors are refreshed, followed by reapplying application security
            // for the new context.
            UpdateCameraInStatusBar();
            AppLibrary.SetApplicationSecurity();
        }

        private void DisplayInfoOnStatusBar()
        {
            // The status label shows the user name and the upper-cased computer name, and its
            // tooltip shows the SQL server name.
            tslCurrentUser.Text = TelreTia.Properties.Resources.CurrentUser + ": " + EDLibrary.CurrentUser.Name + " - " + TelreTia.Common.AppManagement.ManagerLibrary.ComputerNameInRealEnvironment.ToUpper();
            tslCurrentUser.ToolTipText = Engine.SQLServerName;
        }

        /// <summary>
        /// Turns a saved layout name back into a dock content when the layout is restored. The
        /// names are compared exactly and case-sensitively, and an unknown name returns null.
        /// </summary>
        private Content GetContentFromPersistString(string persistString)
        {
            // Each selector gets the current company, the current department (only for OrdersView)
            // or no parent at all. Scales, Settings and EventLogViewer return the existing form
            // fields instead of creating new contents.
            if (persistString == "Companies")
                return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.CompaniesList, null, true);
            else
                if (persistString == "Departments")
                    return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.DepartmentsList, AppLibrary.CurrentCompany, true);
                else
                    if (persistString == "PriceLists")
                        return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.PriceLists, AppLibrary.CurrentCompany, true);
                    else
                        if (persistString == "Units")
                            return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.UnitsList, null, true);
                        else
                            if (persistString == "VehicleGroups")
                                return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.VehicleGroupsList, AppLibrary.CurrentCompany, true);
                            else
                                if (persistString == "Vehicles")
                                    return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.VehiclesList, AppLibrary.CurrentCompany, false);
                                else
                                    if (persistString == "CardsView")
                                        return TelreTia.Common.Editors.Selector.ObjectSelector(Editors.Cards, AppLibrary.CurrentCompany, false);
                                    else
                                        if (persistString == "Products")
                                            return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.ProductsList, AppLibrary.CurrentCompany, false);
                                        else
                                            if (persistString == "ProductGroups")
                                                return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.ProductGroupsList, AppLibrary.CurrentCompany, true);
                                            else
                                                if (persistString == "ProductTypes")
                                                    return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.ProductTypesList, AppLibrary.CurrentCompany, true);
                                                else
                                                    if (persistString == "ClientGroups")
                                                        return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.ClientGroupsList, AppLibrary.CurrentCompany, true);
                                                    else
                                                        if (persistString == "Clients")
                                                            return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.ClientsList, AppLibrary.CurrentCompany, false);
                                                        else
                                                            if (persistString == "CreditLimits")
                                                                return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.CreditLimit, AppLibrary.CurrentCompany, true);
                                                            else
                                                                if (persistString == "PostRegions")
                                                                    return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.PostRegions, null, true);
                                                                else
                                                                    if (persistString == "TransportZones")
                                                                        return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.TransportZones, AppLibrary.CurrentCompany, true);
                                                                    else
                                                                        if (persistString == "OrdersView")
                                                                            return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.WeighingsList, AppLibrary.CurrentDepartment, true);
                                                                        else
                                                                            if (persistString == "Profiles")
                                                                                return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.ProfilesList, null, true);
                                                                            else
                                                                                if (persistString == "Modules")
                                                                                    return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.ModulesList, null, true);
                                                                                else
                                                                                    if (persistString == "Users")
                                                                                        return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.UserList, null, true);
                                                                                    else
                                                                                        if (persistString == "Scales")
                                                                                            return m_ScalesForm;
                                                                                        else
                                                                                            if (persistString == "Settings")
                                                                                                return m_SettingsForm;
                                                                                            else
                                                                                                if (persistString == "EventLogViewer")
                                                                                                    return m_LogViewer;
                                                                                                else
                                                                                                    if (persistString == "StoragesView")
                                                                                                        return TelreTia.Common.Editors.Selector.ObjectSelector(Editors.StoragesList, null, true);
                                                                                                    else
                                                                                                        if (persistString == "ExternalOrders")
                                                                                                            return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.RemoteOrdersList, null, true);
                                                                                                        else
                                                                                                            if (persistString == "TransportRoutes")
                                                                                                                return TelreTia.Common.Editors.Selector.ObjectSelector(TelreTia.Common.Editors.Editors.TransportRouteList, AppLibrary.CurrentCompany, true);
            else
                return null;
        }

        private void PrintOrderInStimulSoftFormat(Order order, bool printReceipt, bool sendEmail, string ticketType)
        {
            // Forwards an empty string as the address argument, the same value the email handler
            // passes when Shift was not held.
            PrintOrderInStimulSoftFormat(order, printReceipt, sendEmail, ticketType, string.Empty);
        }
    }
}
