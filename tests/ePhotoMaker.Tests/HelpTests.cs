/*
 * Drives MainWindow.ShowHelpProgram on the UI thread through Ui.Run. When the XML names an
 * ExeName, that program is started with the whole XML as its argument, and the PPt_Template value
 * appears on the returned HelpAppcontrol. When the XML has no root element, the control holds a
 * single child that has a background image.
 */
using System.Diagnostics;
using System.IO;
using _lorlaLor;
using _lorlaLor.Product;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class HelpTests
    {
        [Fact]
        public void HelpCommandRunsTheProgramTheXmlNames()
        {
            // Each run gets its own random folder under the temp path, and ApplicationDataPath is
            // pointed there before any window is built.
            string dir = Path.Combine(Path.GetTempPath(), "ePhotoMakerTests", Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Default.ApplicationDataPath = dir;
            string script = Path.Combine(dir, "help.sh");
            // The script writes its first argument to arg.txt, so the final assertion can compare
            // it with the XML passed in; /bin/sh and chmod tie this to a Unix-like host.
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > " + Path.Combine(dir, "arg.txt") + "\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            string xml = "<basenode><ExeName>" + script + "</ExeName><PPt_Template>guide</PPt_Template></basenode>";
            Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    HelpAppcontrol help = window.ShowHelpProgram(xml);
                    using (help.FindForm())
                    {
                        Assert.Equal("guide", help.PPt_Template);
                        // The program is started without waiting, so this polls for arg.txt for up
                        // to 50 × 100 ms = 5 seconds before the form and window are disposed.
                        for (int i = 0; i < 50 && !File.Exists(Path.Combine(dir, "arg.txt")); i++)
                            System.Threading.Thread.Sleep(100);
                    }
                }
            });
            Assert.Equal(xml, File.ReadAllText(Path.Combine(dir, "arg.txt")).Trim());
        }

        [Fact]
        public void HelpPanelShowsThePlaceholderWhenTheXmlHasNoRoot()
        {
            Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    HelpAppcontrol help = window.ShowHelpProgram("<?xml version=\"1.0\"?>");
                    using (help.FindForm())
                        Assert.NotNull(((System.Windows.Forms.Control)Assert.Single(help.Controls)).BackgroundImage);
                }
            });
        }
    }
}
