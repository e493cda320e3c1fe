/*
 * Stand-in for PowerPoint's PageSetup: the slide size of a presentation, in points. A4 paper is
 * 10.83 by 7.5 inches, as in PowerPoint; the square size is 7.5 by 7.5 inches.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public class PageSetup
    {
        private PpSlideSizeType slideSize = PpSlideSizeType.ppSlideSizeA4Paper;

        public PpSlideSizeType SlideSize
        {
            get { return slideSize; }
            set
            {
                slideSize = value;
                SlideWidth = value == PpSlideSizeType.ppSlideSizeSquare ? 540f : 780f;
                SlideHeight = 540f;
            }
        }

        public float SlideWidth { get; set; } = 780f;

        public float SlideHeight { get; set; } = 540f;
    }
}
