using System;
using System.Data;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Sets the calculated price of an asphalt (bitumen) product on its weighings of a period, with their amounts.
    /// </summary>
    public class BitumenPrices : PeriodForm
    {
        private ComboBox cboProduct = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150, Name = "cboProduct" };
        private TextBox txtPrice = new TextBox { Width = 80, Name = "txtPrice" };

        /// <summary>The bitumen prices.</summary>
        public BitumenPrices()
            : base(TelreTia.Properties.Resources.CalculateAsphaltPrices, true, false)
        {
            AddField(TelreTia.Properties.Resources.ProductName, cboProduct);
            AddField(TelreTia.Properties.Resources.Price, txtPrice);
            GenericCollection products = new GenericCollection("Products");
            products.Criteria = "RecordDeleted = 0 AND CompanyID = " + BOLibrary.CurrentCompany.ID;
            products.OrderBy = "Name";
            products.ReadCollection();
            foreach (PersistentObject product in products)
                cboProduct.Items.Add(product);
        }

        /// <summary>The user who sets the prices (the changes are recorded for the current user).</summary>
        public User User { get; set; }

        /// <summary>Sets the price on the period's weighings of the product.</summary>
        protected override string Run()
        {
            PersistentObject product = (PersistentObject)cboProduct.SelectedItem;
            if (product == null)
                throw new InvalidOperationException(TelreTia.Properties.Resources.PleaseCheckProduct);
            decimal price = Convert.ToDecimal(txtPrice.Text);
            DataTable lines = RecalcPricesEx.Lines(PeriodCriteria + " AND l.ProductID = " + product.ID);
            foreach (DataRow line in lines.Rows)
                RecalcPricesEx.SetPrice(line, price);
            return TelreTia.Properties.Resources.RecordsAffected + ": " + lines.Rows.Count;
        }
    }
}
