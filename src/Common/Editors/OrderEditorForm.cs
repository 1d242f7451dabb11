using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The window of an order editor.
    /// </summary>
    public class OrderEditorForm : Content
    {
    }
}
