using System.Collections;
using System.Collections.Generic;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// The contents of a dock manager, shown or hidden.
    /// </summary>
    public class DockContentCollection : IEnumerable
    {
        private readonly List<IDockContent> m_Contents = new List<IDockContent>();

        /// <summary>The number of contents.</summary>
        public int Count
        {
            get { return m_Contents.Count; }
        }

        /// <summary>A content.</summary>
        public IDockContent this[int index]
        {
            get { return m_Contents[index]; }
        }

        /// <summary>Enumerates a copy of the contents (contents may close while they are enumerated).</summary>
        public IEnumerator GetEnumerator()
        {
            return new List<IDockContent>(m_Contents).GetEnumerator();
        }

        internal bool Contains(IDockContent content)
        {
            return m_Contents.Contains(content);
        }

        internal void Add(IDockContent content)
        {
            if (!m_Contents.Contains(content))
                m_Contents.Add(content);
        }

        internal void Remove(IDockContent content)
        {
            m_Contents.Remove(content);
        }
    }
}
