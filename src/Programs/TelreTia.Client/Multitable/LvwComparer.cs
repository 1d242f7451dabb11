using System;
using System.Collections;
using System.Windows.Forms;
using TelreTia.Common.Localization;
 
namespace TelreTia
{
    class LvwComparer : IComparer
    {
        int col;
        int col1;
        public int Column
        {
            get
            {
                return col;
            }

            set
            {
                col = value;
            }
        }

        public LvwComparer()
        {
            col = 0;
        }
        public LvwComparer(int column, int column1)
        {
            col = column;
            col1 = column1;
        }
        public int Compare(object x, object y)
        {
            int numSubItems = Math.Min(((ListViewItem)x).SubItems.Count, ((ListViewItem)y).SubItems.Count);
            if (Math.Max(col, col1) >= numSubItems) return ((ListViewItem)x).SubItems.Count.CompareTo(((ListViewItem)y).SubItems.Count);
            return (((ListViewItem)x).ListView.Sorting == SortOrder.Descending ? -1 : 1) * String.Compare(((ListViewItem)x).SubItems[col].Text + " " + ((ListViewItem)x).SubItems[col1].Text, ((ListViewItem)y).SubItems[col].Text + " " + ((ListViewItem)y).SubItems[col1].Text);
        }

    }
}
