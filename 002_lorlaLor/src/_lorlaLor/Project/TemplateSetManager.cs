/*
 * Gathers template sets into Template_Set_Dic, keyed by name_en. It first merges an online list,
 * filtered against the CustomSource setting and two fixed exclusion lists, then a local database
 * search, and binds the result to a ListView and to TreeNodes. Calls must follow the order
 * GetList, then BindListView, then ChangeListViewBackImage or BindTreeNode, because the last two
 * look items up in setview, which only BindListView fills. SortList reorders _SetItemCollection,
 * which holds only sets added through Add; entries merged from the local search go into the
 * dictionary alone.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using _fenmeVikDB;
using _fenmeVikDB.Model;
using ImageFilters;
namespace _lorlaLor.Project
{
    /// <summary>
    /// 管理所有可用的模板套系的類結構
    /// </summary>
    public class TemplateSetManager
    {
        /// <summary>
        /// Maps each Template_Set_Dic key to the ListViewItem built for it; recreated on every
        /// BindListView call.
        /// </summary>
        Dictionary<string, ListViewItem> setview;
        /// <summary>
        /// Filled only by Add, and it is the list that SortList reorders.
        /// </summary>
        List<Template_Set> _SetItemCollection;//后面模板搜索功能
        /// <summary>
        /// Read on the instance returned by LoadOnlineTplSetList, whose first table holds the
        /// online rows.
        /// </summary>
        DataSet ds;
        public Dictionary<string, Template_Set> Template_Set_Dic;
        /// <summary>
        /// The sets added through Add, in the order SortList left them.
        /// </summary>
        public List<Template_Set> SetItemCollection
        {
            get { return _SetItemCollection; }
        }
        public string SearchCategory { get; set; }
        public TemplateSetManager()
        {
            Template_Set_Dic = new Dictionary<string, Template_Set>();
            if (_SetItemCollection == null)
            {
                _SetItemCollection = new List<Template_Set>(); 
            }
        }
        /// <summary>
        /// The manager LoadOnlineTplSetList returns, holding the DataSet of the online list.
        /// </summary>
        internal TemplateSetManager(DataSet OnlineSet) : this()
        {
            ds = OnlineSet;
        }
        ImageList MyIList;
        ImageEffects MyEffects;
        VirtualSortOrder MyOrder;
        /// <summary>
        /// The sort state stored by SortList and read by CompareSets while the sort runs, so it
        /// must be set before calling Sort.
        /// </summary>
        SetSortState currentSortState;
        public void Add(Template_Set MySet)
        {
            // Dictionary.Add throws ArgumentException on a repeated name_en, so two online rows
            // with the same name_en stop the loading loop.
            Template_Set_Dic.Add(MySet.name_en, MySet);
            _SetItemCollection.Add(MySet);
        }
        public void ChangeListViewBackImage(Template_Set OnlineSet )
        {
            string _XmlDownUrl;
            // The lookup key is name_en plus ".xml"; the dictionary indexer throws
            // KeyNotFoundException when BindListView created no item with that key.
            string pckname = OnlineSet.name_en + ".xml";
            ListViewItem MyItem = setview[pckname];
            if (OnlineSet != null)
            {
                MyItem.SubItems["PhotoQty"].Text = "1";

                //因改變為通過XML包加載所以下載的時候就這個包的服務器地址下載
                _XmlDownUrl = OnlineSet.update_date + "%" + OnlineSet.file_size + "%" + OnlineSet.name_en;
                MyItem.SubItems["DownUrl"].Text = _XmlDownUrl;
            }
            else
            {//目前模板包裏包含的模板數量為0時執行到這裏
                // Needs at least two '@'-separated parts; for example "a@b" becomes a\b.
                string[] str = MyItem.SubItems["DownUrl"].Text.Split('@');

                _XmlDownUrl = str[0] + @"\" + str[1];
            }
        }
        public void GetOnlineList(string Category)
        {
            SpecialManager Mymanager = new SpecialManager();
            // The online list is loaded into a separate manager, and the first table of its
            // DataSet is turned into typed rows.
            TemplateSetManager OnlineManager = ResourceHelper.LoadOnlineTplSetList(Category, Mymanager);
            List<TBLTEMPLATE_SET> MyOnlineSetList = OnlineManager.ds.Tables[0].ToList<TBLTEMPLATE_SET>();
            if (MyOnlineSetList != null)
            {
                if (MyOnlineSetList.Count > 0)
                {
                    Template_Set Myset;
                    string[] des_en = new string[] { "FENMEVIK´Á°ìÔÒ¼É", "5DFlyÒ±ÙªB¡ªB¡" };
                    string[] des = new string[] { "5DFLY纪念摇篮", "5DFly摇篮" };
                    for (int i = 0; i < MyOnlineSetList.Count; i++)
                    {
                        TBLTEMPLATE_SET MyOnlineSet = MyOnlineSetList[i];
                        // Only rows with install equal to 1 are considered at all.
                        if (MyOnlineSet.install == 1)
                        {
                            // A name_en containing ".xml" marks an XML-customized package, which
                            // is kept only when its name appears in the CustomSource list.
                            if (MyOnlineSet.name_en.Contains(".xml"))
                            {//此模板包為XML定制
                                if (Tool.ContainString(Mymanager.GetCompleteCustomSource(), MyOnlineSet.name_en))
                                {
                                    Myset = Tool.DataRowFormDataRow_Template_Set(MyOnlineSet);
                                    Add(Myset);
                                }
                            }
                            else
                            {
                                // Any other package is dropped when its thumb_filename contains an
                                // entry of des_en or its name_en equals an entry of des; otherwise
                                // it is added.
                                bool IsFind = false;
                                for (int j = 0; j < des_en.Length; j++)
                                {
                                    if (MyOnlineSet.thumb_filename.Contains(des_en[j]))
                                    {
                                        IsFind = true;
                                        break;
                                    }
                                }
                                if (!IsFind)
                                {
                                    for (int j = 0; j < des.Length; j++)
                                    {
                                        if (MyOnlineSet.name_en == des[j])
                                        {
                                            IsFind = true;
                                            break;
                                        }
                                    }
                                }

                                if (!IsFind)
                                {//找不到包含这些特殊名称的模板Pck
                                    Myset = Tool.DataRowFormDataRow_Template_Set(MyOnlineSet);
                                    Add(Myset);
                                }

                            }
                        }
                    }
                }
            }
        }
        public void GetList(String key, String Category)
        {

            SpecialManager Mymanager = new SpecialManager();
            // Online sets are loaded first, and local search results then overwrite entries with
            // the same key, so local data wins on a conflict.
            GetOnlineList(Category);
            SearchCategory = Category;
            Dictionary<string, Template_Set> SearchSetList = DBTemplateSet.LocalSearchTplSetList(key, Category);
            foreach (KeyValuePair<string, Template_Set> de in SearchSetList)
            {
                // Updating an existing key or inserting a new one avoids the duplicate-key
                // exception that Add would raise.
                if (Template_Set_Dic.ContainsKey(de.Key))
                {
                    Template_Set_Dic[de.Key] = de.Value;
                }
                else
                {
                    Template_Set_Dic.Add(de.Key, de.Value);
                }
            }
        }
        //搜索最近使用的模板
        public void GetList(int RecentCount)
        {
            SpecialManager Mymanager=new SpecialManager();
            // The recent-templates search always uses the same fixed category string for both the
            // online load and the local query.
            GetOnlineList("5Fly");
            SearchCategory = "5Fly";
            Dictionary<string, Template_Set> SearchSetList = DBTemplateSet.LocalSearchTplSetList("", "5Fly", RecentCount);
            foreach (KeyValuePair<string,Template_Set> de in SearchSetList)
            {
                // Unlike the keyword search, a local recent entry is merged only when its name_en
                // is listed in the CustomSource setting.
                if (Tool.ContainString(Mymanager.GetCompleteCustomSource(), de.Value.name_en))
                {//还要解析是不是要显示的模板套系
                    
                    if (Template_Set_Dic.ContainsKey(de.Key))
                    {
                        Template_Set_Dic[de.Key] = de.Value;
                    }
                    else
                    {
                        Template_Set_Dic.Add(de.Key, de.Value);
                    }
                }
            }
        }
        /// 捆绑显示列表视图
        public void BindListView(ListView MyView)
        {
            // Only setview is recreated; items are appended to MyView without clearing it, so
            // existing entries remain.
            setview = new Dictionary<string, ListViewItem>();
            List<Image> MyImages = new List<Image>();
            // Index 0 is the default icon, used for XML packages and whenever a thumbnail cannot
            // be loaded.
            MyImages.Add(AppStaticItems.SmallImageList.Images[0]);
            try
            {
                foreach (var it in Template_Set_Dic)
                {
                    ListViewItem lvi = new ListViewItem();
                    foreach (string sub in new string[] { "Name_EN", "Thumb_FileName", "Thumb_FilePath", "InstallPresent", "Template_Qty", "Update_Date", "File_Size", "File_Path", "File_Category", "SortTime", "DownUrl", "PhotoQty" })
                        lvi.SubItems.Add("").Name = sub;
                    lvi.Text = it.Value.name;
                    lvi.Tag = it.Value;
                    setview.Add(it.Key, lvi);
                    MyView.Items.Add(lvi);
                    if (it.Value != null)
                    {
                        try
                        {
                            if (it.Value.thumb_filename.Contains(".xml"))
                            {
                                lvi.ImageIndex = 0;
                            }
                            else
                            {
                                Image timg = ResourceHelper.LoadCatalogImageByUrl(
                                    it.Value.thumb_filename, it.Value.thumb_filepath);
                                if (timg != null)
                                {
                                    // The index is taken before the image is appended, so it
                                    // points at that image; the first loaded thumbnail gets index
                                    // 1.
                                    lvi.ImageIndex = MyImages.Count;
                                    MyImages.Add(timg);
                                }
                                else
                                {
                                    lvi.ImageIndex = 0;
                                }
                            }
                            // Subitems are reached by their Name; a failure on one item is logged
                            // by the inner catch and the loop goes on with the next set.
                            lvi.SubItems["Name_EN"].Text = it.Value.name_en;
                            lvi.SubItems["Thumb_FileName"].Text = it.Value.thumb_filename;
                            lvi.SubItems["Thumb_FilePath"].Text = it.Value.thumb_filepath;
                            lvi.SubItems["InstallPresent"].Text = it.Value.InstallPresent.ToString();
                            lvi.SubItems["Template_Qty"].Text = it.Value.template_qty.ToString();
                            lvi.SubItems["Update_Date"].Text = it.Value.update_date.ToString("yyyy-MM-dd HH:mm:ss");
                            lvi.SubItems["File_Size"].Text = it.Value.file_size;
                            lvi.SubItems["File_Path"].Text = it.Value.file_path;
                            lvi.SubItems["File_Category"].Text = it.Value.category;
                            //应该選更新時間，而非插入時間的排序
                            lvi.SubItems["SortTime"].Text = it.Value.update_date.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            lvi.SubItems["DownUrl"].Text = it.Value.DownUrl;
                        }
#pragma warning disable
                        catch (Exception ex)
#pragma warning restore
                        {
                            TraceHelper.WriteTraceLog("進行BindListView時報錯::" + ex.Message);
                        }
                    }
                }
                // AppMiniUI builds the small image list from MyImages, whose order must match the
                // ImageIndex values assigned above.
                MyView.SmallImageList = MyFunctions.AppMiniUI(MyImages);
                //刷新時把所有的原來的ListViewItem計數=“1”
                foreach (ListViewItem item in MyView.Items)
                {
                    // Every item in the view, not only the new ones, has PhotoQty reset to "1".
                    item.SubItems["PhotoQty"].Text = "1";
                }
            }
            catch (Exception ex)
            {
                TraceHelper.WriteTraceLog("進行BindListView時報錯:" + ex.Message);
            }
        }

        /// <summary>
        /// 主要是为了使 安装状态优先；
        /// 在利用系统自带的排序，修改升降序时，再次排序把安装状态的排序改变了
        /// </summary>
        /// <param name="sortstate">排序方式</param>
        /// <param name="MyOrder">Virtual排序情况</param>
        public void SortList(SetSortState sortstate, VirtualSortOrder MyOrder)
        {
            // IsNames and IsDates lead to the same sort on sortstate; any other VirtualSortOrder
            // leaves the list unchanged.
            switch  (MyOrder)
            {
                case VirtualSortOrder.IsNames:
                    SortList(sortstate);
                    break;

                case VirtualSortOrder.IsDates:
                    SortList(sortstate);
                    break;
                default:
                    break;
            }
        }
        public void SortList(SetSortState sortstate)
        {
            currentSortState = sortstate;
            _SetItemCollection.Sort(CompareSets);

        }
        /// <summary>
        /// 排序比較函數 -怎樣進行排序
        /// </summary>
        private int CompareSets(Template_Set e, Template_Set m)
        {
            //當用戶想刷新本來的狀態時則清除排序情況 
            // Every pair counts as equal, so the comparer stays consistent for List.Sort.
            if (currentSortState == SetSortState.BackRawState)
                return 0;
            
            // AsSetTime compares SortTime alone and does not put installed sets first.
            if (currentSortState == SetSortState.AsSetTime )
            {
                if (e.SortTime.CompareTo(m.SortTime) < 0) return -1;
                if (e.SortTime.CompareTo(m.SortTime) > 0) return 1;
                else return 0;
            }
            // For every other state, the higher InstallPresent sorts first, and only equal values
            // fall through to the chosen key; a set with 1 comes before a set with 0 whatever
            // their names.
            if (e.InstallPresent > m.InstallPresent) return -1;
            if (e.InstallPresent < m.InstallPresent) return 1;
            int tm;
            switch (currentSortState)
            {
                case SetSortState.AsCount:
                    // AsCount compares XLM only when both Path values parse as integers; otherwise
                    // the two sets count as equal. The parsed number in tm is not used.
                    if (int.TryParse(e.Path, out tm) && int.TryParse(m.Path, out tm))
                    {
                        if (e.XLM.CompareTo(m.XLM) < 0) return -1;
                        if (e.XLM.CompareTo(m.XLM) > 0) return 1;
                    }
                    break;
                case SetSortState.AsName:
                    if (e.BLM.CompareTo(m.BLM) < 0) return -1;
                    if (e.BLM.CompareTo(m.BLM) > 0) return 1;
                    break;
                case SetSortState.AsPath:
                    if (e.Path.CompareTo(m.Path) < 0) return -1;
                    if (e.Path.CompareTo(m.Path) > 0) return 1;
                    break;
                // AsTexts and the remaining states treat sets with equal install state as equal.
                case SetSortState.AsTexts: 
                    break;
                case SetSortState.BackRawState:
                default:
                    break;
            }
            return 0;
        }
        /// <summary>
        /// 按類別把模板套系綁定到樹節點
        /// </summary>
        /// <param name="TopNode">類別節點</param>
        public void BindTreeNode(TreeNode TopNode)
        {
            // A tree node is created for every bound item, but it is added only when the item's
            // File_Category text equals TopNode.Text.
            foreach (ListViewItem MyItem in setview.Values)
            {
                Template_Set Myset= ((Template_Set)MyItem.Tag);
                TreeNode MyTreeNode= AppStaticItems.CreateTreeNode(MyItem.Text, Myset.name_en);
                MyTreeNode.Tag =  Myset;
                if (MyItem.SubItems["File_Category"].Text == TopNode.Text)
                    TopNode.Nodes.Add(MyTreeNode);
            }
            TopNode.Expand();
        }
    }
}
