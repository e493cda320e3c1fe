/*
 * The album options: page and photo limits, feedback contacts, product code and type, the user's
 * folders and the application state.
 */
using System;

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
        public static string Product_Code;
        public static _lorlaLor.Product.Product_Type Product_Type;

        public static _lorlaLor.Product.Application_State GetAppState()
        {
            throw new NotImplementedException();
        }

        public static string GetPostCode()
        {
            throw new NotImplementedException();
        }

        public static void ReadRegistCode()
        {
            throw new NotImplementedException();
        }

        public static string[] URLAndSign(string url)
        {
            throw new NotImplementedException();
        }

        public static string UserDefaultDirectory(string systemDirectory)
        {
            throw new NotImplementedException();
        }

        public static string UserTempDirectory(string systemDirectory)
        {
            throw new NotImplementedException();
        }
    }
}
