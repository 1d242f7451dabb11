using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// A tool window over the weighings of a period: the From and To dates, the fields of the tool, a button that
    /// runs it, its result and, when the tool lists rows, a grid.
    /// </summary>
    public class PeriodForm : Form
    {
        #region - Private members -

        private DateTimePicker dtpFrom;
        private DateTimePicker dtpTo;
        private Label lblResult;

        #endregion

        #region - Constructors -

        /// <summary>A tool window with a title, the period fields when asked and a grid when asked.</summary>
        protected PeriodForm(string title, bool period, bool grid)
        {
            pnlFields = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(4), Name = "pnlFields" };
            btnRun = new Button { Text = TelreTia.Properties.Resources.OK, Name = "btnRun", AutoSize = true };
            btnRun.Click += new EventHandler(btnRun_Click);
            lblResult = new Label { Dock = DockStyle.Bottom, Height = 40, Name = "lblResult" };
            if (period)
            {
                dtpFrom = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110, Value = DateTime.Today.AddDays(1 - DateTime.Today.Day), Name = "dtpFrom" };
                dtpTo = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110, Value = DateTime.Today, Name = "dtpTo" };
                AddField(TelreTia.Properties.Resources.From, dtpFrom);
                AddField(TelreTia.Properties.Resources.To, dtpTo);
            }
            if (grid)
            {
                grdRows = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, Name = "grdRows", AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
                Controls.Add(grdRows);
            }
            Controls.Add(pnlFields);
            Controls.Add(lblResult);
            ClientSize = grid ? new Size(700, 450) : new Size(520, 160);
            StartPosition = FormStartPosition.CenterParent;
            Text = title;
            KeyPreview = true;
            KeyDown += delegate (object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Escape) Close(); };
            Load += delegate { pnlFields.Controls.Add(btnRun); };
        }

        #endregion

        #region - Protected members -

        /// <summary>The fields of the tool.</summary>
        protected readonly FlowLayoutPanel pnlFields;

        /// <summary>The button that runs the tool.</summary>
        protected readonly Button btnRun;

        /// <summary>The rows the tool lists (null when it lists none).</summary>
        protected readonly DataGridView grdRows;

        /// <summary>The first day of the period.</summary>
        protected DateTime From
        {
            get { return dtpFrom.Value.Date; }
        }

        /// <summary>The day after the last day of the period.</summary>
        protected DateTime To
        {
            get { return dtpTo.Value.Date.AddDays(1); }
        }

        /// <summary>The criteria of the current company's weighings of the period (orders as o).</summary>
        protected string PeriodCriteria
        {
            get
            {
                return "o.RecordDeleted = 0 AND o.CompanyID = " + BOLibrary.CurrentCompany.ID + " AND o.OrderDate >= " + DBAccess.Quote(From)
                    + " AND o.OrderDate < " + DBAccess.Quote(To);
            }
        }

        /// <summary>Adds a labelled field.</summary>
        protected void AddField(string label, Control field)
        {
            pnlFields.Controls.Add(new Label { Text = label, AutoSize = true, Margin = new Padding(3, 7, 3, 3) });
            pnlFields.Controls.Add(field);
        }

        /// <summary>Runs the tool and returns its result.</summary>
        protected virtual string Run()
        {
            return string.Empty;
        }

        #endregion

        #region - Events -

        private void btnRun_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                lblResult.ForeColor = SystemColors.ControlText;
                lblResult.Text = Run();
            }
            catch (Exception ex)
            {
                lblResult.ForeColor = Color.Red;
                lblResult.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #endregion
    }
}
