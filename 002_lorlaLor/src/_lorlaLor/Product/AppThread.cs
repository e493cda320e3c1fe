/*
 * Thread helpers for the export work.
 */
namespace _lorlaLor.Product
{
    public class AppThread
    {
        /// <summary>
        /// 当前线程等待指定的毫秒数
        /// </summary>
        public static void Delaytime(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }
    }
}
