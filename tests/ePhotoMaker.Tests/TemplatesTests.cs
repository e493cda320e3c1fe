/*
 * Tests the templates list, the template menu, the special rows and DbTool against one local set
 * named Spring that holds three templates. xUnit creates a new instance for each test, so the
 * constructor runs every time. It points the data path at a new folder, adds the set, and writes
 * t0 to t2 as 8 by 6 images with matching XML files. It then inserts their template rows with
 * sequences 0 to 2 and adds specials for Wedding and Baby. The tests read these rows through
 * MainWindow using the Ui reflection helpers, and through SpecialManager, DbTool and
 * TemplateManager.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using _fenmeVikDB.DAL;
using _fenmeVikDB.DBUtility;
using TBLSPECIAL = _fenmeVikDB.Model.TBLSPECIAL;
using TBLELEMENT = _fenmeVikDB.Model.TBLELEMENT;
using TBLTEMPLATE_SET = _fenmeVikDB.Model.TBLTEMPLATE_SET;
using _lorlaLor;
using _lorlaLor.Project;
using Xunit;

namespace ePhotoMaker.Tests
{
    /// <summary>
    /// The templates list, the specials and DbTool, each on a database the test makes in a fresh
    /// application data folder.
    /// </summary>
    public class TemplatesTests
    {
        /// <summary>
        /// The id is read after Add, as is the I_Template_Set_ID that the template rows use.
        /// </summary>
        private readonly string setId;

        public TemplatesTests()
        {
            Default.ApplicationDataPath = Path.Combine(Path.GetTempPath(), "templates-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TemplatePathAgent.TemplateDirectory);
            TBLTEMPLATE_SET set = new TBLTEMPLATE_SET { category = "Wedding" };
            set.SetName("Spring");
            new TBLTEMPLATE_SET_BLL().Add(set);
            setId = set.GetTemplateSetId();
            for (int i = 0; i < 3; i++)
            {
                string image = "t" + i + ".png";
                new Bitmap(8, 6).Save(TemplatePathAgent.GetImageStr(image));
                // The XML text carries the index, so DbTool.GetTemplateText can be checked against
                // a known template.
                File.WriteAllText(TemplatePathAgent.GetImageStr("t" + i + ".xml"), "<template n=\"" + i + "\"/>");
                DbHelperOleDb.Insert("TBLTEMPLATE", new TemplateData { I_Template_Set_ID = set.I_Template_Set_ID, I_Sequence = i, I_Template_Image = image, I_Template_File_Name = "t" + i + ".xml" });
            }
            // I_SPROPERTY 1 and 2 put the categories under different properties; the menu test
            // expects only Wedding.
            DbHelperOleDb.Insert("TBLSPECIAL", new TBLSPECIAL { SP_CONTENT = "Wedding", I_SPROPERTY = "1" });
            DbHelperOleDb.Insert("TBLSPECIAL", new TBLSPECIAL { SP_CONTENT = "Baby", I_SPROPERTY = "2" });
        }

        [Fact]
        public void ShowTemplatesListsTheSetsTemplatesWithTheirImages()
        {
            Ui.Run(() =>
            {
                MainWindow window = new MainWindow();
                // ShowTemplates is non-public, so Ui.Call runs it with the set id.
                Ui.Call(window, "ShowTemplates", setId);
                ListView list = Ui.Field<ListView>(window, "templatesList");
                Assert.Equal(3, list.Items.Count);
                TemplateData first = (TemplateData)list.Items[0].Tag;
                // Tag holds the TemplateData, whose path is the full image path built from the
                // file name.
                Assert.Equal(TemplatePathAgent.GetImageStr("t0.png"), first.Str_Template_Path);
                Assert.True(list.SmallImageList.Images.ContainsKey(list.Items[2].ImageKey));
                Assert.Equal("Spring", Ui.Field<TemplateManager>(window, "templateManager").TempLateSet_Name);
                window.Dispose();
            });
        }

        [Fact]
        public void TemplateMenuListsTheCategoriesOfItsPropertyAndTheirSets()
        {
            DbHelperOleDb.Insert("TBLSPECIAL", new TBLSPECIAL { name = "CustomSource", value = "a.xml;;b.xml" });
            // The empty entry between the two semicolons is dropped.
            Assert.Equal(new[] { "a.xml", "b.xml" }, new SpecialManager().GetCompleteCustomSource());
            Ui.Run(() =>
            {
                MainWindow window = new MainWindow();
                // Opening the menu builds the category items. Clicking the first set under Wedding
                // shows its three templates.
                Ui.Call(window, "templateMenu_DropDownOpening", null, EventArgs.Empty);
                ToolStripMenuItem categories = Ui.Field<ToolStripMenuItem>(window, "categoriesMenu");
                ToolStripMenuItem wedding = (ToolStripMenuItem)Assert.Single(categories.DropDownItems);
                Assert.Equal("Wedding", wedding.Text);
                wedding.DropDownItems[0].PerformClick();
                Assert.Equal(3, Ui.Field<ListView>(window, "templatesList").Items.Count);
                window.Dispose();
            });
        }

        [Fact]
        public void CustomSourceIsNullWithoutItsRow()
        {
            // The constructor adds no CustomSource row, so the result is null rather than an empty
            // array.
            Assert.Null(new SpecialManager().GetCompleteCustomSource());
        }

        [Fact]
        public void DbToolReadsTemplatesAndElementsAndFitsSizes()
        {
            DbTool.SetTemplatePath(TemplatePathAgent.TemplateDirectory);
            // Id 2 maps to the second inserted row, t1, so its XML with n="1" is returned.
            Assert.Equal("<template n=\"1\"/>", DbTool.GetTemplateText("2"));
            string image = TemplatePathAgent.GetImageStr("t1.png");
            DbHelperOleDb.Insert("TBLELEMENT", new TBLELEMENT { ElementID = "e1", OwnerNativePath = image, ElementType = "image" });
            // Passing true loads the element's image, which the next assertion checks is 8 pixels
            // wide from t1.png.
            ElementItem item = DbTool.GetElementItemByID("e1", true);
            Assert.Equal("image", item.ElementType);
            Assert.Equal(8, item.ElementImage.Width);
            Assert.Null(DbTool.GetElementItemByID("none"));
            // The same 200 by 100 size fitted into 400 by 400 gives 100 by 100 from CalFitSize and
            // 200 by 200 from CalFitSize2.
            Assert.Equal(new Size(100, 100), DbTool.CalFitSize(200, 100, 400, 400));
            Assert.Equal(new Size(200, 200), DbTool.CalFitSize2(200, 100, 400, 400));
            Assert.True(DbTool.IsNumeric("12.5"));
            Assert.False(DbTool.IsNumeric("12a"));
        }

        [Fact]
        public void GetListByKeyClampsAPageBeyondTheLastToTheLast()
        {
            TemplateManager manager = new TemplateManager();
            // With a null key and three templates at two per page, page 4 is past the end; the
            // test expects Count 2.
            manager.GetListByKey(null, 4, 2, false);
            Assert.Equal(2, manager.Count);
        }

        [Fact]
        public void AllTemplatesPhotoCountCountsTheKeyOrFallsBackToAll()
        {
            TemplateManager manager = new TemplateManager();
            manager.GetListByKey(" I_Sequence < 2 ", 1, 100, false);
            // AllTemplatesPhotoCount counts the rows that match the last key, which is 2 for
            // sequences 0 and 1. After a key naming an unknown column throws, it falls back to all
            // 3.
            Assert.Equal(2, manager.AllTemplatesPhotoCount());
            Assert.ThrowsAny<Exception>(() => manager.GetListByKey(" NoSuchColumn = 1 ", 1, 100, false));
            Assert.Equal(3, manager.AllTemplatesPhotoCount());
        }
    }
}
