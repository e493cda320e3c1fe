/*
 * Template packages in the template menu: build a package from a template set of the database,
 * save the project as a template set, and install a package into the database. Each command asks
 * what it needs in a small dialog, then does its work in a method of its own.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataLoading;
using PackageImport;
using _fenmeVikDB.DBUtility;
using _lorlaLor;
using _lorlaLor.Builder;
using _lorlaLor.Handle;
using _lorlaLor.IO;
using _lorlaLor.PackageInstall;
using _lorlaLor.Project;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        partial void InitializePackages()
        {
            this.templateMenu.DropDownItems.Add(new ToolStripSeparator());
            this.templateMenu.DropDownItems.Add("生成模板包…", null, BuildPackageClick).Name = "buildPackageMenuItem";
            this.templateMenu.DropDownItems.Add("另存为模板套…", null, SaveAsTemplateSetClick).Name = "saveAsTemplateSetMenuItem";
            this.templateMenu.DropDownItems.Add("安装模板包…", null, InstallPackageClick).Name = "installPackageMenuItem";
        }

        private void BuildPackageClick(object sender, EventArgs e)
        {
            ComboBox sets = new ComboBox();
            sets.DropDownStyle = ComboBoxStyle.DropDownList;
            sets.DisplayMember = "Sz_Template_Set_Name";
            sets.ValueMember = "I_Template_Set_ID";
            sets.DataSource = DbHelperOleDb.Query("select I_Template_Set_ID, Sz_Template_Set_Name from TBLTEMPLATE_SET").Tables[0];
            if (AskFor("生成模板包：选择模板套", sets) && sets.SelectedValue != null)
            {
                MessageBox.Show(this, "模板包已生成：" + BuildPackage(sets.SelectedValue.ToString(), sets.Text), this.Text);
            }
        }

        /// <summary>
        /// Builds the package of a template set under the given name and writes it; returns its
        /// file.
        /// </summary>
        public string BuildPackage(string templateSetId, string name)
        {
            LocalParameter.yoursName = name;
            Package package = new PackageBuilder().BuildFromTemplateSet(templateSetId);
            package.Save();
            return package.PackageBaseInfo.PackageFileName;
        }

        private void SaveAsTemplateSetClick(object sender, EventArgs e)
        {
            if (this.project.pPageSet.Count == 0)
            {
                MessageBox.Show(this, "工程中还没有页面。", this.Text);
                return;
            }
            TextBox name = new TextBox();
            ComboBox subCategories = new ComboBox();
            subCategories.DropDownStyle = ComboBoxStyle.DropDownList;
            subCategories.DisplayMember = "SubCategoryName";
            subCategories.ValueMember = "SubCategoryId";
            subCategories.DataSource = DbHelperOleDb.Query("select SubCategoryId, SubCategoryName from TBLSUBCATEGORY").Tables[0];
            if (AskFor("另存为模板套：名称与子分类", name, subCategories) && name.Text.Length > 0)
            {
                SaveAsTemplateSet(name.Text, Convert.ToString(subCategories.SelectedValue));
                MessageBox.Show(this, "模板套已保存：" + name.Text, this.Text);
            }
        }

        /// <summary>
        /// Saves the project as a background and a foreground template set of that name, previewed
        /// by its first page; the progress bar of the menu follows the work, and the sets list
        /// shows the new sets.
        /// </summary>
        public void SaveAsTemplateSet(string name, string subCategoryId)
        {
            LocalParameter.FetchParameterInfo();
            ToolStripProgressBar progress = new ToolStripProgressBar();
            progress.Alignment = ToolStripItemAlignment.Right;
            progress.Maximum = this.project.MyPager.pPageCount * 2;
            this.menuStrip.Items.Add(progress);
            Project2TemplateSetBuilder builder = new Project2TemplateSetBuilder(this.project, new string[] { subCategoryId }, new string[0],
                index => { progress.Value = index; this.menuStrip.Update(); });
            builder.TempSetName = name;
            builder.Template_set_ReImage = this.photoBook.ThumbImageList.Images[0];
            builder.SaveTempSet();
            this.menuStrip.Items.Remove(progress);
            progress.Dispose();
            SearchTemplateSets(this.templateSetsKey.Text);
        }

        private void InstallPackageClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "模板包 (*.exe)|*.exe|所有文件 (*.*)|*.*";
                TextBox key = new TextBox();
                if (dialog.ShowDialog(this) == DialogResult.OK && AskFor("解包密钥（无密钥留空）", key))
                {
                    MessageBox.Show(this, InstallPackage(dialog.FileName, key.Text), this.Text);
                }
            }
        }

        /// <summary>
        /// Unpacks a package (with the key, or without one through its ui-package.xml) into a
        /// folder of its own in the template directory, and imports its data set as a template set
        /// named after the last part of the file's name. Returns what the install reports; the
        /// installed set is listed and its templates are shown.
        /// </summary>
        public string InstallPackage(string file, string key)
        {
            InstallTempSet tempSet = new InstallTempSet();
            string[] parts = Path.GetFileNameWithoutExtension(file).Split(new string[] { _fenmeVik_Const.SplitSignature_1 }, 3, StringSplitOptions.None);
            tempSet.Name = parts[parts.Length - 1];
            tempSet.Folder = Guid.NewGuid().ToString("N");
            string dir = TemplatePathAgent.TemplateDirectory + @"\" + tempSet.Folder;
            Directory.CreateDirectory(dir);
            string report = "模板包无法解开：" + file;
            if (FileOperate.UnPackFiles(file, dir, key))
            {
                string[] data = Directory.GetFiles(dir, "*.dat");
                DataSet dataSet = data.Length == 0 ? null : new DataSetLoader(data[0]).GetDataSet();
                report = "模板包数据已损坏：" + file;
                if (dataSet != null)
                {
                    new TemplateSetImporter(Path.GetFileName(file), message => { report = message; Default.SaveProjectLog(message); }).LoadTemplateSetData(dataSet, tempSet);
                    File.Delete(data[0]);
                }
            }
            if (tempSet.TemplateSetId == null)
                FileOperate.DeleteDirectory(dir);
            else
            {
                SearchTemplateSets(this.templateSetsKey.Text);
                ShowTemplates(tempSet.TemplateSetId);
            }
            return report;
        }

        /// <summary>
        /// Asks for values in a small dialog, one input under the other; true when they are
        /// confirmed.
        /// </summary>
        private bool AskFor(string title, params Control[] inputs)
        {
            using (Form form = new Form())
            {
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = false;
                int bottom = 36 + inputs.Length * 30;
                form.ClientSize = new Size(340, bottom + 42);
                Label label = new Label();
                label.Text = title;
                label.SetBounds(12, 12, 316, 18);
                for (int i = 0; i < inputs.Length; i++)
                    inputs[i].SetBounds(12, 36 + i * 30, 316, 24);
                Button ok = new Button();
                ok.Text = "确定";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(172, bottom + 6, 75, 26);
                Button cancel = new Button();
                cancel.Text = "取消";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(253, bottom + 6, 75, 26);
                form.Controls.Add(label);
                form.Controls.AddRange(inputs);
                form.Controls.AddRange(new Control[] { ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog(this) == DialogResult.OK;
            }
        }
    }
}
