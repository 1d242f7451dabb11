using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The inventory of the storages.
    /// </summary>
    public class InventoryDefinition : Content
    {
        /// <summary>The inventory window.</summary>
        public InventoryDefinition()
        {
            throw new NotImplementedException();
        }
    }
}
