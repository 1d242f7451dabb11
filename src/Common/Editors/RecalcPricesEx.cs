using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Recalculates the prices of weighings.
    /// </summary>
    public class RecalcPricesEx : Form
    {
        /// <summary>The price recalculation.</summary>
        public RecalcPricesEx()
        {
            throw new NotImplementedException();
        }
    }
}
