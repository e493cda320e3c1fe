/*
 * Process-wide static document security settings: a user password and an owner password, both
 * starting empty, plus permission flags, all starting false, that any code can read or change.
 */
using DataLoading;
using System.Windows.Forms;

namespace _lorlaLor.Product
{
    public class MySecurity
    {
        public static string UserPassword = "";
        public static string OwnerPassword = "";
        public static bool permitAnnotations = false;
        public static bool permitModifyDocument = false;
        public static bool permitFullQualityPrint = false;
        public static bool permitPrint = false;
        public static bool saveAsDefault = false;
        public static bool permitAssembleDocument = false;
        public static bool permitFormsFill = false;
        public static bool requirePassword = false;
    }
}
