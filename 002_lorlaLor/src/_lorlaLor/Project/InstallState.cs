/*
 * Whether a template set is installed on this machine.
 */
namespace _lorlaLor.Project
{
    public enum InstallState
    {
        NotInstalled,
        Installed
    }
}
