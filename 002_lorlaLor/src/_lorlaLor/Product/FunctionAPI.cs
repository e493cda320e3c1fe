/*
 * Process and window helpers for the export work.
 */
using System;

namespace _lorlaLor.Product
{
    public class FunctionAPI
    {
        public static int GetWindowThreadProcessId(IntPtr hwnd, out int processId)
        {
            throw new NotImplementedException();
        }

        public static bool IsProcessOpen(string processName)
        {
            throw new NotImplementedException();
        }

        public static void NotifyExeExit(string moduleName)
        {
            throw new NotImplementedException();
        }
    }
}
