using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The order editors open in the main window (documents of the dock manager); the active one is the
    /// dock manager's active document.
    /// </summary>
    public class MainOrderEditorCollection
    {
        #region - Private members -

        private readonly List<MainOrderEditor> m_Editors = new List<MainOrderEditor>();
        private DockManager m_DockManager;

        #endregion

        #region - Events -

        /// <summary>Raised (sender: the collection) when an editor opens or closes.</summary>
        public event EventHandler OrdersCountChanged;

        /// <summary>Raised (sender: the order) when another editor becomes the active one or its order changes.</summary>
        public event EventHandler ActiveOrderChanged;

        /// <summary>Raised (sender: the order) when an order is finished.</summary>
        public event EventHandler ActiveOrderFinished;

        /// <summary>Raised to show a message in the status bar.</summary>
        public event MessageEventHandler ShowMessage;

        #endregion

        #region - Public properties -

        /// <summary>The number of editors open.</summary>
        public int Count
        {
            get { return m_Editors.Count; }
        }

        /// <summary>An editor.</summary>
        public MainOrderEditor this[int index]
        {
            get { return m_Editors[index]; }
        }

        /// <summary>The editor that is the active document, or null.</summary>
        public MainOrderEditor GetActiveOrderEditor
        {
            get
            {
                IDockContent active = m_DockManager == null ? null : m_DockManager.ActiveDocument;
                foreach (MainOrderEditor editor in m_Editors)
                    if (editor.ContentEditor == active)
                        return editor;
                return null;
            }
        }

        /// <summary>True when an editor holds unsaved changes.</summary>
        public bool HasDirtyObjects
        {
            get
            {
                foreach (MainOrderEditor editor in m_Editors)
                    if (editor.EditedOrder.IsDirty)
                        return true;
                return false;
            }
        }

        #endregion

        #region - Public methods -

        /// <summary>Opens an editor for a new order of the current department (or brings an untouched one to the front).</summary>
        public void AddNewOrder()
        {
            foreach (MainOrderEditor editor in m_Editors)
            {
                if (editor.EditedOrder.IsNew && !editor.EditedOrder.IsDirty)
                {
                    editor.ContentEditor.Show(m_DockManager);
                    return;
                }
            }
            Open(new Order());
        }

        /// <summary>Saves every order with changes.</summary>
        public void SaveAll()
        {
            foreach (MainOrderEditor editor in new List<MainOrderEditor>(m_Editors))
                if (editor.EditedOrder.IsDirty)
                    editor.EditorControl.SaveObject();
        }

        /// <summary>Closes every editor, asking first whether to save the orders with changes.</summary>
        public void CloseAll()
        {
            if (HasDirtyObjects && MessageBox.Show(TelreTia.Properties.Resources.DoYouWantToSaveChanges, "TelreTia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                SaveAll();
            foreach (MainOrderEditor editor in new List<MainOrderEditor>(m_Editors))
            {
                ((OrderEditorForm)editor.ContentEditor).AskToSave = false;
                editor.ContentEditor.Close();
            }
        }

        #endregion

        #region - Internal methods -

        /// <summary>
        /// Opens an editor for a new weighing of an external order: its vehicle, and its client and product when the
        /// company knows their names.
        /// </summary>
        internal void OpenExternalOrder(int id)
        {
            ExternalOrder external = new ExternalOrder();
            external.Read(id);
            Order order = new Order();
            string company = " WHERE RecordDeleted = 0 AND CompanyID = " + order.GetInt("CompanyID") + " AND Name = ";
            order["ExternalOrderID"] = id;
            order.VehicleRegNo = Convert.ToString(external["VehicleRegNo"]);
            order["ClientID"] = Engine.ExecuteScalar("SELECT MIN(ID) FROM Partners" + company + DBAccess.Quote(Convert.ToString(external["ClientName"])));
            OrderLine line = new OrderLine();
            line["ProductID"] = Engine.ExecuteScalar("SELECT MIN(ID) FROM Products" + company + DBAccess.Quote(Convert.ToString(external["ProductName"])));
            order.Lines.Add(line);
            Open(order);
        }

        /// <summary>Opens an editor for a saved order, or brings its open editor to the front.</summary>
        internal void OpenOrder(int id)
        {
            foreach (MainOrderEditor editor in m_Editors)
            {
                if (editor.EditedOrder.ID == id)
                {
                    editor.ContentEditor.Show(m_DockManager);
                    return;
                }
            }
            Order order = new Order();
            order.Read(id);
            Open(order);
        }

        #endregion

        #region - Private methods -

        private void Open(Order order)
        {
            if (m_DockManager != EDLibrary.MainDockManager)
            {
                m_DockManager = EDLibrary.MainDockManager;
                m_DockManager.ActiveDocumentChanged += delegate
                {
                    MainOrderEditor active = GetActiveOrderEditor;
                    if (active != null)
                        OnActiveOrderChanged(active.EditedOrder);
                };
            }

            OrderEditorControlEx control = new OrderEditorControlEx(order);
            MainOrderEditor editor = new MainOrderEditor { EditorControl = control, ContentEditor = new OrderEditorForm(control) };
            control.Changed += delegate
            {
                RefreshOrderLists();
                OnActiveOrderChanged(order);
            };
            control.Finished += delegate
            {
                RefreshOrderLists();
                if (ActiveOrderFinished != null)
                    ActiveOrderFinished(order, EventArgs.Empty);
            };
            control.Message += delegate (object sender, MessageEventArgs e)
            {
                if (ShowMessage != null)
                    ShowMessage(this, e);
            };
            editor.ContentEditor.FormClosed += delegate
            {
                m_Editors.Remove(editor);
                OnOrdersCountChanged();
            };
            m_Editors.Add(editor);
            editor.ContentEditor.Show(m_DockManager, DockState.Document);
            OnOrdersCountChanged();
            OnActiveOrderChanged(order);
            control.SetFocus();
        }

        private void OnOrdersCountChanged()
        {
            if (OrdersCountChanged != null)
                OrdersCountChanged(this, EventArgs.Empty);
        }

        private void OnActiveOrderChanged(Order order)
        {
            if (ActiveOrderChanged != null)
                ActiveOrderChanged(order, EventArgs.Empty);
        }

        /// <summary>Reads the weighings lists again.</summary>
        private void RefreshOrderLists()
        {
            foreach (IDockContent content in m_DockManager.Contents)
                foreach (Control control in ((Content)content).Controls)
                    if (control is SelectorControl && ((SelectorControl)control).ObjectType == Editors.Orders)
                        ((SelectorControl)control).RefreshFindObjects();
        }

        #endregion
    }
}
