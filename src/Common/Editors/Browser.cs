using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Shows the help of the program.
    /// </summary>
    public class Browser : Content
    {
        /// <summary>A help window with an icon, a title and a topic.</summary>
        public Browser(Icon icon, string a, string b)
        {
            throw new NotImplementedException();
        }
    }
}
