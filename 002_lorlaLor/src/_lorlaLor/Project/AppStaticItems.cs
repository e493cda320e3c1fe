/*
 * Items the whole program shares: the small image list, whose first image is the default icon of a
 * template set, and the tree nodes of the category tree.
 */
using System.Windows.Forms;

namespace _lorlaLor.Project
{
    public class AppStaticItems
    {
        private static ImageList smallImageList;

        public static ImageList SmallImageList
        {
            get
            {
                if (smallImageList == null)
                {
                    smallImageList = new ImageList();
                    smallImageList.Images.Add(Config.Properties.Resources.ico_mojing);
                }
                return smallImageList;
            }
        }

        /// <summary>
        /// A tree node showing text, found under key.
        /// </summary>
        public static TreeNode CreateTreeNode(string text, string key)
        {
            TreeNode node = new TreeNode(text);
            node.Name = key;
            return node;
        }
    }
}
