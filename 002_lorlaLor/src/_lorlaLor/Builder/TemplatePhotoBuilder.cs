namespace _lorlaLor.Builder
{
    using _lorlaLor.Project;
    using ePhotoMaker;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml;

    public class TemplatePhotoBuilder
    {
        private string _I_Temp_ID;
        private ArrayList _imagelist;
        private int _TempImageCount;
        private string _xml;
        private PhotoManager manager;
        private FlyProject ptApp;

        public TemplatePhotoBuilder(PhotoManager Mymanager, string m_tempxml, ArrayList imagelist)
        {
            this.manager = Mymanager;
            this._xml = m_tempxml;
            this._imagelist = (ArrayList) imagelist.Clone();
        }

        public string TempXml
        {
            get
            {
                return this._xml;
            }
            set
            {
                this._xml = value;
            }
        }

        public int TempImageCount
        {
            get
            {
                return this._TempImageCount;
            }
            set
            {
                this._TempImageCount = value;
            }
        }

        public string TempName
        {
            get
            {
                return this._I_Temp_ID;
            }
            set
            {
                this._I_Temp_ID = value;
            }
        }

        public PhotoEditorCtrl PhotoEC_Control { get; set; }

        private static bool IsSelected(PhotoPage page)
        {
            return page.Selected;
        }

        public void SetTempToControl()
        {
            if (this._xml != null)
            {
                int count;
                bool flag;
                bool flag4;
                PhotoPage item;
                XmlDocument templateDocument = new XmlDocument();
                templateDocument.XmlResolver = null;
                templateDocument.LoadXml(this._xml);
                XmlNode templateNode = templateDocument.DocumentElement;
                count = this.manager.PageManager.FindIndex(page => page.PhotoEC_Control == this.PhotoEC_Control);
                if (this._imagelist.Count < this._TempImageCount)
                {
                    if ((this.manager.PageManager.Pages.Count + this._imagelist.Count) == this._TempImageCount)
                    {
                        flag = true;
                    }
                    else if (this._TempImageCount == this._imagelist.Count)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
                bool flag2 = false;
                List<PhotoPage> list = new List<PhotoPage>();
                while (count >= 0)
                {
                    flag4 = true;
                    item = this.manager.PageManager[count];
                    item.Package_ID = this._I_Temp_ID;
                    while (true)
                    {
                        int num;
                        int num2;
                        if (item.TemplateIndexList.Count != 0)
                        {
                            item.PhotoEC_Control.TemplateIndex = item.TemplateIndexList[0];
                            item.TemplateIndexList.RemoveAt(0);
                        }
                        if (!flag4)
                        {
                            break;
                        }
                        PhotoObject nBox = null;
                        if ((this._imagelist.Count + item.PhotoEC_Control.PageObject.objectsEX_list.Count) >= this._TempImageCount)
                        {
                            flag = true;
                        }
                        if ((item.Index == this.manager.PageManager.PageCount) && !flag)
                        {
                            num = this._imagelist.Count - 1;
                            while (num >= 0)
                            {
                                object obj2 = this._imagelist[num];
                                this._imagelist.RemoveAt(num);
                                if (!(obj2 is PhotoObject))
                                {
                                    ((PhotoObject) item.PhotoEC_Control.InsertObject(null, -1)).setImageFileName(obj2.ToString(), true);
                                }
                                else if (nBox == null)
                                {
                                    nBox = ((ExPhotoObject) obj2).Clone();
                                    bool flag5 = false;
                                    for (num2 = this.manager.PageManager.PageCount - 1; num2 >= 0; num2--)
                                    {
                                        PhotoPage page2 = this.manager.PageManager[num2];
                                        for (int i = 0; i < page2.BoxVirtarWidth.Count; i++)
                                        {
                                            if (nBox.I_Sequence <= Convert.ToInt32(page2.BoxVirtarWidth[i].ToString().Split(new char[] { ',' })[0]))
                                            {
                                                nBox.Virtarwidth = Convert.ToDouble(page2.BoxVirtarWidth[i].ToString().Split(new char[] { ',' })[1]);
                                                nBox.Virtarheight = Convert.ToDouble(page2.BoxVirtarWidth[i].ToString().Split(new char[] { ',' })[2]);
                                                flag5 = true;
                                                break;
                                            }
                                        }
                                        if (flag5)
                                        {
                                            break;
                                        }
                                    }
                                    ((PhotoObject) item.PhotoEC_Control.InsertObject(nBox, -1)).setImage(item.PhotoEC_Control);
                                }
                                if (item.PhotoEC_Control.PageObject.objectsEX_list.Count >= this._TempImageCount)
                                {
                                    break;
                                }
                                num--;
                            }
                        }
                        else
                        {
                            num = this._imagelist.Count - 1;
                            while (num >= 0)
                            {
                                object obj3 = this._imagelist[num];
                                this._imagelist.RemoveAt(num);
                                if (!(obj3 is PhotoObject))
                                {
                                    ((PhotoObject) item.PhotoEC_Control.InsertObject(null, -1)).setImageFileName(obj3.ToString(), true);
                                }
                                else if (nBox == null)
                                {
                                    nBox = ((ExPhotoObject) obj3).Clone();
                                    bool flag6 = false;
                                    for (num2 = count - 1; num2 >= 0; num2--)
                                    {
                                        PhotoPage page3 = this.manager.PageManager[num2];
                                        for (int j = 0; j < page3.BoxVirtarWidth.Count; j++)
                                        {
                                            if (nBox.I_Sequence <= Convert.ToInt32(page3.BoxVirtarWidth[j].ToString().Split(new char[] { ',' })[0]))
                                            {
                                                nBox.Virtarwidth = Convert.ToDouble(page3.BoxVirtarWidth[j].ToString().Split(new char[] { ',' })[1]);
                                                nBox.Virtarheight = Convert.ToDouble(page3.BoxVirtarWidth[j].ToString().Split(new char[] { ',' })[2]);
                                                flag6 = true;
                                                break;
                                            }
                                        }
                                        if (flag6)
                                        {
                                            break;
                                        }
                                    }
                                    ((PhotoObject) item.PhotoEC_Control.InsertObject(nBox, -1)).setImage(item.PhotoEC_Control);
                                }
                                if (item.PhotoEC_Control.PageObject.objectsEX_list.Count >= this._TempImageCount)
                                {
                                    break;
                                }
                                num--;
                            }
                        }
                        item.PhotoEC_Control.ClearSelectArea();
                        item.PhotoEC_Control.isSelected = false;
                        if ((item.PhotoEC_Control.PageObject.objectsEX_list.Count == 0) && (this.manager.PageManager.PageCount == 1))
                        {
                            item.PhotoEC_Control.setObject(PaperType.Flip_Book, new XmlNode[] { templateNode });
                            this.manager.PageManager.delPage(1);
                            break;
                        }
                        else
                        {
                            if ((item.PageType_Left && (count == this.manager.PageManager.PageCount)) && (item.PhotoEC_Control.PageObject.objectsEX_list.Count == 1))
                            {
                                item.PhotoEC_Control.setObject(PaperType.Left_Page, new XmlNode[] { templateNode });
                            }
                            else if ((!item.PageType_Left && (count == this.manager.PageManager.PageCount)) && (item.PhotoEC_Control.PageObject.objectsEX_list.Count == 1))
                            {
                                item.PhotoEC_Control.setObject(PaperType.Right_Page, new XmlNode[] { templateNode });
                            }
                            else if ((item.PageType_Left && (count == 0)) && (item.PhotoEC_Control.PageObject.objectsEX_list.Count == 1))
                            {
                                item.PhotoEC_Control.setObject(PaperType.Left_Page, new XmlNode[] { templateNode });
                            }
                            else if ((!item.PageType_Left && (count == 0)) && (item.PhotoEC_Control.PageObject.objectsEX_list.Count == 1))
                            {
                                item.PhotoEC_Control.setObject(PaperType.Right_Page, new XmlNode[] { templateNode });
                            }
                            else if (Cata2DataTableHelper.gAi4FiA03(CategoryTemplateType.CategoryTemplateTypeStr) && (item.PhotoEC_Control.PageObject.objectsEX_list.Count == 1))
                            {
                                item.PhotoEC_Control.setObject(PaperType.Left_Page, new XmlNode[] { templateNode });
                            }
                            else
                            {
                                item.PhotoEC_Control.setObject(PaperType.Both_Page, new XmlNode[] { templateNode });
                            }
                            if ((item.PhotoEC_Control.PageObject.objectsEX_list.Count == this._TempImageCount) && (this._imagelist.Count == 0))
                            {
                                break;
                            }
                            if ((item.PhotoEC_Control.PageObject.objectsEX_list.Count > this._TempImageCount) && (this._imagelist.Count == 0))
                            {
                                for (num = item.PhotoEC_Control.PageObject.objectsEX_list.Count; num >= (this._TempImageCount + 1); num--)
                                {
                                    int num3 = item.PhotoEC_Control.PageObject.objectsEX_list.IndexOf(item.PhotoEC_Control.PageObject.objectsEX_list[item.PhotoEC_Control.PageObject.objectsEX_list.Count - 1]);
                                    item.PhotoEC_Control.delObject(num3);
                                }
                                item.PhotoEC_Control.ClearSelectArea();
                                item.PhotoEC_Control.selectObject(-1);
                                item.PhotoEC_Control.isSelected = false;
                            }
                            if (!flag && (item.PhotoEC_Control.PageObject.objectsEX_list.Count >= this._TempImageCount))
                            {
                                flag = true;
                            }
                            if (this._imagelist.Count == 0)
                            {
                                if ((this._imagelist.Count + item.PhotoEC_Control.PageObject.objectsEX_list.Count) <= this._TempImageCount)
                                {
                                    break;
                                }
                                flag2 = true;
                            }
                            if (!(flag2 && (item.PhotoEC_Control.PageObject.objectsEX_list.Count == 0)))
                            {
                                if (this._imagelist.Count != 0)
                                {
                                    TemplatePhotoBuilder builder = new TemplatePhotoBuilder(this.manager, this._xml, this._imagelist);
                                    builder._I_Temp_ID = this._I_Temp_ID;
                                    builder._TempImageCount = this._TempImageCount;
                                    PhotoPage page4 = new PhotoPage(builder);
                                    page4.Sort_Index = count + 1;
                                    this.manager.PageManager.Add(page4);
                                    ((MainWindow) this.manager.Owner).fManager_onPageAdd(this.manager.PageManager.PageCount);
                                    break;
                                }
                                if (flag)
                                {
                                    flag4 = false;
                                    this._TempImageCount = item.PhotoEC_Control.PageObject.objectsEX_list.Count;
                                }
                                if (this._imagelist.Count != 0)
                                {
                                    if (!flag && (count == 0))
                                    {
                                        TemplatePhotoBuilder builder2 = new TemplatePhotoBuilder(this.manager, this._xml, this._imagelist);
                                        builder2._I_Temp_ID = this._I_Temp_ID;
                                        builder2._TempImageCount = this._TempImageCount;
                                        PhotoPage page5 = new PhotoPage(builder2);
                                        page5.Sort_Index = (count + (2 * (list.Count + 1))) + 1;
                                        list.Add(page5);
                                    }
                                }
                                else if (flag)
                                {
                                    flag2 = true;
                                    if (this.manager.PageManager.PageCount > 1)
                                    {
                                        flag = false;
                                    }
                                    else
                                    {
                                        flag = true;
                                    }
                                }
                            }
                        }
                    }
                    count--;
                    if (flag4)
                    {
                        this._xml = null;
                        bool flag7 = this.manager.PageManager.FindAll(new Predicate<PhotoPage>(TemplatePhotoBuilder.IsSelected)).Count > 0;
                        PhotoPage[] collection = new PhotoPage[this.manager.PageManager.PageCount];
                        this.manager.PageManager.CopyTo(0, collection, 0, collection.Length);
                        int index = 0;
                        if (!flag && Cata2DataTableHelper.gAi4FiA03(CategoryTemplateType.CategoryTemplateTypeStr))
                        {
                            index = 1;
                            flag = true;
                        }
                        else
                        {
                            index = 0;
                        }
                        foreach (PhotoPage page6 in collection)
                        {
                            if (((count < -1) && (this.manager.PageManager.PageCount == 1)) && (!page6.Selected || !flag7))
                            {
                                continue;
                            }
                            switch (index)
                            {
                                case 0:
                                    page6.PhotoEC_Control.setObject(PaperType.Both_Page, new XmlNode[] { templateNode });
                                    break;

                                case 1:
                                    if (!page6.PageType_Left)
                                    {
                                        break;
                                    }
                                    page6.PhotoEC_Control.setObject(PaperType.Left_Page, new XmlNode[] { templateNode });
                                    flag = false;
                                    break;

                                case 2:
                                    if (page6.PageType_Left)
                                    {
                                        break;
                                    }
                                    page6.PhotoEC_Control.setObject(PaperType.Right_Page, new XmlNode[] { templateNode });
                                    flag = false;
                                    break;
                            }
                        }
                        return;
                    }
                }
            }
        }
    }
}
