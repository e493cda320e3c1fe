/*
 * Stand-in for PowerPoint's Slides collection.
 */
using System.Collections.Generic;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Slides : List<Slide>
    {
        /// <summary>
        /// Layout is ignored, unlike PowerPoint.
        /// </summary>
        public Slide Add(int Index, PpSlideLayout Layout)
        {
            Slide slide = new Slide();
            Insert(Index - 1, slide);
            return slide;
        }
    }
}
