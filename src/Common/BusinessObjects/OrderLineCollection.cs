using System.Collections;
using System.Collections.Generic;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// The lines of a weighing order.
    /// </summary>
    public class OrderLineCollection : IEnumerable
    {
        private readonly List<OrderLine> m_Lines = new List<OrderLine>();

        /// <summary>The number of lines.</summary>
        public int Count
        {
            get { return m_Lines.Count; }
        }

        /// <summary>A line.</summary>
        public OrderLine this[int index]
        {
            get { return m_Lines[index]; }
        }

        /// <summary>True when the lines call for a ticket (there is a line to print).</summary>
        public bool PrintTicket
        {
            get { return m_Lines.Count > 0; }
        }

        /// <summary>Enumerates the lines.</summary>
        public IEnumerator GetEnumerator()
        {
            return m_Lines.GetEnumerator();
        }

        /// <summary>Adds a line.</summary>
        internal void Add(OrderLine line)
        {
            m_Lines.Add(line);
        }
    }
}
