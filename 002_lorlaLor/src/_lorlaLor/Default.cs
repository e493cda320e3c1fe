/*
 * Application-wide settings: the program's folders, its market code, the PowerPoint program name,
 * and the project log.
 */
using System;
using System.Windows.Forms;

namespace _lorlaLor
{
    public class Default
    {
        public static bool b_TakeAdvantage = true;
        public static string ApplicationStartPath = Application.StartupPath;
        public static string ApplicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ePhotoMaker";
        public static string UserConfigDirectory = ApplicationDataPath + @"\Config";
        public static string Systemdirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string HelpFileName = "help";
        public static string MarketCode = "";
        public static string PPTExeName = "POWERPNT";

        public static bool IsNetworkAvailable()
        {
            throw new NotImplementedException();
        }

        public static void SaveProjectLog(string message)
        {
            throw new NotImplementedException();
        }
    }
}
