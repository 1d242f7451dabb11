using System;
using System.Data;

using TelreTia.Common.DBEngine;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// The state the business objects share: the current company, department and user, the units and the settings
    /// that govern the weighing rules.
    /// </summary>
    public static class BOLibrary
    {
        #region - Current objects -

        /// <summary>The current company.</summary>
        public static Company CurrentCompany { get; set; }

        /// <summary>The current department.</summary>
        public static Department CurrentDepartment { get; set; }

        /// <summary>The user logged in.</summary>
        public static User CurrentUser { get; set; }

        /// <summary>The program running.</summary>
        public static TelreTiaApps CurrentApplication { get; set; }

        /// <summary>The machine the program runs on.</summary>
        public static string ComputerName { get; set; }

        /// <summary>The unit weights are shown in.</summary>
        public static Unit CurrentMU { get; set; }

        /// <summary>The unit weights are stored in.</summary>
        public static Unit DatabaseMU { get; set; }

        /// <summary>The unit of the laboratory.</summary>
        public static Unit CurrentLabMU { get; set; }

        /// <summary>The application settings in memory (cleared when they are read again).</summary>
        public static object AppSettings { get; set; }

        /// <summary>The EWL waste codes (EWL.xml).</summary>
        public static DataSet WasteCodesList { get; set; }

        /// <summary>Folder of the pictures of the weighings.</summary>
        public static string MediaPath { get; set; }

        /// <summary>Folder of the PDF receipts.</summary>
        public static string PDFTicketsPath { get; set; }

        /// <summary>Template of the PDF receipts.</summary>
        public static string PDFTicketsTemplate { get; set; }

        /// <summary>Direction of new tickets (Incoming, Outgoing).</summary>
        public static string NewTicketDirection { get; set; }

        /// <summary>Decimals weights are rounded to.</summary>
        public static int RoundUpDecimals { get; set; }

        /// <summary>True when the company's iW8 cloud databases must be provisioned again.</summary>
        public static bool iW8ProvisioningNeeded
        {
            get { return Convert.ToBoolean(DBAccess.GetAppSetting("iW8ProvisioningNeeded", false, CurrentCompany).Value); }
        }

        #endregion

        #region - Settings of the weighing rules -

        /// <summary>Weighings are paid at a cash register.</summary>
        public static bool UseCashRegister { get; set; }
        /// <summary>Vehicles have a type.</summary>
        public static bool UseVehicleType { get; set; }
        /// <summary>External orders are handled in the advanced way.</summary>
        public static bool ExternalOrdersAdvanced { get; set; }
        /// <summary>Deliveries of a product raise a message.</summary>
        public static bool UseProductDeliveryTrigger { get; set; }
        /// <summary>Deliveries of a product group raise a message.</summary>
        public static bool UseProductGroupDeliveryTrigger { get; set; }
        /// <summary>The delivery date is the weighing date.</summary>
        public static bool UseDeliveryDateAsWeighingDate { get; set; }
        /// <summary>A weighing needs a product.</summary>
        public static bool ProductRequired { get; set; }
        /// <summary>A weighing needs a client.</summary>
        public static bool CustomerRequired { get; set; }
        /// <summary>A weighing needs a seller.</summary>
        public static bool SellerRequired { get; set; }
        /// <summary>A weighing needs a client or a seller.</summary>
        public static bool CustomerOrSellerRequired { get; set; }
        /// <summary>A weighing needs a vehicle.</summary>
        public static bool VehicleRequired { get; set; }
        /// <summary>Weighings paid in cash cannot be opened again.</summary>
        public static bool LockCashPayWeighings { get; set; }
        /// <summary>Exported weighings cannot be opened again.</summary>
        public static bool LockExportedWeighings { get; set; }
        /// <summary>The end date of the first line is the order's.</summary>
        public static bool UseFirstLineEndDate { get; set; }
        /// <summary>Deleted weighings get the current date.</summary>
        public static bool UseCurrentDateWhenDeleteWeighings { get; set; }
        /// <summary>Pre-orders are made on publication.</summary>
        public static bool CreatePreordersOnPublication { get; set; }
        /// <summary>Orders are made on publication.</summary>
        public static bool CreateOrdersOnPublication { get; set; }
        /// <summary>Weighing numbers come from replication.</summary>
        public static bool ReplicationWeighingNo { get; set; }
        /// <summary>Advanced price lists are used.</summary>
        public static bool UseAdvancedPriceLists { get; set; }
        /// <summary>Notes2 holds the reason of deleted weighings.</summary>
        public static bool UseNotes2ForDeleted { get; set; }
        /// <summary>Balances include VAT.</summary>
        public static bool BalanceIncludesVAT { get; set; }
        /// <summary>Transport zones are restricted.</summary>
        public static bool RestrictedTransportZones { get; set; }
        /// <summary>Transport price lists are used.</summary>
        public static bool UseTransportPriceLists { get; set; }
        /// <summary>Net weights may be negative.</summary>
        public static bool AllowNegativeNetWeights { get; set; }
        /// <summary>New tickets are purchases.</summary>
        public static bool BuyAsDefaultTicketDirection { get; set; }
        /// <summary>Projects are searched first.</summary>
        public static bool SearchPrjFirst { get; set; }
        /// <summary>Changes of the business objects are recorded in Changes.</summary>
        public static bool TraceChanges { get; set; }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Gives every department of the current company its export SQL (the department setting ExportSQL), which
        /// the data export uses to select the department's finished weighings.
        /// </summary>
        public static void CreateDepartmentsSQLSettings()
        {
            if (CurrentCompany == null)
                return;
            GenericCollection departments = new GenericCollection("Departments");
            departments.Criteria = "RecordDeleted = 0 AND CompanyID = " + CurrentCompany.ID;
            departments.ReadCollection();
            foreach (Department department in departments)
            {
                AppSetting setting = DBAccess.GetAppSetting("ExportSQL", "SELECT * FROM Orders WHERE DepartmentID = " + department.ID
                    + " AND Status = " + (int)OrderStatuses.Closed + " AND RecordDeleted = 0", null, department);
                if (setting.IsNew)
                {
                    setting.IsDirty = true;
                    setting.Write();
                }
            }
        }

        /// <summary>
        /// Status of the delivery trigger of a product (or a product group) in a department: 0 when no trigger is set
        /// (department setting ProductDeliveryTrigger / ProductGroupDeliveryTrigger) or its number of finished
        /// deliveries is below it, 1 when the number reaches the trigger, 2 when it is past it.
        /// </summary>
        public static int GetProductUsesCountStatus(Department department, Product product, ProductGroup productGroup)
        {
            string setting = product != null ? "ProductDeliveryTrigger" : "ProductGroupDeliveryTrigger";
            int trigger = Convert.ToInt32(DBAccess.GetAppSetting(setting, 0, null, department).Value);
            if (trigger <= 0 || (product == null && productGroup == null))
                return 0;
            string lines = product != null ? "ProductID = " + product.ID
                : "ProductID IN (SELECT ID FROM Products WHERE ProductGroupID = " + productGroup.ID + ")";
            int uses = Engine.GetCount("OrderLines", lines + " AND RecordDeleted = 0 AND OrderID IN (SELECT ID FROM Orders WHERE DepartmentID = "
                + department.ID + " AND Status = " + (int)OrderStatuses.Closed + " AND RecordDeleted = 0)");
            return uses < trigger ? 0 : uses == trigger ? 1 : 2;
        }

        #endregion
    }
}
