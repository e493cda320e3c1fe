/*
 * A Panel that hosts another program's main window inside itself and builds PowerPoint
 * presentations from a template through COM interop. RunApp starts the process, reparents its main
 * window into the panel with user32 calls, and sets child styles. The resize and visibility
 * overrides then keep that window sized for the product type and application state, and handle
 * destruction posts it WM_CLOSE. CreatePPt detaches any hosted window, opens the template in a
 * PowerPoint instance, fills it through CreatePptFromTemplate, saves it, and quits the instance.
 * Several steps only run when Default.b_TakeAdvantage is set.
 */
namespace _lorlaLor.Product
{
    using _lorlaLor;
    using _lorlaLor.Project;
    using ePhotoMaker;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.PowerPoint;
    using PowerPoint = Microsoft.Office.Interop.PowerPoint;
    using Office = Microsoft.Office.Core;

    [ToolboxBitmap(typeof(ApplicationControl), "AppControl.bmp")]
    public class ApplicationControl : Panel
    {
        /// <summary>
        /// Win32 SetWindowPos flags; OnResize and OnVisibleChanged combine them with bitwise or.
        /// </summary>
        private const int SWP_NOOWNERZORDER = 512;
        private const int SWP_NOREDRAW = 8;
        private const int SWP_NOZORDER = 4;
        private const int SWP_SHOWWINDOW = 64;
        private const int SWP_SHOW_FLAG = 64;
        private const int SWP_FRAMECHANGED = 32;
        private const int SWP_NOACTIVATE = 16;
        private const int SWP_ASYNCWINDOWPOS = 16384;
        private const int SWP_NOMOVE = 2;
        private const int SWP_NOSIZE = 1;
        /// <summary>
        /// Index for reading and writing the window style, used with the style bits that make the
        /// hosted window a visible child.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_VISIBLE = 268435456;
        /// <summary>
        /// Message posted to close the hosted window when the panel's handle goes away.
        /// </summary>
        private const int WM_CLOSE = 16;
        private const int WS_CHILD = 1073741824;
        /// <summary>
        /// Set by a successful RunApp and cleared by handle destruction or OnCreateControl.
        /// OnResize moves the hosted window only while it is set.
        /// </summary>
        private bool bAppRunning;
        /// <summary>
        /// Hosted window handle; it is IntPtr.Zero when nothing is hosted or after CreatePPt
        /// detaches it.
        /// </summary>
        private IntPtr AppWnd;
        private string MyExeName;
        private string MyStatus;
        /// <summary>
        /// PowerPoint instance, created on demand by CreatePPt and quit after a successful save or
        /// in Dispose.
        /// </summary>
        private PowerPoint.Application ptApp;
        /// <summary>
        /// Holds every PpEntryEffect value; only its length is used, as the item count reported to
        /// progress.
        /// </summary>
        private PpEntryEffect[] peConverese;
        private static Random random = new Random(10);
        /// <summary>
        /// Started by RunApp; its start time lets CreatePPt wait for a process launched under half
        /// a minute ago.
        /// </summary>
        private Process appProcess;

        /// <summary>
        /// The exe name and template name are set only under b_TakeAdvantage; otherwise they stay
        /// null until assigned.
        /// </summary>
        public ApplicationControl()
        {
            if (Default.b_TakeAdvantage)
            {
                this.MyExeName = Default.PPTExeName;
                this.PPt_Template = "AirPhoto_template";
            }
        }

