/*
 * Writes the program's trace log.
 */
namespace _lorlaLor
{
    public class TraceHelper
    {
        public static void WriteTraceLog(string message)
        {
            throw new System.NotImplementedException();
        }
    }
}
