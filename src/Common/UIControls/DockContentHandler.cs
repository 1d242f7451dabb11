using System.Windows.Forms;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// Links a content to the form that shows it.
    /// </summary>
    public class DockContentHandler
    {
        /// <summary>
        /// A handler of a form.
        /// </summary>
        public DockContentHandler(Form form)
        {
            Form = form;
        }

        /// <summary>
        /// The form of the content.
        /// </summary>
        public Form Form { get; private set; }
    }
}
