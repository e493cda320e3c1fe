/*
 * One element of a template, read from the TBLELEMENT table, with its image when it was asked for.
 */
using System.Drawing;
using _fenmeVikDB.Model;

namespace ePhotoMaker
{
    public class ElementItem : TBLELEMENT
    {
        public Image ElementImage { get; set; }
    }
}
