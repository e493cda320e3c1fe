/*
 * Reads and writes key-value settings in Windows INI files through the kernel32 private-profile
 * functions, with info.ini beside the executable as the default file. WriteValue and ReadValue
 * each have an overload that takes an explicit file path; the shorter overloads take no path, so
 * configFile is the only file the class names itself. ReadValue gives "" for a missing key.
 * Under Mono the program's config (App.config) maps the kernel32 functions to stubs/Ini.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ePhotoMaker
{
    public static class INI
    {
        /// <summary>
        /// Built once from the startup folder plus a backslash, so a startup folder of C:\App gives
        /// C:\App\info.ini.
        /// </summary>
        private static string configFile = Application.StartupPath + "\\info.ini";

        /// <summary>
        /// Returns defValue when the section or key is absent.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileInt(string section, string key, int defValue, string filePath);

        /// <summary>
        /// Copies at most size characters, counting the terminating null, into val, and copies
        /// defValue when the key is missing; val needs at least that capacity.
        /// </summary>
        [DllImport("kernel32")]
        private static extern bool GetPrivateProfileString(string section, string key, string defValue, StringBuilder val, int size, string filePath);
        
        /// <summary>
        /// Creates the file, section or key when absent; a null key removes the whole section, and
        /// a null val removes just that key.
        /// </summary>
        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern bool GetPrivateProfileSection(string lpAppName, string lpszReturnBuffer, int nSize, string lpFileName);

        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileSection(string section, string key, string val);

        /**//// <summary>
        /// 写INI文件
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public static void WriteValue(string Section, string Key, string Value)
        {
            WriteValue(Section, Key, Value, configFile);
        }

        /**//// <summary>
        /// 读取INI文件指定
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key">键</param>
        /// <returns>返回值</returns>
        public static string ReadValue(string Section, string Key)
        {
            return ReadValue(Section, Key, configFile);
        }

        /**//// <summary>
        /// 写INI文件
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public static void WriteValue(string Section, string Key, string Value, string FilePath)
        {
            WritePrivateProfileString(Section, Key, Value, FilePath);
        }

        /**//// <summary>
        /// 读取INI文件指定
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key">键</param>
        /// <returns>返回值</returns>
        public static string ReadValue(string Section, string Key, string FilePath)
        {
            StringBuilder temp = new StringBuilder(1024);
            GetPrivateProfileString(Section, Key, "", temp, temp.Capacity, FilePath);
            return temp.ToString();
        }
    }
}
