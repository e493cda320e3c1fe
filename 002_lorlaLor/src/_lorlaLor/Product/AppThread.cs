/*
 * Thread helpers for the export work.
 */
namespace _lorlaLor.Product
{
    public class AppThread
    {
        public static void Delaytime(int milliseconds)
        {
            throw new System.NotImplementedException();
        }
    }
}
