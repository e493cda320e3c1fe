/*
 * The page editor area of the main window: the tools menu opens the editor preview window
 * (FormTest) and the editor test window (FormTest2).
 */
using System;
using System.Windows.Forms;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        partial void InitializeEditor()
        {
            this.toolsMenu.DropDownItems.Add("编辑器预览(&P)", null, delegate { new FormTest().Show(this); });
            this.toolsMenu.DropDownItems.Add("编辑器测试(&T)", null, delegate { new FormTest2().Show(this); });
        }
    }
}
