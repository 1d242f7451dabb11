using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The EWL waste codes.
    /// </summary>
    public class EWLCodes : Content
    {
        /// <summary>The EWL codes list.</summary>
        public EWLCodes()
        {
            throw new NotImplementedException();
        }
    }
}
