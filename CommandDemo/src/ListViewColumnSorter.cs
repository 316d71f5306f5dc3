/*
 * Orders ListView rows by the text of one column, compared without regard to case, in the
 * direction that Order gives.
 */
using System.Collections;
using System.Windows.Forms;

namespace CommandDemo
{
    internal class ListViewColumnSorter : IComparer
    {
        private int ColumnToSort;

        private SortOrder OrderOfSort;

        private CaseInsensitiveComparer ObjectCompare;

        public ListViewColumnSorter()
        {
            ColumnToSort = 0;
            OrderOfSort = SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// SortColumn must be a valid sub-item index in every row, or SubItems throws. With texts
        /// "b" and "A", Ascending returns a positive value and Descending a negative one.
        /// </summary>
        public int Compare(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;
            int result = ObjectCompare.Compare(itemX.SubItems[ColumnToSort].Text, itemY.SubItems[ColumnToSort].Text);
            if (OrderOfSort == SortOrder.Ascending)
            {
                return result;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                return -result;
            }
            else
            {
                // Order starts as None, where every pair counts as equal.
                return 0;
            }
        }

        public int SortColumn
        {
            get
            {
                return ColumnToSort;
            }
            set
            {
                ColumnToSort = value;
            }
        }

        public SortOrder Order
        {
            get
            {
                return OrderOfSort;
            }
            set
            {
                OrderOfSort = value;
            }
        }
    }
}
