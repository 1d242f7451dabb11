using System;
using System.Windows.Forms;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// A window the dock manager hosts: as a document tab, in a pane at an edge, or floating.
    /// </summary>
    public class Content : Form, IDockContent
    {
        #region - Private members -

        private readonly DockContentHandler m_DockHandler;
        private string m_TabText;
        private string m_PersistString;

        #endregion

        #region - Constructors -

        /// <summary>
        /// A content shown as a document by default.
        /// </summary>
        public Content()
        {
            m_DockHandler = new DockContentHandler(this);
            ShowHint = DockState.Document;
            AllowedStates = ContentStates.Show | ContentStates.Hide | ContentStates.Float | ContentStates.DockLeft
                | ContentStates.DockRight | ContentStates.DockTop | ContentStates.DockBottom;
        }

        #endregion

        #region - Public properties -

        /// <summary>The handler that links the content to its form.</summary>
        public DockContentHandler DockHandler
        {
            get { return m_DockHandler; }
        }

        /// <summary>The text of the content's tab (the window text when not set).</summary>
        public string TabText
        {
            get { return string.IsNullOrEmpty(m_TabText) ? Text : m_TabText; }
            set
            {
                m_TabText = value;
                if (DockManager != null)
                    DockManager.UpdateCaption(this);
            }
        }

        /// <summary>When set, closing the content hides it and keeps it in the dock manager.</summary>
        public bool HideOnClose { get; set; }

        /// <summary>Where Show(DockManager) puts the content.</summary>
        public DockState ShowHint { get; set; }

        /// <summary>Where the content is shown now (Hidden when closed with HideOnClose).</summary>
        public DockState VisibleState { get; internal set; }

        /// <summary>The states the content may take.</summary>
        public ContentStates AllowedStates { get; set; }

        /// <summary>True when the content is the active one of its dock manager.</summary>
        public bool IsActivated
        {
            get { return DockManager != null && DockManager.ActiveContent == this; }
        }

        #endregion

        #region - Internal properties -

        /// <summary>The dock manager that hosts the content.</summary>
        internal DockManager DockManager { get; set; }

        /// <summary>The name a saved layout gives the content (the type name unless set).</summary>
        internal string PersistString
        {
            get { return m_PersistString ?? GetType().Name; }
            set { m_PersistString = value; }
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Shows the content in a dock manager where its ShowHint says.
        /// </summary>
        public void Show(DockManager dockManager)
        {
            if (VisibleState != DockState.Unknown && VisibleState != DockState.Hidden)
                Show(dockManager, VisibleState);
            else if (VisibleState == DockState.Hidden && DockManager == dockManager)
                Show(dockManager, dockManager.LastState(this));
            else
                Show(dockManager, AllowedState(ShowHint));
        }

        /// <summary>
        /// Shows the content in a dock manager in a given state.
        /// </summary>
        public void Show(DockManager dockManager, DockState dockState)
        {
            dockManager.ShowContent(this, dockState);
        }

        #endregion

        #region - Private methods -

        /// <summary>A state the content may take: the one asked for when allowed, else the first allowed edge or floating.</summary>
        private DockState AllowedState(DockState state)
        {
            ContentStates[] flags = { ContentStates.Show, ContentStates.DockBottom, ContentStates.DockRight, ContentStates.DockLeft, ContentStates.DockTop, ContentStates.Float };
            DockState[] states = { DockState.Document, DockState.DockBottom, DockState.DockRight, DockState.DockLeft, DockState.DockTop, DockState.Float };
            int wanted = System.Array.IndexOf(states, state);
            if (wanted >= 0 && (AllowedStates & flags[wanted]) != 0)
                return state;
            for (int i = 0; i < states.Length; i++)
                if ((AllowedStates & flags[i]) != 0)
                    return states[i];
            return state;
        }

        #endregion

        #region - Overrides -

        /// <summary>
        /// Closing a content that hides on close hides it; closing another removes it from its dock manager.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel || DockManager == null)
                return;
            if (HideOnClose && e.CloseReason != CloseReason.ApplicationExitCall && e.CloseReason != CloseReason.WindowsShutDown)
            {
                e.Cancel = true;
                DockManager.HideContent(this);
            }
        }

        /// <summary>Removes a closed content from its dock manager.</summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DockManager != null)
                DockManager.RemoveContent(this);
            base.OnFormClosed(e);
        }

        /// <summary>Making a hidden content visible shows it again where it was.</summary>
        protected override void SetVisibleCore(bool value)
        {
            if (value && DockManager != null && VisibleState == DockState.Hidden)
            {
                DockManager.ShowContent(this, DockManager.LastState(this));
                return;
            }
            base.SetVisibleCore(value);
            if (value && DockManager != null && !TopLevel)
                DockManager.SelectContent(this);
        }

        /// <summary>Updates the tab when the window text changes.</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (DockManager != null)
                DockManager.UpdateCaption(this);
        }

        #endregion
    }
}
