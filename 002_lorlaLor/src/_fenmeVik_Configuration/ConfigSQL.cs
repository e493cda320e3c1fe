/*
 * Reads the program's configuration when the window configuration is made.
 */
namespace _fenmeVik_Configuration
{
    public class ConfigSQL
    {
        public static void InitConfig()
        {
        }
    }
}
