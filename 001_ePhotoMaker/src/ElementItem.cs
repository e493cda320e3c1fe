/*
 * One element of a template, read from the TBLELEMENT table, with its image when it was asked for,
 * and where it stands on its page for the selection tracker.
 */
using System.Drawing;
using _fenmeVikDB.Model;

namespace ePhotoMaker
{
    public class ElementItem : TBLELEMENT
    {
        public Image ElementImage { get; set; }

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
