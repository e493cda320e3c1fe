/*
 * The style of the main window's "new" button.
 */
namespace _fenmeVik_Configuration
{
    public enum NewButtonConfigType
    {
        Type1,
        Type2
    }
}
