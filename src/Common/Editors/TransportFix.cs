using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Fixes the transport of weighings.
    /// </summary>
    public class TransportFix : Form
    {
        /// <summary>The transport fix.</summary>
        public TransportFix()
        {
            throw new NotImplementedException();
        }
    }
}
