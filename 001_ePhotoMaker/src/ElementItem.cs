/*
 * One element of a template, read from the TBLELEMENT table.
 */
using System.Drawing;

namespace ePhotoMaker
{
    public class ElementItem
    {
        /// <summary>
        /// Where the element stands on its page, in page units, before it is turned.
        /// </summary>
        public Rectangle Bounds { get; set; }

        /// <summary>
        /// The element's turn about its centre, in degrees, clockwise.
        /// </summary>
        public double Angle { get; set; }
    }
}
