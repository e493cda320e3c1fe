/*
 * Stand-in for PowerPoint's Application: the program starts it, hides it, adds or opens
 * presentations and quits it. No PowerPoint runs here.
 */
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Application
    {
        private Presentations presentations = new Presentations();

        public int HWND { get; private set; }

        public MsoTriState Visible { get; set; }

        public Presentations Presentations
        {
            get { return presentations; }
        }

        public void Quit()
        {
            throw new System.NotImplementedException();
        }
    }
}
