/*
 * Holds the process-wide state of the desktop client: the selected company and department, which
 * are mirrored into BOLibrary, and the remote-order connector kept in
 * EDLibrary.CurrentRemoteOrder, which the CurrentDepartment setter rebuilds on every assignment
 * from the department's ExportType. LoadSettings chooses a company and department from the user's
 * default department or the saved user settings, and falls back to the first non-deleted records.
 * SetApplicationSettings then reads a long series of app settings, each scoped to the company,
 * department, user or computer, into static flags on EDLibrary and BOLibrary, and asks every open
 * dock content to refresh its units, language and prices. Connector events come back through
 * RefreshExternalOrderList, which moves to the UI thread and refreshes the matching selector
 * controls. The remaining helpers save settings, open selectors, probe URLs, decrypt
 * connection-string lists, rebind socket handlers and launch a helper process for license actions.
 */
using System;
using System.IO;
using System.Data;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;

using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using TelreTia.Properties;

namespace TelreTia
{
    #region ------------ AppLibrary ---------------------------------------------

    /// <summary>
    /// Class that contains all the application methods and properties (current company, current department, e.t.c.)
    /// </summary>
    public class AppLibrary
    {
        #region ------------ Internal -----------------------------------------------
        #region --------- Private Members ------------------------------------------

        /// <summary>
        /// Backing field for CurrentCompany. Assign through the property, not this field, so that
        /// BOLibrary.CurrentCompany stays the same object.
        /// </summary>
        private static Company m_CurrentCompany;
        /// <summary>
        /// Backing field for CurrentDepartment. Writing the field directly would skip the connector
        /// teardown and rebuild that the property setter performs.
        /// </summary>
        private static Department m_CurrentDepartment;

        /// <summary>
        /// Parameterless delegate that RefreshExternalOrderList wraps itself in, so it can re-enter
        /// on the UI thread through Control.Invoke.
        /// </summary>
        private delegate void RefreshUICallback();

        #endregion
        #region --------- Public Members -------------------------------------------

        /// <summary>
        /// Kept apart from EDLibrary.MainDockManager. ShowSelector and the UI refresh at the end of
        /// SetApplicationSettings read this field, while RefreshExternalOrderList, SaveSettings,
        /// the log handler and the docking flags read the EDLibrary one, so both must be assigned
        /// for every path here to find the dock manager.
        /// </summary>
        public static DockManager MainDockManager;

        /// <summary>
        /// Absolute path of DBStructure.xsd in the application base directory, computed once when
        /// the type is initialized, so it does not depend on the current working directory.
        /// </summary>
        internal static string DatabaseStructureFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DBStructure.xsd");
        /// <summary>
        /// TemplateFileName, PrinterName and TicketCopies stay null until SetApplicationSettings
        /// assigns them near its end. They are refreshed on each call of that method.
        /// </summary>
        internal static AppSetting TemplateFileName;
        internal static AppSetting PrinterName;
        internal static AppSetting TicketCopies;
        #endregion

        #region --------- Public Properties ----------------------------------------
        /// <summary>
        /// Filled from the ReportsURL app setting on each SetApplicationSettings call. It holds
        /// whatever text is stored, with no validation; ValidURL can be used to probe it.
        /// </summary>
        public static string ReportsURL { get; set; }
        #endregion
        #endregion

        #region ------------ External -----------------------------------------------
        #region --------- Public Members -------------------------------------------
        /// <summary>
        /// Starts as true and is never changed inside this class.
        /// </summary>
        public static bool SaveUIConfigInDB = true;

        #endregion

        #region --------- Public Properties ----------------------------------------
        /// <summary>
        /// Apart from mirroring the value into BOLibrary, the setter has no side effects, unlike
        /// CurrentDepartment. LoadSettings relies on that when it assigns an empty Company first
        /// and fills it afterwards.
        /// </summary>
        public static Company CurrentCompany
        {
            get { return m_CurrentCompany; }
            set
            {
                m_CurrentCompany = value;
                // Both holders refer to the same instance, so any later mutation of the company
                // object, such as the Read in LoadSettings, is visible through either one.
                BOLibrary.CurrentCompany = value;
            }
        }

