/*
 * Tests the template-set listing from end to end. Each test makes a fresh local database through
 * Local, starts a template-set server on a temp folder through Serve, then builds the main window
 * or a TemplateSetManager and checks what it lists. Online rows come from sets.xml and local rows
 * from TBLTEMPLATE_SET. The CustomSource special decides which custom packages and which recent
 * local sets are kept. The assertions fix the order, images, category nodes, search, sort and
 * filtering rules that the listing must follow, and each Serve result is disposed by its using
 * block.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _fenmeVikDB.DBUtility;
using _fenmeVikDB.Model;
using _lorlaLor;
using _lorlaLor.Project;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class TemplateSetsTests
    {
        /// <summary>
        /// A thumbnail name and a set name that the online list is expected to drop; the filtering
        /// test serves one row with each.
        /// </summary>
        private const string ExcludedThumb = "FENMEVIK´Á°ìÔÒ¼É";
        private const string ExcludedName = "5DFLY纪念摇篮";

        /// <summary>
        /// Starts the template-set server at the TemplateSetServer setting's address, on a fresh
        /// folder whose sets.xml holds the rows given as name_en, category, install, thumbnail, and
        /// whose thumbs folder holds wedding.png.
        /// </summary>
        private static IDisposable Serve(params object[][] rows)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(folder, "thumbs"));
            DataTable table = new DataTable("TBLTEMPLATE_SET");
            foreach (string column in new[] { "name_en", "category", "install", "thumb_filename", "thumb_filepath", "name", "BLM" })
                table.Columns.Add(column);
            foreach (object[] row in rows)
                table.Rows.Add(row[0], row[1], row[2], row[3], "thumbs", "online " + row[0], row[0]);
            DataSet sets = new DataSet("sets");
            sets.Tables.Add(table);
            sets.WriteXml(Path.Combine(folder, "sets.xml"));
            // Only wedding.png exists, so of the thumbnail names a test serves, only that one can
            // load an image.
            new Bitmap(8, 8).Save(Path.Combine(folder, "thumbs", "wedding.png"), ImageFormat.Png);
            // The server address is read by reflection from the program's settings class, so the
            // server listens where the window connects.
            object settings = typeof(Program).Assembly.GetType("ePhotoMaker.Properties.Settings").GetProperty("Default").GetValue(null);
            return new TemplateSetServer.TemplateSetServer(folder, (string)settings.GetType().GetProperty("TemplateSetServer").GetValue(settings));
        }

        /// <summary>
        /// A fresh local database with the CustomSource special and the local sets given.
        /// </summary>
        private static void Local(string customSource, params TBLTEMPLATE_SET[] sets)
        {
            // Pointing the data path at a new folder gives an empty database for the inserts that
            // follow.
            Default.ApplicationDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            DbHelperOleDb.Insert("TBLSPECIAL", new TBLSPECIAL { name = "CustomSource", value = customSource });
            foreach (TBLTEMPLATE_SET set in sets)
                DbHelperOleDb.Insert("TBLTEMPLATE_SET", set);
        }

        private static TBLTEMPLATE_SET LocalSet(string nameEn, string category)
        {
            // The "local " prefix marks the display name as coming from the local database.
            return new TBLTEMPLATE_SET { name = "local " + nameEn, name_en = nameEn, category = category, thumb_filename = "none.png", thumb_filepath = "thumbs" };
        }

        /// <summary>
        /// Builds the main window as the program does and hands it, with its sets list and
        /// category tree, to the body.
        /// </summary>
        private static void InMainWindow(Action<MainWindow, ListView, TreeView> body)
        {
            Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    // Controls.Find with searchAllChildren set to true finds the named list and
                    // tree anywhere in the window's control tree, and [0] takes the first match.
                    body(window, (ListView)window.Controls.Find("templateSetsList", true)[0], (TreeView)window.Controls.Find("templateSetsTree", true)[0]);
                }
            });
        }

        private static string[] Texts(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void MainWindowListsOnlineAndLocalSetsAndSearchesByKey()
        {
            Local("", LocalSet("Graduation", "校园"));
            using (Serve(new object[] { "Baby", "儿童", 1, "baby.png" }))
            {
                InMainWindow((window, list, tree) =>
                {
                    // Online sets are listed first, then local ones.
                    Assert.Equal(new[] { "online Baby", "local Graduation" }, Texts(list));
                    // "Grad" keeps both items and "none" leaves only the online set. So the search
                    // is expected to filter local sets by key and leave online sets in place.
                    window.SearchTemplateSets("Grad");
                    Assert.Equal(new[] { "online Baby", "local Graduation" }, Texts(list));
                    window.SearchTemplateSets("none");
                    Assert.Equal(new[] { "online Baby" }, Texts(list));
                });
            }
        }

        [Fact]
        public void ShownSetsHaveThumbnailSubitemsAndCategoryNodes()
        {
            // A local set without a thumbnail name, as a set saved from the project.
            Local("Custom.xml", new TBLTEMPLATE_SET { name = "local Saved", name_en = "Saved", category = "婚纱" });
            // CustomSource names Custom.xml, so the online Custom.xml package stays listed. Baby's
            // none.png is never written to the thumbs folder.
            using (Serve(new object[] { "Wedding", "婚纱", 1, "wedding.png" }, new object[] { "Baby", "儿童", 1, "none.png" }, new object[] { "Custom.xml", "儿童", 1, "Custom.xml" }))
            {
                InMainWindow((window, list, tree) =>
                {
                    // Items are online Wedding, Baby and Custom.xml, then local Saved. Only
                    // Wedding, whose wedding.png exists, gets image index 1, and the image list
                    // holds two images. Item 3 is Saved, with category 婚纱.
                    Assert.Equal(new[] { 1, 0, 0, 0 }, list.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
                    Assert.Equal(2, list.SmallImageList.Images.Count);
                    Assert.Equal("婚纱", list.Items[3].SubItems["File_Category"].Text);
                    // Category nodes are expected in the order their categories first appear. Each
                    // node holds its sets' name_en values as child node names, with local sets
                    // after online ones.
                    Assert.Equal(new[] { "婚纱:Wedding,Saved", "儿童:Baby,Custom.xml" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text + ":" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(c => c.Name))));
                });
            }
        }

        [Fact]
        public void ChoosingALocalSetShowsItsTemplatesAndAnOnlineSetNone()
        {
            Local("", LocalSet("Wedding", "婚纱"));
            Directory.CreateDirectory(TemplatePathAgent.TemplateDirectory);
            new Bitmap(8, 6).Save(TemplatePathAgent.GetImageStr("t.png"));
            // The template row points to set id 1, the only local set, Wedding, and its image was
            // saved under the template directory just before.
            DbHelperOleDb.Insert("TBLTEMPLATE", new TemplateData { I_Template_Set_ID = 1, I_Template_Image = "t.png", I_Template_File_Name = "t.xml" });
            using (Serve(new object[] { "Baby", "儿童", 1, "baby.png" }))
            {
                InMainWindow((window, list, tree) =>
                {
                    ListView templates = Ui.Field<ListView>(window, "templatesList");
                    window.Show();
                    // Item 1 is the local Wedding set; selecting it fills templatesList with its
                    // one template.
                    list.Items[1].Selected = true;
                    Assert.Single(templates.Items);
                    // An online set has none: choosing it empties the list.
                    list.Items[0].Selected = true;
                    Assert.Empty(templates.Items);
                    // Node 1 is 婚纱, which comes after the online set's 儿童. Its first child is the
                    // local Wedding set, so selecting it from the tree shows the same template.
                    tree.SelectedNode = tree.Nodes[1].Nodes[0];
                    Assert.Single(templates.Items);
                });
            }
        }

        [Fact]
        public void XmlPackageItemTakesTheDownloadKeyOfItsSet()
        {
            TemplateSetManager manager = new TemplateSetManager();
            manager.Add(new Template_Set { name = "mine", name_en = "Mine.xml", thumb_filename = "Mine.xml" });
            ListView view = new ListView();
            manager.BindListView(view);
            // The bound item is an XML package. The set passed in has the same name_en without
            // .xml and a file size of 12, so DownUrl should end with the size and the name joined
            // by percent signs.
            manager.ChangeListViewBackImage(new Template_Set { name_en = "Mine", file_size = "12" });
            Assert.EndsWith("%12%Mine", view.Items[0].SubItems["DownUrl"].Text);
        }

        [Fact]
        public void SortMenuOrdersTheOnlineSetsByName()
        {
            Local("");
            using (Serve(new object[] { "b", "x", 1, "b.png" }, new object[] { "c", "x", 1, "c.png" }, new object[] { "a", "x", 1, "a.png" }))
            {
                InMainWindow((window, list, tree) =>
                {
                    // Sorting by name turns the served order b, c, a into a, b, c.
                    window.SortTemplateSets(SetSortState.AsName, VirtualSortOrder.IsNames);
                    Assert.Equal(new[] { "online a", "online b", "online c" }, Texts(list));
                });
            }
        }

        [Fact]
        public void OnlineListKeepsInstallableSetsAndCustomPackagesAndDropsExcludedOnes()
        {
            // CustomSource names Mine.xml with a trailing separator, so that package is kept and
            // Theirs.xml is not.
            Local("Mine.xml;");
            using (Serve(new object[] { "Kept", "x", 1, "k.png" }, new object[] { "NotInstallable", "x", 0, "n.png" },
                new object[] { "Mine.xml", "x", 1, "m.xml" }, new object[] { "Theirs.xml", "x", 1, "t.xml" },
                new object[] { "ThumbExcluded", "x", 1, ExcludedThumb + ".png" }, new object[] { ExcludedName, "x", 1, "e.png" }))
            {
                TemplateSetManager manager = new TemplateSetManager();
                manager.GetOnlineList("");
                // Of the six served rows only Kept and Mine.xml remain: the row with install 0,
                // the unlisted package, the excluded thumbnail and the excluded name are each
                // dropped. The keys keep the served order.
                Assert.Equal(new[] { "Kept", "Mine.xml" }, manager.Template_Set_Dic.Keys);
            }
        }

        [Fact]
        public void LocalSetWinsOverTheOnlineOneOfTheSameName()
        {
            Local("", LocalSet("Wedding", "婚纱"));
            using (Serve(new object[] { "Wedding", "婚纱", 1, "wedding.png" }))
            {
                TemplateSetManager manager = new TemplateSetManager();
                manager.GetList("", "");
                // The local row with the same name_en replaces the online entry in
                // Template_Set_Dic and is marked installed with InstallPresent 1.
                Assert.Equal("local Wedding", manager.Template_Set_Dic["Wedding"].name);
                Assert.Equal(1, manager.Template_Set_Dic["Wedding"].InstallPresent);
            }
        }

        [Fact]
        public void RecentSetsMergeOnlyLocalSetsNamedByCustomSource()
        {
            Local("Listed", LocalSet("Listed", "5Fly"), LocalSet("Unlisted", "5Fly"));
            using (Serve())
            {
                TemplateSetManager manager = new TemplateSetManager();
                // GetList(5) uses the recent-sets overload. With nothing served, only the local
                // set that CustomSource lists is merged in.
                manager.GetList(5);
                Assert.Equal(new[] { "Listed" }, manager.Template_Set_Dic.Keys);
            }
        }

        [Fact]
        public void InstalledSetsSortBeforeOthersWhateverTheirNames()
        {
            TemplateSetManager manager = new TemplateSetManager();
            manager.Add(new Template_Set { name_en = "a", BLM = "a" });
            manager.Add(new Template_Set { name_en = "z", BLM = "z", InstallPresent = 1 });
            manager.SortList(SetSortState.AsName);
            // The installed set z comes before the uninstalled a, even though a sorts first by
            // name.
            Assert.Equal(new[] { "z", "a" }, manager.SetItemCollection.Select(s => s.name_en));
            // The raw state counts every pair as equal, so a long list sorts too.
            for (int i = 0; i < 30; i++)
                manager.Add(new Template_Set { name_en = "set" + i });
            manager.SortList(SetSortState.BackRawState);
            // 32 is the 2 earlier sets plus the 30 new ones, so a comparer that always answers
            // equal neither loses nor duplicates a set.
            Assert.Equal(32, manager.SetItemCollection.Distinct().Count());
        }
    }
}
