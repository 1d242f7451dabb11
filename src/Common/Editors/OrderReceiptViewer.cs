using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Shows the text of a receipt.
    /// </summary>
    public class OrderReceiptViewer : Content
    {
        /// <summary>The receipt text.</summary>
        public string TextToDisplay { get; set; }
    }
}
