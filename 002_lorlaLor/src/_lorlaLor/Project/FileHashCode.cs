/*
 * Computes the hash codes by which the project's photo files are told apart.
 */
namespace _lorlaLor.Project
{
    public class FileHashCode
    {
    }
}
