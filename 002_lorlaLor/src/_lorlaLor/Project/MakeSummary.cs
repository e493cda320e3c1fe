/*
 * How the project's page thumbnails are made.
 */
namespace _lorlaLor.Project
{
    public class MakeSummary
    {
        public static int Piang_method;
    }
}
