/*
 * Sorts ListViewItem rows by joining the text of a primary and a secondary sub-item column with a
 * space, and flips the result when the owning ListView sorts descending.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TelreTia.Common.Localization;
 
namespace TelreTia
{
    class LvwComparer : IComparer
    {
        int m_Column;
        int m_SecondaryColumn;
        public int Column
        {
            get
            {
                return m_Column;
            }

            set
            {
                m_Column = value;
            }
        }

        public LvwComparer()
        {
            m_Column = 0;
        }
        public LvwComparer(int column, int secondaryColumn)
        {
            m_Column = column;
            m_SecondaryColumn = secondaryColumn;
        }
        public int Compare(object x, object y)
        {
            int numSubItems = Math.Min(((ListViewItem)x).SubItems.Count, ((ListViewItem)y).SubItems.Count);
            // If either column index is missing from the shorter row, rows are ordered by sub-item
            // count instead, ignoring sort direction. For example, column 2 with rows of 2 and 3
            // sub-items gives 2 >= 2, so the result is 2.CompareTo(3) = -1.
            if (Math.Max(m_Column, m_SecondaryColumn) >= numSubItems) return ((ListViewItem)x).SubItems.Count.CompareTo(((ListViewItem)y).SubItems.Count);
            return (((ListViewItem)x).ListView.Sorting == SortOrder.Descending ? -1 : 1) * String.Compare(((ListViewItem)x).SubItems[m_Column].Text + " " + ((ListViewItem)x).SubItems[m_SecondaryColumn].Text, ((ListViewItem)y).SubItems[m_Column].Text + " " + ((ListViewItem)y).SubItems[m_SecondaryColumn].Text);
        }

    }
}
