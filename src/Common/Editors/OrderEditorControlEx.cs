using System;
using System.Windows.Forms;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The control that edits a weighing order.
    /// </summary>
    public class OrderEditorControlEx : UserControl
    {
        /// <summary>The order edited.</summary>
        public object EditedObject { get; internal set; }

        /// <summary>The scale the last weight came from.</summary>
        public ScaleReader CurrentScale { get; set; }

        /// <summary>Puts the focus on the first field.</summary>
        public void SetFocus()
        {
            throw new NotImplementedException();
        }

        /// <summary>Takes the settings of a new current department.</summary>
        public void RefreshObjectOnNewDepartment()
        {
            throw new NotImplementedException();
        }

        /// <summary>Saves the order.</summary>
        public bool SaveObject()
        {
            throw new NotImplementedException();
        }

        /// <summary>Finishes the order.</summary>
        public void CloseOrder()
        {
            throw new NotImplementedException();
        }

        /// <summary>Opens the finished order again.</summary>
        public void UnCloseOrder()
        {
            throw new NotImplementedException();
        }

        /// <summary>Stores a camera picture with the order.</summary>
        public void AddPicture(string[] pictureInfo)
        {
            throw new NotImplementedException();
        }
    }
}
