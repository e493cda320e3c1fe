/*
 * Checks five behaviours: INI reads return an empty string for absent keys, ConfigSQL.InitConfig
 * loads the market code from info.ini under the application start path, the three logs are written
 * to the Log folder under the application data path, building the main window creates the project
 * folders, and a project exists only once its file does. Tests that change the static
 * Default.ApplicationStartPath or Default.ApplicationDataPath put the old value back in a finally
 * block, because other tests read the same settings.
 */
using System;
using System.IO;
using _fenmeVik_Configuration;
using _lorlaLor;
using _lorlaLor.ProjFile;
using Xunit;

namespace ePhotoMaker.Tests
{
    /// <summary>
    /// INI settings, the configuration the window config reads, the logs and the holders.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Each call makes a folder with a unique name under the temp path, so tests never share
        /// files.
        /// </summary>
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void IniGivesEmptyForAMissingKey()
        {
            // The file is not created first. The first read checks a missing file, and the second
            // checks a file that has the section but not the key.
            string file = NewFolder() + @"\info.ini";
            Assert.Equal("", INI.ReadValue("Config", "MarketCode", file));
            INI.WriteValue("Config", "BusinessType", "1", file);
            Assert.Equal("", INI.ReadValue("Config", "MarketCode", file));
        }

        [Fact]
        public void WindowConfigReadsTheProgramsInfoIni()
        {
            string start = Default.ApplicationStartPath;
            try
            {
                // InitConfig reads info.ini from the start path, so the path has to change before
                // the write and before the call.
                Default.ApplicationStartPath = NewFolder();
                INI.WriteValue("Config", "MarketCode", "M01", Default.ApplicationStartPath + @"\info.ini");
                ConfigSQL.InitConfig();
                Assert.Equal("M01", Default.MarketCode);
                // No BusinessType was written, so the test expects an empty business type string
                // and a window config that needs registration.
                Assert.Equal("", BaisinessType.VinciBusinessTypeStr);
                Assert.True(WindowConfig.CreateWindowConfig().NeedReg());
            }
            finally
            {
                Default.ApplicationStartPath = start;
                // Reloading after the path is restored brings the configuration back to the
                // program's own info.ini for later tests.
                ConfigSQL.InitConfig();
            }
        }

        [Fact]
        public void LogsGoToTheLogFolder()
        {
            string data = Default.ApplicationDataPath;
            try
            {
                Default.ApplicationDataPath = NewFolder();
                FileIO.WriteLine("line one");
                Default.SaveProjectLog("project line");
                TraceHelper.WriteTraceLog("trace line");
                string log = Path.Combine(Default.ApplicationDataPath, "Log");
                // The main log must end with the line and a newline, while the project and trace
                // logs are only checked to contain their text.
                Assert.EndsWith("line one" + Environment.NewLine, File.ReadAllText(Path.Combine(log, "ePhotoMaker.log")));
                Assert.Contains("project line", File.ReadAllText(Path.Combine(log, "project.log")));
                Assert.Contains("trace line", File.ReadAllText(Path.Combine(log, "trace.log")));
            }
            finally
            {
                Default.ApplicationDataPath = data;
            }
        }

        [Fact]
        public void StartMakesTheProjectFoldersReady()
        {
            string data = Default.ApplicationDataPath;
            try
            {
                Default.ApplicationDataPath = NewFolder();
                // Ui.Run builds the window on an STA thread. Creating and disposing the window is
                // expected to create the pages, source-image and thumbnail folders under the new
                // data path.
                Ui.Run(() => new MainWindow().Dispose());
                Assert.True(Directory.Exists(AppInfo.AppPath_pages));
                Assert.True(Directory.Exists(AppInfo.AppPath_soucreImages));
                Assert.True(Directory.Exists(AppInfo.AppPath_ThumbImages));
            }
            finally
            {
                Default.ApplicationDataPath = data;
            }
        }

        [Fact]
        public void ProjectExistsOnlyWithItsFile()
        {
            // A new project with no file name does not exist. Setting a name is not enough either;
            // only writing the file makes Exist true.
            ProjectObject project = new ProjectObject();
            Assert.False(project.Exist());
            project.ProjectFullName = Path.Combine(NewFolder(), "album.xml");
            Assert.False(project.Exist());
            File.WriteAllText(project.ProjectFullName, "<album/>");
            Assert.True(project.Exist());
        }
    }
}
