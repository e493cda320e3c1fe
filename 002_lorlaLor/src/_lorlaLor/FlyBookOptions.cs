/*
 * The album options: page and photo limits, feedback contacts (a registration code's parameter
 * rows set them), the registration code read from the registry, the product type, the user's
 * folders under a profile folder and the application state.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace _lorlaLor
{
    public class FlyBookOptions
    {
        public static int MaxBookPageCount;
        public static int MinBookPageCount;
        public static int MaxTemplatePhotoCount;
        public static int MinTemplatePhotoCount;
        public static string Disclaimer;
        public static string FeedBackAddress;
        public static string FeedBackPostCode;
        public static string FeedBackEmail;
        public static string FeedBackTel;
        public static string FeedBackFax;
        public static string LookForFeed;
        public static string Product_Code = "";
        public static _lorlaLor.Product.Product_Type Product_Type;
        /// <summary>
        /// What the main window is doing now; the part that changes it sets it
        /// </summary>
        public static _lorlaLor.Product.Application_State AppState = _lorlaLor.Product.Application_State.空;

        public static _lorlaLor.Product.Application_State GetAppState()
        {
            return AppState;
        }

        public static string GetPostCode()
        {
            return FeedBackPostCode ?? "";
        }

        /// <summary>
        /// 读取注册码: the registration data as the registry keeps it
        /// </summary>
        public static void ReadRegistCode()
        {
            Product_Code = CheckData.ReadRestry(CheckData.TrialVersion());
        }

        /// <summary>
        /// The url, its sign (MD5, hex) and both as query arguments
        /// </summary>
        public static string[] URLAndSign(string url)
        {
            using (MD5 md5 = MD5.Create())
            {
                string sign = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(url))).Replace("-", "").ToLower();
                return new string[] { url, sign, "&url=" + Uri.EscapeDataString(url) + "&sign=" + sign };
            }
        }

        public static string UserDefaultDirectory(string systemDirectory)
        {
            return systemDirectory + @"\Documents";
        }

        public static string UserTempDirectory(string systemDirectory)
        {
            return systemDirectory + @"\AppData\Local\Temp";
        }
    }
}
