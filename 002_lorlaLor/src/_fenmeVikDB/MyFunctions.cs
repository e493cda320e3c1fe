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

        public static ImageList AppMiniUI(List<Image> images)
        {
            throw new NotImplementedException();
        }
    }
}
