/*
 * The template sets in the left pane: a search key, the category tree and the list of the sets,
 * online and local. Choosing a set, in the tree or in the list, shows its templates; the template
 * menu sorts the online sets of the list.
 */
using System.Linq;
using System.Windows.Forms;
using _lorlaLor.Project;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        private TemplateSetManager templateSetManager;
        private TextBox templateSetsKey;
        private TreeView templateSetsTree;
        private ListView templateSetsList;

        partial void InitializeTemplateSets()
        {
            this.templateSetsKey = new _pelroRo.ImgTextBox();
            this.templateSetsKey.Dock = DockStyle.Top;
            this.templateSetsKey.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) SearchTemplateSets(this.templateSetsKey.Text); };
            this.templateSetsTree = new TreeView();
            this.templateSetsTree.Name = "templateSetsTree";
            this.templateSetsTree.Dock = DockStyle.Top;
            this.templateSetsTree.Height = 180;
            this.templateSetsTree.AfterSelect += (s, e) => ChooseTemplateSet(e.Node.Tag as Template_Set);
            this.templateSetsList = new ListView();
            this.templateSetsList.Name = "templateSetsList";
            this.templateSetsList.Dock = DockStyle.Fill;
            this.templateSetsList.View = View.List;
            this.templateSetsList.MultiSelect = false;
            this.templateSetsList.ItemSelectionChanged += (s, e) => { if (e.IsSelected) ChooseTemplateSet((Template_Set)e.Item.Tag); };
            // The last control of the panel is docked first: the key on top, then the tree; the
            // list, brought to the front, fills what the templates below leave.
            this.leftPanel.Controls.AddRange(new Control[] { this.templateSetsList, this.templateSetsTree, this.templateSetsKey });
            this.templateSetsList.BringToFront();
            ToolStripMenuItem sortMenu = new ToolStripMenuItem("模板套系排序");
            sortMenu.DropDownItems.Add("按名称", null, (s, e) => SortTemplateSets(SetSortState.AsName, VirtualSortOrder.IsNames));
            sortMenu.DropDownItems.Add("按更新时间", null, (s, e) => SortTemplateSets(SetSortState.AsSetTime, VirtualSortOrder.IsDates));
            this.templateMenu.DropDownItems.Add(sortMenu);
            SearchTemplateSets("");
        }

        /// <summary>
        /// Lists the sets, online and local, that match the key, and groups them by category in
        /// the tree.
        /// </summary>
        public void SearchTemplateSets(string key)
        {
            this.templateSetManager = new TemplateSetManager();
            this.templateSetManager.GetList(key, "");
            this.templateSetsList.Items.Clear();
            this.templateSetManager.BindListView(this.templateSetsList);
            this.templateSetsTree.Nodes.Clear();
            foreach (string category in this.templateSetManager.Template_Set_Dic.Values.Select(set => set.category).Distinct())
            {
                TreeNode categoryNode = AppStaticItems.CreateTreeNode(category, category);
                this.templateSetManager.BindTreeNode(categoryNode);
                this.templateSetsTree.Nodes.Add(categoryNode);
            }
        }

        /// <summary>
        /// Puts the online sets of the list in the order SortList gives them.
        /// </summary>
        public void SortTemplateSets(SetSortState state, VirtualSortOrder order)
        {
            this.templateSetManager.SortList(state, order);
            int index = 0;
            foreach (Template_Set set in this.templateSetManager.SetItemCollection)
            {
                ListViewItem item = this.templateSetsList.Items.Cast<ListViewItem>().First(i => i.Tag == set);
                this.templateSetsList.Items.Remove(item);
                this.templateSetsList.Items.Insert(index++, item);
            }
        }

        /// <summary>
        /// Shows the templates of a set installed here; online sets and category nodes have none.
        /// </summary>
        private void ChooseTemplateSet(Template_Set set)
        {
            if (set != null && set.InstallPresent == 1)
                ShowTemplates(set.I_Template_Set_ID.ToString());
            else
                this.templatesList.Items.Clear();
        }
    }
}
