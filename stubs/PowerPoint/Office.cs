/*
 * Stand-in for the Office interop assembly (office.dll): only the names the program uses.
 */
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}
