/*
 * Stand-in for PowerPoint's Presentations collection.
 */
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Presentations
    {
        public Presentation Add(MsoTriState WithWindow)
        {
            throw new System.NotImplementedException();
        }

        public _Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            throw new System.NotImplementedException();
        }
    }
}
