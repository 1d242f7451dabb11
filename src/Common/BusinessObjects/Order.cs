using System;
using System.Data;

using TelreTia.Common.DBEngine;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A weighing order: the vehicle, the partners and the product lines weighed. New -> Active (weighing in progress)
    /// -> Weighted (every line has both weights) -> Closed; Cancelled.
    /// </summary>
    public class Order : PersistentObject
    {
        #region - Private members -

        private OrderLineCollection m_Lines;

        #endregion

        #region - Constructors -

        /// <summary>
        /// A new order of the current department.
        /// </summary>
        public Order()
        {
            Initialize("Status", OrderStatuses.New);
            if (BOLibrary.CurrentDepartment != null && !BOLibrary.CurrentDepartment.IsNew)
            {
                Initialize("DepartmentID", BOLibrary.CurrentDepartment.ID);
                Initialize("CompanyID", BOLibrary.CurrentDepartment.Company.ID);
            }
            if (BOLibrary.CurrentUser != null)
                Initialize("UserID", BOLibrary.CurrentUser.ID);
        }

        #endregion

        internal override string TableName
        {
            get { return "Orders"; }
        }

        #region - Public properties -

        /// <summary>The status of the order.</summary>
        public OrderStatuses Status
        {
            get { return (OrderStatuses)GetInt("Status"); }
        }

        /// <summary>The department of the order.</summary>
        public Department Department
        {
            get { return GetReference<Department>("DepartmentID"); }
        }

        /// <summary>True when the weighing is paid at the scale.</summary>
        public bool Payment
        {
            get { return GetBool("Payment"); }
        }

        /// <summary>Registration number of the vehicle weighed.</summary>
        public string VehicleRegNo
        {
            get { return GetString("VehicleRegNo") ?? string.Empty; }
            internal set { this["VehicleRegNo"] = value; }
        }

        /// <summary>Running number of the order in its department.</summary>
        public string DepRunningNo
        {
            get { return GetString("DepRunningNo") ?? string.Empty; }
        }

        /// <summary>The product lines.</summary>
        public OrderLineCollection Lines
        {
            get
            {
                if (m_Lines == null)
                {
                    m_Lines = new OrderLineCollection();
                    if (!IsNew)
                    {
                        foreach (DataRow row in Engine.GetDataTable("SELECT * FROM OrderLines WHERE OrderID = " + ID + " AND RecordDeleted = 0 ORDER BY ID").Rows)
                        {
                            OrderLine line = new OrderLine();
                            line.Load(row);
                            m_Lines.Add(line);
                        }
                    }
                }
                return m_Lines;
            }
        }

        /// <summary>True when pictures are stored with the order.</summary>
        public bool HasMedia
        {
            get { return !IsNew && Engine.Exists("Media", "OrderID = " + ID + " AND RecordDeleted = 0"); }
        }

        /// <summary>True when the order's pictures are printed with it.</summary>
        public bool PrintMedia
        {
            get { return GetBool("PrintMedia"); }
        }

        /// <summary>True when a line holds hazardous waste.</summary>
        public bool ContainsHazardousWaste
        {
            get
            {
                foreach (OrderLine line in Lines)
                    if (line.Product.HazardousWaste)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// True for a complete weighing that may be finished: not finished or cancelled, the vehicle, client and
        /// products the department requires, and both weights on every line.
        /// </summary>
        public bool IsValidToClose
        {
            get { return ValidationError == null; }
        }

        /// <summary>
        /// True for a finished order that may be opened again (not locked by export or cash payment).
        /// </summary>
        public bool IsValidToUnClose
        {
            get
            {
                return Status == OrderStatuses.Closed
                    && !(BOLibrary.LockExportedWeighings && GetBool("Exported"))
                    && !(BOLibrary.LockCashPayWeighings && Payment);
            }
        }

        /// <summary>The client.</summary>
        public Partner Client
        {
            get { return GetReference<Partner>("ClientID"); }
            internal set { SetReference("ClientID", value); }
        }

        /// <summary>The supplier.</summary>
        public Partner Supplier
        {
            get { return GetReference<Partner>("SupplierID"); }
        }

        /// <summary>The haulier.</summary>
        public Partner Haulier
        {
            get { return GetReference<Partner>("HaulierID"); }
        }

        /// <summary>The vehicle.</summary>
        public Vehicle Vehicle
        {
            get { return GetReference<Vehicle>("VehicleID"); }
            internal set
            {
                SetReference("VehicleID", value);
                if (value != null && !value.IsNew)
                    VehicleRegNo = value.RegNo;
            }
        }

        /// <summary>The user who made the order.</summary>
        public User User
        {
            get { return GetReference<User>("UserID"); }
        }

        /// <summary>The ERP order weighed (new when the order is not from an ERP system).</summary>
        public ExternalOrder ExternalOrder
        {
            get { return GetReference<ExternalOrder>("ExternalOrderID"); }
        }

        /// <summary>The order linked with this one (new when none).</summary>
        public Order LinkedOrder
        {
            get { return GetReference<Order>("LinkedOrderID"); }
        }

        #endregion

        #region - Internal properties -

        /// <summary>Why the order cannot be finished, or null when it can.</summary>
        internal string ValidationError
        {
            get
            {
                if (Status == OrderStatuses.Closed || Status == OrderStatuses.Cancelled)
                    return Properties.Resources.OrderIsFinished;
                if (BOLibrary.VehicleRequired && VehicleRegNo.Trim().Length == 0)
                    return Properties.Resources.VehicleMissing;
                if (BOLibrary.CustomerRequired && Client.IsNew)
                    return Properties.Resources.ClientMissing;
                if (Lines.Count == 0)
                    return Properties.Resources.NoProductLine;
                foreach (OrderLine line in Lines)
                {
                    if (BOLibrary.ProductRequired && line.Product.IsNew)
                        return Properties.Resources.ProductMissing;
                    if (!line.IsWeighed)
                        return Properties.Resources.WeightMissing;
                }
                return null;
            }
        }

        /// <summary>The notes of the order.</summary>
        internal string Notes
        {
            get { return GetString("Notes") ?? string.Empty; }
            set { this["Notes"] = value; }
        }

        /// <summary>When the order was made.</summary>
        internal DateTime OrderDate
        {
            get { return GetDate("OrderDate"); }
        }

        /// <summary>Marks the order as exported to the ERP system.</summary>
        internal bool Exported
        {
            get { return GetBool("Exported"); }
            set { this["Exported"] = value; }
        }

        /// <summary>Net weight of all lines in grams.</summary>
        internal decimal Net
        {
            get
            {
                decimal net = 0;
                foreach (OrderLine line in Lines)
                    net += line.Net;
                return net;
            }
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// The cash-register transaction of the order on a machine (new when there is none).
        /// </summary>
        public CashRegisterTransaction CashRegisterTransaction(string machineName)
        {
            CashRegisterTransaction transaction = new CashRegisterTransaction();
            DataTable rows = IsNew ? new DataTable() : Engine.GetDataTable("SELECT * FROM CashRegisterTransactions WHERE OrderID = " + ID
                + " AND MachineID = " + DBAccess.Quote(machineName ?? string.Empty) + " AND RecordDeleted = 0");
            if (rows.Rows.Count > 0)
                transaction.Load(rows.Rows[0]);
            else
            {
                transaction.Initialize("OrderID", ID);
                transaction.Initialize("MachineID", machineName);
            }
            return transaction;
        }

        /// <summary>
        /// Stores the order and its lines. A new order gets its reference number and the next running number of its
        /// department; an open order becomes Weighted when every line has both weights, else Active.
        /// </summary>
        public override void Write()
        {
            bool linesDirty = false;
            foreach (OrderLine line in Lines)
                linesDirty |= line.IsDirty || line.IsNew;
            if (!IsDirty && !linesDirty)
                return;

            if (Status == OrderStatuses.New || Status == OrderStatuses.Active || Status == OrderStatuses.Weighted)
            {
                bool weighed = Lines.Count > 0;
                foreach (OrderLine line in Lines)
                    weighed &= line.IsWeighed;
                this["Status"] = weighed ? OrderStatuses.Weighted : OrderStatuses.Active;
            }
            if (IsNew)
            {
                this["OrderDate"] = DateTime.Now;
                this["RefNo"] = DBAccess.GetNextRefNo("Orders", Department.Company);
                if (!Department.IsNew)
                {
                    Engine.ExecuteNonQuery("UPDATE Departments SET RunningNo = ISNULL(RunningNo, 0) + 1 WHERE ID = " + Department.ID);
                    this["DepRunningNo"] = Convert.ToString(Engine.ExecuteScalar("SELECT RunningNo FROM Departments WHERE ID = " + Department.ID));
                }
            }
            IsDirty = true;
            base.Write();
            foreach (OrderLine line in Lines)
            {
                line["OrderID"] = ID;
                line.Write();
            }
        }

        /// <summary>
        /// Finishes a valid order (status Closed).
        /// </summary>
        internal void Close()
        {
            string error = ValidationError;
            if (error != null)
                throw new InvalidOperationException(error);
            Write();
            this["Status"] = OrderStatuses.Closed;
            base.Write();
        }

        /// <summary>
        /// Opens a finished order again (status Weighted).
        /// </summary>
        internal void UnClose()
        {
            if (!IsValidToUnClose)
                throw new InvalidOperationException(Properties.Resources.OrderCannotBeOpened);
            this["Status"] = OrderStatuses.Weighted;
            base.Write();
        }

        /// <summary>The ID of the order, as the Device Manager messages name it.</summary>
        public override string ToString()
        {
            return IsNew ? string.Empty : ID.ToString();
        }

        #endregion
    }
}
