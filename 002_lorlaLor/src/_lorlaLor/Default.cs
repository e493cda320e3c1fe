/*
 * Application-wide settings: the program's folders, its market code (from info.ini, see
 * ConfigSQL), the PowerPoint program name, the network state and the logs under Log\.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace _lorlaLor
{
    public class Default
    {
        public static bool b_TakeAdvantage = true;
        public static string ApplicationStartPath = Application.StartupPath;
        public static string ApplicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ePhotoMaker";
        public static string UserConfigDirectory = ApplicationDataPath + @"\Config";
        /// <summary>
        /// The user's profile folder, which FlyBookOptions finds the user's folders under
        /// </summary>
        public static string Systemdirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        public static string HelpFileName = "help";
        public static string MarketCode = "";
        public static string PPTExeName = "POWERPNT";

        /// <summary>
        /// Whether a network connection is up; asks only this machine
        /// </summary>
        public static bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// 写入工程日志：Log\project.log，在程序数据目录下
        /// </summary>
        public static void SaveProjectLog(string message)
        {
            WriteLog("project.log", message);
        }

        internal static void WriteLog(string fileName, string message)
        {
            string dir = ApplicationDataPath + @"\Log";
            Directory.CreateDirectory(dir);
            File.AppendAllText(dir + @"\" + fileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
