/*
 * Builds a template-set package from a seeded database with MainWindow.BuildPackage and installs
 * it into fresh data folders with InstallPackage, checking the rows, image files and list view
 * that result. It also rewrites the package's data to check that a changed set is refused, saves
 * photo projects as sets to check how pages are paired, and exercises FileOperate.
 * Default.ApplicationDataPath is static state that each helper repoints at a new folder, and
 * DbHelperOleDb queries follow it, so each step starts from an empty store.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using _fenmeVikDB.DBUtility;
using _fenmeVikDB.Model;
using _lorlaLor;
using _lorlaLor.Handle;
using _lorlaLor.IO;
using _lorlaLor.Project;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class PackagesTests
    {
        private static string NewFolder()
        {
            // The GUID in "N" form (32 hex digits, no dashes) keeps folders from separate calls
            // apart.
            string dir = Path.Combine(Path.GetTempPath(), "ePhotoMaker.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// A fresh data folder, so a fresh database: a set "Spring" of two pages, each showing an
        /// element of the user with its image. Returns the set's id.
        /// </summary>
        private static string StoreSpringSet()
        {
            Default.ApplicationDataPath = NewFolder();
            // This loads LocalParameter.user, whose UserId the element rows below take, so it runs
            // after the data path changes and before the inserts.
            LocalParameter.FetchParameterInfo();
            TBLTEMPLATE_SET set = new TBLTEMPLATE_SET();
            set.SetName("Spring");
            set.SetReImage(new Bitmap(8, 8));
            // Insert returns the new row's id as a long; the detail rows store it as text in
            // I_Template_Set_ID.
            long setId = DbHelperOleDb.Insert("TBLTEMPLATE_SET", set);
            for (int i = 0; i < 2; i++)
            {
                string image = Path.Combine(Default.ApplicationDataPath, "page" + i + ".png");
                new Bitmap(4, 4).Save(image);
                DbHelperOleDb.Insert("TBLELEMENT", new TBLELEMENT { ElementID = "e" + i, ObjectName = "page" + i, OwnerNativePath = image,
                    ElementType = "image", ElementStatus = "0", ElementText = "", UserId = LocalParameter.user.UserId });
                // I_Sequence takes the loop index, so the two detail rows are sequence "0" and
                // "1", each tied to its element by ElementID.
                DbHelperOleDb.Insert("TBLTEMPLATE_SET_DETAIL", new TBLTEMPLATE_SET_DETAIL { I_Template_Set_ID = setId.ToString(), I_Sequence = i.ToString(), ObjectName = "page" + i, ElementID = "e" + i });
            }
            return setId.ToString();
        }

        [Fact]
        public void BuiltPackageInstallsIntoAnEmptyDatabase()
        {
            Ui.Run(() =>
            {
                MainWindow window = new MainWindow();
                // BuildPackage returns the package's path, whose name ends in "_Spring.exe" for
                // the set name "Spring".
                string package = window.BuildPackage(StoreSpringSet(), "Spring");
                Assert.EndsWith("_Spring.exe", package);
                // The same package is installed twice, with an empty key and with "any key", each
                // into a new empty folder; both must give one set, two detail rows, two templates,
                // two elements and two list items.
                foreach (string key in new[] { "", "any key" })
                {
                    Default.ApplicationDataPath = NewFolder();
                    window.InstallPackage(package, key);

                    DataTable set = DbHelperOleDb.Query("select * from TBLTEMPLATE_SET").Tables[0];
                    Assert.Equal("Spring", set.Rows[0]["Sz_Template_Set_Name"]);
                    Assert.Equal(2, DbHelperOleDb.Query("select * from TBLTEMPLATE_SET_DETAIL where I_Template_Set_ID=@p0", set.Rows[0]["I_Template_Set_ID"]).Tables[0].Rows.Count);
                    DataTable templates = DbHelperOleDb.Query("select * from TBLTEMPLATE where I_Template_Set_ID=@p0", set.Rows[0]["I_Template_Set_ID"]).Tables[0];
                    Assert.Equal(2, templates.Rows.Count);
                    // GetImageStr turns the stored I_Template_Image value into a file path, and
                    // that file must exist after the install.
                    Assert.True(File.Exists(TemplatePathAgent.GetImageStr((string)templates.Rows[0]["I_Template_Image"])));
                    Assert.Equal(2, DbHelperOleDb.Query("select * from TBLELEMENT").Tables[0].Rows.Count);
                    ListView shown = Ui.Field<ListView>(window, "templatesList");
                    Assert.Equal(2, shown.Items.Count);
                }
                // The key's route registers the image types of the set.
                Assert.Equal("png", DbHelperOleDb.Query("select value from TBLSPECIAL where name='ImageType'").Tables[0].Rows[0][0]);
            });
        }

        [Fact]
        public void PackageWhoseDataSetFailsItsHashIsRefused()
        {
            Ui.Run(() =>
            {
                MainWindow window = new MainWindow();
                string package = window.BuildPackage(StoreSpringSet(), "Spring");
                // The package extracts like a zip, and fenmevik.dat inside it is itself a zip
                // holding the set's XML.
                string dir = NewFolder(), data = Path.Combine(dir, "fenmevik.dat"), name, xml;
                new FastZip().ExtractZip(package, dir, null);
                using (ZipInputStream zip = new ZipInputStream(File.OpenRead(data)))
                {
                    // Only the first entry is read, and its name is kept so the rewritten entry
                    // replaces it under the same name.
                    name = zip.GetNextEntry().Name;
                    xml = new StreamReader(zip).ReadToEnd();
                }
                using (ZipOutputStream zip = new ZipOutputStream(File.Create(data)))
                {
                    // Only the set name inside the XML changes, while the rest of the package
                    // stays as built; installing it must then add no set row.
                    byte[] changed = Encoding.UTF8.GetBytes(xml.Replace("Spring", "Summer"));
                    zip.PutNextEntry(new ZipEntry(name));
                    zip.Write(changed, 0, changed.Length);
                }
                // The third argument, true, recurses, so the whole extracted folder is packed back
                // over the package path.
                new FastZip().CreateZip(package, dir, true, null);

                Default.ApplicationDataPath = NewFolder();
                window.InstallPackage(package, "");
                Assert.Equal(0, DbHelperOleDb.Query("select * from TBLTEMPLATE_SET").Tables[0].Rows.Count);
            });
        }

        /// <summary>
        /// Saves a project of the given photos as the set "Mine"; returns the pages and the detail
        /// rows of the background and the foreground set.
        /// </summary>
        private static DataTable[] SaveProjectAsSet(int photos, bool cover, out Pager pager)
        {
            // Each call starts a new data folder and a new window, so the two calls in one test
            // share no sets.
            Default.ApplicationDataPath = NewFolder();
            MainWindow window = new MainWindow();
            string[] files = new string[photos];
            for (int i = 0; i < photos; i++)
            {
                files[i] = Path.Combine(Default.ApplicationDataPath, "photo" + i + ".jpg");
                new Bitmap(40, 30).Save(files[i], ImageFormat.Jpeg);
            }
            // Each 40×30 JPEG becomes a page of the window's FlyProject, reached through its
            // private field "project".
            window.AddPhotos(files);
            pager = Ui.Field<FlyProject>(window, "project").MyPager;
            // IsTBCover is set before saving because it decides whether the first two pages go
            // into the sets.
            pager.IsTBCover = cover;
            window.SaveAsTemplateSet("Mine", "");
            DataTable sets = DbHelperOleDb.Query("select I_Template_Set_ID from TBLTEMPLATE_SET where Sz_Template_Set_Name='Mine' order by I_Template_Set_ID").Tables[0];
            // One save yields two set rows named "Mine". Ordering by id puts the background set
            // first and the foreground set second.
            Assert.Equal(2, sets.Rows.Count);
            // For each of the two ids, the detail rows are returned ordered by I_Sequence, so
            // index 0 is the background set and index 1 the foreground set.
            return new[] { sets.Rows[0][0], sets.Rows[1][0] }.Select(id =>
                DbHelperOleDb.Query("select * from TBLTEMPLATE_SET_DETAIL where I_Template_Set_ID=@p0 order by I_Sequence", id).Tables[0]).ToArray();
        }

        [Fact]
        public void ProjectSavedAsSetPairsItsPagesAfterTheCoverOrWithABackPage()
        {
            Ui.Run(() =>
            {
                Pager pager;
                // No cover: pages (0,1), (2,3), and page 4 alone as the back.
                DataTable[] details = SaveProjectAsSet(5, false, out pager);
                // Background rows come from PageBg_LargeSourceNativePath of the even pages and
                // foreground rows from PageFg_MiddleSourceNativePath of the odd ones, so with five
                // pages the foreground set is one row short.
                Assert.Equal(new[] { 0, 2, 4 }.Select(i => pager.GetPage(i).PageBg_LargeSourceNativePath), details[0].Rows.Cast<DataRow>().Select(r => (string)r["SourceImagePath"]));
                Assert.Equal(new[] { 1, 3 }.Select(i => pager.GetPage(i).PageFg_MiddleSourceNativePath), details[1].Rows.Cast<DataRow>().Select(r => (string)r["SourceImagePath"]));
                // Sequence numbers count from 0 within each set, so the third background row, page
                // 4, has "2".
                Assert.Equal("2", details[0].Rows[2]["I_Sequence"].ToString());
                // A cover: its two pages are left out, then (2,3), (4,5).
                details = SaveProjectAsSet(6, true, out pager);
                // With six pages and a cover, pages 0 and 1 give no rows, leaving two rows in each
                // set.
                Assert.Equal(new[] { 2, 4 }.Select(i => pager.GetPage(i).PageBg_LargeSourceNativePath), details[0].Rows.Cast<DataRow>().Select(r => (string)r["SourceImagePath"]));
                Assert.Equal(new[] { 3, 5 }.Select(i => pager.GetPage(i).PageFg_MiddleSourceNativePath), details[1].Rows.Cast<DataRow>().Select(r => (string)r["SourceImagePath"]));
            });
        }

        [Fact]
        public void CopyDirectoryRenamesClashesAndMergesFolders()
        {
            string root = NewFolder();
            string src = Path.Combine(root, "src"), dst = Path.Combine(root, "dst");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            Directory.CreateDirectory(Path.Combine(dst, "sub"));
            File.WriteAllText(Path.Combine(src, "photo.jpg"), "new");
            File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "b");
            File.WriteAllText(Path.Combine(dst, "photo.jpg"), "old");

            // Both sides already hold photo.jpg and a sub folder, so this copy meets a file clash
            // and a folder clash.
            FileOperate.CopyDirectory(src, dst);

            // A clash never overwrites. The existing file stays as it was, and the incoming one is
            // written under a new name made of a positive number followed by "photo.jpg".
            Assert.Equal("old", File.ReadAllText(Path.Combine(dst, "photo.jpg")));
            string[] renamed = Directory.GetFiles(dst, "*photo.jpg");
            Assert.Equal(2, renamed.Length);
            string copy = Array.Find(renamed, f => Path.GetFileName(f) != "photo.jpg");
            Assert.Equal("new", File.ReadAllText(copy));
            Assert.True(long.Parse(Path.GetFileName(copy).Replace("photo.jpg", "")) > 0);
            // A folder that exists on both sides is merged, so b.txt lands in the existing
            // dst/sub.
            Assert.Equal("b", File.ReadAllText(Path.Combine(dst, "sub", "b.txt")));
            // GetFileFolder gives the name of the folder that directly holds the file.
            Assert.Equal("sub", FileOperate.GetFileFolder(Path.Combine(dst, "sub", "b.txt")));

            // DeleteDirectory removes the whole tree, files and subfolders included.
            FileOperate.DeleteDirectory(root);
            Assert.False(Directory.Exists(root));
        }
    }
}
