using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Opens the list windows (selectors) of the editors.
    /// </summary>
    public static class Selector
    {
        #region - Public methods -

        /// <summary>
        /// A new list window of an editor limited to a parent object (the rows are read at once when findIfNoOpened
        /// is set); its persist string is the one a saved layout names it by.
        /// </summary>
        public static Content ObjectSelector(Editors editor, PersistentObject parentObject, bool findIfNoOpened)
        {
            SelectorDefinition definition = SelectorDefinition.Of(editor);
            if (definition == null)
                throw new ArgumentException("No list for " + editor + ".");
            Content content = new Content();
            SelectorControl control = new SelectorControl(editor, parentObject, findIfNoOpened) { Dock = DockStyle.Fill };
            content.Controls.Add(control);
            content.Name = definition.PersistString;
            content.PersistString = definition.PersistString;
            content.Text = content.TabText = TelreTia.Properties.Resources.ResourceManager.GetString(definition.Title) ?? definition.Title;
            content.ShowHint = definition.Table == "Orders" ? DockState.Document : DockState.Float;
            content.FormClosing += delegate
            {
                if (content.TopLevel && EDLibrary.CurrentUser != null)
                {
                    AppSetting size = DBAccess.GetAppSetting("SS_" + editor, string.Empty, null, null, EDLibrary.CurrentUser);
                    size.Value = content.ClientSize.Width + "," + content.ClientSize.Height;
                    size.Write();
                }
            };
            return content;
        }

        /// <summary>
        /// Shows the list window of an editor in a dock manager: weighings as a document, the other lists floating.
        /// </summary>
        /// <param name="editor">The editor whose list opens.</param>
        /// <param name="dockManager">The dock manager of the main window.</param>
        /// <param name="parentObject">The company or department the list is limited to.</param>
        /// <param name="lookup">True to pick a row for another window (the list then opens floating).</param>
        /// <param name="canEdit">False to open the list read-only.</param>
        /// <param name="findIfNoOpened">True to read the rows at once; false waits for a find.</param>
        public static void ShowSelector(Editors editor, DockManager dockManager, PersistentObject parentObject, bool lookup, bool canEdit, bool findIfNoOpened)
        {
            foreach (IDockContent open in dockManager.Contents)
            {
                SelectorControl shown = ((Content)open).Controls.Count > 0 ? ((Content)open).Controls[0] as SelectorControl : null;
                if (shown != null && shown.TableName == SelectorDefinition.Of(editor).Table)
                {
                    ((Content)open).Show(dockManager);
                    return;
                }
            }
            Content content = ObjectSelector(editor, parentObject, findIfNoOpened);
            SelectorControl list = (SelectorControl)content.Controls[0];
            list.ReadOnlyList = !canEdit;
            list.UpdateSecurity();
            content.Show(dockManager, lookup ? DockState.Float : content.ShowHint);
        }

        #endregion

        #region - Internal methods -

        /// <summary>The editor whose permission governs another (a list or menu editor gives its object's editor).</summary>
        internal static Editors PermissionEditor(Editors editor)
        {
            SelectorDefinition definition = SelectorDefinition.Of(editor);
            return definition == null ? editor : definition.Permission;
        }

        /// <summary>Opens the row of a list in its editor (0: a new row); the list is read again after a save.</summary>
        internal static void OpenObject(SelectorControl list, int id)
        {
            if (list.TableName == "Orders")
            {
                if (id == 0)
                    EDLibrary.EditedOrdersCollections.AddNewOrder();
                else
                    EDLibrary.EditedOrdersCollections.OpenOrder(id);
                return;
            }
            if (list.TableName == "ExternalOrders")
            {
                EDLibrary.EditedOrdersCollections.OpenExternalOrder(id);
                return;
            }
            using (ObjectEditor editor = new ObjectEditor(list.TableName, id, list.ParentObject, list.FindForm().Text))
            {
                editor.ReadOnly = !list.CanChange;
                if (editor.ShowDialog(list.FindForm()) == DialogResult.OK)
                    list.RefreshFindObjects();
            }
        }

        #endregion
    }
}
