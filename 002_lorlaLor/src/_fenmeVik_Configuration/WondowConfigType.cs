/*
 * The window controls the main window offers.
 */
namespace _fenmeVik_Configuration
{
    public enum WondowConfigType
    {
        Min,
        Max,
        Close
    }
}
