/*
 * The art of the _lorlaLor part: notexist, the blank placeholder a help panel shows when it has no
 * program to run.
 */
using System.Drawing;

namespace _lorlaLor.Properties
{
    internal class Resources
    {
        internal static Bitmap notexist
        {
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("_lorlaLor.Properties.Resources.notexist.png")); }
        }
    }
}
