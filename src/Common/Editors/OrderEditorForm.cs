using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The window of an order editor (a document); closing it with unsaved changes asks whether to save them.
    /// </summary>
    public class OrderEditorForm : Content
    {
        private readonly OrderEditorControlEx m_Editor;

        /// <summary>The window of an editor control.</summary>
        internal OrderEditorForm(OrderEditorControlEx editor)
        {
            m_Editor = editor;
            editor.Dock = DockStyle.Fill;
            Controls.Add(editor);
            Name = "OrderEditorForm";
            Icon = TelreTia.Properties.Resources.note_view;
            Text = TabText = editor.Caption;
            AskToSave = true;
        }

        /// <summary>When set, closing with unsaved changes asks whether to save them.</summary>
        internal bool AskToSave { get; set; }

        /// <summary>Asks about unsaved changes before the window closes.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            Order order = (Order)m_Editor.EditedObject;
            if (AskToSave && order.IsDirty && e.CloseReason == CloseReason.UserClosing)
            {
                switch (MessageBox.Show(this, TelreTia.Properties.Resources.DoYouWantToSaveChanges, Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        e.Cancel = !m_Editor.SaveObject();
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
            base.OnFormClosing(e);
        }
    }
}
