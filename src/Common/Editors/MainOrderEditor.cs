using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// An order editor open in the main window: its window, its control and the order.
    /// </summary>
    public class MainOrderEditor
    {
        /// <summary>The order edited.</summary>
        public Order EditedOrder
        {
            get { return (Order)EditorControl.EditedObject; }
        }

        /// <summary>The window of the editor.</summary>
        public Content ContentEditor { get; internal set; }

        /// <summary>The editing control.</summary>
        public OrderEditorControlEx EditorControl { get; internal set; }
    }
}
