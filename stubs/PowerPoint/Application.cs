/*
 * Stand-in for PowerPoint's Application: the program starts it, hides it, adds or opens
 * presentations and quits it. No PowerPoint runs here: there is no window (HWND is 0) and no
 * process to end.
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
        }
    }
}
