using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _lorlaLor;
using _lorlaLor.Project;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class TemplateSetsTests
    {
        /// <summary>
        /// Starts the template-set server at the TemplateSetServer setting's address, on a fresh
        /// folder whose sets.xml holds the rows given as name_en, category, install, thumbnail.
        /// </summary>
        private static IDisposable Serve(params object[][] rows)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(folder, "thumbs"));
            DataTable table = new DataTable("TBLTEMPLATE_SET");
            table.Columns.Add("name_en");
            table.Columns.Add("category");
            table.Columns.Add("install", typeof(int));
            table.Columns.Add("thumb_filename");
            table.Columns.Add("thumb_filepath");
            table.Columns.Add("name");
            foreach (object[] row in rows)
                table.Rows.Add(row[0], row[1], row[2], row[3], "thumbs", "套系" + row[0]);
            DataSet sets = new DataSet("sets");
            sets.Tables.Add(table);
            sets.WriteXml(Path.Combine(folder, "sets.xml"), XmlWriteMode.WriteSchema);
            new Bitmap(8, 8).Save(Path.Combine(folder, "thumbs", "wedding.png"), ImageFormat.Png);
            object settings = typeof(Program).Assembly.GetType("ePhotoMaker.Properties.Settings").GetProperty("Default").GetValue(null);
            return new TemplateSetServer.TemplateSetServer(folder, (string)settings.GetType().GetProperty("TemplateSetServer").GetValue(settings));
        }

        [Fact]
        public void BoundSetsGetTheirThumbnailSubitemsAndCategoryNode()
        {
            using (Serve())
            {
                TemplateSetManager manager = new TemplateSetManager();
                Template_Set wedding = new Template_Set { name = "婚纱", name_en = "Wedding", category = "婚纱", thumb_filename = "wedding.png", thumb_filepath = "thumbs" };
                Template_Set baby = new Template_Set { name = "儿童", name_en = "Baby", category = "儿童", thumb_filename = "none.png", thumb_filepath = "thumbs" };
                manager.Add(wedding);
                manager.Add(baby);
                ListView view = new ListView();
                manager.BindListView(view);
                Assert.Equal(new[] { 1, 0 }, view.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
                Assert.Equal(2, view.SmallImageList.Images.Count);
                Assert.Equal("婚纱", view.Items[0].SubItems["File_Category"].Text);
                TreeNode top = AppStaticItems.CreateTreeNode("婚纱", "婚纱");
                manager.BindTreeNode(top);
                Assert.Same(wedding, top.Nodes.Cast<TreeNode>().Single().Tag);
            }
        }
    }
}
