/*
 * The answer given to a message box.
 */
namespace _lorlaLor.Project
{
    public enum MessageResult
    {
        OK,
        Cancel,
        Yes,
        No
    }
}
