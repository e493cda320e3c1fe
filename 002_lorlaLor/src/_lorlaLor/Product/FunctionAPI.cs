/*
 * Process and window helpers for the export work, on managed calls that run everywhere: a window
 * handle is looked up among the main windows of the running processes.
 */
using System;
using System.Diagnostics;

namespace _lorlaLor.Product
{
    public class FunctionAPI
    {
        /// <summary>
        /// 取得窗口所属的进程和线程，找不到时返回0
        /// </summary>
        public static int GetWindowThreadProcessId(IntPtr hwnd, out int processId)
        {
            processId = 0;
            if (hwnd == IntPtr.Zero)
                return 0;
            foreach (Process process in Process.GetProcesses())
            {
                if (process.MainWindowHandle == hwnd)
                {
                    processId = process.Id;
                    return process.Threads[0].Id;
                }
            }
            return 0;
        }

        public static bool IsProcessOpen(string processName)
        {
            return Process.GetProcessesByName(processName).Length > 0;
        }

        /// <summary>
        /// 程序退出后释放其留下的对象，并写入跟踪日志
        /// </summary>
        public static void NotifyExeExit(string moduleName)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            TraceHelper.WriteTraceLog(moduleName + " exit");
        }
    }
}