        /// <summary>
        /// Each assignment, including assigning the department that is already current, tears down
        /// the existing remote-order connector and builds a new one chosen by the department's
        /// ExportType. Assigning null would fail when the switch reads ExportType.
        /// </summary>
        public static Department CurrentDepartment
        {
            get { return m_CurrentDepartment; }
            set
            {
                m_CurrentDepartment = value;
                // Must come before the switch, because every case reads
                // BOLibrary.CurrentDepartment rather than the value or the backing field.
                BOLibrary.CurrentDepartment = value;
                // Both handlers are detached before Dispose, so the old connector has no path back
                // into the UI after it is replaced. For ordinary field-like events, removing a
                // handler that was never added does nothing, so connectors that subscribed to only
                // one event are fine here.
                if (EDLibrary.CurrentRemoteOrder != null) {
                    EDLibrary.CurrentRemoteOrder.NewRemoteOrders -= CurrentRemoteOrder_NewRemoteOrders;
                    EDLibrary.CurrentRemoteOrder.LogRequest -= CurrentRemoteOrder_LogRequest;
                    EDLibrary.CurrentRemoteOrder.Dispose();
                    // Clearing the reference means an ExportType with no matching case below
                    // leaves no connector at all, not a disposed one.
                    EDLibrary.CurrentRemoteOrder = null;
                }

                // There is no default branch, so unlisted export types end with CurrentRemoteOrder
                // null. Every case passes the department and a bool. The bool is a literal in some
                // cases and, in others, is true only when this computer's ProcessInputOrders
                // setting reads exactly "1". Only some cases attach the NewRemoteOrders or
                // LogRequest handlers, and only some call ReadRemoteOrders right away.
                switch (BOLibrary.CurrentDepartment.ExportType) {
                    case ExportTypes.MAXit:

                        // Literal false as the second argument, and no handlers are attached, so
                        // this connector's events never reach the UI refresh or the exception
                        // dialog.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderMaxit(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.FileWeb:

                        // This is the only case that attaches both handlers. Both are attached
                        // before ReadRemoteOrders, so anything that first read raises is already
                        // handled.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderFileWeb(BOLibrary.CurrentDepartment, true);
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        EDLibrary.CurrentRemoteOrder.LogRequest += CurrentRemoteOrder_LogRequest;
                        ((TelreTia.Common.RemoteOrders.RemoteOrderFileWeb)EDLibrary.CurrentRemoteOrder).ReadRemoteOrders();
                        break;

                    case ExportTypes.Scanola:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderScanola(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.Navision:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderNavision(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.FileInFileOutGeneric:

                        // The bool is a string comparison. For example, a value of "1" gives true,
                        // while "0", "true" or an empty string give false. The literal passed
                        // after the setting name is 1 here but 0 in some later cases, such as
                        // CallerenXML, Focus, Benninghoven and Pridador.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderFileInFileOutG(BOLibrary.CurrentDepartment, DBAccess.GetAppSetting("ProcessInputOrders", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value == "1");
                        // The handler is attached before the cast call to ReadRemoteOrders, so if
                        // that read raises NewRemoteOrders, the selector refresh already runs.
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        ((TelreTia.Common.RemoteOrders.RemoteOrderFileInFileOutG)EDLibrary.CurrentRemoteOrder).ReadRemoteOrders();
                        break;

                    case ExportTypes.FileInFileOutCalleren:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderFileInFileOutCalleren(BOLibrary.CurrentDepartment, DBAccess.GetAppSetting("ProcessInputOrders", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value == "1");
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        ((TelreTia.Common.RemoteOrders.RemoteOrderFileInFileOutCalleren)EDLibrary.CurrentRemoteOrder).ReadRemoteOrders();
                        break;

                    case ExportTypes.AxaptaInAxaptaOutV1:

                        // Attaches NewRemoteOrders but never calls ReadRemoteOrders, so the
                        // refresh runs only when the connector raises the event on its own.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderAxaptaInAxaptaOutV1(BOLibrary.CurrentDepartment, false);
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        break;

                    case ExportTypes.AxaptaInAxaptaOutV2:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderAxaptaInAxaptaOutV2(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.AxaptaGeneric:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderAxaptaGeneric(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.AxaptaMinerals:  // Axapta - PoaToProd

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderAxaptaMinerals(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.AxaptaWaste:  // Axapta - PoaToReuse

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderAxaptaWaste(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.PKLWS:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderPKLWS(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.Sitos: // SAP - FILE BASED

                        // Literal true and only LogRequest attached. Exceptions from this
                        // connector are shown to the user, but it triggers no list refresh.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderSitos(BOLibrary.CurrentDepartment, true);
                        EDLibrary.CurrentRemoteOrder.LogRequest += CurrentRemoteOrder_LogRequest;
                        break;

                    case ExportTypes.VismaBusiness:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderVismaBusiness(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.PA:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderPA(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.SAMM:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderFileInFileOutSAMM(BOLibrary.CurrentDepartment, DBAccess.GetAppSetting("ProcessInputOrders", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value == "1");
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        ((TelreTia.Common.RemoteOrders.RemoteOrderFileInFileOutSAMM)EDLibrary.CurrentRemoteOrder).ReadRemoteOrders();
                        break;

                    case ExportTypes.Philro:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderPhilro(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.Dalrerel:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderDalrerel(BOLibrary.CurrentDepartment, false);
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        break;

                    case ExportTypes.Concorde:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderConcorde(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.Bribefen:

                        // Like the case above, only LogRequest is attached, so errors surface in
                        // the exception dialog and no NewRemoteOrders handling exists.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderBribefen(BOLibrary.CurrentDepartment, false);
                        EDLibrary.CurrentRemoteOrder.LogRequest += CurrentRemoteOrder_LogRequest;
                        break;

                    case ExportTypes.CallerenXML:

                        // Uses 0 as the setting's companion literal and attaches NewRemoteOrders
                        // without an immediate ReadRemoteOrders call.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderCallerenXML(BOLibrary.CurrentDepartment, DBAccess.GetAppSetting("ProcessInputOrders", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value == "1");
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        break;

                    case ExportTypes.ElvatraXML:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderElvatraXML(BOLibrary.CurrentDepartment, DBAccess.GetAppSetting("ProcessInputOrders", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value == "1");
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        ((TelreTia.Common.RemoteOrders.RemoteOrderElvatraXML)EDLibrary.CurrentRemoteOrder).ReadRemoteOrders();
                        break;

                    case ExportTypes.Focus:

                        // Together with Benninghoven, this is one of the two connector types that
                        // also cause OrdersProjects selectors to refresh in
                        // RefreshExternalOrderList.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderFocus(BOLibrary.CurrentDepartment, DBAccess.GetAppSetting("ProcessInputOrders", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value == "1");
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        ((TelreTia.Common.RemoteOrders.RemoteOrderFocus)EDLibrary.CurrentRemoteOrder).ReadRemoteOrders();
                        break;

                    case ExportTypes.Benninghoven:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderBenninghoven(BOLibrary.CurrentDepartment, DBAccess.GetAppSetting("ProcessInputOrders", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value == "1");
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        ((TelreTia.Common.RemoteOrders.RemoteOrderBenninghoven)EDLibrary.CurrentRemoteOrder).ReadRemoteOrders();
                        break;

                    case ExportTypes.Brise:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderBrise(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.SAPXML:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderSAPXML(BOLibrary.CurrentDepartment, DBAccess.GetAppSetting("ProcessInputOrders", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value == "1");
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        ((TelreTia.Common.RemoteOrders.RemoteOrderSAPXML)EDLibrary.CurrentRemoteOrder).ReadRemoteOrders();
                        break;

                    case ExportTypes.Norvanor:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderNorvanor(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.Pridador:

                        // Computes the ProcessInputOrders flag but attaches no handlers, so new
                        // orders from this connector never trigger RefreshExternalOrderList.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderPridador(BOLibrary.CurrentDepartment, DBAccess.GetAppSetting("ProcessInputOrders", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value == "1");
                        break;

                    case ExportTypes.SaltWorks:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderSaltWorks(BOLibrary.CurrentDepartment, DBAccess.GetAppSetting("ProcessInputOrders", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value == "1");
                        EDLibrary.CurrentRemoteOrder.NewRemoteOrders += CurrentRemoteOrder_NewRemoteOrders;
                        ((TelreTia.Common.RemoteOrders.RemoteOrderSaltWorks)EDLibrary.CurrentRemoteOrder).ReadRemoteOrders();
                        break;

                    case ExportTypes.XLedger:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderXLedger(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.InforM3:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderInforM3(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.AxaptaAX:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderAxaptaAX(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.Webgate:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderWebgate(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.Keystone:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderKeystone(BOLibrary.CurrentDepartment, false);
                        break;


                    case ExportTypes.KeystoneV2:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderKeystoneV2(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.Briretro:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderBriretro(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.Agresso_QE:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderAgressoQE(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.PoerOffice:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderPoerOffice(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.UBW:

                        // Literal true with no handlers attached. The connector is built and
                        // stored but is not wired to the UI.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderUBW(BOLibrary.CurrentDepartment, true);
                        break;

                    case ExportTypes.SkogData:

                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderSkogData(BOLibrary.CurrentDepartment, false);
                        break;

                    case ExportTypes.AMCS:

                        // Last listed type. A department whose ExportType is none of the cases
                        // above falls through the switch and keeps the null set during teardown.
                        EDLibrary.CurrentRemoteOrder = new TelreTia.Common.RemoteOrders.RemoteOrderAMCS(BOLibrary.CurrentDepartment, false);
                        break;
                }

            }
        }
        #endregion
        #endregion

        #region --------- Protected Methods ----------------------------------------

        /// <summary>
        /// Forwards a connector's exception to ManagerLibrary.ShowException, using the main form as
        /// owner, the current department and the user's name, or an empty string when no user is
        /// set. It does not switch threads itself and needs EDLibrary.MainDockManager to be
        /// assigned when the event fires.
        /// </summary>
        private static void CurrentRemoteOrder_LogRequest(object sender, TelreTia.Common.RemoteOrders.LogEventArgs e)
        {
            TelreTia.Common.AppManagement.ManagerLibrary.ShowException(EDLibrary.MainDockManager.FindForm(), e.ExceptionToLog, true, BOLibrary.CurrentDepartment, (EDLibrary.CurrentUser == null ? string.Empty : EDLibrary.CurrentUser.Name));
        }


        /// <summary>
        /// Converts the connector's NewRemoteOrders event into a UI refresh.
        /// RefreshExternalOrderList checks InvokeRequired itself, so this handler can run on a
        /// non-UI thread.
        /// </summary>
        private static void CurrentRemoteOrder_NewRemoteOrders(object sender, EventArgs e)
        {
            AppLibrary.RefreshExternalOrderList();
        }

        #endregion

        #region --------- Public Methods -------------------------------------------

        /// <summary>
        /// Does nothing when EDLibrary.MainDockManager is null. On a non-UI thread it calls itself
        /// again through Invoke, which blocks until the UI thread finishes. On the UI thread it
        /// walks the direct child controls of each dock content and refreshes the selectors that
        /// qualify. Nested controls are not searched.
        /// </summary>
        public static void RefreshExternalOrderList()
        {
            if (EDLibrary.MainDockManager == null)
                return;

            if (EDLibrary.MainDockManager.InvokeRequired)
            {
                try
                {
                    RefreshUICallback d = new RefreshUICallback(RefreshExternalOrderList);
                    // Any exception from Invoke, including one thrown by the refresh on the UI
                    // thread, is discarded by the empty catch below, and the caller just returns.
                    EDLibrary.MainDockManager.Invoke(d, null); 
                }
                catch {}
            }
            else
            {
                // Each content is cast to Content. A content of another type would throw
                // InvalidCastException here, and on the UI-thread path that exception is not
                // caught.
                foreach (IDockContent content in EDLibrary.MainDockManager.Contents)
                {
                    Content languageAwareContent = (Content) content;
                    foreach (Control c in languageAwareContent.Controls)
                    {
                        // Candidate selectors refresh for every connector, and also when there is
                        // none. Project selectors refresh only when a connector exists and is of
                        // the Focus or Benninghoven type. Example: with a SAPXML connector, only
                        // OrdersCandidates selectors refresh; with a Focus connector, both
                        // OrdersCandidates and OrdersProjects selectors refresh.
                        if (c is SelectorControl && (((SelectorControl)c).ObjectType == Editors.OrdersCandidates || (((SelectorControl) c).ObjectType == Editors.OrdersProjects && EDLibrary.CurrentRemoteOrder != null && (EDLibrary.CurrentRemoteOrder is TelreTia.Common.RemoteOrders.RemoteOrderFocus || EDLibrary.CurrentRemoteOrder is TelreTia.Common.RemoteOrders.RemoteOrderBenninghoven))))
                        {
                            ((SelectorControl) c).RefreshFindObjects();
                        }
                    }
                    
                }
            }

        }

        #region --------- Load/Save Application ()

        /// <summary>
        /// The user's DefaultDepartment setting overrides the company and department IDs saved in
        /// Properties.Settings. The company is always assigned before the department, because the
        /// department fallback query filters on CurrentCompany.ID.
        /// </summary>
        public static void LoadSettings()
        {
            AppSetting defaultDepartmentSetting = DBAccess.GetAppSetting("DefaultDepartment", string.Empty, null, null, EDLibrary.CurrentUser);
            if (!string.IsNullOrEmpty(defaultDepartmentSetting.Value))
            {
                EDLibrary.DefaultDepartment = new Department();
                // Int32.Parse throws FormatException on a non-numeric value, and nothing in this
                // method catches it, so the exception reaches the caller.
                EDLibrary.DefaultDepartment.Read(Int32.Parse(defaultDepartmentSetting.Value));
            }
            else EDLibrary.DefaultDepartment = null;

            // Example: a default department with ID 7 that belongs to company 3 gives company 3
            // and department 7. With no default department, both IDs come from the saved user
            // settings.
            int currentCompanyID = EDLibrary.DefaultDepartment != null ? EDLibrary.DefaultDepartment.Company.ID : Properties.Settings.Default.CurrentCompanyID;
            int currentDepartmentID = EDLibrary.DefaultDepartment != null ? EDLibrary.DefaultDepartment.ID: Properties.Settings.Default.CurrentDepartmentID;


            #region ------------ At first load ----------------------
            // A saved company ID of 0 is treated as a first run. This branch requires at least one
            // non-deleted company and one non-deleted department of that company, because it
            // indexes element 0 of each collection.
            if (currentCompanyID == 0)
            {
                GenericCollection gc = new GenericCollection("Companies");
                gc.Criteria = ("RecordDeleted = 0");
                gc.ReadCollection();
                CurrentCompany = (Company)gc[0];

                gc = new GenericCollection("Departments");
                // The filter is built by concatenating the numeric company ID, for example
                // "RecordDeleted = 0 AND CompanyID = 3".
                gc.Criteria = "RecordDeleted = 0 AND CompanyID = " + CurrentCompany.ID;
                gc.ReadCollection();
                // Assigning through the property also builds the remote-order connector for this
                // department.
                CurrentDepartment = (Department)gc[0];
            }
            #endregion
            else
            {
                // The empty Company is handed to the setter before Read fills it. Since the setter
                // only stores the reference, BOLibrary ends up seeing the populated object.
                CurrentCompany = new Company();
                try
                {
                    // Any exception from Read, not just a missing record, sends control to the
                    // catch below. That catch replaces CurrentCompany with the first non-deleted
                    // company.
                    CurrentCompany.Read(currentCompanyID);
                }
                catch
                {
                    GenericCollection gc = new GenericCollection("Companies");
                    gc.Criteria = ("RecordDeleted = 0");
                    gc.ReadCollection();
                    CurrentCompany = (Company)gc[0];
                }
                try
                {
                    // The department is read into a local variable and assigned only after Read
                    // succeeds. That way the setter, which chooses the connector from ExportType,
                    // never runs on a partly read department.
                    Department dep = new Department();
                    dep.Read(currentDepartmentID);
                    CurrentDepartment = dep;
                }
                catch
                {
                    // Falls back to the first non-deleted department of CurrentCompany, which may
                    // itself be the fallback company chosen above, so the pair stays consistent.
                    GenericCollection gc = new GenericCollection("Departments");
                    gc.Criteria = "RecordDeleted = 0 AND CompanyID = " + CurrentCompany.ID;
                    gc.ReadCollection();
                    CurrentDepartment = (Department)gc[0];
                }
            }
        }

        /// <summary>
        /// Saves the current IDs and the main form size as "width,height". For example, a form that
        /// is 1280 by 800 is stored as "1280,800". CurrentCompany, CurrentDepartment and
        /// EDLibrary.MainDockManager, with its form, must all be non-null.
        /// </summary>
        public static void SaveSettings()
        {
            Properties.Settings.Default.CurrentCompanyID = CurrentCompany.ID;
            Properties.Settings.Default.CurrentDepartmentID = CurrentDepartment.ID;
            Properties.Settings.Default.Size = EDLibrary.MainDockManager.FindForm().Width + "," + EDLibrary.MainDockManager.FindForm().Height;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Unlike the other members, this is an instance method. It stores the connection string
        /// encrypted, behind a "default:" prefix, sets the web-service connection to "default",
        /// turns off UseWS and resets the stored size to "1024,768" before saving.
        /// </summary>
        public void SaveConnectionString(string connstr)
        {
            Properties.Settings.Default.WSConnection = "default";
            Properties.Settings.Default.DBConnection = "default:" + new TelreTia.Common.Cryptography.Encryptor().Encrypt(connstr);
            Properties.Settings.Default.UseWS = false;
            Properties.Settings.Default.Size = "1024,768";
            Properties.Settings.Default.Save();
        }

        #endregion

        /// <summary>
        /// Returns without doing anything when the user has no permission for the editor. If a
        /// selector for this editor is already docked, that content is brought forward and the
        /// method returns. Otherwise it works out the float window size and opens a new selector.
        /// </summary>
        public static void ShowSelector (Editors editor)

        {
            if (EDLibrary.GetPermission (editor) == Permissions.Nothing)
                return ;

            // Only direct children of each content are checked, and the first selector whose
            // ObjectType matches wins.
            foreach (IDockContent content in MainDockManager.Contents)
            {
                Content languageAwareContent = (Content)content;
                foreach (Control c in languageAwareContent.Controls)
                {
                    if (c is SelectorControl)
                    {
                        if (((SelectorControl)c).ObjectType == editor)
                        {
                            languageAwareContent.Show();
                            return;  
                        }
                    }
                }
            }


            // The non-short-circuit | on bools gives the same result as || here. For Clients,
            // Products, WeighingsGrossWeight, Vehicles and WeighingsOverridePrice, loading follows
            // LoadDataOnShow; for every other editor it is true. Example: Clients with
            // LoadDataOnShow false gives false.
            bool findIfNoOpened = editor == Editors.Clients | editor == Editors.Products | editor == Editors.WeighingsGrossWeight | editor == Editors.Vehicles | editor == Editors.WeighingsOverridePrice ? EDLibrary.LoadDataOnShow : true;
            // Vehicles and Transport start at 560 by 600 and all other editors at 420 by 520. A
            // saved per-user size read below replaces either value.
            if (editor == Editors.Vehicles | editor == Editors.Transport)
                MainDockManager.DefaultFloatWindowSize = new Size(560, 600);
            else  MainDockManager.DefaultFloatWindowSize = new Size(420, 520);
            // A stored value that is missing a comma or is non-numeric throws inside this try. The
            // empty catch then keeps the default size chosen above.
            try
            {
                // The setting name is "SS_" plus the enum name, per user. Example: a stored
                // "400,300" gives a float size of 414 by 334 after the additions below.
                AppSetting size = DBAccess.GetAppSetting("SS_" + editor.ToString(), string.Empty, null, null, EDLibrary.CurrentUser);
                if (!size.IsNew)
                {
                    string[] dim = size.Value.Split(',');
                    MainDockManager.DefaultFloatWindowSize = new Size(Convert.ToInt32(dim[0]) + 14, Convert.ToInt32(dim[1]) + 34);
                }
            }
            catch {}

            // OrdersProjects selectors are scoped to the current department, and every other
            // editor to the current company.
            Selector.ShowSelector(editor, MainDockManager, editor != Editors.OrdersProjects ? (PersistentObject) CurrentCompany : (PersistentObject) CurrentDepartment, false, true, findIfNoOpened);
            return;
        }

        /// <summary>
        /// Clears BOLibrary.AppSettings and turns on cached setting reads while the settings are
        /// loaded. Caching is turned off again only at the very end, after the UI refresh. Across
        /// the calls below, the arguments after the default value follow one positional pattern:
        /// company, then department, then user, then computer name.
        /// </summary>
        public static void SetApplicationSettings()
        {
            BOLibrary.AppSettings = null;
            DBAccess.UseCachedAppSettings = true; 

            // -- Check if current department has been changed without SetApplicationSettings
            if (CurrentDepartment.ID != BOLibrary.CurrentDepartment.ID)
                CurrentDepartment = BOLibrary.CurrentDepartment; ;


            // Load units settings
            AppSetting setting = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.WeighingUnit);
            // An empty value leaves the previous unit as it was. The Unit object is created only
            // once and then re-read in place on later calls, so holders of the reference see the
            // new unit.
            if (setting.Value.Length > 0)
            {
                if (BOLibrary.CurrentMU == null) BOLibrary.CurrentMU = new Unit();
                BOLibrary.CurrentMU.Read(Int32.Parse(setting.Value));
            }
            
            // Load database MU
            setting = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.DatabaseUnit);
            if (setting.Value.Length > 0)
            {
                if (BOLibrary.DatabaseMU == null) BOLibrary.DatabaseMU = new Unit();
                BOLibrary.DatabaseMU.Read(Int32.Parse(setting.Value));
            }

            // Round MU decimals
            setting = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.UnitDecimals);
            // Int32.Parse requires a numeric value. An empty or non-numeric UnitDecimals setting
            // throws here, and nothing in this method catches it.
            EDLibrary.DefaultUnitDecimals = Int32.Parse(setting.Value);

            // Set currency
            setting = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.CurrencySymbol);
            EDLibrary.DefaultCurrencySymbol = setting.Value;

            // Set currency decimals
            setting = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.CurrencyDecimals);
            EDLibrary.DefaultCurrencyDecimals = Int32.Parse(setting.Value);

            // Set reports URL
            setting = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.ReportsURL);
            ReportsURL = setting.Value;

            // Set focus on Weighings dialog
            setting = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.NewOrderDepartmentFocus);
            // Like most flags below, this is true only for the exact string "1".
            EDLibrary.CurrentUserNewOrderDepartmentFocus =  setting.Value == "1";

            setting = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.NewOrderOrderFocus);
            EDLibrary.CurrentUserNewOrderOrderFocus = setting.Value == "1";

            // Read directly per user through DBAccess, whereas the two focus settings above go
            // through SetLibrary.
            setting = DBAccess.GetAppSetting("NewOrderWeighingFocus", 0, null, null, EDLibrary.CurrentUser);
            EDLibrary.CurrentUserNewOrderWeighingFocus = setting.Value == "1";


            setting = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.UseErpPrices);
            EDLibrary.ShowPrices = setting.Value == "1";
            // The override is offered only when ERP prices are off and the user has any permission
            // other than Nothing on WeighingsOverridePrice in the current department. Example:
            // UseErpPrices "0" with read permission gives ShowPrices false and ShowPricesOverride
            // true.
            EDLibrary.ShowPricesOverride = ! EDLibrary.ShowPrices && EDLibrary.GetPermission(Editors.WeighingsOverridePrice, BOLibrary.CurrentDepartment) != Permissions.Nothing;
            // HidePrices is per user and clears both price flags whatever the lines above decided.
            // Convert.ToBoolean accepts "True" or "False" in any letter case but throws on "1", so
            // this setting must be stored in that form.
            if (Convert.ToBoolean(DBAccess.GetAppSetting("HidePrices", false, null, null, EDLibrary.CurrentUser).Value))
            {
                EDLibrary.ShowPrices = false;
                EDLibrary.ShowPricesOverride = false;
            }

            // Scoped to the department only, with default 1, so ticket prices print unless the
            // setting is stored as something other than "1".
            setting = DBAccess.GetAppSetting("PrintPrices", 1, null, BOLibrary.CurrentDepartment, null); ;
            EDLibrary.PrintPrices = setting.Value == "1";

            setting = DBAccess.GetAppSetting("PrintTicketOnVoid", false, null, BOLibrary.CurrentDepartment, null, null);
            EDLibrary.PrintTicketOnVoid = Convert.ToBoolean(setting.Value);

            // Scoped to the company rather than the department, like CanChangeDepartment on the
            // next call.
            setting = DBAccess.GetAppSetting("ShowDepRunningNo", 1, BOLibrary.CurrentCompany); 
            EDLibrary.ShowDepRunningNo = setting.Value == "1";

            setting = DBAccess.GetAppSetting("CanChangeDepartment", 0, BOLibrary.CurrentCompany);
            EDLibrary.CanChangeDepartment = setting.Value == "1";

            setting = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.LogType);
            // The stored integer is cast straight to LogType without a range check. A number with
            // no matching member still produces a LogType value.
            ManagerLibrary.LogType = (LogType)Convert.ToInt32(setting.Value);

            setting = DBAccess.GetAppSetting("SWI", 1, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.SingleWeighingInterface = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ReadOnlyRefNo", 0);
            EDLibrary.ReadOnlyRefNo = setting.Value == "1";

            setting = DBAccess.GetAppSetting("AddWhenNotExist", 0);
            EDLibrary.AddWhenNotExist = setting.Value == "1";

            setting = DBAccess.GetAppSetting("SkipWhenNotExist", 0);
            EDLibrary.SkipWhenNotExist = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ReuseDataFromLastWeighing", 1, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.ReuseDataFromLastWeighing = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ReuseClientOnlyFromLastWeighing", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.ReuseClientOnlyFromLastWeighing = setting.Value == "1";

            setting = DBAccess.GetAppSetting("LabelPrintStatus", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.LabelPrinterActivated = setting.Value == "1";

            setting = DBAccess.GetAppSetting("SearchAnyhereInString", 0, null, null, EDLibrary.CurrentUser);
            EDLibrary.SearchAnyhereInString = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseCorrectionAsPiecesCount", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.UseCorrectionAsPiecesCount = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseCorrectionAsSupplyWeight", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.UseCorrectionAsSupplyWeight = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseCorrectionAsTara", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.UseCorrectionAsTara = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseVolume", 1, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.UseVolume = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseCorrectionLines", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.UseCorrectionLines = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseDeliveryDateAsWeighingDate", 0, null, BOLibrary.CurrentDepartment, null);
            BOLibrary.UseDeliveryDateAsWeighingDate = setting.Value == "1";

            setting = DBAccess.GetAppSetting("PublicWeighing", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.PublicWeighing = setting.Value == "1";

            setting = DBAccess.GetAppSetting("CalculateNetUsingMC", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.CalculateNetUsingMC = setting.Value == "1";

            setting = DBAccess.GetAppSetting("CalculateNetUsingImpurities", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.CalculateNetUsingImpurities = setting.Value == "1";

            setting = DBAccess.GetAppSetting("CalculateNetWhenExceedStandard", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.CalculateNetWhenExceedStandard = setting.Value == "1";

            setting = DBAccess.GetAppSetting("CalculatePriceUsingMC", 0, null, BOLibrary.CurrentDepartment, null);
            EDLibrary.CalculatePriceUsingMC = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ProductRequired", 1, null, BOLibrary.CurrentDepartment, null);
            BOLibrary.ProductRequired = setting.Value == "1";

            setting = DBAccess.GetAppSetting("CustomerRequired", 1, null, BOLibrary.CurrentDepartment, null);
            BOLibrary.CustomerRequired = setting.Value == "1";

            setting = DBAccess.GetAppSetting("SellerRequired", 0, null, BOLibrary.CurrentDepartment, null);
            BOLibrary.SellerRequired = setting.Value == "1";

            setting = DBAccess.GetAppSetting("CustomerOrSellerRequired", 0, null, BOLibrary.CurrentDepartment, null);
            BOLibrary.CustomerOrSellerRequired = setting.Value == "1";

            setting = DBAccess.GetAppSetting("VehicleRequired", 1, null, BOLibrary.CurrentDepartment, null);
            BOLibrary.VehicleRequired = setting.Value == "1";

            setting = DBAccess.GetAppSetting("LockCashPayWeighings", 1, null, BOLibrary.CurrentDepartment, null);
            BOLibrary.LockCashPayWeighings = setting.Value == "1";

            setting = DBAccess.GetAppSetting("LockExportedWeighings", 1, null, BOLibrary.CurrentDepartment, null);
            BOLibrary.LockExportedWeighings = setting.Value == "1";

            setting = DBAccess.GetAppSetting("LegalForTrade", 0);
            EDLibrary.LegalForTrade = setting.Value == "1";

            setting = DBAccess.GetAppSetting("AquireZeroFromScale", 0);
            EDLibrary.AquireZeroFromScale = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseNetworkedScale", 0);
            EDLibrary.UseNetworkedScale = setting.Value == "1";

            // Media Path
            setting = DBAccess.GetAppSetting("MediaPath", string.Empty, null, BOLibrary.CurrentDepartment);
            // When the department has no MediaPath, the fallback is a per-computer key made of the
            // computer name plus " MediaPath", which defaults to the Media folder under the
            // startup path.
            if (string.IsNullOrEmpty(setting.Value))
                setting = DBAccess.GetAppSetting(((ManagerLibrary.ComputerNameInRealEnvironment) + " MediaPath"), Path.Combine(System.Windows.Forms.Application.StartupPath, "Media"), null, null);
            // IsNew applies to whichever setting was fetched last. A non-empty department value is
            // not new, so only a missing per-computer setting is written back, which stores the
            // default media folder for later runs.
            if (setting.IsNew)
            {
                setting.IsDirty = true;
                setting.Write();
            }
            BOLibrary.MediaPath = setting.Value;

            // Get correction scale port
            setting = DBAccess.GetAppSetting("CorrectionScale", string.Empty, null, BOLibrary.CurrentDepartment);
            EDLibrary.CorrectionScale = setting.Value;

            // Scoped to both the department and the computer, so one workstation of a department
            // can use a cash register while the others do not.
            setting = DBAccess.GetAppSetting("UseCashRegister", 0, null, BOLibrary.CurrentDepartment, null, ManagerLibrary.ComputerNameInRealEnvironment);
            BOLibrary.UseCashRegister = setting.Value == "1";

            setting = DBAccess.GetAppSetting("TerminalType", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
            // The stored integer is cast to CardPaymentDevices and passed to Initialize. The check
            // below then depends on whether Initialize left a CardPaymentDevice.
            TelreTia.Common.Payments.PaymentLibrary.Initialize((TelreTia.Common.Payments.CardPaymentDevices)Convert.ToInt32(setting.Value));

            // The terminal is configured only when a card device exists and no cash register is in
            // use. First, a configuration file under the application's Logs folder is deleted, and
            // any failure of that delete is ignored.
            if (TelreTia.Common.Payments.PaymentLibrary.CardPaymentDevice != null && ! BOLibrary.UseCashRegister)
            {
                try
                {
                    FileInfo file = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + @"Logs\baxi\multi\multi.config");
                    if (file.Exists)
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"Logs\baxi\multi\multi.config");
                }
                catch {}

                setting = DBAccess.GetAppSetting("TerminalIPAddress", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                // The TerminalIPAddress value is assigned to the device's COMPort property as it
                // stands.
                TelreTia.Common.Payments.PaymentLibrary.CardPaymentDevice.COMPort = setting.Value;

                setting = DBAccess.GetAppSetting("TerminalBaxNumber", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                TelreTia.Common.Payments.PaymentLibrary.CardPaymentDevice.BaxNumber = setting.Value;

                setting = DBAccess.GetAppSetting("TerminalBankAddress", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                TelreTia.Common.Payments.PaymentLibrary.CardPaymentDevice.BankAddress = setting.Value;

                // Communication starts only after COMPort, BaxNumber and BankAddress are assigned,
                // so it uses this call's values.
                TelreTia.Common.Payments.PaymentLibrary.CardPaymentDevice.StartCommunication("SWS_R5");
            }

            // Date format
            setting = DBAccess.GetAppSetting("CustomDateFormat", string.Empty);
            // An empty setting falls back to a day/month/year pattern with a 12-hour clock and an
            // AM/PM designator.
            EDLibrary.CustomDateFormat = string.IsNullOrEmpty(setting.Value) ? "dd/MM/yyyy hh:mm tt" : setting.Value;

            setting = DBAccess.GetAppSetting("ShippingNotesPrintStatus", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
            EDLibrary.ShippingNotesPrinterActivated = setting.Value == "1";

            setting = DBAccess.GetAppSetting("InvoicePrintStatus", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
            EDLibrary.InvoicePrinterActivated = setting.Value == "1";

            // Lab unit
            setting = DBAccess.GetAppSetting("LabAppUnit", 3);
            if (BOLibrary.CurrentLabMU == null) BOLibrary.CurrentLabMU = new Unit();
            // Unlike the weighing unit, the lab unit is read without an emptiness check, so an
            // empty stored value makes Int32.Parse throw.
            BOLibrary.CurrentLabMU.Read(Int32.Parse(setting.Value));

            // Lab Round MU decimals
            setting = DBAccess.GetAppSetting("LabAppUnitDecimals", 2);
            EDLibrary.DefaultUnitLabDecimals = Int32.Parse(setting.Value);

            // "Make samples"
            setting = DBAccess.GetAppSetting("MakeSamples", 0);
            EDLibrary.MakeSamples = setting.Value == "1";

            // DM Print status
            setting = DBAccess.GetAppSetting("DMPrintStatus", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
            EDLibrary.DMPrintActivated = setting.Value == "1";


            // Shared companies vehicles, products, clients
            setting = DBAccess.GetAppSetting("ShareDataBetweenCompanies", 0);
            EDLibrary.ShareDataBetweenCompanies = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ShareClientsBetweenCompanies", 0);
            EDLibrary.ShareClientsBetweenCompanies = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ShareProductsBetweenCompanies", 0);
            EDLibrary.ShareProductsBetweenCompanies = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ShareVehiclesBetweenCompanies", 0);
            EDLibrary.ShareVehiclesBetweenCompanies = setting.Value == "1";

			setting = DBAccess.GetAppSetting("ShareStoragesBetweenCompanies", 1);
			EDLibrary.ShareStoragesBetweenCompanies = setting.Value == "1";

            // Client remarks
            setting = DBAccess.GetAppSetting("PopupClientRemarks", 0, null, null, EDLibrary.CurrentUser);
            EDLibrary.PopupClientRemarks = setting.Value == "1";

            // Project remarks
            setting = DBAccess.GetAppSetting("UseProjectRemarks", 0, null, null, EDLibrary.CurrentUser);
            EDLibrary.UseProjectRemarks = setting.Value == "1";

            // Device Manager Use Built-In Camera 
            setting = DBAccess.GetAppSetting("DeviceManagerUseCamera", true, null, BOLibrary.CurrentDepartment);
            EDLibrary.DeviceManagerUseCamera = Convert.ToBoolean(setting.Value);

            // Use remarks from cards
            setting = DBAccess.GetAppSetting("UseRemarksFromCards", 1, null, BOLibrary.CurrentDepartment);
            EDLibrary.UseRemarksFromCards = setting.Value == "1";

            // Send email settings
            setting = DBAccess.GetAppSetting("SendMail", false, null, BOLibrary.CurrentDepartment);
            EDLibrary.SendReceiptByEmail = Convert.ToBoolean(setting.Value);

            setting = DBAccess.GetAppSetting("SendMediaByMail", false, null, BOLibrary.CurrentDepartment);
            EDLibrary.SendMediaByEmail = Convert.ToBoolean(setting.Value);

            setting = DBAccess.GetAppSetting("ExchangeServer", string.Empty, null, BOLibrary.CurrentDepartment);
            EDLibrary.ExchangeServer = setting.Value;


            // Print Media
            setting = DBAccess.GetAppSetting("MediaPrintStatus", 0, null, BOLibrary.CurrentDepartment);
            EDLibrary.PrintMedia = setting.Value == "1";


            // Send SMS
            setting = DBAccess.GetAppSetting("SendSMS", false, null, BOLibrary.CurrentDepartment);
            EDLibrary.SendReceiptBySMS = Convert.ToBoolean(setting.Value);

            // Min Transport weight
            setting = DBAccess.GetAppSetting("MinTransportWeight", 0, null, BOLibrary.CurrentDepartment);
            // Convert.ToDecimal uses the current thread culture, so the stored decimal separator
            // has to match it. The same applies to MaxWeightAllowed below.
            EDLibrary.MinTransportWeight = Convert.ToDecimal(setting.Value);

            // Max weight allowed 
            setting = DBAccess.GetAppSetting("MaxWeightAllowed", 0, null, BOLibrary.CurrentDepartment);
            EDLibrary.MaxWeightAllowed = Convert.ToDecimal(setting.Value);

            setting = DBAccess.GetAppSetting("DeliveryDateWithTime", 0, null, BOLibrary.CurrentDepartment);
            EDLibrary.DeliveryDateWithTime = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseAdvancedTransport", 0, null, BOLibrary.CurrentDepartment);
            EDLibrary.UseAdvancedTransport = setting.Value == "1";

            // Use cost price in weighings
            setting = DBAccess.GetAppSetting("UseCostPrice", 1, null, BOLibrary.CurrentDepartment);
            EDLibrary.UseCostPrice = setting.Value == "1";

            // Terminal default printer
            setting = DBAccess.GetAppSetting("TerminalPrinter", string.Empty, null, BOLibrary.CurrentDepartment);
            EDLibrary.TerminalPrinterGUID = setting.Value;

            setting = DBAccess.GetAppSetting("StaticExportFormat", string.Empty, null, BOLibrary.CurrentDepartment);
            EDLibrary.StaticExportFormat = setting.Value;

            setting = DBAccess.GetAppSetting("StaticExportFile", string.Empty, null, BOLibrary.CurrentDepartment);
            EDLibrary.StaticExportFile = setting.Value;

            setting = DBAccess.GetAppSetting("UseWeighingType", 0, null, BOLibrary.CurrentDepartment);
            EDLibrary.UseWeighingType = setting.Value == "1";

            // UseProductDeliveryTrigger
            setting = DBAccess.GetAppSetting("UseProductDeliveryTrigger", 0, null, BOLibrary.CurrentDepartment);
            BOLibrary.UseProductDeliveryTrigger = setting.Value == "1";

            // UseProductGroupDeliveryTrigger
            setting = DBAccess.GetAppSetting("UseProductGroupDeliveryTrigger", 0, null, BOLibrary.CurrentDepartment);
            BOLibrary.UseProductGroupDeliveryTrigger = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ShowLinesNotes", 0, null, BOLibrary.CurrentDepartment);
            EDLibrary.ShowLinesNotes = setting.Value == "1";

            setting = DBAccess.GetAppSetting("DisableOrdersFilterForNonAdminUsers", 0, null, BOLibrary.CurrentDepartment);
            // True only when the setting is "1" and the user's profile name is not exactly
            // "Administrators", with case and spelling significant. CurrentUser and its Profile
            // must be non-null.
            EDLibrary.DisableOrdersFilterForNonAdminUsers = setting.Value == "1" && EDLibrary.CurrentUser.Profile.Name != "Administrators";

            // Attachments
            EDLibrary.AttachmentsUsed = Engine.Exists("Media");

            // Price lists
            EDLibrary.PriceListsInUse = Engine.Exists("PriceLists", "RecordDeleted = 0 AND CompanyID = " + BOLibrary.CurrentCompany.ID);

            // Scheduled products
            EDLibrary.ScheduledProductsInUse = Engine.Exists("Products", "RecordDeleted = 0 AND AutoAddBySchedule = 1 AND CompanyID = " + BOLibrary.CurrentCompany.ID);

            // UI Save
            bool save = false;
            try
            {
                // If reading SaveUI throws, save stays false and end-user docking is disabled
                // below.
                save = DBAccess.GetAppSetting("SaveUI", 1, null, null, EDLibrary.CurrentUser).Value == "1";
            }
            catch
            {
            }
            // The chained assignment sets AllowEndUserNestedDocking and AllowEndUserDocking to the
            // same value.
            EDLibrary.MainDockManager.AllowEndUserDocking = EDLibrary.MainDockManager.AllowEndUserNestedDocking = save;

            // Weighing layouts texts
            try
            {
                // The relative path is resolved against the current working directory, not the
                // application base directory. Any read error is swallowed and leaves
                // UIControlsText as it was.
                if (new FileInfo(@"Weighing layouts\Resources.txt").Exists)
                {
                    // The file is decoded with code page 1252, so a file saved in another encoding
                    // will show wrong characters for non-ASCII text.
                    TextReader reader = new StreamReader(@"Weighing layouts\Resources.txt", System.Text.Encoding.GetEncoding(1252));
                    EDLibrary.UIControlsText = reader.ReadToEnd();
                    reader.Close();
                }
            }
            catch {}

            // UI Controls - Show rounded decimals in weighing
            setting = DBAccess.GetAppSetting("RoundUpDecimals", 2, null, BOLibrary.CurrentDepartment);
            BOLibrary.RoundUpDecimals = Convert.ToInt32(setting.Value);

            setting = DBAccess.GetAppSetting("UseFirstLineEndDate", 1, null, BOLibrary.CurrentDepartment);
            BOLibrary.UseFirstLineEndDate = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseCurrentDateWhenDeleteWeighings", 0, null, BOLibrary.CurrentDepartment);
            BOLibrary.UseCurrentDateWhenDeleteWeighings = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ShowRestricted", 0, null, BOLibrary.CurrentDepartment);
            EDLibrary.ShowRestricted = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseVehicleType", 0, null, BOLibrary.CurrentDepartment);
            BOLibrary.UseVehicleType = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UpdatablePriceLists", 0, null, BOLibrary.CurrentDepartment);
            EDLibrary.UpdatablePriceLists = setting.Value == "1";

            setting = DBAccess.GetAppSetting("SingleWeightMode", 0, null, BOLibrary.CurrentDepartment);
            EDLibrary.SingleWeightMode = setting.Value == "1";

			setting = DBAccess.GetAppSetting("AskForOnHold", false, null, BOLibrary.CurrentDepartment);
			EDLibrary.AskForOnHold = Convert.ToBoolean(setting.Value);

			setting = DBAccess.GetAppSetting("IgnoreOnHoldWeighings", 1, null, null, null);
			EDLibrary.IgnoreOnHoldWeighings = setting.Value == "1";

			// DefaultDepartment is re-read here in the same way as in LoadSettings, so a change to
			// this per-user setting made after startup takes effect on the next call.
			setting = DBAccess.GetAppSetting("DefaultDepartment", string.Empty, null, null, EDLibrary.CurrentUser);
            if (!string.IsNullOrEmpty(setting.Value))
            {
                EDLibrary.DefaultDepartment = new Department();
                EDLibrary.DefaultDepartment.Read(Int32.Parse(setting.Value));
            }
            else EDLibrary.DefaultDepartment = null;

            // Preorders on publications
            setting = DBAccess.GetAppSetting("CreatePreordersOnPublication", 0, BOLibrary.CurrentCompany);
            BOLibrary.CreatePreordersOnPublication = setting.Value == "1";
            // Read with no scope arguments, unlike CreatePreordersOnPublication just above, which
            // is company-scoped.
            setting = DBAccess.GetAppSetting("CreateOrdersOnPublication", 1);
            BOLibrary.CreateOrdersOnPublication = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ReplicationWeighingNo", 0, BOLibrary.CurrentCompany);
            BOLibrary.ReplicationWeighingNo = setting.Value == "1";

            // Advanced price lists
            setting = DBAccess.GetAppSetting("UseAdvancedPriceLists", 0, null, BOLibrary.CurrentDepartment);
            BOLibrary.UseAdvancedPriceLists = setting.Value == "1";

            // Split Loads
            setting = DBAccess.GetAppSetting("UseSplitLoads", 0, null, BOLibrary.CurrentDepartment);
            EDLibrary.UseSplitLoads = setting.Value == "1";

            setting = DBAccess.GetAppSetting("ClearNotesOnChanges", 0, null, null, EDLibrary.CurrentUser);
            EDLibrary.ClearNotesOnChanges = setting.Value == "1";

            setting = DBAccess.GetAppSetting("PDFTicketsPath", string.Empty, null, BOLibrary.CurrentDepartment, null, null);
            BOLibrary.PDFTicketsPath = setting.Value;

			setting = DBAccess.GetAppSetting("SecondTicketTemplate", string.Empty, null, BOLibrary.CurrentDepartment, null, null);
			BOLibrary.PDFTicketsTemplate = setting.Value;

			setting = DBAccess.GetAppSetting("ManualUnitPrice", 0, null, BOLibrary.CurrentDepartment);
			EDLibrary.ManualUnitPrice = setting.Value == "1";

			setting = DBAccess.GetAppSetting("UseCurrentDepartmentOnReports", 0, null, null, EDLibrary.CurrentUser);
			EDLibrary.UseCurrentDepartmentOnReports = setting.Value == "1";

			setting = DBAccess.GetAppSetting("AutoChangeDepartment", 1, BOLibrary.CurrentCompany);
			EDLibrary.AutoChangeDepartment = setting.Value == "1";

			setting = DBAccess.GetAppSetting("UseNotes2ForDeleted", 0, BOLibrary.CurrentCompany);
			BOLibrary.UseNotes2ForDeleted = setting.Value == "1";

			setting = DBAccess.GetAppSetting("BalanceIncludesVAT", 0, BOLibrary.CurrentCompany);
			BOLibrary.BalanceIncludesVAT = setting.Value == "1";

			setting = DBAccess.GetAppSetting("WarnUnitPriceChanges", 0, BOLibrary.CurrentCompany);
			EDLibrary.WarnUnitPriceChanges = setting.Value == "1";

			setting = DBAccess.GetAppSetting("RestrictedPriceLists", 0, BOLibrary.CurrentCompany);
			EDLibrary.RestrictedPriceLists = setting.Value == "1";

            setting = DBAccess.GetAppSetting("RestrictedProjects", 0, BOLibrary.CurrentCompany);
            EDLibrary.RestrictedProjects = setting.Value == "1";

            setting = DBAccess.GetAppSetting("RestrictedTransportZones", 0, BOLibrary.CurrentCompany);
            BOLibrary.RestrictedTransportZones = setting.Value == "1";

            setting = DBAccess.GetAppSetting("UseTransportPriceLists", 0, null, BOLibrary.CurrentDepartment);
            BOLibrary.UseTransportPriceLists = setting.Value == "1";

			setting = DBAccess.GetAppSetting("LoadDataOnShow", 1, BOLibrary.CurrentCompany);
			EDLibrary.LoadDataOnShow = setting.Value == "1";

            setting = DBAccess.GetAppSetting("SiloExportFile", string.Empty, null, BOLibrary.CurrentDepartment);
            EDLibrary.SiloExportFile = setting.Value;

            setting = DBAccess.GetAppSetting("ExportClientView", string.Empty, null, BOLibrary.CurrentDepartment);
            EDLibrary.ExportClientView = setting.Value;

            setting = DBAccess.GetAppSetting("ExportProductView", string.Empty, null, BOLibrary.CurrentDepartment);
            EDLibrary.ExportProductView = setting.Value;

            // --- Get application settings and weighing settings ---- //
            TemplateFileName = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.ReportURL_Template);
            PrinterName = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.PrinterName);
            TicketCopies = TelreTia.Common.Settings.SetLibrary.GetAppSetting(AppSettingsItems.TicketCopies);

			setting = DBAccess.GetAppSetting("CompaniesDetailsLink", string.Empty, BOLibrary.CurrentCompany);
			EDLibrary.CompaniesDetailsLink = setting.Value;

			setting = DBAccess.GetAppSetting("DefaultCountry", string.Empty, BOLibrary.CurrentCompany);
			EDLibrary.DefaultCountry = setting.Value;

			setting = DBAccess.GetAppSetting("UseInventory", 0, BOLibrary.CurrentCompany);
			EDLibrary.UseInventory = setting.Value == "1";

			setting = DBAccess.GetAppSetting("AllowNegativeNetWeights", 0, BOLibrary.CurrentCompany);
			BOLibrary.AllowNegativeNetWeights = setting.Value == "1";

			setting = DBAccess.GetAppSetting("DefaultTicketDirection", 0, null, BOLibrary.CurrentDepartment);
			BOLibrary.BuyAsDefaultTicketDirection = setting.Value == "1";
			// "1" makes new tickets start as "Incoming", and any other value makes them start as
			// "Outgoing".
			BOLibrary.NewTicketDirection = BOLibrary.BuyAsDefaultTicketDirection ? "Incoming" : "Outgoing";

			// The default is the string "False" because the value is parsed with
			// Convert.ToBoolean, not compared with "1".
			setting = DBAccess.GetAppSetting("SearchPrjFirst", "False", null, BOLibrary.CurrentDepartment);
			BOLibrary.SearchPrjFirst = Convert.ToBoolean(setting.Value);

            // The waste-code list is loaded at most once per process, and only for WasteMTR
            // departments. If the file is missing, the list stays null, so a later call tries
            // again.
            if (BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.WasteMTR && BOLibrary.WasteCodesList == null)
            {
                if (new FileInfo(AppDomain.CurrentDomain.BaseDirectory + @"EWL.xml").Exists)
                {
                    BOLibrary.WasteCodesList = new DataSet();
                    BOLibrary.WasteCodesList.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"EWL.xml");
                }
            }

            setting = DBAccess.GetAppSetting("ExternalOrdersAdvanced", "False", null, BOLibrary.CurrentDepartment);
            BOLibrary.ExternalOrdersAdvanced = Convert.ToBoolean(setting.Value);

            setting = DBAccess.GetAppSetting("TraceChanges", "0", null);
            BOLibrary.TraceChanges = setting.Value == "1";

			// Copies the user and computer name into BOLibrary so that the business layer sees the
			// same values as the editor layer.
			BOLibrary.CurrentUser = EDLibrary.CurrentUser;
			BOLibrary.ComputerName = ManagerLibrary.ComputerNameInRealEnvironment;

			setting = DBAccess.GetAppSetting("UseContainers", 0, null, BOLibrary.CurrentDepartment);
			EDLibrary.UseContainers = setting.Value == "1";

			setting = DBAccess.GetAppSetting("UseWeightFromPreviousLine", 1, null, BOLibrary.CurrentDepartment);
			EDLibrary.UseWeightFromPreviousLine = setting.Value == "1";

			setting = DBAccess.GetAppSetting("ShowOrdersFilter", 0, null, null, EDLibrary.CurrentUser);
			EDLibrary.ShowOrdersFilter = setting.Value == "1";

	        setting = DBAccess.GetAppSetting("UseEnvironmentalDocs", 0, BOLibrary.CurrentCompany);
	        EDLibrary.UseEnvironmentalDocs = setting.Value == "1";

			setting = DBAccess.GetAppSetting("LockAllWeighings", 0, null, BOLibrary.CurrentDepartment);
			EDLibrary.LockAllWeighings = setting.Value == "1";

	        // Called after all the flags above are set, so the order layouts and the auto-run
	        // report can read them.
	        EDLibrary.LoadOrdersLayouts();

			EDLibrary.SetupAutoRunReport();

			// Without a dock manager, the UI refresh is skipped. The reset of UseCachedAppSettings
			// at the end is skipped too, so caching stays on.
			if (MainDockManager == null)
				return;

            // The UI culture is set before the contents are updated, so their UpdateLanguage calls
            // pick up the localization culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = TelreTia.Common.Localization.LocLibrary.CultureInfo;
			foreach (IDockContent content in MainDockManager.Contents)
			{
				Content languageAwareContent = (Content)content;
				// Only contents that implement IUICustomize are refreshed, in the order units,
				// language, prices. Contents are cast to Content first, so a content of another
				// type would throw.
				if (languageAwareContent is IUICustomize)
				{
					((IUICustomize)languageAwareContent).UpdateMU();
					((IUICustomize)languageAwareContent).UpdateLanguage();
					((IUICustomize)languageAwareContent).UpdatePrices();
				}
			}           

			// Update Language for MainForm
			if (MainDockManager.FindForm() != null)
				(MainDockManager.FindForm() as IUICustomize).UpdateLanguage();

            (MainDockManager.FindForm() as MainForm).AutoSizeToolbar(System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "ru-RU");

			// Turns off the cached setting reads that were turned on at the top, so later
			// GetAppSetting calls outside this method are not served from the cache.
			DBAccess.UseCachedAppSettings = false;

		}

		/// <summary>
		/// Pushes permission changes to the UI by calling UpdateSecurity on every IUICustomize dock
		/// content. It does nothing when MainDockManager is null.
		/// </summary>
		public static void SetApplicationSecurity()
		{
			if (MainDockManager == null)
				return;

			foreach (IDockContent content in MainDockManager.Contents)
			{
				Content languageAwareContent = (Content)content;
				if (languageAwareContent is IUICustomize)
					((IUICustomize)languageAwareContent).UpdateSecurity();
			}

		}

		/// <summary>
		/// Makes a real synchronous request and returns true only if a response comes back without
		/// an exception. A malformed URL, a network failure or an HTTP error status, which
		/// WebRequest raises as a WebException, all give false. The caller blocks for the length of
		/// the request.
		/// </summary>
		public static bool ValidURL(string url)
		{
			bool checkURL = false;

			WebRequest myWebRequest;
			WebResponse myWebResponse;

			try
			{
				myWebRequest = WebRequest.Create(url);
				myWebResponse = myWebRequest.GetResponse();
				myWebResponse.Close();
				checkURL = true;
			}
			catch (System.Exception)
			{}

			return checkURL;
		}

		/// <summary>
		/// Returns null rather than an empty collection when the input is null or empty. Null
		/// entries are skipped and each connection string is decrypted. Example: three entries with
		/// the middle one null give a collection of two.
		/// </summary>
		internal static ConnectionStringSettingsCollection ConvertToConnectionStringSettingsCollection(TelreTia.Connectivity.SerializableConnectionString[] array)
		{
			ConnectionStringSettingsCollection list = null;

			if (array != null && array.Length > 0)
			{
				TelreTia.Common.Cryptography.Encryptor encryptor = new TelreTia.Common.Cryptography.Encryptor();
				list = new ConnectionStringSettingsCollection();

				for (int listIndex = 0; listIndex < array.Length; ++listIndex)
					if (array[listIndex] != null)
						list.Add(new ConnectionStringSettings(array[listIndex].Name, encryptor.Decrypt(array[listIndex].ConnectionString), array[listIndex].ProviderName));
			}

			return list;
		} 

		/// <summary>
		/// Same decryption as above, but each entry keeps its index. Example: three entries with
		/// the middle one null give an array of length three whose element at index 1 is null.
		/// </summary>
		internal static ConnectionStringSettings[] ConvertToArrayOfConnectionStringSettings(TelreTia.Connectivity.SerializableConnectionString[] array)
		{
			ConnectionStringSettings[] list = null;

			if (array != null && array.Length > 0)
			{
				TelreTia.Common.Cryptography.Encryptor encryptor = new TelreTia.Common.Cryptography.Encryptor();
				list = new ConnectionStringSettings[array.Length];

				for (int listIndex = 0; listIndex < array.Length; ++listIndex)
					if (array[listIndex] != null)
						list[listIndex] = new ConnectionStringSettings(array[listIndex].Name, encryptor.Decrypt(array[listIndex].ConnectionString), array[listIndex].ProviderName);
			}

			return list;
		}

        /// <summary>
        /// First removes the handler stored in each client's ApplicationHandler, then reinitializes
        /// the device-manager clients, and the cash-register clients with a local default endpoint
        /// when a register is used. Finally it attaches a new handler to every client and records
        /// that same delegate in ApplicationHandler, so the next call can detach exactly what this
        /// one attached.
        /// </summary>
        internal static void InitializeSockets(TelreTia.Common.AppManagement.SocketMessageEventHandler handler)
        {
            // Deactivate previous sockets
            foreach (TelreTia.Common.AppManagement.SocketClient cl in TelreTia.Common.AppManagement.ManagerLibrary.SocketClients.Values) cl.DataReceived -= cl.ApplicationHandler;

            // Init sockets for device manager
            TelreTia.Common.AppManagement.ManagerLibrary.InitializeSocketClients("DeviceManagerIPs");

            // Init sockets for cash register
            if (BOLibrary.UseCashRegister) TelreTia.Common.AppManagement.ManagerLibrary.InitializeSocketClients("CashRegisterIPs", "127.0.0.1:8030");

            // Reinit new ones
            foreach (TelreTia.Common.AppManagement.SocketClient cl in TelreTia.Common.AppManagement.ManagerLibrary.SocketClients.Values) cl.DataReceived += cl.ApplicationHandler = new TelreTia.Common.AppManagement.SocketMessageEventHandler(handler);
        }

        /// <summary>
        /// Does nothing when LastLicenseAction is NONE. Otherwise it starts the helper executable
        /// hidden, with the action's enum name as its only argument. It does not wait for the
        /// process, and any failure, such as a missing executable, is swallowed.
        /// </summary>
        internal static void RegisterOrRenew()
        {
            try
            {
                // Registration or renewal was sent beforehand
                if (TelreTia.Common.AppManagement.ManagerLibrary.LastLicenseAction != TelreTia.Common.AppManagement.LicenseActions.NONE)
                {
                    ProcessStartInfo psi = new ProcessStartInfo();
                    // On one hard-coded machine name, compared in lower case, a fixed absolute
                    // path is used. On every other machine, the path is the Device Manager folder
                    // beside the parent of the application base directory.
                    if (Environment.MachineName.ToLower() == "devstation01")
                        psi.FileName = @"D:\Work\TelreTia\Device Manager\bin\Debug\Device Manager.exe";
                    else
                        psi.FileName = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName + @"\Device Manager\Device Manager.exe";
                    // Passes the enum member name as text, for example whatever ToString gives for
                    // the pending license action.
                    psi.Arguments = TelreTia.Common.AppManagement.ManagerLibrary.LastLicenseAction.ToString();
                    psi.WindowStyle = ProcessWindowStyle.Hidden;
                    Process.Start(psi);
                }
            }
            catch {}
        }

        #endregion
    }

    #endregion
}
