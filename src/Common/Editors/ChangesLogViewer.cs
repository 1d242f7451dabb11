using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Shows the changes the business objects recorded.
    /// </summary>
    public class ChangesLogViewer : Content
    {
        /// <summary>The changes log.</summary>
        public ChangesLogViewer()
        {
            throw new NotImplementedException();
        }
    }
}
