/*
 * The engine that makes a project's pages.
 */
namespace _lorlaLor.Handle
{
    public class PhotoMakeEngine
    {
    }
}
