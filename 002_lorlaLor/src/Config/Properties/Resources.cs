/*
 * The branding art that WindowConfig shows: icons, title and about images. The files beside this
 * one are blank placeholders, embedded in the program.
 */
using System.Drawing;
using System.IO;

namespace Config.Properties
{
    internal class Resources
    {
        private static Stream Load(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("Config.Properties.Resources." + name);
        }

        internal static Icon mojing_main
        {
            get { return new Icon(Load("mojing_main.ico")); }
        }

        internal static Icon mojing_client
        {
            get { return new Icon(Load("mojing_client.ico")); }
        }

        internal static Bitmap mojing_big
        {
            get { return new Bitmap(Load("mojing_big.png")); }
        }

        internal static Bitmap mojing_about
        {
            get { return new Bitmap(Load("mojing_about.png")); }
        }

        internal static Bitmap mojing_bigname
        {
            get { return new Bitmap(Load("mojing_bigname.png")); }
        }

        internal static Bitmap ico_mojing
        {
            get { return new Bitmap(Load("ico_mojing.png")); }
        }
    }
}
