/*
 * Stand-in for PowerPoint's Shapes: the pictures placed on a slide.
 */
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Shapes : List<Shape>
    {
        /// <summary>
        /// LinkToFile and SaveWithDocument are ignored, unlike PowerPoint.
        /// </summary>
        public object AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            Shape shape = new Shape { FileName = FileName, Left = Left, Top = Top, Width = Width, Height = Height };
            Add(shape);
            return shape;
        }
    }
}
