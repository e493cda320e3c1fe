/*
 * Registration data: the registry values the program keeps, their encoding, the code check, the
 * trial length and the parameter rows a registration code carries.
 * The values live under HKEY_CURRENT_USER\Software\ePhotoMaker, one per key number, Base64 over
 * UTF-8. A decoded code reads: user name (6) + date code (4) + check (8); a business code adds the
 * machine's user name (6) and then its parameter XML. The check is the first 8 hex digits of the
 * SHA-256 of what it covers.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Microsoft.Win32;

namespace _lorlaLor
{
    public class CheckData
    {
        private const string RegistryPath = @"Software\ePhotoMaker";

        public static string ReadRestry(int key)
        {
            using (RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                return reg == null ? "" : Convert.ToString(reg.GetValue(key.ToString(), ""));
            }
        }

        public static void WriteRestry(int key, string value)
        {
            using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                reg.SetValue(key.ToString(), value);
            }
        }

        /// <summary>
        /// 不是Base64的数据解出空串
        /// </summary>
        public static string DecodingData(string data)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(data.Trim()));
            }
            catch (FormatException)
            {
                return "";
            }
        }

        public static string EncodingData(string data)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// 0: the check holds and the code names this machine; 1: the check holds for another
        /// machine's name; -1: a wrong code.
        /// </summary>
        public static int GetRegcode(string code, string saved)
        {
            if (code.Length < 18 || Sign(code.Substring(0, 10)) != code.Substring(10, 8).ToUpper())
            {
                return -1;
            }
            return code.Substring(0, 6) == UserName() ? 0 : 1;
        }

        /// <summary>
        /// A business code, taken only while the business type is on; the check covers the first
        /// part and the machine's user name at 18.
        /// </summary>
        public static int GetRegcode(string code, bool business)
        {
            if (!business || code.Length < 24 || Sign(code.Substring(0, 10) + code.Substring(18, 6)) != code.Substring(10, 8).ToUpper())
            {
                return -1;
            }
            return code.Substring(18, 6) == UserName() ? 0 : 1;
        }

        private static string Sign(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text)), 0, 4).Replace("-", "");
            }
        }

        private static string UserName()
        {
            return new FlyReg().getusername();
        }

        public static bool BuildDataFromData(ref XmlDocument doc, string data)
        {
            try
            {
                doc.LoadXml(data);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// 注册码参数行: the param elements of the code's XML
        /// </summary>
        public static DataRowCollection GetVinciParam(DataSet ds)
        {
            return ds.Tables["param"].Rows;
        }

        public static bool IsReg(int key)
        {
            string code = "";
            return IsReg(key, ref code);
        }

        /// <summary>
        /// Registered: the date under key is set and the registration data names this machine.
        /// </summary>
        public static bool IsReg(int key, ref string code)
        {
            bool dated = DecodingData(ReadRestry(key)).Length == 8;
            return IsReg(ReadRestry(TrialVersion()), ref code) && dated;
        }

        public static bool IsReg(string data, ref string code)
        {
            code = DecodingData(data);
            return code.Length >= 10 && code.Substring(0, 6) == UserName();
        }

        /// <summary>
        /// 试用天数, also the key of the registration data
        /// </summary>
        public static int TrialVersion()
        {
            return 30;
        }

        /// <summary>
        /// The key of the creation (or registration) date, yyyyMMdd
        /// </summary>
        public static int VinciSysDate()
        {
            return 1;
        }
    }
}
