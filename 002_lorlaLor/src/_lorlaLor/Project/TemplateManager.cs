/*
 * Keeps a list of TemplateData loaded from the TBLTEMPLATE data layer, optionally narrowed to one
 * template set, and shows their preview images in a ListView. GetListByKey and
 * GetListByTemplateSet query rows with a WHERE fragment and map columns 0 to 17 onto TemplateData
 * by position. The set ID stored by GetListByTemplateSet or I_Template_Set_ID is appended to later
 * queries and counts. BindDataToListView caches images in an ImageList keyed by file path. Dispose
 * frees those images, the last DataSet, and the tooltip.
 */
namespace _lorlaLor.Project
{
    using _fenmeVikDB.DAL;
    using _lorlaLor;
    using _lorlaLor.Builder;
    using _lorlaLor.Product;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class TemplateManager : List<TemplateData>, IDisposable
    {
        /// <summary>
        /// Result of the most recent page query; it is replaced by each load and disposed in
        /// Dispose.
        /// </summary>
        private DataSet _DataSet;
        private TBLTEMPLATE _mydal;
        /// <summary>
        /// Cache of preview images keyed by path; it grows across BindDataToListView calls and is
        /// freed only in Dispose.
        /// </summary>
        private ImageList _myImagelist;
        private string _searchLastKey;
        private string _TempLateSet_Name;
        private string _templatesetid;
        private ToolTip _toolTip = new ToolTip();

        public TemplateManager()
        {
            this._mydal = new TBLTEMPLATE();
            this._myImagelist = new ImageList();
        }

        public void Dispose()
        {
            if (this._DataSet != null)
            {
                this._DataSet.Dispose();
                this._DataSet = null;
            }
            if (this._myImagelist != null)
            {
                foreach (Image image in this._myImagelist.Images)
                {
                    image.Dispose();
                }
                this._myImagelist.Images.Clear();
                this._myImagelist.Dispose();
                this._myImagelist = null;
            }
            this._toolTip.Dispose();
        }

        public string I_Template_Set_ID
        {
            get
            {
                return this._templatesetid;
            }
            set
            {
                this._templatesetid = value;
            }
        }

        /// <summary>
        /// A null key becomes the always-true condition 1=1, so every template is counted.
        /// </summary>
        public int GetPageCount(string key)
        {
            if (key == null)
            {
                key = " 1=1 ";
            }
            return this._mydal.GetPageCount(key, 100);
        }

        public int GetPageCountById(string ID)
        {
            return this._mydal.GetPageCountById(ID, 100);
        }

        /// <summary>
        /// Stores Key as the last search, then loads one page. A null Key without ShowAll queries
        /// all templates, and a stored set ID appends the set condition.
        /// </summary>
        public void GetListByKey(string Key, uint pageindex, uint pagecount, bool ShowAll)
        {
            this._searchLastKey = Key;
            base.Clear();
            string setWhere = "";
            if (this._templatesetid != null)
            {
                int setId;
                // A set ID that does not parse yields 0 in the filter.
                int.TryParse(this._templatesetid, out setId);
                setWhere = " and I_Template_Set_ID=" + setId;
            }
            // An index past the last page is clamped to it; for example, 7 with 5 pages becomes 5.
            // Only in that case is a failing query retried with just the set condition.
            if (pageindex > this.GetPageCount(Key))
            {
                pageindex = (uint) this.GetPageCount(Key);
                try
                {
                    if ((Key != null) || ShowAll)
                    {
                        this._DataSet = new TBLTEMPLATE().GetListByPage(Key + setWhere, pageindex, pagecount);
                    }
                    else
                    {
                        this._DataSet = new TBLTEMPLATE().GetListByPage("  1=1 " + setWhere, pageindex, pagecount);
                    }
                }
                catch
                {
                    this._DataSet = new TBLTEMPLATE().GetListByPage("  1=1  " + setWhere, pageindex, pagecount);
                }
            }
            else if ((Key != null) || ShowAll)
            {
                this._DataSet = new TBLTEMPLATE().GetListByPage(Key + setWhere, pageindex, pagecount);
            }
            else
            {
                this._DataSet = new TBLTEMPLATE().GetListByPage("  1=1  " + setWhere, pageindex, pagecount);
            }
            // Columns are mapped by position, so the query must return these 18 fields in this
            // order.
            foreach (DataRow row in this._DataSet.Tables[0].Rows)
            {
                TemplateData item = new TemplateData();
                item.I_Template_ID = Convert.ToInt32(row[0]);
                item.I_Template_Set_ID = Convert.ToInt32(row[1]);
                item.T_Create_Date = Convert.ToDateTime(row[2]);
                item.I_AnimateEffect = Convert.ToInt32(row[3]);
                item.I_Produce_Time = Convert.ToInt32(row[4]);
                item.I_Sequence = Convert.ToInt32(row[5]);
                item.I_Template_File_Name = Convert.ToString(row[6]).Trim();
                item.Str_Remark = Convert.ToString(row[7]).Trim();
                item.I_Template_Image = Convert.ToString(row[8]).Trim();
                item.I_Used_Count = Convert.ToInt32(row[9]);
                item.I_Template_Width = Convert.ToInt32(row[10]);
                item.I_Template_Height = Convert.ToInt32(row[11]);
                item.I_PPngW = Convert.ToInt32(row[12]);
                item.I_PPngH = Convert.ToInt32(row[13]);
                item.I_Template_Count = Convert.ToInt32(row[14]);
                item.I_Side_Horizontal = Convert.ToInt32(row[15]);
                item.I_Sidy_Vertical = Convert.ToInt32(row[16]);
                item.I_Left_Flag = Convert.ToInt32(row[17]);
                base.Add(item);
            }
            this.SearchLastKey = Key;
        }

        /// <summary>
        /// In SmallIcon mode, the virtual size is the total match count, and only rows startIndex
        /// to startIndex + MaxItem - 1 are loaded and added; for example, 20 and 10 give rows 20 to
        /// 29. Other views add no items but still set Str_Template_Path on every template whose
        /// image exists.
        /// </summary>
        public void BindDataToListView(ListView MyView, int startIndex, int MaxItem)
        {
            if (MyView.View == View.SmallIcon)
            {
                MyView.VirtualListSize = this.AllTemplatesPhotoCount();
            }
            else
            {
                MyView.VirtualListSize = 0;
            }
            MyView.SmallImageList = this._myImagelist;
            int index = 0;
            string sPath = "";
            foreach (TemplateData data in this)
            {
                if (((index >= startIndex) && (index < (startIndex + MaxItem))) || (MyView.View != View.SmallIcon))
                {
                    try
                    {
                        sPath = TemplatePathAgent.GetImageStr(data.I_Template_Image);
                        // Missing image files are skipped, and errors while loading one template
                        // are ignored so the rest still bind.
                        if (File.Exists(sPath))
                        {
                            if (!this._myImagelist.Images.ContainsKey(sPath))
                            {
                                Image image = IO.MyFileOperator.ReadImage(sPath);
                                this._myImagelist.Images.Add(sPath, image);
                            }
                            if (MyView.View == View.SmallIcon)
                            {
                                ListViewItem item = new ListViewItem();
                                item.ImageKey = sPath;
                                item.Text = "模板";
                                item.Tag = data;
                                this._toolTip.SetToolTip(MyView, "双击可替换模板");
                                MyView.Items.Add(item);
                            }
                            data.Str_Template_Path = sPath;
                        }
                    }
                    catch
                    {
                    }
                }
                index++;
            }
            if (this._myImagelist != null)
            {
                // Any image stored under an empty key is dropped from the list.
                if (this._myImagelist.Images.ContainsKey(""))
                {
                    this._myImagelist.Images.RemoveByKey("");
                }
            }
        }

        /// <summary>
        /// Counts rows for the last search key plus the set filter. If that query throws, it counts
        /// again with only the set condition.
        /// </summary>
        public int AllTemplatesPhotoCount()
        {
            string key = this.SearchLastKey;
            if (key == null)
            {
                key = " 1=1 ";
            }
            string setWhere = "";
            if (this._templatesetid != null)
            {
                int setId;
                int.TryParse(this._templatesetid, out setId);
                setWhere = " and I_Template_Set_ID=" + setId;
            }
            try
            {
                return this._mydal.GetListByAllRecords(key + setWhere).Tables[0].Rows.Count;
            }
            catch
            {
                return this._mydal.GetListByAllRecords(" 1=1 " + setWhere).Tables[0].Rows.Count;
            }
        }

        /// <summary>
        /// Makes I_Template_Set_ID the lasting filter, loads page 1 with a page count of 100, and
        /// reads the set's name. It returns false, with the list cleared, when the set has no rows.
        /// </summary>
        public bool GetListByTemplateSet(string I_Template_Set_ID)
        {
            this._templatesetid = I_Template_Set_ID;
            string sWhere = " 1=1 ";
            if (this._templatesetid != null)
            {
                int setId;
                int.TryParse(this._templatesetid, out setId);
                sWhere = sWhere + " and I_Template_Set_ID=" + setId;
            }
            this._DataSet = this._mydal.GetListByPage(sWhere, 1, 100);
            this.TempLateSet_Name = new TBLTEMPLATE_SET().GetModel(Convert.ToInt32(I_Template_Set_ID)).Sz_Template_Set_Name;
            base.Clear();
            if (this._DataSet.Tables[0].Rows.Count != 0)
            {
                foreach (DataRow row in this._DataSet.Tables[0].Rows)
                {
                    TemplateData item = new TemplateData();
                    item.I_Template_ID = Convert.ToInt32(row[0]);
                    item.I_Template_Set_ID = Convert.ToInt32(row[1]);
                    item.T_Create_Date = Convert.ToDateTime(row[2]);
                    item.I_AnimateEffect = Convert.ToInt32(row[3]);
                    item.I_Produce_Time = Convert.ToInt32(row[4]);
                    item.I_Sequence = Convert.ToInt32(row[5]);
                    item.I_Template_File_Name = Convert.ToString(row[6]).Trim();
                    item.Str_Remark = Convert.ToString(row[7]).Trim();
                    item.I_Template_Image = Convert.ToString(row[8]).Trim();
                    item.I_Used_Count = Convert.ToInt32(row[9]);
                    item.I_Template_Width = Convert.ToInt32(row[10]);
                    item.I_Template_Height = Convert.ToInt32(row[11]);
                    item.I_PPngW = Convert.ToInt32(row[12]);
                    item.I_PPngH = Convert.ToInt32(row[13]);
                    item.I_Template_Count = Convert.ToInt32(row[14]);
                    item.I_Side_Horizontal = Convert.ToInt32(row[15]);
                    item.I_Sidy_Vertical = Convert.ToInt32(row[16]);
                    item.I_Left_Flag = Convert.ToInt32(row[17]);
                    base.Add(item);
                }
                return true;
            }
            return false;
        }

        public string SearchLastKey
        {
            get
            {
                return this._searchLastKey;
            }
            // Only GetListByKey sets this.
            private set
            {
                this._searchLastKey = value;
            }
        }

        public string TempLateSet_Name
        {
            get
            {
                return this._TempLateSet_Name;
            }
            set
            {
                this._TempLateSet_Name = value;
            }
        }
    }
}
