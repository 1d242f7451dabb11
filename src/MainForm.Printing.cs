/*
 * Prints, previews and emails order documents such as receipts, invoices, shipping notes, labels,
 * media tickets and declarations, and warns about products that hit a delivery trigger. Each print
 * path reads its template, printer and copy count from app settings, keyed either by the machine
 * name or by the order's department, then hands the order to a report viewer, to OrderPrint, or to
 * the connected socket clients. The m_ShiftPressed flag switches a call from printing to an
 * on-screen preview docked in the main dock manager, and every path that reads it clears it before
 * leaving. When the cash register is in use, receipt printing is gated by the order's cash
 * register transaction, and a receipt is registered after printing.
 */
#region Usings

using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using TelreTia.Common.Settings;
using Resources = TelreTia.Properties.Resources;

#endregion

namespace TelreTia
{
    public partial class MainForm : Form, IUICustomize
    {

        #region Private functions

        /// <summary>
        /// Builds an OrderTicketViewer for one order, with settings picked by ticketType, then
        /// previews it (shift pressed) or prints and/or emails it directly. For example, "invoice"
        /// reads InvoiceTemplate, InvoicePrinterName and InvoiceCopies for this machine, while
        /// "media" reads its three settings for the order's department.
        /// </summary>
        private void PrintOrderInStimulSoftFormat(Order order, bool printReceipt, bool sendEmail, string ticketType, string emailAddress = null)
        {
            // With neither printing nor email requested there is nothing to do, so the cursor and
            // the shift flag are left untouched.
            if (!printReceipt & !sendEmail)
                return;

            // Only receipt types are gated by the cash register; invoices, shipping notes and the
            // others skip this check.
            if ((ticketType == "receipt" || ticketType == "recipt") && printReceipt)
            {
                // The gate applies only when the current order is paid, the cash register is
                // enabled and this machine has a CashRegisterKeys row with a value; the machine
                // name has each quote doubled so it can sit inside the SQL string literal.
                if ((m_CurrentOrder.Payment) && (BOLibrary.UseCashRegister) && (DBAccess.Exists("AppSettings", "Name = 'CashRegisterKeys' AND NOT ValueEx IS NULL AND MachineID = '" + ManagerLibrary.ComputerNameInRealEnvironment.Replace("'", "''") + "'")))
                    if (!m_CurrentOrder.CashRegisterTransaction(ManagerLibrary.ComputerNameInRealEnvironment).CanPrintReceipt)
                    {
                        // The warning is skipped for a new transaction, but printing is still
                        // refused; the shift flag is cleared so the next print is not a preview.
                        if (!m_CurrentOrder.CashRegisterTransaction(ManagerLibrary.ComputerNameInRealEnvironment).IsNew)
                            MessageBox.Show(Resources.PrintingReceiptNotAllowd, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        m_ShiftPressed = false;
                        return;
                    }
            }

            try
            {
                Cursor = Cursors.WaitCursor;

                // See if we are Media editor
                foreach (IDockContent dc in EDLibrary.MainDockManager.Contents)
                {
                    Content edBase = (Content)dc;
                    if (edBase.Name == "OrderMediaViewer" && edBase.IsActivated)
                    {
                        //If this is the active Editor, then call the Editor's PrintMedia method.
                        (edBase as OrderMediaViewer).PrintMedia(null, null);
                        return;
                    }
                }

                // The order's department is made current while the settings are read and the
                // previous one is put back afterwards, so AppLibrary values are read with the
                // order's department current.
                Department currentDep = BOLibrary.CurrentDepartment;
                BOLibrary.CurrentDepartment = order.Department;
                AppSetting templateFile, printer, copies;
                switch (ticketType)
                {
                    // "recipt" and the default branch read the same three AppLibrary settings, so
                    // "receipt" ends up with the same template, printer and copies.
                    case  "recipt":
                        // dont have perhaps to save for every department
                        templateFile = AppLibrary.TemplateFileName;
                        printer = AppLibrary.PrinterName;
                        copies = AppLibrary.TicketCopies;
                        break;
                    case "invoice":
                        templateFile = DBAccess.GetAppSetting("InvoiceTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        printer = DBAccess.GetAppSetting("InvoicePrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        copies = DBAccess.GetAppSetting("InvoiceCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        break;
                    case "shippingNote":
                        templateFile = DBAccess.GetAppSetting("ShippingNotesTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        printer = DBAccess.GetAppSetting("ShippingNotesPrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        copies = DBAccess.GetAppSetting("ShippingNotesCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        break;
                    case "dmrecipt":
                        templateFile = SetLibrary.GetAppSetting(AppSettingsItems.DMTicketTemplate);
                        printer = SetLibrary.GetAppSetting(AppSettingsItems.DMTicketPrinterName);
                        copies = DBAccess.GetAppSetting("DMTicketCopies", 1, null, order.Department, null);
                        break;
                    case "media":
                        templateFile = DBAccess.GetAppSetting("MediaTicketTemplate", string.Empty, null, order.Department, null);
                        printer = DBAccess.GetAppSetting("MediaPrinterName", string.Empty, null, order.Department, null);
                        copies = DBAccess.GetAppSetting("MediaCopies", 1, null, order.Department, null);
                        break;
                    case "hwdeclaration":
                        templateFile = DBAccess.GetAppSetting("HWDeclarationTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        printer = DBAccess.GetAppSetting("HWDeclarationPrinter", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        copies = DBAccess.GetAppSetting("HWDeclarationCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        break;
                    default:
                        templateFile = AppLibrary.TemplateFileName;
                        printer = AppLibrary.PrinterName;
                        copies = AppLibrary.TicketCopies;
                        break;
                }
                BOLibrary.CurrentDepartment = currentDep;

                OrderTicketViewer orderTicketViewer = null;
                // With shift pressed the viewer is built for on-screen use; otherwise it is built
                // with true and driven by ShowReport and Close below.
                if (m_ShiftPressed)
                    orderTicketViewer = new OrderTicketViewer();
                else
                    orderTicketViewer = new OrderTicketViewer(true);

                orderTicketViewer.Order = order;
                orderTicketViewer.Printer = printer.Value;
                orderTicketViewer.ShiftPressed = m_ShiftPressed;
                orderTicketViewer.MustSendEmails = sendEmail;
                orderTicketViewer.EmailAddress = emailAddress;
                orderTicketViewer.MustPrint = printReceipt;
                orderTicketViewer.IsMediaReport = ticketType == "media";
                orderTicketViewer.TicketTemplatePath = templateFile.Value;
                // m_PrintOneCopy overrides the configured count; a copies value that is not a
                // number or does not fit in a short makes Convert throw, which lands in the catch
                // below.
                orderTicketViewer.Copies = m_PrintOneCopy ? (short) 1 : Convert.ToInt16(copies.Value);
                orderTicketViewer.Icon = TelreTia.Properties.Resources.note_view;
                orderTicketViewer.Text = orderTicketViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;

                // PDF export is switched on only when the current company has both a nonzero
                // iW8_CompanyId and a nonzero iW8_LocationId.
                if (BOLibrary.CurrentCompany.iW8_CompanyId != 0 && BOLibrary.CurrentCompany.iW8_LocationId != 0)
                {
                    orderTicketViewer.ExportPDF = true;
                }

                if (m_ShiftPressed)
                    orderTicketViewer.Show(EDLibrary.MainDockManager);
                else
                    orderTicketViewer.ShowReport();

                // The receipt is registered after the report has run, and here "dmrecipt" counts
                // as a receipt too; the check uses the passed order.
                if ((ticketType == "receipt" || ticketType == "recipt" || ticketType == "dmrecipt") && printReceipt)
                {
                    if ((order.Payment) && (BOLibrary.UseCashRegister) && (DBAccess.Exists("AppSettings", "Name = 'CashRegisterKeys' AND NOT ValueEx IS NULL AND MachineID = '" + ManagerLibrary.ComputerNameInRealEnvironment.Replace("'", "''") + "'")))
                        order.CashRegisterTransaction(ManagerLibrary.ComputerNameInRealEnvironment).RegisterReceipt();
                }

                // Only the non-preview viewer is closed; a previewed viewer stays open as a docked
                // tab.
                if (!m_ShiftPressed)
                {
                    orderTicketViewer.Close();
                }

                if (m_ShiftPressed)
                {
                    m_ShiftPressed = false;
                    return;
                }

                m_ShiftPressed = false;
                sendEmail = false;
            }
            catch (Exception ex)
            {
                // Any failure while reading settings or producing the report is shown as an error
                // box, and the cursor is reset in finally.
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Prints the order's ticket by the older path, sending it to terminal clients when the
        /// printer setting is a GUID and printing locally otherwise. It can be called from any
        /// thread.
        /// </summary>
        private void PrintOrder(Order order, bool b_SendEmail)
        {
            // From a non-UI thread the call is re-entered on the form's thread through Invoke; any
            // exception raised there is swallowed.
            if (InvokeRequired)
            {
                try
                {
                    PrintOrderCallback d = new PrintOrderCallback(PrintOrder);
                    Invoke(d, new object[] { order, b_SendEmail });
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    // Same cash register gate as for receipts in PrintOrderInStimulSoftFormat: the
                    // transaction must allow printing, and a warning appears only when it is not
                    // new.
                    if ((m_CurrentOrder.Payment) && (BOLibrary.UseCashRegister) && (DBAccess.Exists("AppSettings", "Name = 'CashRegisterKeys' AND NOT ValueEx IS NULL AND MachineID = '" + ManagerLibrary.ComputerNameInRealEnvironment.Replace("'", "''") + "'")))
                        if (!order.CashRegisterTransaction(ManagerLibrary.ComputerNameInRealEnvironment).CanPrintReceipt)
                        {
                            if (!m_CurrentOrder.CashRegisterTransaction(ManagerLibrary.ComputerNameInRealEnvironment).IsNew)
                                MessageBox.Show(Resources.PrintingReceiptNotAllowd, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            m_ShiftPressed = false;
                            return;
                        }

                    Cursor = Cursors.WaitCursor;

                    // See if we are Media editor
                    foreach (IDockContent dc in EDLibrary.MainDockManager.Contents)
                    {
                        Content edBase = (Content)dc;
                        if (edBase.Name == "OrderMediaViewer" && edBase.IsActivated)
                        {
                            //If this is the active Editor, then call the Editor's PrintMedia method.
                            (edBase as OrderMediaViewer).PrintMedia(null, null);
                            return;
                        }
                    }

                    // The order's department is made current only while the three AppLibrary
                    // settings are read.
                    Department currentDep = BOLibrary.CurrentDepartment;
                    BOLibrary.CurrentDepartment = order.Department;
                    // dont have perhaps to save for every department
                    AppSetting templateFile = AppLibrary.TemplateFileName;
                    AppSetting printer = AppLibrary.PrinterName;
                    AppSetting copies = AppLibrary.TicketCopies;
                    BOLibrary.CurrentDepartment = currentDep;

                    // The loop count is the configured number of copies, or 1 when m_PrintOneCopy
                    // is set; a count of 0 or less sends nothing.
                    int iNoCopies = m_PrintOneCopy ? 1 : Convert.ToInt32(copies.Value);

                    for (int iPrintLoop = 1; iPrintLoop <= iNoCopies; iPrintLoop++)
					{
						try
						{
                            // new Guid throws FormatException when the printer value is not a
                            // GUID, so an ordinary printer name always goes to the catch branch
                            // and is printed locally.
                            Guid g = new Guid(printer.Value);
                            foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
							{
                                // Each connected socket client gets the printer value, the order's
                                // string form and the PrintOrderToTerminal command, separated by
                                // "|" and ended by ManagerLibrary.EOF, with a 10 ms pause between
                                // clients.
                                socketClient.Send(printer.Value + "|" + order + "|PrintOrderToTerminal" + ManagerLibrary.EOF);
                                Thread.Sleep(10);
                            }
						}
						catch (Exception)
						{
                            // Without shift, each copy is printed on its own background thread so
                            // the UI is not blocked; for example, a copy count of "3" and a
                            // printer name starts three threads that each print once.
                            if (!m_ShiftPressed)
						    {
                                ParameterizedThreadStart pts = new ParameterizedThreadStart(PrintOrderNewThread);
                                Thread printThread = new Thread(pts);
                                // The list order (order, template path, printer) must match the
                                // indexes read back in PrintOrderNewThread.
                                ArrayList arr = new ArrayList();
                                arr.Add(order);
                                arr.Add(templateFile.Value);
                                arr.Add(printer.Value);
                                printThread.Name = "Print Order Thread";
                                printThread.Start(arr);
							}
                            else if (m_ShiftPressed)
                            {
                                // With shift, the preview text is shown once in a docked
                                // OrderReceiptViewer, and break ends the copy loop so only one
                                // preview opens.
                                OrderPrint orderPrint = new OrderPrint(order);
                                OrderReceiptViewer receiptViewer = new OrderReceiptViewer();
                                receiptViewer.TextToDisplay = orderPrint.PrintPreviewOrder(templateFile.Value, printer.Value);
                                receiptViewer.Icon = TelreTia.Properties.Resources.note_view;
                                receiptViewer.Text = receiptViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                                receiptViewer.Show(EDLibrary.MainDockManager);
                                break;
                            }
						}
                    }

                    // The receipt is registered once after all copies, whichever branch printed
                    // them.
                    if ((m_CurrentOrder.Payment) && (BOLibrary.UseCashRegister) && (DBAccess.Exists("AppSettings", "Name = 'CashRegisterKeys' AND NOT ValueEx IS NULL AND MachineID = '" + ManagerLibrary.ComputerNameInRealEnvironment.Replace("'", "''") + "'")))
                        m_CurrentOrder.CashRegisterTransaction(ManagerLibrary.ComputerNameInRealEnvironment).RegisterReceipt();

                    // Email goes out only for a real print, not a preview, and it uses the same
                    // template setting as the print.
                    if (b_SendEmail && !m_ShiftPressed)
                        EDLibrary.SendEmailsWithAttchamentFile(order, templateFile, string.Empty);
                    m_ShiftPressed = false;
                }
				catch (Exception ex)
				{
                    MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
                    Cursor = Cursors.Default;
				}

            }
        }

		/// <summary>
		/// Thread entry point for background printing: unpacks the order, template path and printer
		/// from the ArrayList and prints through OrderPrint. It is static, so it reads nothing from
		/// the form.
		/// </summary>
		private static void PrintOrderNewThread(object param)
		{
            try
            {
                ArrayList arr = (ArrayList)param;
                // as yields null when the first element is not an Order, and OrderPrint then
                // receives null.
                Order order = arr[0] as Order;
                string templateFile = Convert.ToString(arr[1]);
                string printer = Convert.ToString(arr[2]);

                OrderPrint orderPrint = new OrderPrint(order);
                orderPrint.PrintOrder(templateFile, printer);
            }
            catch (Exception ex)
            {
                // The error box is shown from this worker thread, not from the form's thread.
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

        /// <summary>
        /// Emails the order using the ticket template setting, but only for orders with the Closed
        /// status; other orders are silently skipped.
        /// </summary>
        private void SendEmails(Order order, string emailAddress)
        {
            try
            {
                if (order.Status == OrderStatuses.Closed)
                {
                    AppSetting templateFile = AppLibrary.TemplateFileName;
                    EDLibrary.SendEmailsWithAttchamentFile(order, templateFile, emailAddress);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Prints the order's label once per configured copy, using settings read for the order's
        /// department.
        /// </summary>
        private void PrintLabel(Order order)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                AppSetting labelPrintStatus = DBAccess.GetAppSetting("LabelPrintStatus", 0, null, order.Department, null);
                AppSetting labelCopies = DBAccess.GetAppSetting("LabelCopies", 1, null, order.Department, null);

                // A status or copy count of "0" turns labels off; with the defaults given here
                // (status 0, copies 1) labels stay off until LabelPrintStatus is set.
                if ((labelPrintStatus.Value != "0") && (labelCopies.Value != "0"))
                {
                    AppSetting labelTemplate = DBAccess.GetAppSetting("LabelTemplate", string.Empty, null, order.Department, null);
                    AppSetting labelPrinter = DBAccess.GetAppSetting("LabelPrinterName", string.Empty, null, order.Department, null);

                    // The copy count is converted again on each pass and a new OrderPrint is made
                    // per copy; for example, "2" gives two prints, and a value that is not a
                    // number throws into the catch.
                    for (int i = 1; i <= Convert.ToInt32(labelCopies.Value); i++)
                    {
                        OrderPrint orderPrint = new OrderPrint(order);
                        orderPrint.PrintOrder(labelTemplate.Value, labelPrinter.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Prints or previews the invoice using this machine's invoice settings. InvoiceCopies only
        /// decides here whether invoices are on; the number of copies printed comes from
        /// PrintOrderInStimulSoftFormat, which reads it again.
        /// </summary>
        private void PrintInvoice(Order order)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                AppSetting invoicePrintStatus = DBAccess.GetAppSetting("InvoicePrintStatus", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                AppSetting invoiceCopies = DBAccess.GetAppSetting("InvoiceCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);

                if ((invoicePrintStatus.Value != "0") && (invoiceCopies.Value != "0"))
                {
                    AppSetting invoiceTemplate = DBAccess.GetAppSetting("InvoiceTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    AppSetting invoicePrinter = DBAccess.GetAppSetting("InvoicePrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);

                    // The loop body runs exactly once.
                    for (int i = 1; i <= 1; i++)
                    {
                        OrderPrint orderPrint = new OrderPrint(order);
                        // The real print passes the form's current order rather than the order
                        // parameter, so the invoice printed is the one for m_CurrentOrder.
                        if (!m_ShiftPressed)
                            PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "invoice");
                        else if (m_ShiftPressed)
                        {
                            // The preview puts OrderPrint's preview text into a docked
                            // OrderMediaViewer, clears the shift flag and returns.
                            OrderMediaViewer mediaViewer = new OrderMediaViewer();
                            mediaViewer.TextToDisplay = orderPrint.PrintPreviewOrder(invoiceTemplate.Value, invoicePrinter.Value);
                            mediaViewer.Icon = TelreTia.Properties.Resources.note_view;
                            mediaViewer.Text = mediaViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                            mediaViewer.Show(EDLibrary.MainDockManager);
                            m_ShiftPressed = false;
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Prints or previews shipping notes using the same pattern and the same machine-level
        /// settings as PrintInvoice, with "shippingNote" as the ticket type and the ShippingNotes
        /// setting names.
        /// </summary>
        private void PrintShippingNotes(Order order)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                AppSetting shippingNotesPrintStatus = DBAccess.GetAppSetting("ShippingNotesPrintStatus", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                AppSetting shippingNotesCopies = DBAccess.GetAppSetting("ShippingNotesCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);

                if ((shippingNotesPrintStatus.Value != "0") && (shippingNotesCopies.Value != "0"))
                {
                    AppSetting shippingNotesTemplate = DBAccess.GetAppSetting("ShippingNotesTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    AppSetting shippingNotesPrinter = DBAccess.GetAppSetting("ShippingNotesPrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    OrderPrint orderPrint = new OrderPrint(order);

                    // The loop body runs exactly once; the OrderPrint built above is used only by
                    // the preview branch.
                    for (int i = 1; i <= 1; i++)
                    {
                        if (!m_ShiftPressed)
                            PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "shippingNote");
                        else if (m_ShiftPressed)
                        {
                            OrderMediaViewer mediaViewer = new OrderMediaViewer();
                            mediaViewer.TextToDisplay = orderPrint.PrintPreviewOrder(shippingNotesTemplate.Value, shippingNotesPrinter.Value);
                            mediaViewer.Icon = TelreTia.Properties.Resources.note_view;
                            mediaViewer.Text = mediaViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                            mediaViewer.Show(EDLibrary.MainDockManager);
                            m_ShiftPressed = false;
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Prints the ticket when the DM print option is active, sending it down one of two paths
        /// chosen by the template setting of the order's department.
        /// </summary>
        private void PrintDeviceManagerRecipt(Order order)
        {
            try
            {
                // New orders and an inactive DM print option produce no output.
                if (!EDLibrary.DMPrintActivated || order.Status == OrderStatuses.New)
                    return;

                Department currentDep = BOLibrary.CurrentDepartment;
                BOLibrary.CurrentDepartment = order.Department;
                AppSetting templateFile = AppLibrary.TemplateFileName;
                AppSetting printer = AppLibrary.PrinterName;
                BOLibrary.CurrentDepartment = currentDep;

                bool stimulSoft = false;

                // A template value ending in "mrt" selects the report path; there the "dmrecipt"
                // settings (DMTicketTemplate, DMTicketPrinterName, DMTicketCopies) are read again,
                // so the template read here only picks the path.
                if (templateFile.Value.EndsWith("mrt"))
                    stimulSoft = true;

                if (stimulSoft)
                    PrintOrderInStimulSoftFormat(order, true, false, "dmrecipt");
                else
                {
                    // Any other template is printed once through OrderPrint with the department's
                    // template and printer.
                    OrderPrint orderPrint = new OrderPrint(order);
                    orderPrint.PrintOrder(templateFile.Value, printer.Value);
                }
            }
			catch(Exception ex)
			{
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
        }

        /// <summary>
        /// Sends the order to every connected socket client for the terminal printer set in
        /// EDLibrary; with no printer GUID configured it does nothing.
        /// </summary>
        private void PrintTerminalReceipt(Order order)
        {
            try
            {
                if (String.IsNullOrEmpty(EDLibrary.TerminalPrinterGUID))
                    return;
                // The Guid is built only to check the format; a value that is not a GUID throws
                // and shows an error box before anything is sent.
                Guid g = new Guid(EDLibrary.TerminalPrinterGUID);
                foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
                {
                    socketClient.Send(EDLibrary.TerminalPrinterGUID + "|" + order + "|PrintOrderToTerminal" + ManagerLibrary.EOF);
                    Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// When the product delivery trigger is on, checks each order line's product usage status
        /// for the order's department and tells the user about products that need checking.
        /// </summary>
        private void CheckProductDeliveryTrigger(Order order)
        {
            try
            {
                if (BOLibrary.UseProductDeliveryTrigger)
                {
                    foreach (OrderLine line in order.Lines)
                    {
                        int result = BOLibrary.GetProductUsesCountStatus(order.Department, line.Product, null);
                        // A status of 1 raises the form's message event, passing 600000 in the
                        // MessageEventArgs; any other positive status shows an info popup, and 0
                        // or less does nothing.
                        if (result > 0)
                        {
                            if(result == 1)
                            {
                                Thread.Sleep(100);
                                EditedOrdersCollections_ShowMessage(this, new MessageEventArgs(Resources.PleaseCheckProduct + " " + line.Product.ToString() + "!", 600000));
                            }
                            else
                            {
                                // The popup is first called with null and then with the new text,
                                // so each flagged line gets its own popup.
                                EDLibrary.DisplayInfoPopup(null);
                                EDLibrary.DisplayInfoPopup(Resources.PleaseCheckProduct + " " + line.Product.ToString() + "!");
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as CheckProductDeliveryTrigger, but checks each line's product group, passing null
        /// for the product, and names the group in the message. Every exception is swallowed, so a
        /// failing check never stops the caller.
        /// </summary>
        private void CheckProductGroupDeliveryTrigger(Order order)
        {
            try
            {
                if (BOLibrary.UseProductGroupDeliveryTrigger)
                {
                    foreach (OrderLine line in order.Lines)
                    {
                        int result = BOLibrary.GetProductUsesCountStatus(order.Department, null, line.Product.ProductGroup);
                        if (result > 0)
                        {
                            if (result == 1)
                            {
                                Thread.Sleep(100);
                                EditedOrdersCollections_ShowMessage(this, new MessageEventArgs(Resources.PleaseCheckProductGroup + " " + line.Product.ProductGroup.ToString() + "!", 600000));
                            }
                            else
                            {
                                EDLibrary.DisplayInfoPopup(null);
                                EDLibrary.DisplayInfoPopup(Resources.PleaseCheckProductGroup + " " + line.Product.ProductGroup.ToString() + "!");
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

    }
}
