/*
 * Runs Program.Main as the real entry point. On the first Application.Idle it takes the first open
 * form and closes it so the message loop returns, then checks that the form is a MainWindow with
 * an icon.
 */
using System;
using System.Windows.Forms;
using ePhotoMaker;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ePhotoMaker.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void ProgramOpensTheMainWindow()
        {
            Form shown = null;
            Ui.Run(() =>
            {
                EventHandler idle = null;
                idle = (s, e) =>
                {
                    Application.Idle -= idle;
                    shown = Application.OpenForms[0];
                    shown.Close();
                };
                Application.Idle += idle;
                Program.Main();
            });
            Assert.IsType<MainWindow>(shown);
            Assert.NotNull(shown.Icon);
        }
    }
}
