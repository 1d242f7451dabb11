/*
 * Declares three private delegate types inside the partial MainForm class: one takes an Order and
 * an email flag, the other two take no arguments.
 */
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;

namespace TelreTia
{
    public partial class MainForm : Form, IUICustomize
    {
        #region - Delegates -

        private delegate void PrintOrderCallback(Order order, bool sendEmail);
        private delegate void MessageClearCallback();
        private delegate void ChangeMessageColorCallback();




        #endregion
    }
}
