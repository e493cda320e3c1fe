/*
 * The art of the _lorlaLor part: notexist, the blank placeholder a help panel shows when it has no
 * program to run. The folder beside it also holds AirPhoto_template.pptx, the PowerPoint template
 * that FlyProject.CopyTemplateFiles writes out.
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