        [DllImport("user32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Unicode, EntryPoint="GetWindowThreadProcessId", ExactSpelling=true, SetLastError=true)]
        private static extern long ApiGetWindowThreadProcessId(long hWnd, long lpdwProcessId);
        [DllImport("user32.dll", EntryPoint="FindWindow", SetLastError=true)]
        private static extern IntPtr ApiindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", EntryPoint="SetParent", SetLastError=true)]
        private static extern long ApiSetParent(IntPtr ChildWindow, IntPtr NewParent);
        [DllImport("user32.dll", EntryPoint="GetWindowLongA", SetLastError=true)]
        private static extern int ApiGetWindowLong(IntPtr hwnd, int nIndex);
        [DllImport("user32.dll", EntryPoint="SetWindowLongA", SetLastError=true)]
        private static extern int ApiSetWindowLong(IntPtr hwnd, int nIndex, int dwNewLong);
        [DllImport("user32.dll", EntryPoint="SetWindowPos", SetLastError=true)]
        private static extern bool ApiSetWindowPos(IntPtr hwnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint Flags);
        [DllImport("user32.dll", EntryPoint="MoveWindow", SetLastError=true)]
        private static extern bool ApiMoveWindow(IntPtr hwnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
        [DllImport("user32.dll", EntryPoint="PostMessageA", SetLastError=true)]
        private static extern bool ApiPostMessage(IntPtr hwnd, uint uMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// WaitForInputIdle lets the process create its main window before the handle is read. A
        /// failed start, or a zero handle, leaves nothing hosted and bAppRunning unchanged.
        /// </summary>
        public void RunApp(string processinfo)
        {
            try
            {
                this.appProcess = Process.Start(processinfo);
                this.appProcess.WaitForInputIdle();
                this.AppWnd = this.appProcess.MainWindowHandle;
            }
            catch (Exception exception)
            {
                Default.SaveProjectLog("RunApp " + exception.Message);
                this.AppWnd = IntPtr.Zero;
            }
            if (this.AppWnd != IntPtr.Zero)
            {
                ApiSetParent(this.AppWnd, base.Handle);
                int style = ApiGetWindowLong(this.AppWnd, GWL_STYLE);
                // Adding WS_CHILD and WS_VISIBLE to the existing style makes the window draw as a
                // visible child of the panel.
                ApiSetWindowLong(this.AppWnd, GWL_STYLE, style | WS_CHILD | WS_VISIBLE);
                ApiMoveWindow(this.AppWnd, 0, 0, base.Width, base.Height, true);
                this.bAppRunning = true;
                this.MyStatus = "Application Running";
            }
        }

        /// <summary>
        /// Does nothing unless b_TakeAdvantage is set. The template folder is the user template
        /// folder, then the user default folder, then the application's template folder. If the
        /// last does not exist, it is created and filled by FlyProject.CopyTemplateFiles before the
        /// same open, build and save steps.
        /// </summary>
        public void CreatePPt(PhotoBookPage[] Page, string outputpath, GetImage GetMyImage, ProductReleaseIndex ReleaseIndexChange)
        {
            if (Default.b_TakeAdvantage)
            {
                IWorkerReport releaseReport = new IWorkerReport();
                releaseReport.OnReleaseIndex += new IWorkerReport.SatteEventHandler(ReleaseIndexChange.SetReleaseIndex);
                if (this.appProcess != null)
                {
                    // A hosted process started under 0.5 minutes ago gets a fixed 10-second wait
                    // before PowerPoint is used.
                    if ((DateTime.Now - this.appProcess.StartTime).TotalMinutes < 0.5)
                    {
                        Thread.Sleep(10000);
                    }
                }
                if (this.AppWnd == IntPtr.Zero)
                {
                    base.Visible = false;
                    base.Visible = true;
                }
                if (this.ptApp == null)
                {
                    this.ptApp = new PowerPoint.Application();
                }
                if (this.AppWnd != IntPtr.Zero)
                {
                    // The hosted window is detached to the desktop and forgotten, so
                    // OnVisibleChanged no longer moves it.
                    ApiSetParent(this.AppWnd, IntPtr.Zero);
                    this.AppWnd = IntPtr.Zero;
                }
                _Presentation newProduct = null;
                string templatePath = FlyBookOptions.UserTempDirectory(Default.Systemdirectory) + @"\AirPhoto\fenmeVik\template\";
                if (!Directory.Exists(templatePath))
                {
                    templatePath = FlyBookOptions.UserDefaultDirectory(Default.Systemdirectory) + @"\AirPhoto\UserSelf\";
                    if (!Directory.Exists(templatePath))
                    {
                        templatePath = Default.ApplicationStartPath + @"\template\";
                    }
                }
                Default.SaveProjectLog("加载模板目录" + templatePath);
                if (Directory.Exists(templatePath))
                {
                    DirectoryInfo folder = new DirectoryInfo(templatePath);
                    if (folder.GetFiles(this.PPt_Template + ".pptx").Length != 0)
                    {
                        try
                        {
                            // Opened not read-only, not as untitled, and without a window. A
                            // failure is only logged and leaves newProduct null for CreatePPT.
                            newProduct = this.ptApp.Presentations.Open(templatePath + this.PPt_Template + ".pptx", Office.MsoTriState.msoFalse, Office.MsoTriState.msoFalse, Office.MsoTriState.msoFalse);
                        }
                        catch (Exception exception)
                        {
                            Default.SaveProjectLog("加载模板报错" + exception.ToString());
                        }
                        // Progress is reported as one item per PpEntryEffect value.
                        this.peConverese = (PpEntryEffect[]) Enum.GetValues(typeof(PpEntryEffect));
                        releaseReport.BeginWork();
                        releaseReport.OnProduceItems = this.peConverese.Length;
                        try
                        {
                            _Presentation presentation = CreatePptFromTemplate.CreatePPT(Page, ref newProduct, GetMyImage);
                            // Both branches save in Open XML presentation format with TrueType
                            // fonts embedded.
                            if (File.Exists(outputpath))
                            {
                                presentation.SaveAs(outputpath, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, Office.MsoTriState.msoTrue);
                            }
                            else
                            {
                                presentation.SaveAs(outputpath, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, Office.MsoTriState.msoTrue);
                            }
                            // Quitting after success means the next call creates a new PowerPoint
                            // instance. After a failure the instance is kept and is quit in
                            // Dispose.
                            if (this.ptApp != null)
                            {
                                this.ptApp.Quit();
                                this.ptApp = null;
                            }
                            releaseReport.EndWork();
                        }
                        catch (Exception exception)
                        {
                            releaseReport.EndWork();
                            Default.SaveProjectLog("制作pptx报错：" + exception.ToString());
                            MessageBox.Show("导出PPT失败");
                        }
                    }
                    else
                    {
                        MessageBoxSmall.Show(templatePath + this.PPt_Template + "模板不存在,请联系客服！！");
                    }
                }
                else
                {
                    // The missing folder is created with a content subfolder and the template
                    // copied in. If the .pptx is still absent, the user is told and no
                    // presentation is built.
                    Directory.CreateDirectory(templatePath);
                    Directory.CreateDirectory(templatePath + @"\content\");
                    FlyProject.CopyTemplateFiles(this.PPt_Template, templatePath);
                    DirectoryInfo folder = new DirectoryInfo(templatePath);
                    if (folder.GetFiles(this.PPt_Template + ".pptx").Length == 0)
                    {
                        if (releaseReport != null)
                        {
                            releaseReport.EndWork();
                        }
                        MessageBoxSmall.Show(templatePath + this.PPt_Template + "模板不存在,请联系客服！！");
                    }
                    else
                    {
                        try
                        {
                            newProduct = this.ptApp.Presentations.Open(templatePath + this.PPt_Template + ".pptx", Office.MsoTriState.msoFalse, Office.MsoTriState.msoFalse, Office.MsoTriState.msoFalse);
                        }
                        catch (Exception exception)
                        {
                            Default.SaveProjectLog("加载模板报错" + exception.ToString());
                        }
                        this.peConverese = (PpEntryEffect[]) Enum.GetValues(typeof(PpEntryEffect));
                        releaseReport.BeginWork();
                        releaseReport.OnProduceItems = this.peConverese.Length;
                        try
                        {
                            _Presentation presentation = CreatePptFromTemplate.CreatePPT(Page, ref newProduct, GetMyImage);
                            if (File.Exists(outputpath))
                            {
                                presentation.SaveAs(outputpath, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, Office.MsoTriState.msoTrue);
                            }
                            else
                            {
                                presentation.SaveAs(outputpath, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, Office.MsoTriState.msoTrue);
                            }
                            if (this.ptApp != null)
                            {
                                this.ptApp.Quit();
                                this.ptApp = null;
                            }
                            releaseReport.EndWork();
                        }
                        catch (Exception exception)
                        {
                            releaseReport.EndWork();
                            Default.SaveProjectLog("制作pptx报错：" + exception.ToString());
                            MessageBox.Show("导出PPT失败");
                        }
                    }
                }
            }
        }

        [Category("Data"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Name of the executable to launch")]
        public string ExeName
        {
            get
            {
                return this.MyExeName;
            }
            set
            {
                this.MyExeName = value;
            }
        }

        public string PPt_Template { get; set; }

        /// <summary>
        /// If the named process is not running, nothing is hosted and the panel is visible, Visible
        /// is toggled so VisibleChanged fires again. bAppRunning is cleared in every case.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (this.MyExeName != null)
            {
                if (((Process.GetProcessesByName(this.MyExeName).Length == 0) && (this.AppWnd == IntPtr.Zero)) && (base.Visible == true))
                {
                    Default.SaveProjectLog("recreate visible true");
                    base.Visible = false;
                    base.Visible = true;
                    Default.SaveProjectLog("recreate createControl okay");
                }
            }
            else
            {
                this.MyStatus = "Exe name not specified...";
            }
            this.bAppRunning = false;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Default.SaveProjectLog("OnHandleDestroyed");
            // Closing is requested with a posted WM_CLOSE, so the panel does not wait for the
            // hosted program to exit.
            if (this.bAppRunning)
            {
                ApiPostMessage(this.AppWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                this.AppWnd = IntPtr.Zero;
                this.bAppRunning = false;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void OnResize(EventArgs e)
        {
            Default.SaveProjectLog("OnResize");
            // The four listed product types keep the hosted window at I_PPTPHOTOHEIGHT, while
            // others fill the panel. The SetWindowPos call with NOMOVE, NOSIZE and FRAMECHANGED
            // only makes the window recompute its frame.
            if (((FlyBookOptions.Product_Type == Product_Type.AirPhoto) || (FlyBookOptions.Product_Type == Product_Type.AirPhotoPHB)) || ((FlyBookOptions.Product_Type == Product_Type.GuangFPhotoPHB) || (FlyBookOptions.Product_Type == Product_Type.GiftPhotoPHB)))
            {
                if (this.bAppRunning)
                {
                    ApiMoveWindow(this.AppWnd, 0, 0, base.Width, ProductParams.I_PPTPHOTOHEIGHT, true);
                    ApiSetWindowPos(this.AppWnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOOWNERZORDER | SWP_FRAMECHANGED | SWP_NOMOVE | SWP_NOSIZE);
                    this.MyStatus = "Already Running ...Resizing";
                }
            }
            else if (this.bAppRunning)
            {
                ApiMoveWindow(this.AppWnd, 0, 0, base.Width, base.Height, true);
                ApiSetWindowPos(this.AppWnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOOWNERZORDER | SWP_FRAMECHANGED | SWP_NOMOVE | SWP_NOSIZE);
                this.MyStatus = "Already Running ...Resizing";
            }
            base.OnResize(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            Default.SaveProjectLog("OnSizeChanged");
            this.MyStatus = "Size Changed";
            base.OnSizeChanged(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            Default.SaveProjectLog("OnVisibleChanged");
            this.MyStatus = "Visible Changed";
            base.OnVisibleChanged(e);
            // Under b_TakeAdvantage, the size follows the application state. The first state
            // tested uses I_PPTHEIGHT minus I_APPADJUSTHEIGHT. The four states in the next test
            // use I_PPTPHOTOHEIGHT and are also posted a message. Any other state fills the panel.
            if (Default.b_TakeAdvantage)
            {
                Application_State appState = FlyBookOptions.GetAppState();
                if (appState == Application_State.双页编辑)
                {
                    if (this.AppWnd != IntPtr.Zero)
                    {
                        ApiSetWindowPos(this.AppWnd, IntPtr.Zero, 0, 0, base.Width, ProductParams.I_PPTHEIGHT - ProductParams.I_APPADJUSTHEIGHT, SWP_SHOWWINDOW | SWP_NOOWNERZORDER | SWP_NOZORDER);
                        ApiMoveWindow(this.AppWnd, 0, 0, base.Width, ProductParams.I_PPTHEIGHT - ProductParams.I_APPADJUSTHEIGHT, true);
                    }
                }
                else if ((appState == Application_State.储存记录) || (appState == Application_State.空) || (appState == Application_State.照片放置) || (appState == Application_State.照片拖动))
                {
                    if (this.AppWnd != IntPtr.Zero)
                    {
                        ApiSetWindowPos(this.AppWnd, IntPtr.Zero, 0, 0, base.Width, ProductParams.I_PPTPHOTOHEIGHT, SWP_SHOWWINDOW | SWP_NOOWNERZORDER | SWP_NOZORDER);
                        ApiMoveWindow(this.AppWnd, 0, 0, base.Width, ProductParams.I_PPTPHOTOHEIGHT, true);
                        ApiPostMessage(this.AppWnd, 0x418, (IntPtr)1, (IntPtr)1);
                    }
                }
                else if (this.AppWnd != IntPtr.Zero)
                {
                    ApiMoveWindow(this.AppWnd, 0, 0, base.Width, base.Height, true);
                }
            }
        }

        /// <summary>
        /// Quits PowerPoint if an instance is still held, ignoring any exception from Quit.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.ptApp != null)
                {
                    try
                    {
                        this.ptApp.Quit();
                    }
                    catch
                    {
                    }
                    this.ptApp = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
