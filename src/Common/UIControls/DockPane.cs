using System.Drawing;
using System.Windows.Forms;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// A pane of the dock manager: the documents area or an edge, holding its contents as tabs.
    /// </summary>
    public class DockPane : Control
    {
        private readonly TabControl m_Tabs = new TabControl();

        /// <summary>
        /// A pane for contents in a state.
        /// </summary>
        internal DockPane(DockState state)
        {
            State = state;
            m_Tabs.Dock = DockStyle.Fill;
            m_Tabs.ImageList = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
            if (state == DockState.DockBottom || state == DockState.DockTop || state == DockState.DockLeft || state == DockState.DockRight)
                m_Tabs.Alignment = TabAlignment.Bottom;
            Controls.Add(m_Tabs);
        }

        /// <summary>The state of the contents in the pane.</summary>
        internal DockState State { get; private set; }

        /// <summary>The tabs of the pane.</summary>
        internal TabControl Tabs
        {
            get { return m_Tabs; }
        }

        /// <summary>The content of the selected tab.</summary>
        internal Content SelectedContent
        {
            get { return m_Tabs.SelectedTab == null ? null : (Content)m_Tabs.SelectedTab.Tag; }
        }

        /// <summary>Adds a content as a tab and selects it.</summary>
        internal void Add(Content content, bool showIcon)
        {
            TabPage page = new TabPage(content.TabText) { Tag = content };
            if (showIcon && content.Icon != null)
            {
                m_Tabs.ImageList.Images.Add(content.Icon);
                page.ImageIndex = m_Tabs.ImageList.Images.Count - 1;
            }
            Visible = true;
            content.TopLevel = false;
            content.FormBorderStyle = FormBorderStyle.None;
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            m_Tabs.TabPages.Add(page);
            m_Tabs.SelectedTab = page;
            content.Visible = true;
        }

        /// <summary>The tab of a content, or null.</summary>
        internal TabPage PageOf(Content content)
        {
            foreach (TabPage page in m_Tabs.TabPages)
                if (page.Tag == content)
                    return page;
            return null;
        }

        /// <summary>Takes a content out of the pane; the pane hides when it is empty.</summary>
        internal void Remove(Content content)
        {
            TabPage page = PageOf(content);
            if (page == null)
                return;
            page.Controls.Remove(content);
            m_Tabs.TabPages.Remove(page);
            page.Dispose();
            if (State != DockState.Document && m_Tabs.TabPages.Count == 0)
                Visible = false;
        }
    }
}
