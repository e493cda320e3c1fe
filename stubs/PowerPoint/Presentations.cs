/*
 * Stand-in for PowerPoint's Presentations collection: Add makes an empty presentation, Open one
 * that is saved on top of the given .pptx file.
 */
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Presentations
    {
        public Presentation Add(MsoTriState WithWindow)
        {
            return new Presentation(null);
        }

        public _Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            return new Presentation(FileName);
        }
    }
}
