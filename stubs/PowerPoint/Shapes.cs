/*
 * Stand-in for PowerPoint's Shapes: the pictures placed on a slide.
 */
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Shapes
    {
        public object AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            throw new System.NotImplementedException();
        }
    }
}
