/*
 * The business type under which the program is registered.
 */
namespace _lorlaLor
{
    public class BaisinessType
    {
        public static string VinciBusinessTypeStr
        {
            get { throw new System.NotImplementedException(); }
        }
    }
}
