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
        public static string[] GetSplitSyntax(string text, char separator)
        {
            throw new NotImplementedException();
        }

        public static ImageList AppMiniUI(List<Image> images)
        {
            throw new NotImplementedException();
        }
    }
}
