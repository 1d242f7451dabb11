using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The reports on the weighings.
    /// </summary>
    public class ReportsViewer : Form
    {
        /// <summary>The reports window.</summary>
        public ReportsViewer()
        {
            throw new NotImplementedException();
        }

        /// <summary>True to list the system reports too.</summary>
        public bool ShowSystemReports { get; set; }
    }
}
