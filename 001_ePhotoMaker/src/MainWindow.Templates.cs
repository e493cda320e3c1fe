/*
 * The templates of the chosen template set, in a list under the template sets, and the template
 * menu's categories with their sets: choosing a set there shows its templates too.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _lorlaLor.Builder;
using _lorlaLor.Project;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        /// <summary>
        /// The I_SPROPERTY of the specials that name the template menu's categories.
        /// </summary>
        private const int MenuCategoryProperty = 1;
        /// <summary>
        /// This submenu is emptied and refilled each time the template menu opens.
        /// </summary>
        private ToolStripMenuItem categoriesMenu;

        /// <summary>
        /// The constructor calls this before InitializeTemplateSets, so templatesList already sits
        /// docked at the bottom of leftPanel before the set controls fill the rest.
        /// </summary>
        partial void InitializeTemplates()
        {
            this.templateManager = new TemplateManager();
            this.templatesList = new ListView();
            this.templatesList.View = View.SmallIcon;
            this.templatesList.MultiSelect = false;
            this.templatesList.Dock = DockStyle.Bottom;
            this.templatesList.Height = 360;
            this.leftPanel.Controls.Add(this.templatesList);
            // The template path is set here, before any set is chosen and ShowTemplates runs.
            DbTool.SetTemplatePath(TemplatePathAgent.TemplateDirectory);
            this.categoriesMenu = new ToolStripMenuItem("模板分类");
            this.templateMenu.DropDownItems.Add(this.categoriesMenu);
            this.templateMenu.DropDownOpening += new EventHandler(this.templateMenu_DropDownOpening);
        }

        partial void ShowTemplates(string templateSetId)
        {
            // The list is cleared first, so a set for which GetListByTemplateSet fails shows no
            // templates.
            this.templatesList.Items.Clear();
            if (this.templateManager.GetListByTemplateSet(templateSetId))
            {
                this.templateManager.BindDataToListView(this.templatesList, 0, this.templateManager.Count);
            }
        }

        private void templateMenu_DropDownOpening(object sender, EventArgs e)
        {
            // Clearing on every opening keeps the categories from being added twice.
            this.categoriesMenu.DropDownItems.Clear();
            List<Template_Set> sets = new CategoryListBuilder().GetMenuSubCateSpecials();
            foreach (string category in new TemplateCateManager().GetSpecial(MenuCategoryProperty))
            {
                ToolStripMenuItem categoryItem = new ToolStripMenuItem(category);
                // A category with no matching sets still gets its own empty submenu. Sets whose
                // category is not among the specials get no menu item at all.
                foreach (Template_Set set in sets.FindAll(s => s.category == category))
                {
                    // The id is copied per set, so each menu item's delegate shows its own set.
                    string id = set.I_Template_Set_ID.ToString();
                    categoryItem.DropDownItems.Add(set.name, null, delegate { ShowTemplates(id); });
                }
                this.categoriesMenu.DropDownItems.Add(categoryItem);
            }
        }
    }
}
