/*
 * Stand-in for PowerPoint's Shape: a picture file and its place on the slide, in points.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public class Shape
    {
        public string FileName { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
