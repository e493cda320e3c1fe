/*
 * The business type under which the program is registered; ConfigSQL.InitConfig reads it from
 * info.ini ([Config] BusinessType).
 */
namespace _lorlaLor
{
    public class BaisinessType
    {
        public static string VinciBusinessTypeStr { get; set; }
    }
}
