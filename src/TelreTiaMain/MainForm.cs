using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;

namespace TelreTia
{
    public partial class MainForm : Form, IUICustomize
    {
        #region - Delegates -

        private delegate void PrintOrderCallback(Order order, bool sendEmail);
        private delegate void DoRemoteOrderDoneCallback(string message);
        private delegate void DoWeighingCompletedCallback(string message);
        private delegate void MessageClearCallback();
        private delegate void ChangeMessageColorCallback();

        private delegate void SetHazardousWasteEnabledStatusCallback(bool licenseHazardousWasteEnabled);
        private delegate void SetOnHoldStatusCallback(bool licenseOnHold);

        private delegate void RefreshUICallback(int orderID);

        internal delegate void ShowCameraControllerCallback(string[] cameraInfo);

        #endregion
    }
}
