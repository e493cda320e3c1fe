/*
 * Stand-in for PowerPoint's Presentation.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public class Presentation : _Presentation
    {
        /// <summary>
        /// Null gives an empty presentation that, unlike PowerPoint's, cannot save as .pptx.
        /// </summary>
        public Presentation(string fileName) : base(fileName)
        {
        }
    }
}
