using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The cash register.
    /// </summary>
    public class CashRegisterForm : Form
    {
        /// <summary>The cash register window.</summary>
        public CashRegisterForm()
        {
            throw new NotImplementedException();
        }
    }
}
