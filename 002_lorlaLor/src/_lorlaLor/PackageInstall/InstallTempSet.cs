/*
 * The template set that an install puts into the database.
 */
namespace _lorlaLor.PackageInstall
{
    public class InstallTempSet
    {
    }
}
