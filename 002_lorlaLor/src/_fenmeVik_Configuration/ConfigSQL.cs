/*
 * Reads the program's configuration when the window configuration is made: info.ini in the
 * program's folder, section [Config], keys MarketCode and BusinessType.
 */
using _lorlaLor;
using ePhotoMaker;

namespace _fenmeVik_Configuration
{
    public class ConfigSQL
    {
        public static void InitConfig()
        {
            string file = Default.ApplicationStartPath + @"\info.ini";
            Default.MarketCode = INI.ReadValue("Config", "MarketCode", file);
            BaisinessType.VinciBusinessTypeStr = INI.ReadValue("Config", "BusinessType", file);
        }
    }
}
