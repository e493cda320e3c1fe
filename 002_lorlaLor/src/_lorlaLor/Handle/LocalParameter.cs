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
        /// <summary>
        /// The name a package is built under; set by the one who builds it.
        /// </summary>
        public static string yoursName;
        public static string CurTemplateSetGuid;
        public static bool IsVip;

        /// <summary>
        /// Fetches them from this machine's registration: the user's name (FlyReg.getusername)
        /// names packages and marks the user's records, the machine code is the ani of the sets
        /// the user makes, a registered user is a VIP, and each fetch starts a new set guid.
        /// </summary>
        public static bool FetchParameterInfo()
        {
            FlyReg reg = new FlyReg();
            user = new LocalUser();
            user.UserName = reg.getusername();
            user.UserId = user.UserName;
            ani = new UserInfo().GetEncrypMac();
            IsVip = reg.IsReg();
            CurTemplateSetGuid = Guid.NewGuid().ToString();
            return user.UserName.Length > 0;
        }
    }
}
