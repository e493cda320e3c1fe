/*
 * The local user's parameters for building packages and template sets.
 */
using System;

namespace _lorlaLor.Handle
{
    public class LocalParameter
    {
        public static LocalUser user;
        public static string ani;
        public static string yoursName;
        public static string CurTemplateSetGuid;
        public static bool IsVip;

        public static bool FetchParameterInfo()
        {
            throw new NotImplementedException();
        }
    }
}
