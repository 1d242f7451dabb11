using System;
using System.Collections.Generic;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The order editors open in the main window and the one that is active.
    /// </summary>
    public class MainOrderEditorCollection
    {
        #region - Private members -

        private readonly List<MainOrderEditor> m_Editors = new List<MainOrderEditor>();

        #endregion

        #region - Events -

        /// <summary>Raised when an editor opens or closes.</summary>
        public event EventHandler OrdersCountChanged;

        /// <summary>Raised with the order when another editor becomes the active one or its order changes.</summary>
        public event EventHandler ActiveOrderChanged;

        /// <summary>Raised with the order when an order is finished.</summary>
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

        /// <summary>The active editor, or null.</summary>
        public MainOrderEditor GetActiveOrderEditor
        {
            get { return null; }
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

        /// <summary>Opens an editor for a new order of the current department.</summary>
        public void AddNewOrder()
        {
            throw new NotImplementedException();
        }

        /// <summary>Opens an editor for an order (0: a new order).</summary>
        internal void OpenOrder(int id)
        {
            throw new NotImplementedException();
        }

        /// <summary>Saves every order open.</summary>
        public void SaveAll()
        {
            throw new NotImplementedException();
        }

        /// <summary>Closes every editor.</summary>
        public void CloseAll()
        {
            foreach (MainOrderEditor editor in new List<MainOrderEditor>(m_Editors))
                editor.ContentEditor.Close();
        }

        #endregion
    }
}
