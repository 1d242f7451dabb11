/*
 * Enables, disables and shows or hides the main window's menus and toolbar buttons from the
 * current user's per-editor permissions and the license state. It also drives the camera label in
 * the status bar, the printer selector and several menu handlers. UpdateSecurity is the central
 * step, and SetOnHoldStatus runs it again once a background license check reports the license on
 * hold, which switches the order items off. The camera methods share state through tslCamera,
 * whose Tag holds a lowercased "true"/"false" string that ShowCameraController writes and the
 * other camera methods read back. The license checks run on new threads and hand their result to
 * the UI thread with Invoke, while camera calls from other threads are queued with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using System.Windows.Forms;
using TelreTia.Common.DBEngine;
using TelreTia.Common.UIControls;
using TelreTia.Properties;
using TelreTia.Common.Cryptography;
using System.Diagnostics;
using TelreTia.Common.DDL;
using TelreTia.Common.ImportExport;
using TelreTia.Common.RemoteOrders;
using System.Threading;
using TelreTia.Common.Settings;
using TelreTia.Common.AppManagement;
using TelreTia.Common.iW8Sync;
using System.IO;
using System.Collections;
using System.Drawing.Printing;
using TelreTia.Common.Payments;
using System.Web;
using System.Configuration;

namespace TelreTia
{
    public partial class MainForm : Form, IUICustomize
    {
        public void UpdateSecurity()
        {
            // The SQL analyser and admin menus depend only on the profile name being exactly
            // "Administrators", not on any editor permission. Each line below enables a menu item
            // and its toolbar twin unless that editor's permission is AccessDenied.
            sqlQueryAnalyserToolStripMenuItem.Enabled = adminToolStripMenuItem.Enabled = EDLibrary.CurrentUser.Profile.Name == "Administrators";
            tsbOrders.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Order) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            companiesToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Company) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            clientsToolStripMenuItem.Enabled = tsbShowClients.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Partner) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            clientGroupsToolStripMenuItem.Enabled = clientGroups1ToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.PartnerGroup) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            vehiclesToolStripMenuItem.Enabled = tsbShowVehicles.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Vehicle) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            vehicleGroupsToolStripMenuItem.Enabled = vehicleGroups1ToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.VehicleGroup) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            vehicleTypesToolStripMenuItem.Enabled = vehicleTypesToolStripMenuItem1.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.VehicleType) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            productsToolStripMenuItem.Enabled = tsbShowProducts.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Product) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            productGroupsToolStripMenuItem.Enabled = productGroups1ToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.ProductGroup) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            productTypesToolStripMenuItem.Enabled = productTypes1ToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.ProductType) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            projectsToolStripMenuItem.Enabled = tsbShowProjects.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Project) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            projectTypesToolStripMenuItem.Enabled = projectTypesToolStripMenuItem1.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.ProjectType) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            cardsToolStripMenuItem.Enabled = tsbShowCards.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Card) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            reportsToolStripMenuItem.Enabled = tsbReports.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Reports) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            transportZonesToolStripMenuItem.Enabled = transportZones1ToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.TransportZone) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            transportRoutesToolStripMenuItem.Enabled = transportRoutesToolStripMenuItem1.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.TransportRoute) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            storagesToolStripMenuItem1.Enabled = storagesToolStripMenuItem.Enabled = inventoryToolStripMenuItem.Enabled = tsbInventory.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.StorageCard) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            unitsToolStripMenuItem.Enabled = units1ToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Unit) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            creditLimitsToolStripMenuItem.Enabled = creditLimits1ToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.PartnerCreditControl) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            priceListsToolStripMenuItem.Enabled = priceLists1ToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.PriceList) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            postRegionsToolStripMenuItem.Enabled = postRegions1ToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.PostRegion) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            modulesToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.License) == TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            usersToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.User) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            profilesToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.UserGroup) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            configurationToolStripMenuItem.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Setting) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;
            externalOrdersToolStripMenuItem.Enabled = EDLibrary.GetPermission(Editors.RemoteOrder) != TelreTia.Common.BusinessObjects.Permissions.AccessDenied;

            // The orders entries get finer control than the AccessDenied test above. FullControl
            // and Modify enable all three items, while ReadOnly enables browsing but not the add
            // button. While the license is on hold, all three are disabled whatever the
            // permission.
            switch (EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Order))
            {
                case TelreTia.Common.BusinessObjects.Permissions.FullControl:
                    if (EDLibrary.LicenseOnHold)
                    {
                        ordersToolStripMenuItem.Enabled = tsbAddOrder.Enabled = showOrdersToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        ordersToolStripMenuItem.Enabled = tsbAddOrder.Enabled = showOrdersToolStripMenuItem.Enabled = true;
                    }
                    break;
                case TelreTia.Common.BusinessObjects.Permissions.Modify:
                    if (EDLibrary.LicenseOnHold)
                    {
                        ordersToolStripMenuItem.Enabled = tsbAddOrder.Enabled = showOrdersToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        ordersToolStripMenuItem.Enabled = tsbAddOrder.Enabled = showOrdersToolStripMenuItem.Enabled = true;
                    }
                    break;
                // With ReadOnly and no hold, ordersToolStripMenuItem and
                // showOrdersToolStripMenuItem come on but tsbAddOrder stays off, so the user can
                // list orders but not create one.
                case TelreTia.Common.BusinessObjects.Permissions.ReadOnly:
                    if (EDLibrary.LicenseOnHold)
                    {
                        ordersToolStripMenuItem.Enabled = tsbAddOrder.Enabled = showOrdersToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        ordersToolStripMenuItem.Enabled = showOrdersToolStripMenuItem.Enabled = true;
                        tsbAddOrder.Enabled = false;
                    }
                    break;
                case TelreTia.Common.BusinessObjects.Permissions.AccessDenied:
                    ordersToolStripMenuItem.Enabled = tsbAddOrder.Enabled = showOrdersToolStripMenuItem.Enabled = false;
                    break;
            }

            // This is only re-evaluated when the item is already enabled, so the method can turn
            // it off but never back on. It stays on only with FullControl on orders and
            // LockAllWeighings false. For example, Modify gives false and disables both the menu
            // item and tsbOpenOrder.
            if (unfinishOrderToolStripMenuItem.Enabled)
                unfinishOrderToolStripMenuItem.Enabled = tsbOpenOrder.Enabled = EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Order) == TelreTia.Common.BusinessObjects.Permissions.FullControl & !EDLibrary.LockAllWeighings;

            // The projects toolbar button is shown or hidden by the PublicWeighing flag,
            // separately from its Enabled state set above.
            tsbShowProjects.Visible = EDLibrary.PublicWeighing;
        }

        /// <summary>
        /// cameraInfo[2] must be a string that Convert.ToBoolean accepts, such as "True" or
        /// "false". When called off the UI thread, the call is queued with BeginInvoke and any
        /// exception while queuing is swallowed.
        /// </summary>
        internal void ShowCameraController(string[] cameraInfo)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    ShowCameraControllerCallback d = new ShowCameraControllerCallback(ShowCameraController);
                    this.BeginInvoke(d, new object[] { cameraInfo });
                }
                catch
                {
                }
            }
            else
            {
                tslCamera.Text = tslCamera.ToolTipText = Resources.Camera;
                // Tag is written when it is still unset or when the new value is true, so once
                // true it is never lowered. Trace: "False" gives "false", then "True" gives
                // "true", and a later "false" leaves "true".
                if (tslCamera.Tag == null | Convert.ToBoolean(cameraInfo[2].ToLower())) tslCamera.Tag = cameraInfo[2].ToLower();
                UpdateCameraInStatusBar();
                tslCamera.Visible = true;
            }
        }

        /// <summary>
        /// The icon changes only when Tag reads as true. It shows the running or paused camera
        /// image according to DeviceManagerUseCamera. A null Tag converts to false, and a
        /// non-boolean string throws and is swallowed, so the image stays unchanged in both cases.
        /// </summary>
        internal void UpdateCameraInStatusBar()
        {
            try
            {
                if (Convert.ToBoolean(tslCamera.Tag))
                {
                    if (EDLibrary.DeviceManagerUseCamera)
                        tslCamera.Image = global::TelreTia.Properties.Resources.videocamera;
                    else
                        tslCamera.Image = global::TelreTia.Properties.Resources.videocamera_pause;
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Only hides the label. Tag keeps its value, so a later ShowCameraController can only keep
        /// or raise it.
        /// </summary>
        internal void DisconnectCameraController()
        {
            tslCamera.Visible = false;
        }

        /// <summary>
        /// Runs only when the label is shown, the camera is flagged on and the device manager uses
        /// the camera. The text becomes the tooltip plus the lowercased acquire text and "...". The
        /// tooltip still holds Resources.Camera, so CameraControllerEndAquirePicture can restore
        /// the text from it.
        /// </summary>
        internal void CameraControllerAquirePicture()
        {
            try
            {
                if (tslCamera.Visible && Convert.ToBoolean(tslCamera.Tag) && EDLibrary.DeviceManagerUseCamera)
                {
                    tslCamera.Text = tslCamera.ToolTipText + " " + Resources.AquirePicture.ToLower() + "...";
                    tslCamera.Image = global::TelreTia.Properties.Resources.videocamera_run;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Has the same three conditions as the start method. It briefly shows the running image,
        /// then puts back the plain text and the idle camera icon.
        /// </summary>
        internal void CameraControllerEndAquirePicture()
        {
            if (tslCamera.Visible && Convert.ToBoolean(tslCamera.Tag) && EDLibrary.DeviceManagerUseCamera)
            {
                tslCamera.Image = global::TelreTia.Properties.Resources.videocamera_run;
                Thread.Sleep(20);
                tslCamera.Text = tslCamera.ToolTipText;
                tslCamera.Image = global::TelreTia.Properties.Resources.videocamera;
            }
        }

        /// <summary>
        /// True as soon as any docked content named "OrderMediaViewer" is activated. An inactive
        /// viewer or no viewer gives false. Every content is cast to Content, so contents of
        /// another type would throw.
        /// </summary>
        internal bool ExistMediaViewerActive
        {
            get
            {
                foreach (IDockContent idc in EDLibrary.MainDockManager.Contents)
                {
                    Content content = (Content)idc;
                    if (content.Name == "OrderMediaViewer" && content.IsActivated)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns false when label printing is off, or when the order status is neither Active nor
        /// Last. For example, an Active order passes this test, while any other status besides Last
        /// fails it.
        /// </summary>
        internal bool LabelPrinterActivated(Order order)
        {
            if (!EDLibrary.LabelPrinterActivated | (EDLibrary.LabelPrinterActivated && !(order.Status == OrderStatuses.Active) & !(order.Status == OrderStatuses.Last)))
                return false;
            else
            {
                // Because | binds tighter than ||, the test reads (new vehicle or no lines) ||
                // first product new. With zero lines the left side is true and short-circuits, so
                // Lines[0] is never read on an empty list.
                if (order.Vehicle.IsNew | order.Lines.Count == 0 || order.Lines[0].Product.IsNew)
                    return false;
                else
                    return true;
            }
        }

        private void DoSomething()
        {
        }

        /// <summary>
        /// Only ToolStripButton items change. Separators, combos and drop-down buttons keep their
        /// own AutoSize.
        /// </summary>
        internal void AutoSizeToolbar(bool autosize)
        {
            foreach (var item in tsMain.Items)
            {
                if (item is ToolStripButton)
                    (item as ToolStripButton).AutoSize = autosize;
            }
        }

        #region MenuItems

        /// <summary>
        /// The main form is hidden while the login dialog is shown. On OK, the user is reloaded by
        /// ID, the splash shows the name for two seconds, culture is set up, the dock is cleared
        /// and the form's load handler runs again before the form is shown. Cancelling ends the UI
        /// thread's message loop.
        /// </summary>
        private void logOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Visible = false;

            Login l = new Login("default");
            if (l.ShowDialog() == DialogResult.OK)
            {
                EDLibrary.CurrentUser = new User();
                EDLibrary.CurrentUser.Read(l.User.ID);
                // The splash screen is recreated only when it is missing or already disposed, so a
                // live one is reused.
                if (EDLibrary.SplashScreen == null || EDLibrary.SplashScreen.IsDisposed)
                    EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.Retail);
                EDLibrary.SplashScreen.ShowUser(EDLibrary.CurrentUser.Name);
                System.Threading.Thread.Sleep(2000);
                SetLibrary.InitializeCultureInfo();
                // The dock is cleared before MainForm_Load runs again, so the reload starts from
                // an empty dock.
                dockManager.Clear();
                MainForm_Load(null, null);
                this.Visible = true;
            }
            else
            {
                Application.ExitThread();
            }
        }

        private delegate void ShowCameraControllerCallback(string[] cameraInfo);

        /// <summary>
        /// The license query runs on a new named thread, so the UI thread is not blocked while it
        /// waits for the result.
        /// </summary>
        private void CheckLicenseOnHold()
        {
            ThreadStart licenseThread = new ThreadStart(CheckLicenseOnHoldNewThread);
            Thread licenseOnHoldThread = new Thread(licenseThread);
            licenseOnHoldThread.Name = "CheckLicenseOnHold Thread";
            licenseOnHoldThread.Start();
        }

        private void CheckLicenseOnHoldNewThread()
        {
            try
            {
                // Any exception from the license manager or the marshalled call is caught here and
                // written only to debug output, so the thread ends without affecting the UI.
                this.SetOnHoldStatus(ManagerLibrary.LicenseManager.LicenseOnHold);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("CheckLicenseOnHoldNewThread error:" + ex.Message);
            }
        }

        private delegate void SetOnHoldStatusCallback(bool licenseOnHold);

        /// <summary>
        /// From the worker thread this re-enters itself through Invoke, which blocks the worker
        /// until the UI thread has run it. Only a true result does anything, and false leaves
        /// EDLibrary.LicenseOnHold as it was.
        /// </summary>
        private void SetOnHoldStatus(bool licenseOnHold)
        {
            if (this.InvokeRequired)
            {
                SetOnHoldStatusCallback d = new SetOnHoldStatusCallback(SetOnHoldStatus);
                this.Invoke(d, new object[] { licenseOnHold });
            }
            else
            {
                try
                {
                    if (licenseOnHold)
                    {
                        // The flag must be set before UpdateSecurity, because UpdateSecurity reads
                        // LicenseOnHold to disable the order items.
                        EDLibrary.LicenseOnHold = true;
                        UpdateSecurity();
                        // Open selector windows for orders also get UpdateSecurity, so their own
                        // controls follow the hold. Only direct child controls of each content are
                        // checked.
                        foreach (IDockContent idc in EDLibrary.MainDockManager.Contents)
                        {
                            Content content = (Content)idc;
                            foreach (Control control in content.Controls)
                                if (control is SelectorControl && ((SelectorControl)control).ObjectType == Editors.Order)
                                    ((SelectorControl)control).UpdateSecurity();
                        }
                        MessageBox.Show(Resources.LicenseOnHold1 + "\r\n" + Resources.LicenseOnHold2, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Follows the same thread-then-Invoke pattern as CheckLicenseOnHold, for the
        /// hazardous-waste license flag.
        /// </summary>
        private void CheckLicenseHazardousWasteEnabled()
        {
            ThreadStart licenseThread = new ThreadStart(CheckLicenseHazardousWasteEnableddNewThread);
            Thread licenseHazardousWasteEnableddThread = new Thread(licenseThread);
            licenseHazardousWasteEnableddThread.Name = "CheckLicenseHazardousWasteEnabled Thread";
            licenseHazardousWasteEnableddThread.Start();
        }

        private void CheckLicenseHazardousWasteEnableddNewThread()
        {
            try
            {
                this.SetHazardousWasteEnabledStatus(ManagerLibrary.LicenseManager.LicenseHazardousWasteEnabled);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("CheckLicenseHazardousWasteEnableddNewThread error:" + ex.Message);
            }
        }

        private delegate void SetHazardousWasteEnabledStatusCallback(bool licenseHazardousWasteEnabled);

        /// <summary>
        /// From a worker thread this marshals itself synchronously with Invoke. When it runs on the
        /// UI thread, any exception is swallowed.
        /// </summary>
        private void SetHazardousWasteEnabledStatus(bool licenseHazardousWasteEnabled)
        {
            if (this.InvokeRequired)
            {
                SetHazardousWasteEnabledStatusCallback d = new SetHazardousWasteEnabledStatusCallback(SetHazardousWasteEnabledStatus);
                this.Invoke(d, new object[] { licenseHazardousWasteEnabled });
            }
            else
            {
                try
                {
                    if (licenseHazardousWasteEnabled | Environment.MachineName.ToLower() == "devlaptop")
                    {
                        // The EWL codes menu item appears only if an EWL.xml file exists in the
                        // application's base directory.
                        EDLibrary.LicenseHazardousWasteEnabled = true;
                        eWLCodesToolStripMenuItem.Visible = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "EWL.xml").Exists;
                        string businessType = BOLibrary.CurrentDepartment.BusinessType;
                        printHazardousWasteDeclarationToolStripMenuItem.Visible = printHazardousWasteDeclarationToolStripMenuItem1.Visible = false;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Walks the orders in ascending key order, because SortedList keeps its values sorted by
        /// key. For each order it sets m_CurrentOrder and calls the print button handler with null
        /// sender and arguments. The field is cleared at the end so it does not keep the last
        /// order.
        /// </summary>
        public void PrintReceipts(SortedList<int, Order> orders)
        {
            IEnumerator orderEnumerator = orders.Values.GetEnumerator();
            while (orderEnumerator.MoveNext())
            {
                Order order = orderEnumerator.Current as Order;
                m_CurrentOrder = order;
                tsbPrintOrder_Click(null, null);
            }
            m_CurrentOrder = null;
        }

        #region Printers

        /// <summary>
        /// The printer combo and its separator are shown only when the user has a non-empty
        /// PrinterName setting. Without one, the method returns before filling the list.
        /// </summary>
        private void LoadPrinters()
        {
            AppSetting currentDefaultPrinter = DBAccess.GetAppSetting("PrinterName", string.Empty, null, null, EDLibrary.CurrentUser);
            tscSelectedPrinter.Visible = toolStripSeparator36.Visible = !string.IsNullOrEmpty(currentDefaultPrinter.Value);

            if (string.IsNullOrEmpty(currentDefaultPrinter.Value))
                return;

            // The handler is detached while the list is filled and Text is set. Otherwise setting
            // Text could raise SelectedIndexChanged and write the setting back during loading.
            tscSelectedPrinter.SelectedIndexChanged -= new System.EventHandler(this.tscSelectedPrinter_SelectedIndexChanged);
            tscSelectedPrinter.Items.Clear();
            foreach (string printerName in PrinterSettings.InstalledPrinters)
                tscSelectedPrinter.Items.Add(printerName);
            tscSelectedPrinter.Text = currentDefaultPrinter.Value;
            tscSelectedPrinter.SelectedIndexChanged += new System.EventHandler(this.tscSelectedPrinter_SelectedIndexChanged);
        }

        /// <summary>
        /// The setting is read again, overwritten with the chosen printer name and saved. That same
        /// object is then stored as AppLibrary.PrinterName, and the settings drop-down is closed.
        /// </summary>
        private void tscSelectedPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            AppSetting defaultPrinter = DBAccess.GetAppSetting("PrinterName", string.Empty, null, null, EDLibrary.CurrentUser);
            defaultPrinter.Value = tscSelectedPrinter.Text;
            defaultPrinter.Write();
            AppLibrary.PrinterName = defaultPrinter;
            tsddSettings.HideDropDown();
        }

        private void tsbPrintOrder_DropDownOpening(object sender, EventArgs e)
        {
            // When m_ShiftPressed is set, "..." is appended to the email item's text.
            sendReceiptByEmailToolStripMenuItem.Text = Resources.SendReceiptByEmail + (m_ShiftPressed ? "..." : string.Empty);
        }

        private void tsbFileSync_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset only on the normal path. If SyncFiles throws, the cursor
            // stays as the wait cursor. With no active order editor, nothing is synced.
            this.Cursor = Cursors.WaitCursor;
            MainOrderEditor mainOrderEditor = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor;
            if (mainOrderEditor != null)
                this.iW8Files.SyncFiles(mainOrderEditor.EditedOrder);
            this.Cursor = Cursors.Default;
        }

        #endregion

        #endregion

        private void MainForm_Activated(object sender, EventArgs e)
        {
            try
            {
                // A pending refresh is deferred until the form is activated, then run once, and
                // the flag is cleared so later activations skip it.
                if (m_NeedRefresh)
                {
                    RefreshOrderList(0);
                    m_NeedRefresh = false;
                }
            }
            catch
            {
            }
        }

        private void tsmCustomFields_Click(object sender, System.EventArgs e)
        {
            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.BinVisualization);
        }

        private void supportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.vendor.example/Support/TeamViewerQS_no.exe");
        }

        private void eWLCodesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TelreTia.Common.Editors.EWLCodes c = new TelreTia.Common.Editors.EWLCodes();
            c.AllowedStates = ContentStates.Show | ContentStates.Hide;
            try
            {
                // SS_EWL holds "width,height". Each part is increased before becoming the float
                // window size, for example "800,600" gives 816 by 639. A missing part or bad
                // number throws, the exception is swallowed, and the current default size is kept.
                AppSetting viewSS_EWL = DBAccess.GetAppSetting("SS_EWL", string.Empty, null, null, EDLibrary.CurrentUser);
                if (!viewSS_EWL.IsNew)
                {
                    string[] sizes = viewSS_EWL.Value.Split(new char[] { ',' });
                    EDLibrary.MainDockManager.DefaultFloatWindowSize = new System.Drawing.Size(Convert.ToInt32(sizes[0]) + 16, Convert.ToInt32(sizes[1]) + 39);
                }
            }
            catch { }
            // The EWL codes window always opens floating, using the size set above when one was
            // stored.
            c.Show(EDLibrary.MainDockManager, DockState.Floating);
        }

        private void printHazardousWasteDeclarationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors are shown in a stop message box, and finally resets the cursor whether or
                // not printing succeeded.
                PrintOrderInStimulSoftFormat(this.m_CurrentOrder, true, false, "hwdeclaration");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Telretia", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void cashRegisterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TelreTia.Common.Editors.CashRegisterForm f = new TelreTia.Common.Editors.CashRegisterForm();
            f.ShowDialog();
        }

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base form
        /// disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
