/*
 * Writes the program's trace log: Log\trace.log in the application data folder.
 */
namespace _lorlaLor
{
    public class TraceHelper
    {
        public static void WriteTraceLog(string message)
        {
            Default.WriteLog("trace.log", message);
        }
    }
}
