/*
 * Edits one weighing order through its first order line, which holds the product and both weights.
 * The constructor makes sure that line exists, and then Bind copies the order and the company's
 * master data into the fields while m_Binding is set. Edits by the user go through Field_Changed
 * into the order and raise Changed. Weights come in through btnWeigh_Click or TakeWeight and are
 * stored in grams, and Format shows them in the current unit. SaveObject writes the order and then
 * stores the pictures kept while it was new; CloseOrder and UnCloseOrder change the status and
 * bind again, and EDLibrary.OrdersLayout decides which optional rows show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The control that edits a weighing order: vehicle, partners, product, the two weights taken from the scales,
    /// the net weight and notes. The weighing layout of the user says which of the optional fields show.
    /// </summary>
    public class OrderEditorControlEx : UserControl
    {
        #region - Private members -

        private readonly Order m_Order;
        /// <summary>
        /// Picture paths kept while the order is new, because StorePicture needs the order ID for
        /// both the folder and the Media row; SaveObject stores them after Write and then clears
        /// the list.
        /// </summary>
        private readonly List<string> m_Pictures = new List<string>();
        /// <summary>
        /// The label of each row, filled by AddRow, so ShowRow can hide a field together with its
        /// label; a control not added through AddRow has no entry here.
        /// </summary>
        private readonly Dictionary<Control, Label> m_Labels = new Dictionary<Control, Label>();
        /// <summary>
        /// Set while Bind fills the controls, so the change events it fires do not mark the order
        /// dirty or copy half-filled values back into it.
        /// </summary>
        private bool m_Binding;
        private TableLayoutPanel pnlFields;
        private Label lblDepartment;
        private ComboBox cboVehicle;
        private ComboBox cboClient;
        private ComboBox cboSupplier;
        private ComboBox cboHaulier;
        private ComboBox cboProject;
        private ComboBox cboProduct;
        private TextBox txtFirstWeight;
        private TextBox txtSecondWeight;
        private TextBox txtNet;
        private TextBox txtNotes;
        private TextBox txtNotes2;
        private CheckBox chkPayment;
        private Button btnWeigh;

        #endregion

        #region - Constructors -

        /// <summary>
        /// An editor of an order.
        /// </summary>
        internal OrderEditorControlEx(Order order)
        {
            m_Order = order;
            // Bind, ShowWeights, TakeWeight and Field_Changed all read Lines[0], so an order
            // without lines gets an empty one first.
            if (m_Order.Lines.Count == 0)
                m_Order.Lines.Add(new OrderLine());
            // Bind writes to the controls built here, so this call must come first.
            InitializeComponent();
            Bind();
        }

        #endregion

        #region - Events -

        /// <summary>Raised when the order changed (a field, a weight, a save).</summary>
        internal event EventHandler Changed;

        /// <summary>Raised when the order was finished.</summary>
        internal event EventHandler Finished;

        /// <summary>Raised with a message for the status bar.</summary>
        internal event MessageEventHandler Message;

        #endregion

        #region - Public properties -

        /// <summary>The order edited.</summary>
        public object EditedObject
        {
            get { return m_Order; }
        }

        /// <summary>The scale the last weight came from.</summary>
        public ScaleReader CurrentScale { get; set; }

        #endregion

        #region - Public methods -

        /// <summary>Puts the focus on the vehicle.</summary>
        public void SetFocus()
        {
            cboVehicle.Focus();
        }

        /// <summary>Lists the master data of the current company again.</summary>
        public void RefreshObjectOnNewDepartment()
        {
            Bind();
        }

        /// <summary>Saves the order with its lines and pictures; false when the database refuses it.</summary>
        public bool SaveObject()
        {
            try
            {
                m_Order.IsDirty = true;
                m_Order.Write();
                // Runs after Write, when a new order has its ID; clearing the list keeps a later
                // save from copying the same files again.
                foreach (string picture in m_Pictures)
                    StorePicture(picture);
                m_Pictures.Clear();
                // Binds again so the fields and the window caption show the written order.
                Bind();
                OnChanged();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, TelreTia.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>Finishes a complete order (status Closed); an incomplete one is refused with the reason.</summary>
        public void CloseOrder()
        {
            // Checked before anything is saved, so an incomplete order is neither written nor
            // closed.
            string error = m_Order.ValidationError;
            if (error != null)
            {
                MessageBox.Show(this, error, TelreTia.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The order is saved before it is closed; a failed save has already shown its message,
            // so nothing more happens.
            if (!SaveObject())
                return;
            m_Order.Close();
            // Bind disables the editable fields once the status is Closed or Cancelled.
            Bind();
            OnChanged();
            // Raised after Changed, with the order as the sender.
            if (Finished != null)
                Finished(m_Order, EventArgs.Empty);
        }

        /// <summary>Opens the finished order again, unless weighings are locked or it was exported.</summary>
        public void UnCloseOrder()
        {
            // Both refusals, locked weighings or an order that is not valid to reopen, show the
            // same message.
            if (EDLibrary.LockAllWeighings || !m_Order.IsValidToUnClose)
            {
                MessageBox.Show(this, TelreTia.Properties.Resources.OrderCannotBeOpened, TelreTia.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_Order.UnClose();
            Bind();
            OnChanged();
        }

        /// <summary>Keeps a camera picture (Device Manager PictureAquired: scale|file|weighing|camera) with the order.</summary>
        public void AddPicture(string[] pictureInfo)
        {
            // Only pictureInfo[1], the file path, is used; a shorter array or a file that no
            // longer exists is ignored.
            if (pictureInfo.Length < 2 || !File.Exists(pictureInfo[1]))
                return;
            // A new order has no ID yet, so the picture waits in m_Pictures until SaveObject; a
            // saved order stores it at once.
            if (m_Order.IsNew)
                m_Pictures.Add(pictureInfo[1]);
            else
                StorePicture(pictureInfo[1]);
        }

        #endregion

        #region - Internal methods -

        /// <summary>Takes a weight (current unit) as the first weight, or the second one when the first is taken.</summary>
        internal void TakeWeight(ScaleAquiredData data)
        {
            // Null data and negative weights are ignored.
            if (data == null || data.Weight < 0)
                return;
            // Scale weights come in the current unit and are stored in grams; for example, 12.5 in
            // a unit whose BaseFactor is 1000 gives 12500, and with no current unit the factor is
            // 1.
            decimal grams = data.Weight * (BOLibrary.CurrentMU == null ? 1 : BOLibrary.CurrentMU.BaseFactor);
            OrderLine line = m_Order.Lines[0];
            // Because && binds tighter than ||, a weight is the first weight when there is none
            // yet, or while the order is unsaved with status New and no second weight. So weighing
            // a new order twice replaces the first weight, and only after the save does the next
            // weight become the second.
            if (!line.FirstWeight.HasValue || m_Order.Status == OrderStatuses.New && !line.SecondWeight.HasValue && m_Order.IsNew)
                line.FirstWeight = grams;
            else
                line.SecondWeight = grams;
            // Records the scale of the last weight taken, so a second weight overwrites the first
            // one's scale name.
            line["ScaleName"] = data.Name;
            m_Order.IsDirty = true;
            ShowWeights();
            OnChanged();
        }

        #endregion

        #region - Private methods -

        private void Bind()
        {
            m_Binding = true;
            try
            {
                lblDepartment.Text = m_Order.Department.Name;
                // Every list is limited to the rows not deleted of the company of the order's
                // department.
                string company = "RecordDeleted = 0 AND CompanyID = " + m_Order.Department.Company.ID;
                Fill(cboVehicle, "Vehicles", company, m_Order.GetInt("VehicleID"));
                // The vehicle box is an editable drop-down, so the stored registration number
                // shows even when no vehicle row matches it.
                cboVehicle.Text = m_Order.VehicleRegNo;
                Fill(cboClient, "Partners", company, m_Order.GetInt("ClientID"));
                Fill(cboSupplier, "Partners", company, m_Order.GetInt("SupplierID"));
                Fill(cboHaulier, "Partners", company, m_Order.GetInt("HaulierID"));
                Fill(cboProject, "Projects", company, m_Order.GetInt("ProjectID"));
                Fill(cboProduct, "Products", company, m_Order.Lines[0].GetInt("ProductID"));
                txtNotes.Text = m_Order.Notes;
                txtNotes2.Text = m_Order.GetString("Notes2") ?? string.Empty;
                chkPayment.Checked = m_Order.Payment;
                ShowWeights();
                // Every field but the labels, the weigh button included, is disabled for a Closed
                // or Cancelled order.
                bool open = m_Order.Status != OrderStatuses.Closed && m_Order.Status != OrderStatuses.Cancelled;
                foreach (Control field in pnlFields.Controls)
                    if (!(field is Label))
                        field.Enabled = open;
                // The weight boxes stay enabled in every status; they are read-only, so nothing
                // can be typed into them.
                txtFirstWeight.Enabled = txtSecondWeight.Enabled = txtNet.Enabled = true;
                // The layout name is matched by substring; a layout whose name contains "Haulier",
                // for example, shows the haulier row, and a null layout hides every optional row.
                string layout = EDLibrary.OrdersLayout ?? string.Empty;
                ShowRow(cboSupplier, layout.Contains("Supplier"));
                ShowRow(cboHaulier, layout.Contains("Haulier"));
                ShowRow(cboProject, layout.Contains("Project"));
                ShowRow(txtNotes2, layout.Contains("Notes2"));
                ShowRow(chkPayment, BOLibrary.UseCashRegister);
                // FindForm is null until the control sits in a form, as during the constructor's
                // Bind; OrderEditorForm then sets its caption itself.
                TelreTia.Common.UIControls.Content window = FindForm() as TelreTia.Common.UIControls.Content;
                if (window != null)
                    window.Text = window.TabText = Caption;
            }
            finally
            {
                m_Binding = false;
            }
        }

        /// <summary>The caption of the editor: [running number] vehicle.</summary>
        internal string Caption
        {
            // For running number 42 and vehicle AB123 the caption is "[42] AB123"; a new order
            // shows the new-order menu text instead.
            get { return m_Order.IsNew ? TelreTia.Properties.Resources.MenuAddNewOrder : "[" + m_Order.DepRunningNo + "] " + m_Order.VehicleRegNo; }
        }

        /// <summary>
        /// Fills a list with an empty first item, so that no value can be chosen, followed by the
        /// rows matching the criteria, sorted by RegNo for Vehicles and by Name otherwise. It
        /// selects the row whose ID is selectedID, and a drop-down list with no match falls back to
        /// the empty item.
        /// </summary>
        private static void Fill(ComboBox list, string table, string criteria, int selectedID)
        {
            list.Items.Clear();
            list.Items.Add(string.Empty);
            GenericCollection rows = new GenericCollection(table);
            rows.Criteria = criteria;
            rows.OrderBy = table == "Vehicles" ? "RegNo" : "Name";
            rows.ReadCollection();
            foreach (PersistentObject row in rows)
            {
                list.Items.Add(row);
                if (row.ID == selectedID)
                    list.SelectedItem = row;
            }
            if (list.SelectedItem == null && list.DropDownStyle == ComboBoxStyle.DropDownList)
                list.SelectedIndex = 0;
        }

        private void ShowRow(Control field, bool visible)
        {
            field.Visible = m_Labels[field].Visible = visible;
        }

        private void ShowWeights()
        {
            // The net weight shows only once the line counts as weighed.
            OrderLine line = m_Order.Lines[0];
            txtFirstWeight.Text = Format(line.FirstWeight);
            txtSecondWeight.Text = Format(line.SecondWeight);
            txtNet.Text = line.IsWeighed ? Format(line.Net) : string.Empty;
        }

        /// <summary>
        /// Turns grams into the current unit with the default number of decimals, formatted for the
        /// current culture; for example, 12500 g with a unit factor of 1000 and 2 decimals gives
        /// "12.50" plus the unit name, and with no unit the grams are followed by "g".
        /// </summary>
        private static string Format(decimal? grams)
        {
            if (!grams.HasValue)
                return string.Empty;
            Unit unit = BOLibrary.CurrentMU;
            decimal factor = unit == null ? 1 : unit.BaseFactor;
            return (grams.Value / factor).ToString("N" + EDLibrary.DefaultUnitDecimals, CultureInfo.CurrentCulture) + " " + (unit == null ? "g" : unit.ToString());
        }

        private void StorePicture(string picture)
        {
            // Picture files go under MediaPath, or a Media folder beside the program, in a
            // subfolder named after the order ID.
            string folder = Path.Combine(string.IsNullOrEmpty(BOLibrary.MediaPath) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Media") : BOLibrary.MediaPath, m_Order.ID.ToString());
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, Path.GetFileName(picture));
            // The copy overwrites a file of the same name already in that folder.
            File.Copy(picture, file, true);
            // The Media row keeps the full path of the copy and the original file name as its
            // description.
            Engine.ExecuteNonQuery("INSERT INTO Media (OrderID, FileName, Description, RecordCreated, RecordDeleted) VALUES (" + m_Order.ID + ", "
                + DBAccess.Quote(file) + ", " + DBAccess.Quote(Path.GetFileName(picture)) + ", " + DBAccess.Quote(DateTime.Now) + ", 0)");
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(m_Order, EventArgs.Empty);
        }

        #endregion

        #region - Events of the fields -

        private void Field_Changed(object sender, EventArgs e)
        {
            // Change events fired while Bind fills the controls are skipped.
            if (m_Binding)
                return;
            // Every field is copied into the order whichever control changed, so the order always
            // matches the whole form.
            PersistentObject vehicle = cboVehicle.SelectedItem as PersistentObject;
            // A vehicle chosen from the list gives its text; a typed number is trimmed and
            // upper-cased, so " ab123 " becomes "AB123".
            m_Order.VehicleRegNo = vehicle != null ? vehicle.ToString() : cboVehicle.Text.Trim().ToUpperInvariant();
            // Only a vehicle picked from the list sets VehicleID; a typed registration number
            // leaves it null.
            m_Order["VehicleID"] = vehicle != null && vehicle.ToString() == m_Order.VehicleRegNo ? (object)vehicle.ID : null;
            m_Order["ClientID"] = IDOf(cboClient);
            m_Order["SupplierID"] = IDOf(cboSupplier);
            m_Order["HaulierID"] = IDOf(cboHaulier);
            m_Order["ProjectID"] = IDOf(cboProject);
            m_Order.Notes = txtNotes.Text;
            m_Order["Notes2"] = txtNotes2.Text;
            m_Order["Payment"] = chkPayment.Checked;
            m_Order.Lines[0]["ProductID"] = IDOf(cboProduct);
            m_Order.IsDirty = true;
            OnChanged();
        }

        /// <summary>
        /// The empty first item is not a PersistentObject, so choosing it gives null.
        /// </summary>
        private static object IDOf(ComboBox list)
        {
            PersistentObject row = list.SelectedItem as PersistentObject;
            return row == null ? null : (object)row.ID;
        }

        private void btnWeigh_Click(object sender, EventArgs e)
        {
            // Without a weights manager or a scale reading, a status-bar message shows for 5000
            // milliseconds and no weight is taken.
            ScaleAquiredData data = EDLibrary.ScaleWeightsManager == null ? null : EDLibrary.ScaleWeightsManager.Source.GetScaleAquiredData();
            if (data == null)
            {
                if (Message != null)
                    Message(this, new MessageEventArgs(TelreTia.Properties.Resources.NoStableScale, 5000));
                return;
            }
            TakeWeight(data);
        }

        #endregion

        #region - Designer -

        /// <summary>
        /// The label and the field go in one after the other, so the two-column panel puts them on
        /// the same row. Combo boxes are wired on both selection and text, the text for the
        /// editable vehicle box, and only text boxes that are not read-only are wired, which leaves
        /// the weight boxes out.
        /// </summary>
        private void AddRow(string label, Control field)
        {
            field.Width = 240;
            m_Labels[field] = new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left };
            pnlFields.Controls.Add(m_Labels[field]);
            pnlFields.Controls.Add(field);
            if (field is ComboBox)
            {
                ((ComboBox)field).SelectedIndexChanged += new EventHandler(Field_Changed);
                ((ComboBox)field).TextChanged += new EventHandler(Field_Changed);
            }
            else if (field is TextBox && !((TextBox)field).ReadOnly)
                field.TextChanged += new EventHandler(Field_Changed);
        }

        /// <summary>
        /// The order of the AddRow calls is the order of the rows; the check box is wired here
        /// because AddRow wires only combo boxes and text boxes.
        /// </summary>
        private void InitializeComponent()
        {
            pnlFields = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(8) };
            lblDepartment = new Label { AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            cboVehicle = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, Name = "cboVehicle" };
            cboClient = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cboClient" };
            cboSupplier = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cboSupplier" };
            cboHaulier = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cboHaulier" };
            cboProject = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cboProject" };
            cboProduct = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cboProduct" };
            txtFirstWeight = new TextBox { ReadOnly = true, Name = "txtFirstWeight", TextAlign = HorizontalAlignment.Right };
            txtSecondWeight = new TextBox { ReadOnly = true, Name = "txtSecondWeight", TextAlign = HorizontalAlignment.Right };
            txtNet = new TextBox { ReadOnly = true, Name = "txtNet", TextAlign = HorizontalAlignment.Right, Font = new Font(Font, FontStyle.Bold) };
            txtNotes = new TextBox { Multiline = true, Height = 50, Name = "txtNotes" };
            txtNotes2 = new TextBox { Multiline = true, Height = 50, Name = "txtNotes2" };
            chkPayment = new CheckBox { Name = "chkPayment" };
            chkPayment.CheckedChanged += new EventHandler(Field_Changed);
            btnWeigh = new Button { Text = TelreTia.Properties.Resources.Weigh, Height = 30, Name = "btnWeigh" };
            btnWeigh.Click += new EventHandler(btnWeigh_Click);

            AddRow(TelreTia.Properties.Resources.Department, lblDepartment);
            AddRow(TelreTia.Properties.Resources.VehicleNo, cboVehicle);
            AddRow(TelreTia.Properties.Resources.Client, cboClient);
            AddRow(TelreTia.Properties.Resources.Supplier, cboSupplier);
            AddRow(TelreTia.Properties.Resources.Haulier, cboHaulier);
            AddRow(TelreTia.Properties.Resources.Project, cboProject);
            AddRow(TelreTia.Properties.Resources.ProductID, cboProduct);
            AddRow(TelreTia.Properties.Resources.FirstWeight, txtFirstWeight);
            AddRow(TelreTia.Properties.Resources.SecondWeight, txtSecondWeight);
            AddRow(TelreTia.Properties.Resources.Net, txtNet);
            AddRow(TelreTia.Properties.Resources.Notes, txtNotes);
            AddRow(TelreTia.Properties.Resources.Notes2, txtNotes2);
            AddRow(TelreTia.Properties.Resources.Payment, chkPayment);
            AddRow(string.Empty, btnWeigh);
            AutoScroll = true;
            Controls.Add(pnlFields);
            Name = "OrderEditorControlEx";
        }

        #endregion
    }
}
