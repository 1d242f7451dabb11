using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// Hosts the windows (contents) of the main window: documents in tabs, panes at the four edges and floating
    /// windows; saves and restores the layout.
    /// </summary>
    public class DockManager : Control
    {
        #region - Private members -

        private readonly DockContentCollection m_Contents = new DockContentCollection();
        private readonly DockPane m_Documents = new DockPane(DockState.Document);
        private readonly Dictionary<DockState, DockPane> m_Panes = new Dictionary<DockState, DockPane>();
        private readonly Dictionary<Content, DockState> m_LastStates = new Dictionary<Content, DockState>();
        private IDockContent m_LastActiveDocument;
        private Content m_ActiveContent;

        #endregion

        #region - Constructors -

        /// <summary>
        /// An empty dock manager.
        /// </summary>
        public DockManager()
        {
            DefaultFloatWindowSize = new Size(420, 520);
            m_Documents.Dock = DockStyle.Fill;
            m_Documents.Tabs.SelectedIndexChanged += delegate { Activated(m_Documents.SelectedContent); CheckActiveDocument(); };
            m_Documents.Tabs.MouseDoubleClick += Tabs_MouseDoubleClick;
            m_Documents.Tabs.MouseUp += Tabs_MouseUp;
            Controls.Add(m_Documents);

            AddPane(DockState.DockLeft, DockStyle.Left, 250);
            AddPane(DockState.DockRight, DockStyle.Right, 300);
            AddPane(DockState.DockTop, DockStyle.Top, 180);
            AddPane(DockState.DockBottom, DockStyle.Bottom, 180);
        }

        #endregion

        #region - Events -

        /// <summary>
        /// Raised when another document becomes the active one (or the last one closes).
        /// </summary>
        public event EventHandler ActiveDocumentChanged;

        #endregion

        #region - Public properties -

        /// <summary>The contents of the dock manager, shown or hidden.</summary>
        public DockContentCollection Contents
        {
            get { return m_Contents; }
        }

        /// <summary>The content of the selected document tab, or null.</summary>
        public IDockContent ActiveDocument
        {
            get { return m_Documents.SelectedContent; }
        }

        /// <summary>The auto-hidden content shown (auto-hide panes are shown as edge panes here).</summary>
        public IDockContent ActiveAutoHideContent { get; set; }

        /// <summary>The size of a new floating window.</summary>
        public Size DefaultFloatWindowSize { get; set; }

        /// <summary>When set, the user may move contents to other states.</summary>
        public bool AllowEndUserDocking { get; set; }

        /// <summary>When set, the user may dock contents inside panes.</summary>
        public bool AllowEndUserNestedDocking { get; set; }

        /// <summary>When set, document tabs show the icon of their content.</summary>
        public bool ShowDocumentIcon { get; set; }

        #endregion

        #region - Internal properties -

        /// <summary>The content the user works in.</summary>
        internal Content ActiveContent
        {
            get { return m_ActiveContent; }
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Takes every content out: contents that hide on close are kept for a new layout, the others are closed.
        /// </summary>
        public void Clear()
        {
            foreach (IDockContent item in m_Contents)
            {
                Content content = (Content)item;
                if (content.HideOnClose)
                {
                    Detach(content);
                    m_Contents.Remove(content);
                    content.DockManager = null;
                    content.VisibleState = DockState.Unknown;
                }
                else
                    content.Close();
            }
            m_LastStates.Clear();
            CheckActiveDocument();
        }

        /// <summary>
        /// Saves the layout: the persist string and state of every content.
        /// </summary>
        public void SaveAsXml(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartElement("DockPanel");
                writer.WriteAttributeString("FormatVersion", "1.0");
                writer.WriteStartElement("Contents");
                foreach (IDockContent item in m_Contents)
                {
                    Content content = (Content)item;
                    writer.WriteStartElement("Content");
                    writer.WriteAttributeString("PersistString", content.PersistString);
                    writer.WriteAttributeString("State", LastState(content).ToString());
                    writer.WriteAttributeString("Hidden", (content.VisibleState == DockState.Hidden).ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Restores a layout saved by SaveAsXml from a file.
        /// </summary>
        public void LoadFromXml(string fileName, DeserializeDockContent deserializeContent)
        {
            using (FileStream stream = File.OpenRead(fileName))
                LoadFromXml(stream, deserializeContent);
        }

        /// <summary>
        /// Restores a layout saved by SaveAsXml (UTF-8 or UTF-16); contents the callback gives null for are skipped.
        /// </summary>
        public void LoadFromXml(Stream stream, DeserializeDockContent deserializeContent)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            byte[] bytes = copy.ToArray();
            bool unicode = (bytes.Length > 1 && bytes[1] == 0) || (bytes.Length > 1 && bytes[0] == 0xFF && bytes[1] == 0xFE);
            string text = (unicode ? Encoding.Unicode : Encoding.UTF8).GetString(bytes).TrimStart('\uFEFF');

            XmlDocument document = new XmlDocument();
            document.LoadXml(text);
            foreach (XmlElement element in document.SelectNodes("/DockPanel/Contents/Content"))
            {
                Content content = deserializeContent(element.GetAttribute("PersistString")) as Content;
                if (content == null)
                    continue;
                DockState state;
                if (!Enum.TryParse(element.GetAttribute("State"), out state) || state == DockState.Unknown || state == DockState.Hidden)
                    state = content.ShowHint;
                if (element.GetAttribute("Hidden") == bool.TrueString)
                {
                    Detach(content);
                    content.DockManager = this;
                    m_Contents.Add(content);
                    m_LastStates[content] = state;
                    content.VisibleState = DockState.Hidden;
                }
                else
                    ShowContent(content, state);
            }
        }

        #endregion

        #region - Internal methods -

        /// <summary>
        /// Shows a content in a state (Unknown or Hidden: its ShowHint).
        /// </summary>
        internal void ShowContent(Content content, DockState state)
        {
            if (state == DockState.Unknown || state == DockState.Hidden)
                state = content.ShowHint == DockState.Unknown ? DockState.Document : content.ShowHint;

            if (content.DockManager == this && content.VisibleState == state)
            {
                SelectContent(content);
                return;
            }

            Detach(content);
            content.DockManager = this;
            m_Contents.Add(content);
            m_LastStates[content] = state;
            content.VisibleState = state;

            if (state == DockState.Float)
            {
                Form owner = FindForm();
                content.Dock = DockStyle.None;
                content.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                content.TopLevel = true;
                content.Owner = owner;
                content.StartPosition = FormStartPosition.Manual;
                content.Size = DefaultFloatWindowSize;
                if (owner != null)
                    content.Location = new Point(owner.Left + Math.Max(0, (owner.Width - content.Width) / 2), owner.Top + Math.Max(0, (owner.Height - content.Height) / 2));
                content.Activated -= Content_Activated;
                content.Activated += Content_Activated;
                content.Visible = true;
                content.Activate();
                m_ActiveContent = content;
            }
            else
            {
                PaneOf(state).Add(content, ShowDocumentIcon && state == DockState.Document);
                m_ActiveContent = content;
            }
            CheckActiveDocument();
        }

        /// <summary>Takes a content out of view and keeps it (closed with HideOnClose).</summary>
        internal void HideContent(Content content)
        {
            Detach(content);
            content.VisibleState = DockState.Hidden;
            CheckActiveDocument();
        }

        /// <summary>Takes a closed content out of the dock manager.</summary>
        internal void RemoveContent(Content content)
        {
            Detach(content);
            m_Contents.Remove(content);
            m_LastStates.Remove(content);
            content.DockManager = null;
            if (m_ActiveContent == content)
                m_ActiveContent = m_Documents.SelectedContent;
            CheckActiveDocument();
        }

        /// <summary>Brings the tab or window of a content to the front.</summary>
        internal void SelectContent(Content content)
        {
            if (content.TopLevel)
            {
                content.Activate();
                return;
            }
            foreach (DockPane pane in AllPanes())
            {
                TabPage page = pane.PageOf(content);
                if (page != null)
                {
                    pane.Tabs.SelectedTab = page;
                    m_ActiveContent = content;
                }
            }
        }

        /// <summary>Shows the new caption of a content on its tab.</summary>
        internal void UpdateCaption(Content content)
        {
            foreach (DockPane pane in AllPanes())
            {
                TabPage page = pane.PageOf(content);
                if (page != null)
                    page.Text = content.TabText;
            }
        }

        /// <summary>The state a content was last shown in.</summary>
        internal DockState LastState(Content content)
        {
            DockState state;
            return m_LastStates.TryGetValue(content, out state) ? state : content.ShowHint;
        }

        #endregion

        #region - Private methods -

        private void AddPane(DockState state, DockStyle dock, int size)
        {
            DockPane pane = new DockPane(state) { Dock = dock, Visible = false };
            if (dock == DockStyle.Left || dock == DockStyle.Right)
                pane.Width = size;
            else
                pane.Height = size;
            Splitter splitter = new Splitter { Dock = dock, Visible = false };
            pane.VisibleChanged += delegate { splitter.Visible = pane.Visible; };
            pane.Tabs.Enter += delegate { Activated(pane.SelectedContent); };
            pane.Tabs.MouseDoubleClick += Tabs_MouseDoubleClick;
            pane.Tabs.MouseUp += Tabs_MouseUp;
            Controls.Add(splitter);
            Controls.Add(pane);
            m_Panes[state] = pane;
        }

        private IEnumerable<DockPane> AllPanes()
        {
            yield return m_Documents;
            foreach (DockPane pane in m_Panes.Values)
                yield return pane;
        }

        private DockPane PaneOf(DockState state)
        {
            DockPane pane;
            return m_Panes.TryGetValue(state, out pane) ? pane : m_Documents;
        }

        /// <summary>Takes a content out of its pane or floating window.</summary>
        private void Detach(Content content)
        {
            foreach (DockPane pane in AllPanes())
                pane.Remove(content);
            if (content.Visible && !content.IsDisposed && !content.Disposing)
                content.Hide();
        }

        private void Activated(Content content)
        {
            if (content != null)
                m_ActiveContent = content;
        }

        private void Content_Activated(object sender, EventArgs e)
        {
            Activated(sender as Content);
        }

        /// <summary>Closes the content of a tab that is double-clicked.</summary>
        private void Tabs_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                CloseTabAt((TabControl)sender, e.Location);
        }

        /// <summary>Closes the content of a tab that is middle-clicked.</summary>
        private void Tabs_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
                CloseTabAt((TabControl)sender, e.Location);
        }

        private static void CloseTabAt(TabControl tabs, Point location)
        {
            for (int i = 0; i < tabs.TabCount; i++)
            {
                if (tabs.GetTabRect(i).Contains(location))
                {
                    ((Content)tabs.TabPages[i].Tag).Close();
                    return;
                }
            }
        }

        private void CheckActiveDocument()
        {
            IDockContent document = ActiveDocument;
            if (document == m_LastActiveDocument)
                return;
            m_LastActiveDocument = document;
            if (ActiveDocumentChanged != null)
                ActiveDocumentChanged(this, EventArgs.Empty);
        }

        #endregion
    }
}
