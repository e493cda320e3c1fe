/*
 * Orders ListViewItems by an ordinal comparison of the Tag strings of the sub-item at the chosen
 * column. Column 1 reverses the order.
 */
using System;
using System.Windows.Forms;

namespace Sorting
{
    class ItemComparer : System.Collections.IComparer
    {
        #region 列表项排序
        private int NodeSorter;

        /// <summary>
        /// 构造方法
        /// </summary>
        public ItemComparer() { }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="sortcolumn">排序所依据的列</param>
        public ItemComparer(int sortcolumn)
        {
            // The parameterless constructor leaves the column at 0.
            NodeSorter = sortcolumn;
        }

        /// <summary>
        /// 比较函数，按所在列子项的Tag排序
        /// </summary>
        public int Compare(object x, object y)
        {

            int compareResult;
            ListViewItem listviewX, listviewY;
            // 把函数参数转为listview Item 类型的，这样才能获取其文本 ListViewItem.Text
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;
            // Needs the column index in range and a non-null Tag on both sub-items. Example: Tags
            // "b" and "a" give a positive result, which column 1 negates.
            compareResult = System.String.CompareOrdinal((listviewX.SubItems[NodeSorter]).Tag.ToString(), (listviewY.SubItems[NodeSorter]).Tag.ToString());
            // 如果是降序排序模式    当 NodeSorter 是1时即为降序
            if (NodeSorter == 1)
                compareResult = -compareResult;
            return compareResult;
        }
        #endregion
    }
}
