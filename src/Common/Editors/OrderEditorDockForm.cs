using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The weighing layouts: the layout new order editors use.
    /// </summary>
    public class OrderEditorDockForm : Content
    {
    }
}
