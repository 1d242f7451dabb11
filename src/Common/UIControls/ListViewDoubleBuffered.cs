using System.Windows.Forms;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// A list view that paints double buffered, without flicker when its items change often.
    /// </summary>
    public class ListViewDoubleBuffered : ListView
    {
        /// <summary>
        /// A double-buffered list view.
        /// </summary>
        public ListViewDoubleBuffered()
        {
            DoubleBuffered = true;
        }
    }
}
