/*
 * Starts an external program and ends it again from inside a panel. RunApp reads an XML string
 * whose root holds ExeName and PPt_Template, then starts that executable with no window and no
 * shell, passing the whole root element as its argument. If the XML has no root, the panel shows a
 * placeholder image instead. When the panel is hidden or its handle is destroyed, it finds a
 * window titled with exeName and posts message 0x12 to it. Dispose kills the process that RunApp
 * started, so the call order is RunApp first and Dispose last.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using _lorlaLor.Builder;
using System.Diagnostics;
using System.Management;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
namespace _lorlaLor.Product
{
    [ToolboxBitmap(typeof(ApplicationControl), "AppControl.bmp")]
    public class HelpAppcontrol : Panel
    {
        #region 對應於SETWINDOWPOS 的SWP_use的參數
        private const int SWP_NOOWNERZORDER = 0x0200;
        private const int SWP_NOREDRAW = 0x0008;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_SHOWWINDOW = 0x0040;
        private const int SWP_SHOWFRAME = 0x0040;
        private const int SWP_FRAMECHANGED = 0x00000020;
        private const int SWP_NOACTIVATE = 0x0010;
        private const int SWP_ASYNCWINDOWPOS = 0x00004000;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOSIZE = 0x0001;
        #endregion

        #region [API] for get the parent & child app window
        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId", SetLastError = true,
     CharSet = CharSet.Unicode, ExactSpelling = true,
     CallingConvention = CallingConvention.StdCall)]
        private static extern long GWL_GetWindowThreadProcessId(long hWnd, long lpdwProcessId);
        [DllImport("user32.dll", SetLastError = true, EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", SetLastError = true, EntryPoint = "SetParent")]
        private static extern long SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [DllImport("user32.dll", SetLastError = true, EntryPoint = "GetWindowLongA")]
        private static extern long GetWindowLong(IntPtr hwnd, int nIndex);
        [DllImport("user32.dll", SetLastError = true, EntryPoint = "SetWindowLongA")]
        private static extern long SetWindowLong(IntPtr hwnd, int nIndex, long dwNewLong);
        [DllImport("user32.dll", SetLastError = true, EntryPoint = "SetWindowPos")]
        private static extern long SetWindowPos(IntPtr hwnd, long hWndInsertAfter, long x, long y, long cx, long cy, long wFlags);
        [DllImport("user32.dll", SetLastError = true, EntryPoint = "MoveWindow")]
        private static extern bool MoveWindow(IntPtr hwnd, int x, int y, int cx, int cy, bool repaint);
        [DllImport("user32.dll", SetLastError = true, EntryPoint = "PostMessageA")]
        private static extern bool PostMessage(IntPtr hwnd, uint wMsg, IntPtr wParam, IntPtr lParam);
        bool bLoading = true;

        #endregion


        #region 窗口樣式常量
        private const int SWP_Foreground = -16;
        //Windows Style Option ///////////////////////////////////////////////////////
        private const int WS_VISIBLE = 0x10000000;
        private const int WM_CLOSE = 0x0010;
        private const int WS_CHILD = 0x40000000; //創建一個子窗口
        #endregion

        /// <summary>
        /// Filled by RunApp from Parent.Handle, so the control must already sit in a parent before
        /// RunApp is called.
        /// </summary>
        private IntPtr parentHandle;
        private string exeName;
        private string pptTemplate;
        private PowerPoint.Application pptApp;
        private PowerPoint.PpEntryEffect[] entryEffects;
        /// <summary>
        /// The fixed seed 10 gives the same sequence of values on every run.
        /// </summary>
        private static Random random = new Random(10);
        /// <summary>
        /// Set only by RunApp when the XML has a root element; Dispose reads it to end the child
        /// process.
        /// </summary>
        private Process appProcess;

        [Category("Data")]
        [Description("Name of the executable to launch")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ExeName
        {
            get { return exeName; }
            set { exeName = value; }
        }

        public string PPt_Template
        {
            get { return pptTemplate; }
            set { pptTemplate = value; }
        }

        public HelpAppcontrol()
        {
            this.MinimumSize = new Size(512, 512);//最小化的時候程序也要能正常運行
            this.BackColor = SystemColors.AppWorkspace;
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }
        /// <summary>
        /// 啟動EXE應用程序
        /// </summary>
        /// <param name="processinfo">應用程序名稱___傳給EXE的參數</param>
        public void RunApp(string processinfo)
        {
            // Reading Parent.Handle forces the parent's window handle to be created, and it throws
            // when the control has no parent.
            parentHandle = Parent.Handle;
            this.Dock = DockStyle.Fill;
            XmlDocument doc = new XmlDocument();
            // Read as a fragment, text with no element (empty, or only a declaration or comments)
            // loads with no root and the placeholder branch runs; malformed text still throws.
            doc.Load(XmlReader.Create(new System.IO.StringReader(processinfo), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }));
            if (doc.DocumentElement != null)
            {
                // The expected shape is basenode/ExeName and basenode/PPt_Template; if either node
                // is missing, SelectSingleNode gives null and InnerText throws.
                ExeName = doc.SelectSingleNode("basenode/ExeName").InnerText;
                PPt_Template = doc.SelectSingleNode("basenode/PPt_Template").InnerText;
                appProcess=new System.Diagnostics.Process();
                appProcess.StartInfo.FileName = ExeName;
                //啟動程序 傳參數 
                appProcess.StartInfo.Arguments = doc.DocumentElement.OuterXml;
                appProcess.StartInfo.CreateNoWindow = true;
                // With UseShellExecute false, FileName must name an executable rather than a
                // document, and CreateNoWindow then takes effect.
                appProcess.StartInfo.UseShellExecute = false;
                appProcess.Start();
            }
            else
            {//無實際的產品EXE
                // The fallback is a panel that fills the control and shows the notexist resource
                // image.
                Panel placeholder = new Panel();
                placeholder.Dock = DockStyle.Fill;
                placeholder.BackgroundImage = global::_lorlaLor.Properties.Resources.notexist;
                this.Controls.Add(placeholder);
                this.PerformLayout();
            }
        }
        /// <summary>
        /// 關閉子視窗句柄
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible == false)
            {
                try
                {
                    // NewHwnd is looked up by window title equal to exeName, and thisHwnd by the
                    // window class "PPlorlaLor"; the message is posted only when both windows
                    // exist and the two handles differ, since a zero handle would post it to this
                    // thread.
                    IntPtr NewHwnd = FindWindow(null, exeName);
                    IntPtr thisHwnd = FindWindow("PPlorlaLor", null);
                    if (NewHwnd != thisHwnd && thisHwnd != IntPtr.Zero && NewHwnd != IntPtr.Zero)
                    {
                        // PostMessage returns without waiting for the target; its result is
                        // ignored, and any exception is swallowed by the empty catch.
                        PostMessage(NewHwnd, 0x12, IntPtr.Zero, IntPtr.Zero);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Sends the same notification as OnVisibleChanged, so the child is told even when the
        /// handle is destroyed while the panel is still visible.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                IntPtr NewHwnd = FindWindow(null, exeName);
                IntPtr thisHwnd = FindWindow("PPlorlaLor", null);
                if (NewHwnd != thisHwnd && thisHwnd != IntPtr.Zero && NewHwnd != IntPtr.Zero)
                {
                    PostMessage(NewHwnd, 0x12, IntPtr.Zero, IntPtr.Zero);
                }
            }
            catch
            {
            }
        }
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
        }
        /// <summary>
        /// 結束子程序
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Kill throws when the process has already exited; the empty catch lets base.Dispose
            // still run, and appProcess keeps its reference, so a second Dispose simply tries
            // again.
            try
            {
                if (appProcess != null)
                    appProcess.Kill();
            }
            catch
            {
            }
            base.Dispose(disposing);
        }
    }
}
