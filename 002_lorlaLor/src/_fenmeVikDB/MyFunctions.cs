/*
 * Small helpers shared by the template-set lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace _fenmeVikDB
{
    public class MyFunctions
    {
        /// <summary>
        /// The parts of a list written with a separator, empty parts left out.
        /// </summary>
        public static string[] GetSplitSyntax(string text, char separator)
        {
            return text.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The small images of a list view, in the order given.
        /// </summary>
        public static ImageList AppMiniUI(List<Image> images)
        {
            ImageList list = new ImageList();
            list.ColorDepth = ColorDepth.Depth32Bit;
            list.ImageSize = new Size(32, 32);
            list.Images.AddRange(images.ToArray());
            return list;
        }
    }
}
