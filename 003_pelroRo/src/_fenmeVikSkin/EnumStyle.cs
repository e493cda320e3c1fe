/*
 * The skin's colours.
 */
using System.Drawing;

namespace _fenmeVikSkin
{
    public class EnumStyle
    {
        /// <summary>
        /// Static and not readonly, so any code can change these colours at run time.
        /// </summary>
        public static Color LeftSplitterColor = Color.FromArgb(72, 72, 72);
        public static Color RightSplitterColor = Color.FromArgb(160, 160, 160);
    }
}
