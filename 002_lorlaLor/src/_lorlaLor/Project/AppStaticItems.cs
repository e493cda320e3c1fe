/*
 * Items the whole program shares: the small image list and the tree nodes of the category tree.
 */
using System;
using System.Windows.Forms;

namespace _lorlaLor.Project
{
    public class AppStaticItems
    {
        public static ImageList SmallImageList
        {
            get { throw new NotImplementedException(); }
        }

        public static TreeNode CreateTreeNode(string text, string key)
        {
            throw new NotImplementedException();
        }
    }
}
