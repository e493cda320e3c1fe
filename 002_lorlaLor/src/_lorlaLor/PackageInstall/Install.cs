/*
 * Installing a template package: the handler that hears how the install goes.
 */
namespace _lorlaLor.PackageInstall
{
    public class Install
    {
        public delegate void InstallEventHandler(string message);
    }
}
