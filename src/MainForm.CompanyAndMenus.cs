/*
 * Keeps the toolbar company and department combos in step with the application's current company
 * and department, and sets which menus and toolbar buttons show and what they read. LoadCombos
 * fills both combos from the database and selects the current company and department, falling back
 * to the first entry. Picking a company reloads its departments and selects the first one, which
 * runs the department handler. That handler closes the edited orders, reapplies culture and
 * settings, returns focus to a combo and opens a new order when orders had been open. The fields
 * m_LoadSuccesfully, m_CompanyIsChanged and m_AddNewOrderOnDepartmentChange carry state between
 * these handlers, and UpdateLanguage relabels the form from the resources.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using System.Reflection;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.AppManagement;
using TelreTia.Common.Settings;
using TelreTia.Common.Payments;
using TelreTia.Common.ImportExport;
using TelreTia.Common.RemoteOrders;

namespace TelreTia
{
	public partial class MainForm : System.Windows.Forms.Form, IUICustomize
	{
		#region Methods

		#region Private Methods

		/// <summary>
		/// Companies are loaded and selected before departments, because LoadDepartments filters by
		/// the current company's ID. A combo can only be matched against items it already holds, so
		/// each Load call precedes its selection loop.
		/// </summary>
		private void LoadCombos()
		{
			//next combos are for operational users if they have permissions on more departments.
			LoadCompanies();
			// Matching is by ID, so a freshly read Company object can stand for the current
			// company even when it is a different instance.
			foreach (Company company in cmbCompany.Items)
				if (company.ID == AppLibrary.CurrentCompany.ID)
					cmbCompany.SelectedItem = company;

			if (cmbCompany.SelectedItem == null)
			{
				// When the current company is not among those the user may use, the first item
				// becomes current. Setting index 0 requires at least one item; on an empty combo
				// it throws ArgumentOutOfRangeException.
				cmbCompany.SelectedIndex = 0;
				AppLibrary.CurrentCompany = (Company)cmbCompany.SelectedItem;
			}

			// Reads the departments of the company settled just above, then selects the current
			// department the same way.
			LoadDepartments();
			foreach (Department department in cmbDepartment.Items)
				if (department.ID == AppLibrary.CurrentDepartment.ID)
					cmbDepartment.SelectedItem = department;

			if (cmbDepartment.SelectedItem == null)
			{
				cmbDepartment.SelectedIndex = 0;
				AppLibrary.CurrentDepartment = (Department)cmbDepartment.SelectedItem;
			}
		}

		/// <summary>
		/// Reads the companies for the company combo and decides whether the combo is shown at all.
		/// </summary>
		private void LoadCompanies()
		{
			m_ColCompanies = new GenericCollection("Companies");
			m_ColCompanies.Criteria = "RecordDeleted = 0";
			// A company qualifies only if it is not deleted and at least one of its departments
			// carries a profile permission for the current user, so companies the user cannot work
			// in never appear.
			m_ColCompanies.Criteria += " AND EXISTS (SELECT * FROM Departments WHERE CompanyID = Companies.ID AND EXISTS (SELECT * FROM ProfilePermissions WHERE DepartmentID = Departments.ID AND UserID = " + EDLibrary.CurrentUser.ID + "))";
			m_ColCompanies.OrderBy = "Name";
			m_ColCompanies.ReadCollection();
			cmbCompany.Items.Clear();
			foreach (Company company in m_ColCompanies)
			{
				cmbCompany.Items.Add(company);
			}
			cmbCompany.Sorted = true;
			// The label and combo show only when there is more than one company to choose; with
			// one or none they stay hidden, while the company handler still works on whatever is
			// current.
			tslCompany.Visible = cmbCompany.Visible = m_ColCompanies.Count > 1;
		}

		/// <summary>
		/// Reads the departments of the company in BOLibrary.CurrentCompany that the current user
		/// holds profile permissions on.
		/// </summary>
		private void LoadDepartments()
		{
			m_ColDepartments = new GenericCollection("Departments");
			m_ColDepartments.Criteria = "RecordDeleted = 0" + " AND CompanyID = " + BOLibrary.CurrentCompany.ID;
			m_ColDepartments.Criteria += " AND EXISTS (SELECT * FROM ProfilePermissions WHERE DepartmentID = Departments.ID AND UserID = " + EDLibrary.CurrentUser.ID + ")";
			m_ColDepartments.OrderBy = "Name DESC";
			m_ColDepartments.ReadCollection();
			cmbDepartment.Items.Clear();
			foreach (Department department in m_ColDepartments)
			{
				cmbDepartment.Items.Add(department);
			}
			// Sorted orders the items alphabetically by display text, so the descending database
			// order from OrderBy does not survive in the combo.
			cmbDepartment.Sorted = true;
		}

		/// <summary>
		/// Returns at once until m_LoadSuccesfully is set, so selections made while the form loads
		/// do not close orders or reload data.
		/// </summary>
		private void cmbCompany_SelectedValueChanged(object sender, EventArgs e)
		{
			if (!m_LoadSuccesfully)
				return;
			if (cmbCompany.SelectedItem != null)
				AppLibrary.CurrentCompany = (Company)cmbCompany.SelectedItem;
			// Records whether orders were open before CloseAll empties the collection, so the
			// department handler can open a new order after the switch.
			m_AddNewOrderOnDepartmentChange = EDLibrary.EditedOrdersCollections.Count > 0;
			EDLibrary.EditedOrdersCollections.CloseAll();
			AppLibrary.CurrentCompany.Reload();
			LoadDepartments();
			// m_CompanyIsChanged is true only while the department selection below runs; it tells
			// cmbDepartment_SelectedValueChanged to give focus back to the company combo. After
			// Items.Clear the index is -1, so setting it to 0 raises the department handler.
			m_CompanyIsChanged = true;
			if (cmbDepartment.Items.Count > 0)
				cmbDepartment.SelectedIndex = 0;
			else
			{
				// With no permitted department in the new company, an empty Department becomes
				// current and the contents are updated here, because no department selection event
				// fires.
				AppLibrary.CurrentDepartment = new Department();
				SetCompanyOnContents();
			}
			m_CompanyIsChanged = false;
		}

		/// <summary>
		/// Applies a newly selected department: closes open orders, updates contents, culture and
		/// settings, then restores focus and menus.
		/// </summary>
		private void cmbDepartment_SelectedValueChanged(object sender, EventArgs e)
		{
			if (!m_LoadSuccesfully)
				return;
			// When no item is selected the current department stays as it was.
			if (cmbDepartment.SelectedItem != null)
				AppLibrary.CurrentDepartment = (Department)cmbDepartment.SelectedItem;
			// A true value set by the company handler is kept; that handler's CloseAll has already
			// emptied the collection, so the count read here would be 0.
			if (!m_AddNewOrderOnDepartmentChange)
				m_AddNewOrderOnDepartmentChange = EDLibrary.EditedOrdersCollections.Count > 0;
			EDLibrary.EditedOrdersCollections.CloseAll();
			SetCompanyOnContents();
			SetLibrary.InitializeCultureInfo();
			AppLibrary.SetApplicationSettings();
			if (m_CompanyIsChanged)
				cmbCompany.Focus();
			else
				cmbDepartment.Focus();
			// Opens a single new order only when orders were open before the switch, then clears
			// the flag so the next change starts from false.
			if (m_AddNewOrderOnDepartmentChange)
				EDLibrary.EditedOrdersCollections.AddNewOrder();
			m_AddNewOrderOnDepartmentChange = false;
            // Menu visibility depends on the new company's and department's data, so it is
            // recomputed last.
            SetVisibleMenus();
		}

		/// <summary>
		/// Highlights the focused combo in yellow; LeaveCombo restores the window colour.
		/// </summary>
		private void EnterCombo(object sender, EventArgs e)
		{
			((ToolStripComboBox)sender).BackColor = Color.Yellow;
		}

		private void LeaveCombo(object sender, EventArgs e)
		{
			((ToolStripComboBox)sender).BackColor = SystemColors.Window;
		}

		/// <summary>
		/// Applies the current department like the department handler does, but without closing
		/// orders, and resets the settings form only while it is showing.
		/// </summary>
		private void SetCurrentDepartment()
		{
			SetCompanyOnContents();
			SetLibrary.InitializeCultureInfo();
			AppLibrary.SetApplicationSettings();
			if (m_SettingsForm.Visible)
				m_SettingsForm.Reset();
			if (m_CompanyIsChanged)
				cmbCompany.Focus();
			else
				cmbDepartment.Focus();
		}

		/// <summary>
		/// Selects the combo items matching the user's default department by ID, then assigns its
		/// company and department as current directly, after any selection handlers have run.
		/// </summary>
		private void SetDefaultDepartment()
		{
			foreach (Company company in cmbCompany.Items)
				if (company.ID == EDLibrary.DefaultDepartment.Company.ID)
					cmbCompany.SelectedItem = company;
			foreach (Department department in cmbDepartment.Items)
				if (department.ID == EDLibrary.DefaultDepartment.ID)
					cmbDepartment.SelectedItem = department;
			AppLibrary.CurrentCompany = EDLibrary.DefaultDepartment.Company;
			AppLibrary.CurrentDepartment = EDLibrary.DefaultDepartment;
		}

		/// <summary>
		/// Each item is shown from a file in the application folder, a licence or department flag,
		/// or an app setting read with false as default, either per user or global.
		/// </summary>
		internal void SetVisibleMenus()
		{
			try
			{
				
				// Replication tools appear only when the replication executable is in the
				// application base directory.
				replicationToolsToolStripMenuItem.Visible = toolStripSeparator33.Visible = File.Exists(AppDomain.CurrentDomain.BaseDirectory + "telretia.common.replication.exe");

				// Synchronizing with the central database also needs this database to be a
				// replication subscriber and a subscriptions.xsd file in the same folder.
				syncronizeWithCetralDatabaseToolStripMenuItem.Visible = syncronizeWithCetralDatabaseToolStripMenuItem.Enabled =
					tssSyncronize.Visible = Engine.IsReplicationSubscriber && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "telretia.common.replication.exe") && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "subscriptions.xsd");

				// Shown only when a remote order exists and it processes primary data; the null
				// check comes first, so a missing remote order just hides the item.
				tsmSynchronizePrimaryData.Visible = EDLibrary.CurrentRemoteOrder != null && EDLibrary.CurrentRemoteOrder.ProcessPrimaryData;

                dataExportToolStripMenuItem.Visible = Convert.ToBoolean(DBAccess.GetAppSetting("UserShowExportButton", false, null, null, EDLibrary.CurrentUser).Value);

                // The separator shows when either item next to it is visible; on bools, | gives
                // the same result as ||.
                tssSyncronize1.Visible = tsmSynchronizePrimaryData.Visible | dataExportToolStripMenuItem.Visible;

				checkForUpdatesToolStripMenuItem.Visible = toolStripSeparator21.Visible = Convert.ToBoolean(DBAccess.GetAppSetting("ShowUpdateFeature", false, null, null, null).Value);

                vehicleTypesToolStripMenuItem1.Visible = vehicleTypesToolStripMenuItem.Visible = BOLibrary.UseVehicleType;

                // Change password is hidden for the user named admin, compared in lower case,
                // unless a debugger is attached.
                changePasswordToolStripMenuItem.Visible = Debugger.IsAttached | EDLibrary.CurrentUser.Name.ToLower() != "admin";
                recalculatePricesToolStripMenuItem.Visible = Convert.ToBoolean(DBAccess.GetAppSetting("UserRecalculatePrices", false, null, null, EDLibrary.CurrentUser).Value);

				transportFixToolStripMenuItem.Visible = Convert.ToBoolean(DBAccess.GetAppSetting("UserTransportFix", false, null, null, EDLibrary.CurrentUser).Value);

				inventoryToolStripMenuItem.Visible = tsbInventory.Visible = EDLibrary.UseInventory;

				// The EWL codes item needs both an EWL.xml file in the application folder and the
				// hazardous waste licence.
				eWLCodesToolStripMenuItem.Visible = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "EWL.xml").Exists && EDLibrary.LicenseHazardousWasteEnabled;

				// External orders and transport routes show when the advanced flag or the remote
				// order allows, and also whenever the current company already holds undeleted
				// records of that kind.
				tsbExternalOrders.Visible = BOLibrary.ExternalOrdersAdvanced | (EDLibrary.CurrentRemoteOrder != null && EDLibrary.CurrentRemoteOrder.UseInternalOrders);
                if (Engine.GetCount("ExternalOrders", "RecordDeleted = 0 AND CompanyID = " + BOLibrary.CurrentCompany.ID) > 0)
					tsbExternalOrders.Visible = true;
				tsbTransportRoutes.Visible = BOLibrary.ExternalOrdersAdvanced;
                if (Engine.GetCount("TransportRoutes", "RecordDeleted = 0 AND CompanyID = " + BOLibrary.CurrentCompany.ID) > 0)
					tsbTransportRoutes.Visible = true;

                CalculateAsphaltPricesToolStripMenuItem.Visible = Convert.ToBoolean(DBAccess.GetAppSetting("UserCalculateAsphaltPrices", false, null, null, EDLibrary.CurrentUser).Value);

				LoadPrinters();

				printHazardousWasteDeclarationToolStripMenuItem.Visible = printHazardousWasteDeclarationToolStripMenuItem1.Visible = false && BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.Recycling;

                cashRegisterToolStripMenuItem.Visible = false;

				// With inventory in use the storages menu is hidden, whatever its earlier state.
				if (EDLibrary.UseInventory)
					storagesToolStripMenuItem.Visible = false;

				// Under the nb-NO UI culture the projects menu and its separator are hidden.
				if (Thread.CurrentThread.CurrentUICulture.Name == "nb-NO")
				{
					projectsToolStripMenuItem.Visible = false;
					toolStripSeparator20.Visible = false;
				}

                // A failure reading the Events table leaves the bank terminal log item as it was,
                // and no error reaches the caller.
                try
                {
                    bankTerminalLogToolStripMenuItem.Visible = DBAccess.Exists("Events", "Description like '%Reconciliation%'");
                }
                catch { }
			}
			finally
			{

            }
        }
		#endregion Private Methods

		#region Public Methods

		/// <summary>
		/// Raises events on main form
		/// </summary>
		public event MessageEventHandler ShowMessage;

		#endregion

		#region IUICustomize Members

		/// <summary>
		/// Rebuilds the title and every menu, toolbar text and tooltip from the resources; calling
		/// it again after the UI culture changes relabels the form.
		/// </summary>
		public void UpdateLanguage()
		{
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			// The version shows major and minor with minor padded to two digits, e.g. 3.5 gives
			// 3.05.
			Text = string.Format("Telretia Weighing System  {0}.{1}", version.Major, version.Minor.ToString("00"));
			if (BOLibrary.UseCashRegister)
			{
				// With a cash register in use, 20 spaces and the register ID and description
				// follow, read for the current department and the computer's real name.
				Text += new string(' ', 20) + "Cash register: " + DBAccess.GetAppSetting("CashRegisterID", string.Empty, null, BOLibrary.CurrentDepartment, null, ManagerLibrary.ComputerNameInRealEnvironment).Value + " - " + DBAccess.GetAppSetting("CashRegisterDescription", string.Empty, null, BOLibrary.CurrentDepartment, null, ManagerLibrary.ComputerNameInRealEnvironment).Value;
			}

			tslCompany.Text = Properties.Resources.Company;
			tslDepartment.Text = Properties.Resources.Department;
			DisplayInfoOnStatusBar();
			testToolStripMenuItem.Text = Properties.Resources.MenuActions;
			showOrdersToolStripMenuItem.Text = Properties.Resources.MenuShowOrders;
			ordersToolStripMenuItem.Text = Properties.Resources.MenuAddNewOrder;
			saveOrderToolStripMenuItem.Text = Properties.Resources.MenuSaveOrder;
			finishOrderToolStripMenuItem.Text = Properties.Resources.MenuFinishOrder;
			unfinishOrderToolStripMenuItem.Text = Properties.Resources.MenuUnFinishOrder;
			printOrderToolStripMenuItem.Text = Properties.Resources.MenuPrintOrder;
			printOrderAndSendEmailToolStripMenuItem.Text = tsbPrintOrderAndSendEmail.Text = Properties.Resources.MenuPrintOrderAndSendEmail;
			exitToolStripMenuItem.Text = Properties.Resources.MenuExit;

			viewToolStripMenuItem.Text = Properties.Resources.ViewMenu;
			currentCompanyToolStripMenuItem.Text = Properties.Resources.MenuCurrentCompany;
			currentDepartmentToolStripMenuItem.Text = Properties.Resources.MenuCurentDepartment;
			reportsToolStripMenuItem.Text = Properties.Resources.MenuReports;
			scalesToolStripMenuItem.Text = Properties.Resources.MenuScales;
			logToolStripMenuItem.Text = Properties.Resources.MenuLog;
			sqlQueryAnalyserToolStripMenuItem.Text = Properties.Resources.MenuSQLQueryAnalyzer;

			settingsToolStripMenuItem1.Text = Properties.Resources.MenuSettings;
			generalToolStripMenuItem.Text = Properties.Resources.MenuGeneral;
			advancedToolStripMenuItem.Text = Properties.Resources.MenuAdvanced;
			securityToolStripMenuItem.Text = Properties.Resources.MenuSecurity;

			configurationToolStripMenuItem.Text = Properties.Resources.MenuParameters;
			clientsToolStripMenuItem.Text = Properties.Resources.MenuClients;
			vehiclesToolStripMenuItem.Text = Properties.Resources.MenuVehicles;
			productsToolStripMenuItem.Text = Properties.Resources.MenuProducts;
			cardsToolStripMenuItem.Text = Properties.Resources.MenuCards;
			windowsToolStripMenuItem.Text = Properties.Resources.MenuOrders;
			saveAllOrdersToolStripMenuItem.Text = Properties.Resources.MenuSaveAllOrders;
			closeAllOrdersToolStripMenuItem.Text = Properties.Resources.MenuCloseAllOrders;

			helpToolStripMenuItem.Text = Properties.Resources.MenuHelp;
			helpContentsToolStripMenuItem.Text = Properties.Resources.MenuContents;
			aboToolStripMenuItem.Text = Properties.Resources.MenuAbout;

			companiesToolStripMenuItem.Text = Properties.Resources.MenuCompanies;
			projectsToolStripMenuItem.Text = Properties.Resources.Projects;
			storagesToolStripMenuItem.Text = storagesToolStripMenuItem1.Text = Properties.Resources.Storages;
			connectionsToolStripMenuItem.Text = Properties.Resources.ManageConnections;
			checkForUpdatesToolStripMenuItem.Text = Properties.Resources.CheckForUpdates;

			printInvoiceToolStripMenuItem.Text = Properties.Resources.PrintInvoiceTxt;
			printShippingNotesToolStripMenuItem.Text = Properties.Resources.PrintShippingTxt;
			sendReceiptByEmailToolStripMenuItem.Text = sendReceiptByEmailToolStripMenuItem1.Text = Properties.Resources.SendReceiptByEmail;
			sendReceiptBySMSToolStripMenuItem.Text = sendReceiptBySMSToolStripMenuItem1.Text = Properties.Resources.SendReceiptBySMS;
			tsmSynchronizePrimaryData.Text = Properties.Resources.SynchronizePrimaryData;
			changePasswordToolStripMenuItem.Text = Properties.Resources.ChangePassword;
			recalculatePricesToolStripMenuItem.Text = Properties.Resources.RecalculatePrices;
			CalculateAsphaltPricesToolStripMenuItem.Text = Properties.Resources.CalculateAsphaltPrices;
			externalOrdersToolStripMenuItem.Text = Properties.Resources.ExternalOrders;
			vehicleGroupsToolStripMenuItem.Text = vehicleGroups1ToolStripMenuItem.Text = Properties.Resources.MenuVehicleGroups;
			vehicleTypesToolStripMenuItem.Text = vehicleTypesToolStripMenuItem1.Text = Properties.Resources.VehicleTypes;
			productGroupsToolStripMenuItem.Text = productGroups1ToolStripMenuItem.Text = Properties.Resources.MenuProductGroups;
			productTypesToolStripMenuItem.Text = productTypes1ToolStripMenuItem.Text = Properties.Resources.MenuPRoductTypes;
			clientGroupsToolStripMenuItem.Text = clientGroups1ToolStripMenuItem.Text = Properties.Resources.MenuClientGroups;
			creditLimitsToolStripMenuItem.Text = creditLimits1ToolStripMenuItem.Text = Properties.Resources.MenuCreditLimits;
			priceListsToolStripMenuItem.Text = priceLists1ToolStripMenuItem.Text = Properties.Resources.MenuPriceLists;
			postRegionsToolStripMenuItem.Text = postRegions1ToolStripMenuItem.Text = Properties.Resources.MenuPostRegions;
			transportZonesToolStripMenuItem.Text = transportZones1ToolStripMenuItem.Text = Properties.Resources.MenuTransportZones;
			unitsToolStripMenuItem.Text = units1ToolStripMenuItem.Text = Properties.Resources.MenuUnits;

			// Texts here depend on the current department: train departments read Trains instead
			// of transport routes, and treatment plants read treatment codes instead of project
			// types.
			transportRoutesToolStripMenuItem.Text = transportRoutesToolStripMenuItem1.Text = BOLibrary.CurrentDepartment.SpecialType == SpecialTypes.TrainPlete ? Properties.Resources.Trains : Properties.Resources.TransportRoutes;
			projectTypesToolStripMenuItem.Text = projectTypesToolStripMenuItem1.Text = BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.TreatementPlant ? Properties.Resources.TreatementCodes : Properties.Resources.ProjectTypes2;
			// With advanced external orders the project types menu gets a fixed text that is not
			// taken from the resources.
			if (BOLibrary.ExternalOrdersAdvanced)
				projectTypesToolStripMenuItem.Text = "Kontainere";

			modulesToolStripMenuItem.Text = Properties.Resources.MenuModules;
			profilesToolStripMenuItem.Text = Properties.Resources.MenuProfiles;
			usersToolStripMenuItem.Text = Properties.Resources.MenuUsers;
			dataExportToolStripMenuItem.Text = Properties.Resources.ExportWeighings;
			logOutToolStripMenuItem.Text = Properties.Resources.LogOff;
			
			tsbAddOrder.Text = Properties.Resources.Add;
			// Tooltips append the menu item's shortcut as Keys.ToString() renders it; items whose
			// shortcut is not read from ShortcutKeys use written key texts.
			tsbAddOrder.ToolTipText = ordersToolStripMenuItem.Text + " (" + ordersToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbSaveOrder.Text = Properties.Resources.Save;
			tsbSaveOrder.ToolTipText = saveOrderToolStripMenuItem.Text + " (" + saveOrderToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbCloseOrder.Text = Properties.Resources.Finish;
			tsbCloseOrder.ToolTipText = finishOrderToolStripMenuItem.Text + " (" + finishOrderToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbOpenOrder.Text = Properties.Resources.Unfinish;
			tsbOpenOrder.ToolTipText = unfinishOrderToolStripMenuItem.Text + " (Ctrl+Shift+F4)";
			tsbSaveAllOrders.Text = Properties.Resources.SaveAll;
			tsbSaveAllOrders.ToolTipText = saveAllOrdersToolStripMenuItem.Text + " (Ctrl+Shift+S)";
			tsbCloseAll.Text = Properties.Resources.CloseAll;
			tsbCloseAll.ToolTipText = closeAllOrdersToolStripMenuItem.Text + " (Ctrl+Shift+X)";
			tsbPrintOrder.Text = Properties.Resources.Print;
			tsbPrintOrder.ToolTipText = printOrderToolStripMenuItem.Text + " (Ctrl+P)";
			tsbPrintOrderAndSendEmail.ToolTipText = printOrderAndSendEmailToolStripMenuItem.Text + " (Ctrl+E)";
			tsbOrders.Text = Properties.Resources.Orders;
			tsbOrders.ToolTipText = showOrdersToolStripMenuItem.Text + " (" + showOrdersToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbShowClients.Text = Properties.Resources.Parties;
			tsbShowClients.ToolTipText = clientsToolStripMenuItem.Text + " (" + clientsToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbShowVehicles.Text = Properties.Resources.Vehicles;
			tsbShowVehicles.ToolTipText = vehiclesToolStripMenuItem.Text + " (" + vehiclesToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbShowProducts.Text = Properties.Resources.Products;
			tsbShowProducts.ToolTipText = productsToolStripMenuItem.Text + " (" + productsToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbShowProjects.Text = Properties.Resources.Projects;
			tsbShowProjects.ToolTipText = Properties.Resources.Projects;
			tsbShowCards.Text = Properties.Resources.Cards;
			tsbShowCards.ToolTipText = cardsToolStripMenuItem.Text + " (" + cardsToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsddSettings.Text = Properties.Resources.Settings;
			tsbReports.Text = Properties.Resources.Reports;
			tsbHelpContents.Text = Properties.Resources.Help;
			tsbHelpContents.ToolTipText = Properties.Resources.Help + " (" + helpContentsToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbExit.Text = Properties.Resources.Exit;
			tsbExit.ToolTipText = Properties.Resources.Exit;

			adminToolStripMenuItem.Text = Properties.Resources.AdminMenu;
			tsmOrderWindows.Text = Properties.Resources.WeighingLayoutMenu;
			reciptHelpMenuItem.Text = Properties.Resources.ReciptHelpMenu;
			reciptDesignerToolStripMenuItem.Text = Properties.Resources.ReciptDesignerMenu;
			dataImportToolStripMenuItem.Text = Properties.Resources.DataImportMenu;

			replicationToolsToolStripMenuItem.Text = Properties.Resources.ReplicationToolsMenu;
			// Reads register or renew depending on whether the licence manager allows a new
			// registration.
			registerToolStripMenuItem.Text = ManagerLibrary.LicenseManager.CanRegister ? Properties.Resources.RegisterLicense : Properties.Resources.RenewLicense;
			inventoryToolStripMenuItem.Text = tsbInventory.Text = Properties.Resources.Inventory;

			//hazardous waste
			printHazardousWasteDeclarationToolStripMenuItem.Text = printHazardousWasteDeclarationToolStripMenuItem1.Text = Properties.Resources.PrintHWDeclaration;
			eWLCodesToolStripMenuItem.Text = Properties.Resources.EWLCodes;

			tsbExternalOrders.Text = Properties.Resources.OrdersMenu;
			tsbTransportRoutes.Text = Properties.Resources.RoutesMenu;
		}

		/// <summary>
		/// UpdateMU and UpdatePrices have empty bodies, so only UpdateLanguage changes anything
		/// among the IUICustomize members here.
		/// </summary>
		public void UpdateMU()
		{

		}

		public void UpdatePrices()
		{

		}

		#endregion

		#endregion Methods

	}
}
