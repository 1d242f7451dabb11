using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Calculates asphalt (bitumen) prices.
    /// </summary>
    public class BitumenPrices : Form
    {
        /// <summary>The bitumen prices.</summary>
        public BitumenPrices()
        {
            throw new NotImplementedException();
        }

        /// <summary>The user.</summary>
        public User User { get; set; }
    }
}
