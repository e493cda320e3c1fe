/*
 * Stand-in for PowerPoint's PageSetup: the slide size of a presentation.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public class PageSetup
    {
        public PpSlideSizeType SlideSize { get; set; }
    }
}
