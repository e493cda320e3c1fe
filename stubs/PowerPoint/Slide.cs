/*
 * Stand-in for PowerPoint's Slide.
 */
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Slide
    {
        private Shapes shapes = new Shapes();

        public MsoTriState RulersVisible { get; set; }

        public Shapes Shapes
        {
            get { return shapes; }
        }
    }
}
