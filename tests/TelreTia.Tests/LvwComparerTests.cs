/*
 * Checks LvwComparer, built with primary column 4 and tie-break column 1, on items of one ListView
 * whose Sorting property sets the direction.
 */
using System.Windows.Forms;
using Xunit;

namespace TelreTia.Tests
{
    public class LvwComparerTests
    {
        private static ListViewItem Item(ListView list, params string[] texts)
        {
            ListViewItem item = new ListViewItem(texts);
            list.Items.Add(item);
            return item;
        }

        [Fact]
        public void OrdersByBothColumnsAscendingAndDescending()
        {
            using (ListView list = new ListView())
            {
                ListViewItem a = Item(list, "Stable", "Scale B", "1", "PC", "Scale");
                ListViewItem b = Item(list, "Stable", "Scale A", "2", "PC", "Scale");
                ListViewItem c = Item(list, "Stable", "Scale C", "3", "PC", "Batcher");
                LvwComparer comparer = new LvwComparer(4, 1);

                list.Sorting = SortOrder.Ascending;
                // Ascending: Batcher sorts before Scale in column 4; an equal column 4 falls back
                // to column 1, where Scale A precedes Scale B.
                Assert.True(comparer.Compare(c, a) < 0);
                Assert.True(comparer.Compare(b, a) < 0);
                Assert.True(comparer.Compare(a, a) == 0);

                list.Sorting = SortOrder.Descending;
                Assert.True(comparer.Compare(c, a) > 0);
                Assert.True(comparer.Compare(b, a) > 0);

                // Sorting is still Descending, yet the item lacking column 4 compares lower in
                // both directions, so the missing-column case is not reversed.
                ListViewItem shortItem = Item(list, "Stable", "Scale D");
                Assert.True(comparer.Compare(shortItem, a) < 0);
                Assert.True(comparer.Compare(a, shortItem) > 0);

                // A column neither item has makes them equal in both directions.
                comparer.Column = 9;
                Assert.Equal(0, comparer.Compare(a, b));
                Assert.Equal(0, comparer.Compare(b, a));
            }
        }
    }
}
