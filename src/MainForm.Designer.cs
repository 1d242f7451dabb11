using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

using Microsoft.Win32;

using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.ImportExport;
using TelreTia.Common.Localization;
using TelreTia.Common.Settings;
using TelreTia.Common.UIControls;
using TelreTia.Common.Editors;

namespace TelreTia
{
    /// <summary>
    /// Main form
    /// </summary>
    public partial class MainForm : Form, IUICustomize
    {
        #region Designer
        #region Non UI
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.ordersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveOrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveOrderNoPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finishOrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finishOrderNoPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unfinishOrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.printOrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printOrderAndSendEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printReceiptOnTerminalToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sendReceiptByEmailToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sendReceiptBySMSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMediaByEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printHazardousWasteDeclarationToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.viewMediaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
            this.syncronizeWithCetralDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tssSyncronize = new System.Windows.Forms.ToolStripSeparator();
            this.tsmSynchronizePrimaryData = new System.Windows.Forms.ToolStripMenuItem();
            this.dataExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recalculatePricesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transportFixToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CalculateAsphaltPricesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tssSyncronize1 = new System.Windows.Forms.ToolStripSeparator();
            this.logOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator35 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currentCompanyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currentDepartmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cashRegisterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.externalOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.scalesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bankTerminalLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.sqlQueryAnalyserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.generalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vehiclesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.projectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.cardsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.companiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.vehicleGroupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vehicleTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transportZonesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transportRoutesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.productGroupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.storagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eWLCodesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.clientGroupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.creditLimitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.priceListsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
            this.projectTypesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCustomFields = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator37 = new System.Windows.Forms.ToolStripSeparator();
            this.postRegionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.adminToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOrderWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.customFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reciptHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reciptDesignerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.connectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataImportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
            this.replicationToolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changesLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.securityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.profilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.usersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAllOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorOrdersList = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.supportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbAddOrder = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveOrder = new System.Windows.Forms.ToolStripButton();
            this.tsbCloseOrder = new System.Windows.Forms.ToolStripButton();
            this.tsbOpenOrder = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveAllOrders = new System.Windows.Forms.ToolStripButton();
            this.tsbCloseAll = new System.Windows.Forms.ToolStripButton();
            this.tsbPrintOrder = new System.Windows.Forms.ToolStripSplitButton();
            this.tsbPrintOrderAndSendEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.printReceiptOnTerminalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendReceiptByEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendReceiptBySMSToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMediaByEmailToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.printShippingNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printInvoiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printHazardousWasteDeclarationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbOrders = new System.Windows.Forms.ToolStripButton();
            this.tsbShowClients = new System.Windows.Forms.ToolStripButton();
            this.tsbShowVehicles = new System.Windows.Forms.ToolStripButton();
            this.tsbShowProducts = new System.Windows.Forms.ToolStripButton();
            this.tsbShowProjects = new System.Windows.Forms.ToolStripButton();
            this.tsbShowCards = new System.Windows.Forms.ToolStripButton();
            this.tsbExternalOrders = new System.Windows.Forms.ToolStripButton();
            this.tsbTransportRoutes = new System.Windows.Forms.ToolStripButton();
            this.tsbInventory = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddSettings = new System.Windows.Forms.ToolStripDropDownButton();
            this.vehicleGroups1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vehicleTypesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.transportZones1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transportRoutesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.productGroups1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productTypes1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.storagesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.units1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.clientGroups1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.creditLimits1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.priceLists1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.projectTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.postRegions1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator36 = new System.Windows.Forms.ToolStripSeparator();
            this.tscSelectedPrinter = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbReports = new System.Windows.Forms.ToolStripSplitButton();
            this.tsbWebReports = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelpContents = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbExit = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tslCurrentUser = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tslCompany = new System.Windows.Forms.ToolStripLabel();
            this.cmbCompany = new System.Windows.Forms.ToolStripComboBox();
            this.tslDepartment = new System.Windows.Forms.ToolStripLabel();
            this.cmbDepartment = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.tslCamera = new System.Windows.Forms.ToolStripLabel();
            this.tslMessage = new System.Windows.Forms.ToolStripLabel();
            this.syncProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.tsbFileSync = new System.Windows.Forms.ToolStripButton();
            this.dockManager = new TelreTia.Common.UIControls.DockManager();
            this.menuStrip1.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.settingsToolStripMenuItem1,
            this.windowsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.MdiWindowListItem = this.windowsToolStripMenuItem;
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(1016, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showOrdersToolStripMenuItem,
            this.toolStripSeparator12,
            this.ordersToolStripMenuItem,
            this.saveOrderToolStripMenuItem,
            this.saveOrderNoPrintToolStripMenuItem,
            this.finishOrderToolStripMenuItem,
            this.finishOrderNoPrintToolStripMenuItem,
            this.unfinishOrderToolStripMenuItem,
            this.toolStripSeparator9,
            this.printOrderToolStripMenuItem,
            this.printOrderAndSendEmailToolStripMenuItem,
            this.printReceiptOnTerminalToolStripMenuItem1,
            this.sendReceiptByEmailToolStripMenuItem1,
            this.sendReceiptBySMSToolStripMenuItem,
            this.sendMediaByEmailToolStripMenuItem,
            this.printHazardousWasteDeclarationToolStripMenuItem1,
            this.toolStripSeparator10,
            this.viewMediaToolStripMenuItem,
            this.toolStripSeparator34,
            this.syncronizeWithCetralDatabaseToolStripMenuItem,
            this.tssSyncronize,
            this.tsmSynchronizePrimaryData,
            this.dataExportToolStripMenuItem,
            this.recalculatePricesToolStripMenuItem,
            this.transportFixToolStripMenuItem,
            this.CalculateAsphaltPricesToolStripMenuItem,
            this.tssSyncronize1,
            this.logOutToolStripMenuItem,
            this.toolStripSeparator35,
            this.exitToolStripMenuItem});
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.testToolStripMenuItem.Text = "&Actions";
            // 
            // showOrdersToolStripMenuItem
            // 
            this.showOrdersToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("showOrdersToolStripMenuItem.Image")));
            this.showOrdersToolStripMenuItem.Name = "showOrdersToolStripMenuItem";
            this.showOrdersToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.showOrdersToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.showOrdersToolStripMenuItem.Text = "Show orders";
            this.showOrdersToolStripMenuItem.Click += new System.EventHandler(this.showOrdersToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(296, 6);
            // 
            // ordersToolStripMenuItem
            // 
            this.ordersToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ordersToolStripMenuItem.Image")));
            this.ordersToolStripMenuItem.Name = "ordersToolStripMenuItem";
            this.ordersToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.ordersToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.ordersToolStripMenuItem.Text = "Add new order";
            this.ordersToolStripMenuItem.Click += new System.EventHandler(this.ordersToolStripMenuItem_Click);
            // 
            // saveOrderToolStripMenuItem
            // 
            this.saveOrderToolStripMenuItem.Enabled = false;
            this.saveOrderToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveOrderToolStripMenuItem.Image")));
            this.saveOrderToolStripMenuItem.Name = "saveOrderToolStripMenuItem";
            this.saveOrderToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.saveOrderToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.saveOrderToolStripMenuItem.Text = "Save order";
            this.saveOrderToolStripMenuItem.Click += new System.EventHandler(this.saveOrderToolStripMenuItem_Click);
            // 
            // saveOrderNoPrintToolStripMenuItem
            // 
            this.saveOrderNoPrintToolStripMenuItem.Name = "saveOrderNoPrintToolStripMenuItem";
            this.saveOrderNoPrintToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Shift));
            this.saveOrderNoPrintToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.saveOrderNoPrintToolStripMenuItem.Text = "Save order no print";
            this.saveOrderNoPrintToolStripMenuItem.Visible = false;
            this.saveOrderNoPrintToolStripMenuItem.Click += new System.EventHandler(this.saveOrderNoPrintToolStripMenuItem_Click);
            // 
            // finishOrderToolStripMenuItem
            // 
            this.finishOrderToolStripMenuItem.Enabled = false;
            this.finishOrderToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("finishOrderToolStripMenuItem.Image")));
            this.finishOrderToolStripMenuItem.Name = "finishOrderToolStripMenuItem";
            this.finishOrderToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.finishOrderToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.finishOrderToolStripMenuItem.Text = "Finish order";
            this.finishOrderToolStripMenuItem.Click += new System.EventHandler(this.finishOrderToolStripMenuItem_Click);
            // 
            // finishOrderNoPrintToolStripMenuItem
            // 
            this.finishOrderNoPrintToolStripMenuItem.Name = "finishOrderNoPrintToolStripMenuItem";
            this.finishOrderNoPrintToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Shift));
            this.finishOrderNoPrintToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.finishOrderNoPrintToolStripMenuItem.Text = "Finish order no print";
            this.finishOrderNoPrintToolStripMenuItem.Visible = false;
            this.finishOrderNoPrintToolStripMenuItem.Click += new System.EventHandler(this.finishOrderNoPrintToolStripMenuItem_Click);
            // 
            // unfinishOrderToolStripMenuItem
            // 
            this.unfinishOrderToolStripMenuItem.Enabled = false;
            this.unfinishOrderToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("unfinishOrderToolStripMenuItem.Image")));
            this.unfinishOrderToolStripMenuItem.Name = "unfinishOrderToolStripMenuItem";
            this.unfinishOrderToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.unfinishOrderToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.unfinishOrderToolStripMenuItem.Text = "Unfinish order";
            this.unfinishOrderToolStripMenuItem.Click += new System.EventHandler(this.unfinishOrderToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(296, 6);
            // 
            // printOrderToolStripMenuItem
            // 
            this.printOrderToolStripMenuItem.Enabled = false;
            this.printOrderToolStripMenuItem.Image = global::TelreTia.Properties.Resources.PrinterStart;
            this.printOrderToolStripMenuItem.Name = "printOrderToolStripMenuItem";
            this.printOrderToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
            this.printOrderToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.printOrderToolStripMenuItem.Text = "Print order";
            this.printOrderToolStripMenuItem.Click += new System.EventHandler(this.printOrderToolStripMenuItem_Click);
            // 
            // printOrderAndSendEmailToolStripMenuItem
            // 
            this.printOrderAndSendEmailToolStripMenuItem.Enabled = false;
            this.printOrderAndSendEmailToolStripMenuItem.Image = global::TelreTia.Properties.Resources.PrinterAndEmail;
            this.printOrderAndSendEmailToolStripMenuItem.Name = "printOrderAndSendEmailToolStripMenuItem";
            this.printOrderAndSendEmailToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control;
            this.printOrderAndSendEmailToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.printOrderAndSendEmailToolStripMenuItem.Text = "Print order  and send email";
            this.printOrderAndSendEmailToolStripMenuItem.Click += new System.EventHandler(this.printAndOrderSendEmailToolStripMenuItem_Click);
            // 
            // printReceiptOnTerminalToolStripMenuItem1
            // 
            this.printReceiptOnTerminalToolStripMenuItem1.Enabled = false;
            this.printReceiptOnTerminalToolStripMenuItem1.Image = global::TelreTia.Properties.Resources.Device;
            this.printReceiptOnTerminalToolStripMenuItem1.Name = "printReceiptOnTerminalToolStripMenuItem1";
            this.printReceiptOnTerminalToolStripMenuItem1.Size = new System.Drawing.Size(299, 22);
            this.printReceiptOnTerminalToolStripMenuItem1.Text = "Print receipt on terminal";
            this.printReceiptOnTerminalToolStripMenuItem1.Click += new System.EventHandler(this.printReceiptOnTerminalToolStripMenuItem_Click);
            // 
            // sendReceiptByEmailToolStripMenuItem1
            // 
            this.sendReceiptByEmailToolStripMenuItem1.Enabled = false;
            this.sendReceiptByEmailToolStripMenuItem1.Image = global::TelreTia.Properties.Resources.Email_Send;
            this.sendReceiptByEmailToolStripMenuItem1.Name = "sendReceiptByEmailToolStripMenuItem1";
            this.sendReceiptByEmailToolStripMenuItem1.Size = new System.Drawing.Size(299, 22);
            this.sendReceiptByEmailToolStripMenuItem1.Text = "Send receipt by email";
            this.sendReceiptByEmailToolStripMenuItem1.Click += new System.EventHandler(this.sendReceiptByEmailToolStripMenuItem_Click);
            // 
            // sendReceiptBySMSToolStripMenuItem
            // 
            this.sendReceiptBySMSToolStripMenuItem.Enabled = false;
            this.sendReceiptBySMSToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("sendReceiptBySMSToolStripMenuItem.Image")));
            this.sendReceiptBySMSToolStripMenuItem.Name = "sendReceiptBySMSToolStripMenuItem";
            this.sendReceiptBySMSToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.sendReceiptBySMSToolStripMenuItem.Text = "Send receipt by SMS";
            this.sendReceiptBySMSToolStripMenuItem.Click += new System.EventHandler(this.sendReceiptBySMSToolStripMenuItem_Click);
            // 
            // sendMediaByEmailToolStripMenuItem
            // 
            this.sendMediaByEmailToolStripMenuItem.Enabled = false;
            this.sendMediaByEmailToolStripMenuItem.Image = global::TelreTia.Properties.Resources.MediaToEmail16;
            this.sendMediaByEmailToolStripMenuItem.Name = "sendMediaByEmailToolStripMenuItem";
            this.sendMediaByEmailToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.sendMediaByEmailToolStripMenuItem.Text = "Send media by email";
            this.sendMediaByEmailToolStripMenuItem.Click += new System.EventHandler(this.sendMedialByEmailToolStripMenuItem_Click);
            // 
            // printHazardousWasteDeclarationToolStripMenuItem1
            // 
            this.printHazardousWasteDeclarationToolStripMenuItem1.Enabled = false;
            this.printHazardousWasteDeclarationToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("printHazardousWasteDeclarationToolStripMenuItem1.Image")));
            this.printHazardousWasteDeclarationToolStripMenuItem1.Name = "printHazardousWasteDeclarationToolStripMenuItem1";
            this.printHazardousWasteDeclarationToolStripMenuItem1.Size = new System.Drawing.Size(299, 22);
            this.printHazardousWasteDeclarationToolStripMenuItem1.Text = "Print hazardous waste declaration";
            this.printHazardousWasteDeclarationToolStripMenuItem1.Visible = false;
            this.printHazardousWasteDeclarationToolStripMenuItem1.Click += new System.EventHandler(this.printHazardousWasteDeclarationToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(296, 6);
            // 
            // viewMediaToolStripMenuItem
            // 
            this.viewMediaToolStripMenuItem.Enabled = false;
            this.viewMediaToolStripMenuItem.Image = global::TelreTia.Properties.Resources.videocamera;
            this.viewMediaToolStripMenuItem.Name = "viewMediaToolStripMenuItem";
            this.viewMediaToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.viewMediaToolStripMenuItem.Text = "View media";
            this.viewMediaToolStripMenuItem.Click += new System.EventHandler(this.viewMediaToolStripMenuItem_Click);
            // 
            // toolStripSeparator34
            // 
            this.toolStripSeparator34.Name = "toolStripSeparator34";
            this.toolStripSeparator34.Size = new System.Drawing.Size(296, 6);
            // 
            // syncronizeWithCetralDatabaseToolStripMenuItem
            // 
            this.syncronizeWithCetralDatabaseToolStripMenuItem.Image = global::TelreTia.Properties.Resources.TelreTiaRepl;
            this.syncronizeWithCetralDatabaseToolStripMenuItem.Name = "syncronizeWithCetralDatabaseToolStripMenuItem";
            this.syncronizeWithCetralDatabaseToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control)));
            this.syncronizeWithCetralDatabaseToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.syncronizeWithCetralDatabaseToolStripMenuItem.Text = "Synchronize with central database";
            this.syncronizeWithCetralDatabaseToolStripMenuItem.Click += new System.EventHandler(this.syncronizeWithCetralDatabaseToolStripMenuItem_Click);
            // 
            // tssSyncronize
            // 
            this.tssSyncronize.Name = "tssSyncronize";
            this.tssSyncronize.Size = new System.Drawing.Size(296, 6);
            // 
            // tsmSynchronizePrimaryData
            // 
            this.tsmSynchronizePrimaryData.Image = global::TelreTia.Properties.Resources.syncdata;
            this.tsmSynchronizePrimaryData.Name = "tsmSynchronizePrimaryData";
            this.tsmSynchronizePrimaryData.Size = new System.Drawing.Size(299, 22);
            this.tsmSynchronizePrimaryData.Text = "Synchronize primary data";
            this.tsmSynchronizePrimaryData.Click += new System.EventHandler(this.tsmSynchronizePrimaryData_Click);
            // 
            // dataExportToolStripMenuItem
            // 
            this.dataExportToolStripMenuItem.Image = global::TelreTia.Properties.Resources.data_into;
            this.dataExportToolStripMenuItem.Name = "dataExportToolStripMenuItem";
            this.dataExportToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.dataExportToolStripMenuItem.Text = "Export weighings";
            this.dataExportToolStripMenuItem.Click += new System.EventHandler(this.dataExportToolStripMenuItem_Click);
            // 
            // recalculatePricesToolStripMenuItem
            // 
            this.recalculatePricesToolStripMenuItem.Image = global::TelreTia.Properties.Resources.money2;
            this.recalculatePricesToolStripMenuItem.Name = "recalculatePricesToolStripMenuItem";
            this.recalculatePricesToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.recalculatePricesToolStripMenuItem.Text = "Recalculate prices";
            this.recalculatePricesToolStripMenuItem.Click += new System.EventHandler(this.recalculatePricesToolStripMenuItem_Click);
            // 
            // transportFixToolStripMenuItem
            // 
            this.transportFixToolStripMenuItem.Image = global::TelreTia.Properties.Resources.Routes;
            this.transportFixToolStripMenuItem.Name = "transportFixToolStripMenuItem";
            this.transportFixToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.transportFixToolStripMenuItem.Text = "Transport fix";
            this.transportFixToolStripMenuItem.Click += new System.EventHandler(this.transportFixToolStripMenuItem_Click);
            // 
            // CalculateAsphaltPricesToolStripMenuItem
            // 
            this.CalculateAsphaltPricesToolStripMenuItem.Image = global::TelreTia.Properties.Resources.calculator;
            this.CalculateAsphaltPricesToolStripMenuItem.Name = "CalculateAsphaltPricesToolStripMenuItem";
            this.CalculateAsphaltPricesToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.CalculateAsphaltPricesToolStripMenuItem.Text = "Calculate bitumen prices";
            this.CalculateAsphaltPricesToolStripMenuItem.Click += new System.EventHandler(this.CalculateAsphaltPricesToolStripMenuItem_Click);
            // 
            // tssSyncronize1
            // 
            this.tssSyncronize1.Name = "tssSyncronize1";
            this.tssSyncronize1.Size = new System.Drawing.Size(296, 6);
            // 
            // logOutToolStripMenuItem
            // 
            this.logOutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("logOutToolStripMenuItem.Image")));
            this.logOutToolStripMenuItem.Name = "logOutToolStripMenuItem";
            this.logOutToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.logOutToolStripMenuItem.Text = "Log off";
            this.logOutToolStripMenuItem.Click += new System.EventHandler(this.logOutToolStripMenuItem_Click);
            // 
            // toolStripSeparator35
            // 
            this.toolStripSeparator35.Name = "toolStripSeparator35";
            this.toolStripSeparator35.Size = new System.Drawing.Size(296, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripMenuItem.Image")));
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(299, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.currentCompanyToolStripMenuItem,
            this.currentDepartmentToolStripMenuItem,
            this.toolStripSeparator3,
            this.reportsToolStripMenuItem,
            this.cashRegisterToolStripMenuItem,
            this.toolStripSeparator22,
            this.externalOrdersToolStripMenuItem,
            this.toolStripSeparator1,
            this.scalesToolStripMenuItem,
            this.logToolStripMenuItem,
            this.bankTerminalLogToolStripMenuItem,
            this.toolStripSeparator11,
            this.sqlQueryAnalyserToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // currentCompanyToolStripMenuItem
            // 
            this.currentCompanyToolStripMenuItem.Name = "currentCompanyToolStripMenuItem";
            this.currentCompanyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.currentCompanyToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.currentCompanyToolStripMenuItem.Text = "Current company";
            this.currentCompanyToolStripMenuItem.Click += new System.EventHandler(this.currentCompanyToolStripMenuItem_Click);
            // 
            // currentDepartmentToolStripMenuItem
            // 
            this.currentDepartmentToolStripMenuItem.Name = "currentDepartmentToolStripMenuItem";
            this.currentDepartmentToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.currentDepartmentToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.currentDepartmentToolStripMenuItem.Text = "Current department";
            this.currentDepartmentToolStripMenuItem.Click += new System.EventHandler(this.currentDepartmentToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(216, 6);
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.reportsToolStripMenuItem.Text = "Reports";
            this.reportsToolStripMenuItem.Click += new System.EventHandler(this.reportsToolStripMenuItem_Click);
            // 
            // cashRegisterToolStripMenuItem
            // 
            this.cashRegisterToolStripMenuItem.Image = global::TelreTia.Properties.Resources.Card_Swiper_2;
            this.cashRegisterToolStripMenuItem.Name = "cashRegisterToolStripMenuItem";
            this.cashRegisterToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.cashRegisterToolStripMenuItem.Text = "Cash register";
            this.cashRegisterToolStripMenuItem.Visible = false;
            this.cashRegisterToolStripMenuItem.Click += new System.EventHandler(this.cashRegisterToolStripMenuItem_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(216, 6);
            // 
            // externalOrdersToolStripMenuItem
            // 
            this.externalOrdersToolStripMenuItem.Image = global::TelreTia.Properties.Resources.ExternalOrder;
            this.externalOrdersToolStripMenuItem.Name = "externalOrdersToolStripMenuItem";
            this.externalOrdersToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.externalOrdersToolStripMenuItem.Text = "External orders";
            this.externalOrdersToolStripMenuItem.Click += new System.EventHandler(this.externalOrdersToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(216, 6);
            // 
            // scalesToolStripMenuItem
            // 
            this.scalesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("scalesToolStripMenuItem.Image")));
            this.scalesToolStripMenuItem.Name = "scalesToolStripMenuItem";
            this.scalesToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.scalesToolStripMenuItem.Text = "Scales";
            this.scalesToolStripMenuItem.Click += new System.EventHandler(this.scalesToolStripMenuItem_Click);
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.Image = global::TelreTia.Properties.Resources.Events;
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.logToolStripMenuItem.Text = "Log";
            this.logToolStripMenuItem.Click += new System.EventHandler(this.logToolStripMenuItem_Click);
            // 
            // bankTerminalLogToolStripMenuItem
            // 
            this.bankTerminalLogToolStripMenuItem.Name = "bankTerminalLogToolStripMenuItem";
            this.bankTerminalLogToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.bankTerminalLogToolStripMenuItem.Text = "Bank terminal log";
            this.bankTerminalLogToolStripMenuItem.Click += new System.EventHandler(this.bankTerminalLogToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(216, 6);
            // 
            // sqlQueryAnalyserToolStripMenuItem
            // 
            this.sqlQueryAnalyserToolStripMenuItem.Name = "sqlQueryAnalyserToolStripMenuItem";
            this.sqlQueryAnalyserToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.sqlQueryAnalyserToolStripMenuItem.Text = "Sql query analyzer";
            this.sqlQueryAnalyserToolStripMenuItem.Click += new System.EventHandler(this.sqlQueryAnalyserToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem1
            // 
            this.settingsToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.generalToolStripMenuItem,
            this.advancedToolStripMenuItem,
            this.configurationToolStripMenuItem,
            this.toolStripSeparator13,
            this.securityToolStripMenuItem,
            this.changePasswordToolStripMenuItem,
            this.toolStripSeparator21,
            this.checkForUpdatesToolStripMenuItem});
            this.settingsToolStripMenuItem1.Name = "settingsToolStripMenuItem1";
            this.settingsToolStripMenuItem1.Size = new System.Drawing.Size(61, 20);
            this.settingsToolStripMenuItem1.Text = "&Settings";
            // 
            // generalToolStripMenuItem
            // 
            this.generalToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clientsToolStripMenuItem,
            this.vehiclesToolStripMenuItem,
            this.productsToolStripMenuItem,
            this.toolStripSeparator15,
            this.projectsToolStripMenuItem,
            this.toolStripSeparator20,
            this.cardsToolStripMenuItem});
            this.generalToolStripMenuItem.Name = "generalToolStripMenuItem";
            this.generalToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.generalToolStripMenuItem.Text = "General";
            // 
            // clientsToolStripMenuItem
            // 
            this.clientsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("clientsToolStripMenuItem.Image")));
            this.clientsToolStripMenuItem.Name = "clientsToolStripMenuItem";
            this.clientsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.clientsToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.clientsToolStripMenuItem.Text = "Clients";
            this.clientsToolStripMenuItem.Click += new System.EventHandler(this.clientsToolStripMenuItem_Click);
            // 
            // vehiclesToolStripMenuItem
            // 
            this.vehiclesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("vehiclesToolStripMenuItem.Image")));
            this.vehiclesToolStripMenuItem.Name = "vehiclesToolStripMenuItem";
            this.vehiclesToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.vehiclesToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.vehiclesToolStripMenuItem.Text = "Vehicles";
            this.vehiclesToolStripMenuItem.Click += new System.EventHandler(this.vehiclesToolStripMenuItem_Click);
            // 
            // productsToolStripMenuItem
            // 
            this.productsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("productsToolStripMenuItem.Image")));
            this.productsToolStripMenuItem.Name = "productsToolStripMenuItem";
            this.productsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.productsToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.productsToolStripMenuItem.Text = "Products";
            this.productsToolStripMenuItem.Click += new System.EventHandler(this.productsToolStripMenuItem_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(143, 6);
            // 
            // projectsToolStripMenuItem
            // 
            this.projectsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("projectsToolStripMenuItem.Image")));
            this.projectsToolStripMenuItem.Name = "projectsToolStripMenuItem";
            this.projectsToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.projectsToolStripMenuItem.Text = "Projects";
            this.projectsToolStripMenuItem.Click += new System.EventHandler(this.projectsToolStripMenuItem_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(143, 6);
            // 
            // cardsToolStripMenuItem
            // 
            this.cardsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cardsToolStripMenuItem.Image")));
            this.cardsToolStripMenuItem.Name = "cardsToolStripMenuItem";
            this.cardsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.cardsToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.cardsToolStripMenuItem.Text = "Cards";
            this.cardsToolStripMenuItem.Click += new System.EventHandler(this.cardsToolStripMenuItem_Click);
            // 
            // advancedToolStripMenuItem
            // 
            this.advancedToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.companiesToolStripMenuItem,
            this.toolStripSeparator16,
            this.vehicleGroupsToolStripMenuItem,
            this.vehicleTypesToolStripMenuItem,
            this.transportZonesToolStripMenuItem,
            this.transportRoutesToolStripMenuItem,
            this.toolStripSeparator27,
            this.productGroupsToolStripMenuItem,
            this.productTypesToolStripMenuItem,
            this.storagesToolStripMenuItem,
            this.unitsToolStripMenuItem,
            this.inventoryToolStripMenuItem,
            this.eWLCodesToolStripMenuItem,
            this.toolStripSeparator28,
            this.clientGroupsToolStripMenuItem,
            this.creditLimitsToolStripMenuItem,
            this.priceListsToolStripMenuItem,
            this.toolStripSeparator32,
            this.projectTypesToolStripMenuItem1,
            this.toolStripSeparator29,
            this.tsmCustomFields,
            this.toolStripSeparator37,
            this.postRegionsToolStripMenuItem,
            this.toolStripSeparator19,
            this.adminToolStripMenuItem});
            this.advancedToolStripMenuItem.Name = "advancedToolStripMenuItem";
            this.advancedToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.advancedToolStripMenuItem.Text = "Advanced";
            // 
            // companiesToolStripMenuItem
            // 
            this.companiesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("companiesToolStripMenuItem.Image")));
            this.companiesToolStripMenuItem.Name = "companiesToolStripMenuItem";
            this.companiesToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.companiesToolStripMenuItem.Text = "Companies";
            this.companiesToolStripMenuItem.Click += new System.EventHandler(this.companiesToolStripMenuItem_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(156, 6);
            // 
            // vehicleGroupsToolStripMenuItem
            // 
            this.vehicleGroupsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("vehicleGroupsToolStripMenuItem.Image")));
            this.vehicleGroupsToolStripMenuItem.Name = "vehicleGroupsToolStripMenuItem";
            this.vehicleGroupsToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.vehicleGroupsToolStripMenuItem.Text = "VehicleGroups";
            this.vehicleGroupsToolStripMenuItem.Click += new System.EventHandler(this.vehicleGroupsToolStripMenuItem_Click);
            // 
            // vehicleTypesToolStripMenuItem
            // 
            this.vehicleTypesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("vehicleTypesToolStripMenuItem.Image")));
            this.vehicleTypesToolStripMenuItem.Name = "vehicleTypesToolStripMenuItem";
            this.vehicleTypesToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.vehicleTypesToolStripMenuItem.Text = "Vehicle types";
            this.vehicleTypesToolStripMenuItem.Click += new System.EventHandler(this.vehicleTypesToolStripMenuItem_Click);
            // 
            // transportZonesToolStripMenuItem
            // 
            this.transportZonesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("transportZonesToolStripMenuItem.Image")));
            this.transportZonesToolStripMenuItem.Name = "transportZonesToolStripMenuItem";
            this.transportZonesToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.transportZonesToolStripMenuItem.Text = "Transport zones";
            this.transportZonesToolStripMenuItem.Click += new System.EventHandler(this.transportZonesToolStripMenuItem_Click);
            // 
            // transportRoutesToolStripMenuItem
            // 
            this.transportRoutesToolStripMenuItem.Image = global::TelreTia.Properties.Resources.Routes;
            this.transportRoutesToolStripMenuItem.Name = "transportRoutesToolStripMenuItem";
            this.transportRoutesToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.transportRoutesToolStripMenuItem.Text = "Transport routes";
            this.transportRoutesToolStripMenuItem.Click += new System.EventHandler(this.transportRoutesToolStripMenuItem_Click);
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            this.toolStripSeparator27.Size = new System.Drawing.Size(156, 6);
            // 
            // productGroupsToolStripMenuItem
            // 
            this.productGroupsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("productGroupsToolStripMenuItem.Image")));
            this.productGroupsToolStripMenuItem.Name = "productGroupsToolStripMenuItem";
            this.productGroupsToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.productGroupsToolStripMenuItem.Text = "Product groups";
            this.productGroupsToolStripMenuItem.Click += new System.EventHandler(this.productGroupsToolStripMenuItem_Click);
            // 
            // productTypesToolStripMenuItem
            // 
            this.productTypesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("productTypesToolStripMenuItem.Image")));
            this.productTypesToolStripMenuItem.Name = "productTypesToolStripMenuItem";
            this.productTypesToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.productTypesToolStripMenuItem.Text = "Product types";
            this.productTypesToolStripMenuItem.Click += new System.EventHandler(this.productTypesToolStripMenuItem_Click);
            // 
            // storagesToolStripMenuItem
            // 
            this.storagesToolStripMenuItem.Image = global::TelreTia.Properties.Resources.Data;
            this.storagesToolStripMenuItem.Name = "storagesToolStripMenuItem";
            this.storagesToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.storagesToolStripMenuItem.Text = "Storages";
            this.storagesToolStripMenuItem.Click += new System.EventHandler(this.storagesToolStripMenuItem_Click);
            // 
            // unitsToolStripMenuItem
            // 
            this.unitsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("unitsToolStripMenuItem.Image")));
            this.unitsToolStripMenuItem.Name = "unitsToolStripMenuItem";
            this.unitsToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.unitsToolStripMenuItem.Text = "Units";
            this.unitsToolStripMenuItem.Click += new System.EventHandler(this.unitsToolStripMenuItem_Click);
            // 
            // inventoryToolStripMenuItem
            // 
            this.inventoryToolStripMenuItem.Image = global::TelreTia.Properties.Resources.cubes_blue;
            this.inventoryToolStripMenuItem.Name = "inventoryToolStripMenuItem";
            this.inventoryToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.inventoryToolStripMenuItem.Text = "Inventory";
            this.inventoryToolStripMenuItem.Click += new System.EventHandler(this.inventoryToolStripMenuItem_Click);
            // 
            // eWLCodesToolStripMenuItem
            // 
            this.eWLCodesToolStripMenuItem.Image = global::TelreTia.Properties.Resources.EWL;
            this.eWLCodesToolStripMenuItem.Name = "eWLCodesToolStripMenuItem";
            this.eWLCodesToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.eWLCodesToolStripMenuItem.Text = "EWL codes";
            this.eWLCodesToolStripMenuItem.Click += new System.EventHandler(this.eWLCodesToolStripMenuItem_Click);
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            this.toolStripSeparator28.Size = new System.Drawing.Size(156, 6);
            // 
            // clientGroupsToolStripMenuItem
            // 
            this.clientGroupsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("clientGroupsToolStripMenuItem.Image")));
            this.clientGroupsToolStripMenuItem.Name = "clientGroupsToolStripMenuItem";
            this.clientGroupsToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.clientGroupsToolStripMenuItem.Text = "Client groups";
            this.clientGroupsToolStripMenuItem.Click += new System.EventHandler(this.clientGroupsToolStripMenuItem_Click);
            // 
            // creditLimitsToolStripMenuItem
            // 
            this.creditLimitsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("creditLimitsToolStripMenuItem.Image")));
            this.creditLimitsToolStripMenuItem.Name = "creditLimitsToolStripMenuItem";
            this.creditLimitsToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.creditLimitsToolStripMenuItem.Text = "Credit limits";
            this.creditLimitsToolStripMenuItem.Click += new System.EventHandler(this.creditLimitsToolStripMenuItem_Click);
            // 
            // priceListsToolStripMenuItem
            // 
            this.priceListsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("priceListsToolStripMenuItem.Image")));
            this.priceListsToolStripMenuItem.Name = "priceListsToolStripMenuItem";
            this.priceListsToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.priceListsToolStripMenuItem.Text = "Price lists";
            this.priceListsToolStripMenuItem.Click += new System.EventHandler(this.priceListsToolStripMenuItem_Click);
            // 
            // toolStripSeparator32
            // 
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            this.toolStripSeparator32.Size = new System.Drawing.Size(156, 6);
            // 
            // projectTypesToolStripMenuItem1
            // 
            this.projectTypesToolStripMenuItem1.Image = global::TelreTia.Properties.Resources.cubes;
            this.projectTypesToolStripMenuItem1.Name = "projectTypesToolStripMenuItem1";
            this.projectTypesToolStripMenuItem1.Size = new System.Drawing.Size(159, 22);
            this.projectTypesToolStripMenuItem1.Text = "Project types";
            this.projectTypesToolStripMenuItem1.Click += new System.EventHandler(this.projectTypesToolStripMenuItem_Click);
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            this.toolStripSeparator29.Size = new System.Drawing.Size(156, 6);
            // 
            // tsmCustomFields
            // 
            this.tsmCustomFields.Image = global::TelreTia.Properties.Resources.Pencil;
            this.tsmCustomFields.Name = "tsmCustomFields";
            this.tsmCustomFields.Size = new System.Drawing.Size(159, 22);
            this.tsmCustomFields.Text = "Custom Fields";
            this.tsmCustomFields.Click += new System.EventHandler(this.tsmCustomFields_Click);
            // 
            // toolStripSeparator37
            // 
            this.toolStripSeparator37.Name = "toolStripSeparator37";
            this.toolStripSeparator37.Size = new System.Drawing.Size(156, 6);
            // 
            // postRegionsToolStripMenuItem
            // 
            this.postRegionsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("postRegionsToolStripMenuItem.Image")));
            this.postRegionsToolStripMenuItem.Name = "postRegionsToolStripMenuItem";
            this.postRegionsToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.postRegionsToolStripMenuItem.Text = "Post regions";
            this.postRegionsToolStripMenuItem.Click += new System.EventHandler(this.postRegionsToolStripMenuItem_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(156, 6);
            // 
            // adminToolStripMenuItem
            // 
            this.adminToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmOrderWindows,
            this.customFieldsToolStripMenuItem,
            this.reciptHelpMenuItem,
            this.reciptDesignerToolStripMenuItem,
            this.toolStripSeparator23,
            this.connectionsToolStripMenuItem,
            this.dataImportToolStripMenuItem,
            this.toolStripSeparator33,
            this.replicationToolsToolStripMenuItem,
            this.changesLogToolStripMenuItem});
            this.adminToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("adminToolStripMenuItem.Image")));
            this.adminToolStripMenuItem.Name = "adminToolStripMenuItem";
            this.adminToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.adminToolStripMenuItem.Text = "Administrator";
            // 
            // tsmOrderWindows
            // 
            this.tsmOrderWindows.Image = ((System.Drawing.Image)(resources.GetObject("tsmOrderWindows.Image")));
            this.tsmOrderWindows.Name = "tsmOrderWindows";
            this.tsmOrderWindows.Size = new System.Drawing.Size(190, 22);
            this.tsmOrderWindows.Text = "Weighing layout";
            this.tsmOrderWindows.Click += new System.EventHandler(this.tsmOrderWindows_Click);
            // 
            // customFieldsToolStripMenuItem
            // 
            this.customFieldsToolStripMenuItem.Name = "customFieldsToolStripMenuItem";
            this.customFieldsToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.customFieldsToolStripMenuItem.Text = "Custom fields";
            this.customFieldsToolStripMenuItem.Click += new System.EventHandler(this.customFieldsToolStripMenuItem_Click);
            // 
            // reciptHelpMenuItem
            // 
            this.reciptHelpMenuItem.Image = global::TelreTia.Properties.Resources.Pencil;
            this.reciptHelpMenuItem.Name = "reciptHelpMenuItem";
            this.reciptHelpMenuItem.Size = new System.Drawing.Size(190, 22);
            this.reciptHelpMenuItem.Text = "Recipt help";
            this.reciptHelpMenuItem.Click += new System.EventHandler(this.reciptToolStripMenuItem_Click);
            // 
            // reciptDesignerToolStripMenuItem
            // 
            this.reciptDesignerToolStripMenuItem.Image = global::TelreTia.Properties.Resources.Pencil;
            this.reciptDesignerToolStripMenuItem.Name = "reciptDesignerToolStripMenuItem";
            this.reciptDesignerToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.reciptDesignerToolStripMenuItem.Text = "Recipt designer";
            this.reciptDesignerToolStripMenuItem.Visible = false;
            this.reciptDesignerToolStripMenuItem.Click += new System.EventHandler(this.reciptDesignerToolStripMenuItem_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(187, 6);
            // 
            // connectionsToolStripMenuItem
            // 
            this.connectionsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("connectionsToolStripMenuItem.Image")));
            this.connectionsToolStripMenuItem.Name = "connectionsToolStripMenuItem";
            this.connectionsToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.connectionsToolStripMenuItem.Text = "Database connections";
            this.connectionsToolStripMenuItem.Click += new System.EventHandler(this.connectionsToolStripMenuItem_Click);
            // 
            // dataImportToolStripMenuItem
            // 
            this.dataImportToolStripMenuItem.Image = global::TelreTia.Properties.Resources.data_into;
            this.dataImportToolStripMenuItem.Name = "dataImportToolStripMenuItem";
            this.dataImportToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.dataImportToolStripMenuItem.Text = "Data Import";
            this.dataImportToolStripMenuItem.Click += new System.EventHandler(this.dataImportToolStripMenuItem_Click);
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            this.toolStripSeparator33.Size = new System.Drawing.Size(187, 6);
            this.toolStripSeparator33.Visible = false;
            // 
            // replicationToolsToolStripMenuItem
            // 
            this.replicationToolsToolStripMenuItem.Image = global::TelreTia.Properties.Resources.TelreTiaRepl;
            this.replicationToolsToolStripMenuItem.Name = "replicationToolsToolStripMenuItem";
            this.replicationToolsToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.replicationToolsToolStripMenuItem.Text = "Replication Tools";
            this.replicationToolsToolStripMenuItem.Visible = false;
            this.replicationToolsToolStripMenuItem.Click += new System.EventHandler(this.replicationToolsToolStripMenuItem_Click);
            // 
            // changesLogToolStripMenuItem
            // 
            this.changesLogToolStripMenuItem.Name = "changesLogToolStripMenuItem";
            this.changesLogToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.changesLogToolStripMenuItem.Text = "Changes log";
            this.changesLogToolStripMenuItem.Click += new System.EventHandler(this.changesLogToolStripMenuItem_Click);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("configurationToolStripMenuItem.Image")));
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.configurationToolStripMenuItem.Text = "Configuration";
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(167, 6);
            // 
            // securityToolStripMenuItem
            // 
            this.securityToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modulesToolStripMenuItem,
            this.profilesToolStripMenuItem,
            this.toolStripSeparator14,
            this.usersToolStripMenuItem});
            this.securityToolStripMenuItem.Name = "securityToolStripMenuItem";
            this.securityToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.securityToolStripMenuItem.Text = "Security";
            // 
            // modulesToolStripMenuItem
            // 
            this.modulesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("modulesToolStripMenuItem.Image")));
            this.modulesToolStripMenuItem.Name = "modulesToolStripMenuItem";
            this.modulesToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.modulesToolStripMenuItem.Text = "Modules";
            this.modulesToolStripMenuItem.Visible = false;
            this.modulesToolStripMenuItem.Click += new System.EventHandler(this.modulesToolStripMenuItem_Click);
            // 
            // profilesToolStripMenuItem
            // 
            this.profilesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("profilesToolStripMenuItem.Image")));
            this.profilesToolStripMenuItem.Name = "profilesToolStripMenuItem";
            this.profilesToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.profilesToolStripMenuItem.Text = "Profiles";
            this.profilesToolStripMenuItem.Click += new System.EventHandler(this.profilesToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(117, 6);
            this.toolStripSeparator14.Visible = false;
            // 
            // usersToolStripMenuItem
            // 
            this.usersToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("usersToolStripMenuItem.Image")));
            this.usersToolStripMenuItem.Name = "usersToolStripMenuItem";
            this.usersToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.usersToolStripMenuItem.Text = "Users";
            this.usersToolStripMenuItem.Click += new System.EventHandler(this.usersToolStripMenuItem_Click);
            // 
            // changePasswordToolStripMenuItem
            // 
            this.changePasswordToolStripMenuItem.Name = "changePasswordToolStripMenuItem";
            this.changePasswordToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.changePasswordToolStripMenuItem.Text = "Change password";
            this.changePasswordToolStripMenuItem.Click += new System.EventHandler(this.changePasswordToolStripMenuItem_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(167, 6);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // windowsToolStripMenuItem
            // 
            this.windowsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAllOrdersToolStripMenuItem,
            this.closeAllOrdersToolStripMenuItem,
            this.toolStripSeparatorOrdersList});
            this.windowsToolStripMenuItem.Name = "windowsToolStripMenuItem";
            this.windowsToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.windowsToolStripMenuItem.Text = "&Orders";
            // 
            // saveAllOrdersToolStripMenuItem
            // 
            this.saveAllOrdersToolStripMenuItem.Enabled = false;
            this.saveAllOrdersToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveAllOrdersToolStripMenuItem.Image")));
            this.saveAllOrdersToolStripMenuItem.Name = "saveAllOrdersToolStripMenuItem";
            this.saveAllOrdersToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.saveAllOrdersToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.saveAllOrdersToolStripMenuItem.Text = "Save all orders";
            this.saveAllOrdersToolStripMenuItem.Click += new System.EventHandler(this.saveAllOrdersToolStripMenuItem_Click);
            // 
            // closeAllOrdersToolStripMenuItem
            // 
            this.closeAllOrdersToolStripMenuItem.Enabled = false;
            this.closeAllOrdersToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("closeAllOrdersToolStripMenuItem.Image")));
            this.closeAllOrdersToolStripMenuItem.Name = "closeAllOrdersToolStripMenuItem";
            this.closeAllOrdersToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.closeAllOrdersToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.closeAllOrdersToolStripMenuItem.Text = "Close all orders";
            this.closeAllOrdersToolStripMenuItem.Click += new System.EventHandler(this.closeAllOrdersToolStripMenuItem_Click);
            // 
            // toolStripSeparatorOrdersList
            // 
            this.toolStripSeparatorOrdersList.Name = "toolStripSeparatorOrdersList";
            this.toolStripSeparatorOrdersList.Size = new System.Drawing.Size(224, 6);
            this.toolStripSeparatorOrdersList.Visible = false;
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentsToolStripMenuItem,
            this.toolStripSeparator17,
            this.supportToolStripMenuItem,
            this.aboToolStripMenuItem,
            this.registerToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.Name = "helpContentsToolStripMenuItem";
            this.helpContentsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Shift)));
            this.helpContentsToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.helpContentsToolStripMenuItem.Text = "Contents";
            this.helpContentsToolStripMenuItem.Click += new System.EventHandler(this.helpContentsToolStripMenuItem_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(190, 6);
            // 
            // supportToolStripMenuItem
            // 
            this.supportToolStripMenuItem.Name = "supportToolStripMenuItem";
            this.supportToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.supportToolStripMenuItem.Text = "Support (Team Viewer)";
            this.supportToolStripMenuItem.Click += new System.EventHandler(this.supportToolStripMenuItem_Click);
            // 
            // aboToolStripMenuItem
            // 
            this.aboToolStripMenuItem.Name = "aboToolStripMenuItem";
            this.aboToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.aboToolStripMenuItem.Text = "About";
            this.aboToolStripMenuItem.Click += new System.EventHandler(this.aboToolStripMenuItem_Click);
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.registerToolStripMenuItem.Text = "Register";
            this.registerToolStripMenuItem.Click += new System.EventHandler(this.registerToolStripMenuItem_Click);
            // 
            // tsMain
            // 
            this.tsMain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddOrder,
            this.tsbSaveOrder,
            this.tsbCloseOrder,
            this.tsbOpenOrder,
            this.tsbSaveAllOrders,
            this.tsbCloseAll,
            this.tsbPrintOrder,
            this.toolStripSeparator4,
            this.tsbOrders,
            this.tsbShowClients,
            this.tsbShowVehicles,
            this.tsbShowProducts,
            this.tsbShowProjects,
            this.tsbShowCards,
            this.tsbExternalOrders,
            this.tsbTransportRoutes,
            this.tsbInventory,
            this.toolStripSeparator5,
            this.tsddSettings,
            this.toolStripSeparator6,
            this.tsbReports,
            this.toolStripSeparator7,
            this.tsbHelpContents,
            this.toolStripSeparator8,
            this.tsbExit});
            this.tsMain.Location = new System.Drawing.Point(0, 24);
            this.tsMain.Name = "tsMain";
            this.tsMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsMain.Size = new System.Drawing.Size(1016, 52);
            this.tsMain.TabIndex = 9;
            this.tsMain.Text = "Projects";
            this.tsMain.MouseEnter += new System.EventHandler(this.toolStrip1_MouseEnter);
            // 
            // tsbAddOrder
            // 
            this.tsbAddOrder.AutoSize = false;
            this.tsbAddOrder.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddOrder.Image")));
            this.tsbAddOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddOrder.Name = "tsbAddOrder";
            this.tsbAddOrder.Size = new System.Drawing.Size(60, 49);
            this.tsbAddOrder.Text = "Add";
            this.tsbAddOrder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAddOrder.ToolTipText = "Add (F3)";
            this.tsbAddOrder.Click += new System.EventHandler(this.tsbAddOrder_Click);
            // 
            // tsbSaveOrder
            // 
            this.tsbSaveOrder.AutoSize = false;
            this.tsbSaveOrder.Enabled = false;
            this.tsbSaveOrder.Image = ((System.Drawing.Image)(resources.GetObject("tsbSaveOrder.Image")));
            this.tsbSaveOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSaveOrder.Name = "tsbSaveOrder";
            this.tsbSaveOrder.Size = new System.Drawing.Size(60, 49);
            this.tsbSaveOrder.Text = "Save";
            this.tsbSaveOrder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSaveOrder.ToolTipText = "Save (F2)";
            this.tsbSaveOrder.Click += new System.EventHandler(this.tsbSaveOrder_Click);
            // 
            // tsbCloseOrder
            // 
            this.tsbCloseOrder.AutoSize = false;
            this.tsbCloseOrder.Enabled = false;
            this.tsbCloseOrder.Image = ((System.Drawing.Image)(resources.GetObject("tsbCloseOrder.Image")));
            this.tsbCloseOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCloseOrder.Name = "tsbCloseOrder";
            this.tsbCloseOrder.Size = new System.Drawing.Size(60, 49);
            this.tsbCloseOrder.Text = "Finish";
            this.tsbCloseOrder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbCloseOrder.ToolTipText = "Finish (F4)";
            this.tsbCloseOrder.Click += new System.EventHandler(this.tsbCloseOrder_Click);
            // 
            // tsbOpenOrder
            // 
            this.tsbOpenOrder.AutoSize = false;
            this.tsbOpenOrder.Enabled = false;
            this.tsbOpenOrder.Image = ((System.Drawing.Image)(resources.GetObject("tsbOpenOrder.Image")));
            this.tsbOpenOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOpenOrder.Name = "tsbOpenOrder";
            this.tsbOpenOrder.Size = new System.Drawing.Size(64, 49);
            this.tsbOpenOrder.Text = "Unfinish";
            this.tsbOpenOrder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbOpenOrder.ToolTipText = "Unfinish (Ctrl+Shift+F4)";
            this.tsbOpenOrder.Click += new System.EventHandler(this.tsbOpenOrder_Click);
            // 
            // tsbSaveAllOrders
            // 
            this.tsbSaveAllOrders.AutoSize = false;
            this.tsbSaveAllOrders.Enabled = false;
            this.tsbSaveAllOrders.Image = ((System.Drawing.Image)(resources.GetObject("tsbSaveAllOrders.Image")));
            this.tsbSaveAllOrders.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSaveAllOrders.Name = "tsbSaveAllOrders";
            this.tsbSaveAllOrders.Size = new System.Drawing.Size(60, 49);
            this.tsbSaveAllOrders.Text = "Save all";
            this.tsbSaveAllOrders.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSaveAllOrders.ToolTipText = "Save all (Ctrl+Shift+S)";
            this.tsbSaveAllOrders.Click += new System.EventHandler(this.tsbSaveAllOrders_Click);
            // 
            // tsbCloseAll
            // 
            this.tsbCloseAll.AutoSize = false;
            this.tsbCloseAll.Enabled = false;
            this.tsbCloseAll.Image = ((System.Drawing.Image)(resources.GetObject("tsbCloseAll.Image")));
            this.tsbCloseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCloseAll.Name = "tsbCloseAll";
            this.tsbCloseAll.Size = new System.Drawing.Size(60, 49);
            this.tsbCloseAll.Text = "Close all";
            this.tsbCloseAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbCloseAll.ToolTipText = "Close all (Ctrl+Shift+X)";
            this.tsbCloseAll.Click += new System.EventHandler(this.tsbCloseAll_Click);
            // 
            // tsbPrintOrder
            // 
            this.tsbPrintOrder.AutoSize = false;
            this.tsbPrintOrder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPrintOrderAndSendEmail,
            this.printReceiptOnTerminalToolStripMenuItem,
            this.sendReceiptByEmailToolStripMenuItem,
            this.sendReceiptBySMSToolStripMenuItem1,
            this.sendMediaByEmailToolStripMenuItem1,
            this.toolStripSeparator30,
            this.printShippingNotesToolStripMenuItem,
            this.printInvoiceToolStripMenuItem,
            this.printHazardousWasteDeclarationToolStripMenuItem});
            this.tsbPrintOrder.Enabled = false;
            this.tsbPrintOrder.Image = ((System.Drawing.Image)(resources.GetObject("tsbPrintOrder.Image")));
            this.tsbPrintOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrintOrder.Name = "tsbPrintOrder";
            this.tsbPrintOrder.Size = new System.Drawing.Size(76, 49);
            this.tsbPrintOrder.Text = "Print";
            this.tsbPrintOrder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbPrintOrder.ToolTipText = "Print (Ctrl+P)";
            this.tsbPrintOrder.ButtonClick += new System.EventHandler(this.tsbPrintOrder_Click);
            this.tsbPrintOrder.DropDownOpening += new System.EventHandler(this.tsbPrintOrder_DropDownOpening);
            // 
            // tsbPrintOrderAndSendEmail
            // 
            this.tsbPrintOrderAndSendEmail.Enabled = false;
            this.tsbPrintOrderAndSendEmail.Image = global::TelreTia.Properties.Resources.PrinterAndEmail;
            this.tsbPrintOrderAndSendEmail.Name = "tsbPrintOrderAndSendEmail";
            this.tsbPrintOrderAndSendEmail.Size = new System.Drawing.Size(251, 22);
            this.tsbPrintOrderAndSendEmail.Text = "Print receipt and send email";
            this.tsbPrintOrderAndSendEmail.Click += new System.EventHandler(this.tsbPrintOrderAndSendEmail_Click);
            // 
            // printReceiptOnTerminalToolStripMenuItem
            // 
            this.printReceiptOnTerminalToolStripMenuItem.Enabled = false;
            this.printReceiptOnTerminalToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printReceiptOnTerminalToolStripMenuItem.Image")));
            this.printReceiptOnTerminalToolStripMenuItem.Name = "printReceiptOnTerminalToolStripMenuItem";
            this.printReceiptOnTerminalToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.printReceiptOnTerminalToolStripMenuItem.Text = "Print receipt on terminal";
            this.printReceiptOnTerminalToolStripMenuItem.Visible = false;
            this.printReceiptOnTerminalToolStripMenuItem.Click += new System.EventHandler(this.printReceiptOnTerminalToolStripMenuItem_Click);
            // 
            // sendReceiptByEmailToolStripMenuItem
            // 
            this.sendReceiptByEmailToolStripMenuItem.Enabled = false;
            this.sendReceiptByEmailToolStripMenuItem.Image = global::TelreTia.Properties.Resources.Email_Send;
            this.sendReceiptByEmailToolStripMenuItem.Name = "sendReceiptByEmailToolStripMenuItem";
            this.sendReceiptByEmailToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.sendReceiptByEmailToolStripMenuItem.Text = "Send receipt by email";
            this.sendReceiptByEmailToolStripMenuItem.Click += new System.EventHandler(this.sendReceiptByEmailToolStripMenuItem_Click);
            // 
            // sendReceiptBySMSToolStripMenuItem1
            // 
            this.sendReceiptBySMSToolStripMenuItem1.Enabled = false;
            this.sendReceiptBySMSToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("sendReceiptBySMSToolStripMenuItem1.Image")));
            this.sendReceiptBySMSToolStripMenuItem1.Name = "sendReceiptBySMSToolStripMenuItem1";
            this.sendReceiptBySMSToolStripMenuItem1.Size = new System.Drawing.Size(251, 22);
            this.sendReceiptBySMSToolStripMenuItem1.Text = "Send receipt by SMS";
            this.sendReceiptBySMSToolStripMenuItem1.Click += new System.EventHandler(this.sendReceiptBySMSToolStripMenuItem_Click);
            // 
            // sendMediaByEmailToolStripMenuItem1
            // 
            this.sendMediaByEmailToolStripMenuItem1.Enabled = false;
            this.sendMediaByEmailToolStripMenuItem1.Image = global::TelreTia.Properties.Resources.MediaToEmail32;
            this.sendMediaByEmailToolStripMenuItem1.Name = "sendMediaByEmailToolStripMenuItem1";
            this.sendMediaByEmailToolStripMenuItem1.Size = new System.Drawing.Size(251, 22);
            this.sendMediaByEmailToolStripMenuItem1.Text = "Send media by email";
            this.sendMediaByEmailToolStripMenuItem1.Click += new System.EventHandler(this.sendMedialByEmailToolStripMenuItem_Click);
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            this.toolStripSeparator30.Size = new System.Drawing.Size(248, 6);
            // 
            // printShippingNotesToolStripMenuItem
            // 
            this.printShippingNotesToolStripMenuItem.Image = global::TelreTia.Properties.Resources.PrintShipping;
            this.printShippingNotesToolStripMenuItem.Name = "printShippingNotesToolStripMenuItem";
            this.printShippingNotesToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.printShippingNotesToolStripMenuItem.Text = "Print shipping notes";
            this.printShippingNotesToolStripMenuItem.Click += new System.EventHandler(this.printShippingNotesToolStripMenuItem_Click);
            // 
            // printInvoiceToolStripMenuItem
            // 
            this.printInvoiceToolStripMenuItem.Image = global::TelreTia.Properties.Resources.PrintInvoice;
            this.printInvoiceToolStripMenuItem.Name = "printInvoiceToolStripMenuItem";
            this.printInvoiceToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.printInvoiceToolStripMenuItem.Text = "Print invoice";
            this.printInvoiceToolStripMenuItem.Click += new System.EventHandler(this.printInvoiceToolStripMenuItem_Click);
            // 
            // printHazardousWasteDeclarationToolStripMenuItem
            // 
            this.printHazardousWasteDeclarationToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printHazardousWasteDeclarationToolStripMenuItem.Image")));
            this.printHazardousWasteDeclarationToolStripMenuItem.Name = "printHazardousWasteDeclarationToolStripMenuItem";
            this.printHazardousWasteDeclarationToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.printHazardousWasteDeclarationToolStripMenuItem.Text = "Print hazardous waste declaration";
            this.printHazardousWasteDeclarationToolStripMenuItem.Visible = false;
            this.printHazardousWasteDeclarationToolStripMenuItem.Click += new System.EventHandler(this.printHazardousWasteDeclarationToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 52);
            // 
            // tsbOrders
            // 
            this.tsbOrders.AutoSize = false;
            this.tsbOrders.Image = ((System.Drawing.Image)(resources.GetObject("tsbOrders.Image")));
            this.tsbOrders.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOrders.Name = "tsbOrders";
            this.tsbOrders.Size = new System.Drawing.Size(60, 49);
            this.tsbOrders.Text = "Orders";
            this.tsbOrders.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbOrders.ToolTipText = "Orders (F8)";
            this.tsbOrders.Visible = false;
            this.tsbOrders.Click += new System.EventHandler(this.tsbOrders_Click);
            // 
            // tsbShowClients
            // 
            this.tsbShowClients.AutoSize = false;
            this.tsbShowClients.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowClients.Image")));
            this.tsbShowClients.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowClients.Name = "tsbShowClients";
            this.tsbShowClients.Size = new System.Drawing.Size(60, 49);
            this.tsbShowClients.Text = "Clients";
            this.tsbShowClients.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbShowClients.ToolTipText = "Clients (F9)";
            this.tsbShowClients.Click += new System.EventHandler(this.tsbShowClients_Click);
            // 
            // tsbShowVehicles
            // 
            this.tsbShowVehicles.AutoSize = false;
            this.tsbShowVehicles.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowVehicles.Image")));
            this.tsbShowVehicles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowVehicles.Name = "tsbShowVehicles";
            this.tsbShowVehicles.Size = new System.Drawing.Size(60, 49);
            this.tsbShowVehicles.Text = "Vehicles";
            this.tsbShowVehicles.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbShowVehicles.ToolTipText = "Vehicles (F10)";
            this.tsbShowVehicles.Click += new System.EventHandler(this.tsbShowVehicles_Click);
            // 
            // tsbShowProducts
            // 
            this.tsbShowProducts.AutoSize = false;
            this.tsbShowProducts.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowProducts.Image")));
            this.tsbShowProducts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowProducts.Name = "tsbShowProducts";
            this.tsbShowProducts.Size = new System.Drawing.Size(60, 49);
            this.tsbShowProducts.Text = "Products";
            this.tsbShowProducts.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbShowProducts.ToolTipText = "Products (F11)";
            this.tsbShowProducts.Click += new System.EventHandler(this.tsbShowProducts_Click);
            // 
            // tsbShowProjects
            // 
            this.tsbShowProjects.AutoSize = false;
            this.tsbShowProjects.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowProjects.Image")));
            this.tsbShowProjects.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowProjects.Name = "tsbShowProjects";
            this.tsbShowProjects.Size = new System.Drawing.Size(60, 49);
            this.tsbShowProjects.Text = "Projects";
            this.tsbShowProjects.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbShowProjects.Click += new System.EventHandler(this.tsbShowProjects_Click);
            // 
            // tsbShowCards
            // 
            this.tsbShowCards.AutoSize = false;
            this.tsbShowCards.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowCards.Image")));
            this.tsbShowCards.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowCards.Name = "tsbShowCards";
            this.tsbShowCards.Size = new System.Drawing.Size(60, 49);
            this.tsbShowCards.Text = "Cards";
            this.tsbShowCards.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbShowCards.ToolTipText = "Cards (F12)";
            this.tsbShowCards.Click += new System.EventHandler(this.tsbShowCards_Click);
            // 
            // tsbExternalOrders
            // 
            this.tsbExternalOrders.AutoSize = false;
            this.tsbExternalOrders.Image = global::TelreTia.Properties.Resources.ExternalOrder;
            this.tsbExternalOrders.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExternalOrders.Name = "tsbExternalOrders";
            this.tsbExternalOrders.Size = new System.Drawing.Size(60, 49);
            this.tsbExternalOrders.Text = "Orders";
            this.tsbExternalOrders.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbExternalOrders.Click += new System.EventHandler(this.tsbExternalOrders_Click);
            // 
            // tsbTransportRoutes
            // 
            this.tsbTransportRoutes.AutoSize = false;
            this.tsbTransportRoutes.Image = global::TelreTia.Properties.Resources.Routes;
            this.tsbTransportRoutes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTransportRoutes.Name = "tsbTransportRoutes";
            this.tsbTransportRoutes.Size = new System.Drawing.Size(60, 49);
            this.tsbTransportRoutes.Text = "Routes";
            this.tsbTransportRoutes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbTransportRoutes.Visible = false;
            this.tsbTransportRoutes.Click += new System.EventHandler(this.transportRoutesToolStripMenuItem_Click);
            // 
            // tsbInventory
            // 
            this.tsbInventory.AutoSize = false;
            this.tsbInventory.Image = ((System.Drawing.Image)(resources.GetObject("tsbInventory.Image")));
            this.tsbInventory.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInventory.Name = "tsbInventory";
            this.tsbInventory.Size = new System.Drawing.Size(60, 49);
            this.tsbInventory.Text = "Inventory";
            this.tsbInventory.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbInventory.ToolTipText = "Cards (F12)";
            this.tsbInventory.Click += new System.EventHandler(this.inventoryToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 52);
            // 
            // tsddSettings
            // 
            this.tsddSettings.AutoSize = false;
            this.tsddSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vehicleGroups1ToolStripMenuItem,
            this.vehicleTypesToolStripMenuItem1,
            this.transportZones1ToolStripMenuItem,
            this.transportRoutesToolStripMenuItem1,
            this.toolStripSeparator25,
            this.productGroups1ToolStripMenuItem,
            this.productTypes1ToolStripMenuItem,
            this.storagesToolStripMenuItem1,
            this.units1ToolStripMenuItem,
            this.toolStripSeparator24,
            this.clientGroups1ToolStripMenuItem,
            this.creditLimits1ToolStripMenuItem,
            this.priceLists1ToolStripMenuItem,
            this.toolStripSeparator31,
            this.projectTypesToolStripMenuItem,
            this.toolStripSeparator26,
            this.postRegions1ToolStripMenuItem,
            this.toolStripSeparator36,
            this.tscSelectedPrinter});
            this.tsddSettings.Image = ((System.Drawing.Image)(resources.GetObject("tsddSettings.Image")));
            this.tsddSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddSettings.Name = "tsddSettings";
            this.tsddSettings.Size = new System.Drawing.Size(80, 49);
            this.tsddSettings.Text = "Settings";
            this.tsddSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // vehicleGroups1ToolStripMenuItem
            // 
            this.vehicleGroups1ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("vehicleGroups1ToolStripMenuItem.Image")));
            this.vehicleGroups1ToolStripMenuItem.Name = "vehicleGroups1ToolStripMenuItem";
            this.vehicleGroups1ToolStripMenuItem.Size = new System.Drawing.Size(226, 38);
            this.vehicleGroups1ToolStripMenuItem.Text = "VehicleGroups";
            this.vehicleGroups1ToolStripMenuItem.Click += new System.EventHandler(this.vehicleGroupsToolStripMenuItem_Click);
            // 
            // vehicleTypesToolStripMenuItem1
            // 
            this.vehicleTypesToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("vehicleTypesToolStripMenuItem1.Image")));
            this.vehicleTypesToolStripMenuItem1.Name = "vehicleTypesToolStripMenuItem1";
            this.vehicleTypesToolStripMenuItem1.Size = new System.Drawing.Size(226, 38);
            this.vehicleTypesToolStripMenuItem1.Text = "Vehicle types";
            this.vehicleTypesToolStripMenuItem1.Click += new System.EventHandler(this.vehicleTypesToolStripMenuItem_Click);
            // 
            // transportZones1ToolStripMenuItem
            // 
            this.transportZones1ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("transportZones1ToolStripMenuItem.Image")));
            this.transportZones1ToolStripMenuItem.Name = "transportZones1ToolStripMenuItem";
            this.transportZones1ToolStripMenuItem.Size = new System.Drawing.Size(226, 38);
            this.transportZones1ToolStripMenuItem.Text = "Transport zones";
            this.transportZones1ToolStripMenuItem.Click += new System.EventHandler(this.transportZonesToolStripMenuItem_Click);
            // 
            // transportRoutesToolStripMenuItem1
            // 
            this.transportRoutesToolStripMenuItem1.Image = global::TelreTia.Properties.Resources.Routes;
            this.transportRoutesToolStripMenuItem1.Name = "transportRoutesToolStripMenuItem1";
            this.transportRoutesToolStripMenuItem1.Size = new System.Drawing.Size(226, 38);
            this.transportRoutesToolStripMenuItem1.Text = "Transport routes";
            this.transportRoutesToolStripMenuItem1.Click += new System.EventHandler(this.transportRoutesToolStripMenuItem_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.toolStripSeparator25.Size = new System.Drawing.Size(223, 6);
            // 
            // productGroups1ToolStripMenuItem
            // 
            this.productGroups1ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("productGroups1ToolStripMenuItem.Image")));
            this.productGroups1ToolStripMenuItem.Name = "productGroups1ToolStripMenuItem";
            this.productGroups1ToolStripMenuItem.Size = new System.Drawing.Size(226, 38);
            this.productGroups1ToolStripMenuItem.Text = "Product groups";
            this.productGroups1ToolStripMenuItem.Click += new System.EventHandler(this.productGroupsToolStripMenuItem_Click);
            // 
            // productTypes1ToolStripMenuItem
            // 
            this.productTypes1ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("productTypes1ToolStripMenuItem.Image")));
            this.productTypes1ToolStripMenuItem.Name = "productTypes1ToolStripMenuItem";
            this.productTypes1ToolStripMenuItem.Size = new System.Drawing.Size(226, 38);
            this.productTypes1ToolStripMenuItem.Text = "Product types";
            this.productTypes1ToolStripMenuItem.Click += new System.EventHandler(this.productTypesToolStripMenuItem_Click);
            // 
            // storagesToolStripMenuItem1
            // 
            this.storagesToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("storagesToolStripMenuItem1.Image")));
            this.storagesToolStripMenuItem1.Name = "storagesToolStripMenuItem1";
            this.storagesToolStripMenuItem1.Size = new System.Drawing.Size(226, 38);
            this.storagesToolStripMenuItem1.Text = "Storages";
            this.storagesToolStripMenuItem1.Click += new System.EventHandler(this.storagesToolStripMenuItem1_Click);
            // 
            // units1ToolStripMenuItem
            // 
            this.units1ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("units1ToolStripMenuItem.Image")));
            this.units1ToolStripMenuItem.Name = "units1ToolStripMenuItem";
            this.units1ToolStripMenuItem.Size = new System.Drawing.Size(226, 38);
            this.units1ToolStripMenuItem.Text = "Units";
            this.units1ToolStripMenuItem.Click += new System.EventHandler(this.unitsToolStripMenuItem_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.toolStripSeparator24.Size = new System.Drawing.Size(223, 6);
            // 
            // clientGroups1ToolStripMenuItem
            // 
            this.clientGroups1ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("clientGroups1ToolStripMenuItem.Image")));
            this.clientGroups1ToolStripMenuItem.Name = "clientGroups1ToolStripMenuItem";
            this.clientGroups1ToolStripMenuItem.Size = new System.Drawing.Size(226, 38);
            this.clientGroups1ToolStripMenuItem.Text = "Client groups";
            this.clientGroups1ToolStripMenuItem.Click += new System.EventHandler(this.clientGroupsToolStripMenuItem_Click);
            // 
            // creditLimits1ToolStripMenuItem
            // 
            this.creditLimits1ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("creditLimits1ToolStripMenuItem.Image")));
            this.creditLimits1ToolStripMenuItem.Name = "creditLimits1ToolStripMenuItem";
            this.creditLimits1ToolStripMenuItem.Size = new System.Drawing.Size(226, 38);
            this.creditLimits1ToolStripMenuItem.Text = "Credit limits";
            this.creditLimits1ToolStripMenuItem.Click += new System.EventHandler(this.creditLimitsToolStripMenuItem_Click);
            // 
            // priceLists1ToolStripMenuItem
            // 
            this.priceLists1ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("priceLists1ToolStripMenuItem.Image")));
            this.priceLists1ToolStripMenuItem.Name = "priceLists1ToolStripMenuItem";
            this.priceLists1ToolStripMenuItem.Size = new System.Drawing.Size(226, 38);
            this.priceLists1ToolStripMenuItem.Text = "Price lists";
            this.priceLists1ToolStripMenuItem.Click += new System.EventHandler(this.priceListsToolStripMenuItem_Click);
            // 
            // toolStripSeparator31
            // 
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            this.toolStripSeparator31.Size = new System.Drawing.Size(223, 6);
            // 
            // projectTypesToolStripMenuItem
            // 
            this.projectTypesToolStripMenuItem.Image = global::TelreTia.Properties.Resources.ProjectTypes1;
            this.projectTypesToolStripMenuItem.Name = "projectTypesToolStripMenuItem";
            this.projectTypesToolStripMenuItem.Size = new System.Drawing.Size(226, 38);
            this.projectTypesToolStripMenuItem.Text = "Project types";
            this.projectTypesToolStripMenuItem.Click += new System.EventHandler(this.projectTypesToolStripMenuItem_Click);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            this.toolStripSeparator26.Size = new System.Drawing.Size(223, 6);
            // 
            // postRegions1ToolStripMenuItem
            // 
            this.postRegions1ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("postRegions1ToolStripMenuItem.Image")));
            this.postRegions1ToolStripMenuItem.Name = "postRegions1ToolStripMenuItem";
            this.postRegions1ToolStripMenuItem.Size = new System.Drawing.Size(226, 38);
            this.postRegions1ToolStripMenuItem.Text = "Post regions";
            this.postRegions1ToolStripMenuItem.Click += new System.EventHandler(this.postRegionsToolStripMenuItem_Click);
            // 
            // toolStripSeparator36
            // 
            this.toolStripSeparator36.Name = "toolStripSeparator36";
            this.toolStripSeparator36.Size = new System.Drawing.Size(223, 6);
            // 
            // tscSelectedPrinter
            // 
            this.tscSelectedPrinter.AutoSize = false;
            this.tscSelectedPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscSelectedPrinter.DropDownWidth = 250;
            this.tscSelectedPrinter.Name = "tscSelectedPrinter";
            this.tscSelectedPrinter.Size = new System.Drawing.Size(150, 23);
            this.tscSelectedPrinter.Sorted = true;
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 52);
            // 
            // tsbReports
            // 
            this.tsbReports.AutoSize = false;
            this.tsbReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbWebReports});
            this.tsbReports.Image = ((System.Drawing.Image)(resources.GetObject("tsbReports.Image")));
            this.tsbReports.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbReports.Name = "tsbReports";
            this.tsbReports.Size = new System.Drawing.Size(80, 49);
            this.tsbReports.Text = "Reports";
            this.tsbReports.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbReports.ButtonClick += new System.EventHandler(this.tsbReports_Click);
            // 
            // tsbWebReports
            // 
            this.tsbWebReports.Image = ((System.Drawing.Image)(resources.GetObject("tsbWebReports.Image")));
            this.tsbWebReports.Name = "tsbWebReports";
            this.tsbWebReports.Size = new System.Drawing.Size(141, 22);
            this.tsbWebReports.Text = "Web.Reports";
            this.tsbWebReports.Click += new System.EventHandler(this.tsbReports_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 52);
            this.toolStripSeparator7.Visible = false;
            // 
            // tsbHelpContents
            // 
            this.tsbHelpContents.AutoSize = false;
            this.tsbHelpContents.Image = ((System.Drawing.Image)(resources.GetObject("tsbHelpContents.Image")));
            this.tsbHelpContents.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHelpContents.Name = "tsbHelpContents";
            this.tsbHelpContents.Size = new System.Drawing.Size(56, 49);
            this.tsbHelpContents.Text = "Help";
            this.tsbHelpContents.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbHelpContents.ToolTipText = "Help (F1)";
            this.tsbHelpContents.Visible = false;
            this.tsbHelpContents.Click += new System.EventHandler(this.tsbHelpContents_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 52);
            // 
            // tsbExit
            // 
            this.tsbExit.AutoSize = false;
            this.tsbExit.Image = ((System.Drawing.Image)(resources.GetObject("tsbExit.Image")));
            this.tsbExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExit.Name = "tsbExit";
            this.tsbExit.Size = new System.Drawing.Size(60, 49);
            this.tsbExit.Text = "Exit";
            this.tsbExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbExit.Click += new System.EventHandler(this.tsbExit_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslCurrentUser,
            this.toolStripSeparator2,
            this.tslCompany,
            this.cmbCompany,
            this.tslDepartment,
            this.cmbDepartment,
            this.toolStripSeparator18,
            this.tslCamera,
            this.tslMessage,
            this.syncProgress,
            this.tsbFileSync});
            this.toolStrip2.Location = new System.Drawing.Point(0, 714);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip2.Size = new System.Drawing.Size(1016, 25);
            this.toolStrip2.TabIndex = 12;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tslCurrentUser
            // 
            this.tslCurrentUser.Name = "tslCurrentUser";
            this.tslCurrentUser.Size = new System.Drawing.Size(75, 22);
            this.tslCurrentUser.Text = "Current user:";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tslCompany
            // 
            this.tslCompany.Name = "tslCompany";
            this.tslCompany.Size = new System.Drawing.Size(59, 22);
            this.tslCompany.Text = "Company";
            // 
            // cmbCompany
            // 
            this.cmbCompany.AutoSize = false;
            this.cmbCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCompany.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmbCompany.Name = "cmbCompany";
            this.cmbCompany.Size = new System.Drawing.Size(180, 23);
            this.cmbCompany.SelectedIndexChanged += new System.EventHandler(this.cmbCompany_SelectedValueChanged);
            this.cmbCompany.Enter += new System.EventHandler(this.EnterCombo);
            this.cmbCompany.Leave += new System.EventHandler(this.LeaveCombo);
            // 
            // tslDepartment
            // 
            this.tslDepartment.Name = "tslDepartment";
            this.tslDepartment.Size = new System.Drawing.Size(70, 22);
            this.tslDepartment.Text = "Department";
            // 
            // cmbDepartment
            // 
            this.cmbDepartment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDepartment.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmbDepartment.Name = "cmbDepartment";
            this.cmbDepartment.Size = new System.Drawing.Size(200, 25);
            this.cmbDepartment.SelectedIndexChanged += new System.EventHandler(this.cmbDepartment_SelectedValueChanged);
            this.cmbDepartment.Enter += new System.EventHandler(this.EnterCombo);
            this.cmbDepartment.Leave += new System.EventHandler(this.LeaveCombo);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.AutoSize = false;
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(25, 25);
            // 
            // tslCamera
            // 
            this.tslCamera.Image = global::TelreTia.Properties.Resources.videocamera;
            this.tslCamera.Name = "tslCamera";
            this.tslCamera.Size = new System.Drawing.Size(107, 22);
            this.tslCamera.Text = "Camera (Name)";
            this.tslCamera.Visible = false;
            // 
            // tslMessage
            // 
            this.tslMessage.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslMessage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tslMessage.ForeColor = System.Drawing.Color.Red;
            this.tslMessage.Name = "tslMessage";
            this.tslMessage.Size = new System.Drawing.Size(0, 22);
            // 
            // syncProgress
            // 
            this.syncProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.syncProgress.Margin = new System.Windows.Forms.Padding(1);
            this.syncProgress.Name = "syncProgress";
            this.syncProgress.Size = new System.Drawing.Size(50, 23);
            this.syncProgress.Step = 1;
            this.syncProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.syncProgress.ToolTipText = "iW8 Sync Progress";
            // 
            // tsbFileSync
            // 
            this.tsbFileSync.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbFileSync.BackgroundImage = global::TelreTia.Properties.Resources.Arrow_Up;
            this.tsbFileSync.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsbFileSync.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFileSync.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsbFileSync.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFileSync.Name = "tsbFileSync";
            this.tsbFileSync.Size = new System.Drawing.Size(23, 22);
            this.tsbFileSync.Visible = false;
            this.tsbFileSync.Click += new System.EventHandler(this.tsbFileSync_Click);
            // 
            // dockManager
            // 
            this.dockManager.ActiveAutoHideContent = null;
            this.dockManager.DefaultFloatWindowSize = new System.Drawing.Size(420, 520);
            this.dockManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockManager.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.dockManager.Location = new System.Drawing.Point(0, 76);
            this.dockManager.Name = "dockManager";
            this.dockManager.Size = new System.Drawing.Size(1016, 638);
            this.dockManager.TabIndex = 13;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 739);
            this.Controls.Add(this.dockManager);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.tsMain);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Weighing System";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
