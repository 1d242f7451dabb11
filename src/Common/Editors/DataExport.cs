using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Exports the weighings of a period.
    /// </summary>
    public class DataExport : Form
    {
        /// <summary>The data export.</summary>
        public DataExport()
        {
            throw new NotImplementedException();
        }
    }
}
