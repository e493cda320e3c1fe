/*
 * Starts the program: opens the main window.
 */
using System;
using System.Windows.Forms;

namespace ePhotoMaker
{
    public static class Program
    {
        /// <summary>
        /// Windows Forms controls and dialogs that use COM need the UI thread in a single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until the main window closes.
            Application.Run(new MainWindow());
        }
    }
}
