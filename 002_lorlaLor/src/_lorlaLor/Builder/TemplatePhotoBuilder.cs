/*
 * Fills photo pages with images from a list and applies one XML template to them, creating new
 * pages when images are left over. SetTempToControl finds the page that owns PhotoEC_Control and
 * walks pages backward from it. On each page it inserts images taken from the end of its private
 * list until the page holds TempImageCount objects, then picks a paper type from page position and
 * object count and calls setObject with the template node. When images remain, it hands them, with
 * the same template, ID and count, to a new builder attached to a new page added to the
 * PageManager. Clearing _xml in the finishing pass makes later calls do nothing.
 */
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
        /// <summary>
        /// Exposed as TempName. It is copied into Package_ID of every page this builder visits and
        /// into any builder it creates.
        /// </summary>
        private string _I_Temp_ID;
        private ArrayList _imagelist;
        /// <summary>
        /// Number of objects a page should hold. The fill steps stop at it, and SetTempToControl
        /// may lower it to the count a page ended up with.
        /// </summary>
        private int _TempImageCount;
        /// <summary>
        /// Template XML; while it is null, SetTempToControl does nothing.
        /// </summary>
        private string _xml;
        private PhotoManager manager;
        private FlyProject ptApp;

        public TemplatePhotoBuilder(PhotoManager Mymanager, string m_tempxml, ArrayList imagelist)
        {
            this.manager = Mymanager;
            this._xml = m_tempxml;
            // A shallow copy, so removing entries here leaves the caller's list intact while the
            // photo objects themselves are shared.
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

        /// <summary>
        /// Once a pass sets _xml to null and applies the template to the pages, any further call
        /// returns at once.
        /// </summary>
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
                // Index of the page whose editor is PhotoEC_Control. It is -1 when none matches,
                // which skips the page loop entirely.
                count = this.manager.PageManager.FindIndex(page => page.PhotoEC_Control == this.PhotoEC_Control);
                // flag marks that the image supply is enough to fill pages. It starts true only
                // when there are fewer images than TempImageCount and existing pages plus images
                // equal it; for example, 2 pages and 3 images with TempImageCount 5.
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
                // Pages are visited from the matched one toward page 0. A pass that ends with
                // flag4 still true runs the finishing block and returns.
                while (count >= 0)
                {
                    flag4 = true;
                    item = this.manager.PageManager[count];
                    item.Package_ID = this._I_Temp_ID;
                    // Each pass takes the next template index, fills the page, applies the
                    // template, and then decides whether to stop, move to an earlier page, or loop
                    // again.
                    while (true)
                    {
                        int num;
                        int pageIndex;
                        // The template index is consumed before the exit check, so the pass that
                        // leaves a page still pops one entry.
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
                        // Enough images for this page switches flag on; for example, 3 images plus
                        // 2 objects with TempImageCount 5.
                        if ((this._imagelist.Count + item.PhotoEC_Control.PageObject.objectsEX_list.Count) >= this._TempImageCount)
                        {
                            flag = true;
                        }
                        // The last page, while flag is off, takes the branch whose size lookup
                        // scans every page. Other pages scan only the pages before the current
                        // one.
                        if ((item.Index == this.manager.PageManager.PageCount) && !flag)
                        {
                            // Images are taken from the end of the list and removed as they are
                            // used. A non-PhotoObject entry becomes a new object loaded from its
                            // ToString text as a file name.
                            num = this._imagelist.Count - 1;
                            while (num >= 0)
                            {
                                object photo = this._imagelist[num];
                                this._imagelist.RemoveAt(num);
                                if (!(photo is PhotoObject))
                                {
                                    ((PhotoObject) item.PhotoEC_Control.InsertObject(null, -1)).setImageFileName(photo.ToString(), true);
                                }
                                else if (nBox == null)
                                {
                                    // Only the first PhotoObject met in this fill is cloned onto
                                    // the page. Later PhotoObject entries are removed from the
                                    // list without being inserted.
                                    nBox = ((ExPhotoObject) photo).Clone();
                                    bool found = false;
                                    // BoxVirtarWidth entries are comma-separated sequence, width
                                    // and height. The first entry whose sequence is at least the
                                    // box's I_Sequence sets its virtual size; for example, with
                                    // entries 2,100,80 and 5,120,90, a box with I_Sequence 3 gets
                                    // 120 by 90.
                                    for (pageIndex = this.manager.PageManager.PageCount - 1; pageIndex >= 0; pageIndex--)
                                    {
                                        PhotoPage page = this.manager.PageManager[pageIndex];
                                        for (int i = 0; i < page.BoxVirtarWidth.Count; i++)
                                        {
                                            if (nBox.I_Sequence <= Convert.ToInt32(page.BoxVirtarWidth[i].ToString().Split(new char[] { ',' })[0]))
                                            {
                                                nBox.Virtarwidth = Convert.ToDouble(page.BoxVirtarWidth[i].ToString().Split(new char[] { ',' })[1]);
                                                nBox.Virtarheight = Convert.ToDouble(page.BoxVirtarWidth[i].ToString().Split(new char[] { ',' })[2]);
                                                found = true;
                                                break;
                                            }
                                        }
                                        if (found)
                                        {
                                            break;
                                        }
                                    }
                                    ((PhotoObject) item.PhotoEC_Control.InsertObject(nBox, -1)).setImage(item.PhotoEC_Control);
                                }
                                // Filling stops once the page holds TempImageCount objects,
                                // leaving the rest of the list for later steps.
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
                                object photo = this._imagelist[num];
                                this._imagelist.RemoveAt(num);
                                if (!(photo is PhotoObject))
                                {
                                    ((PhotoObject) item.PhotoEC_Control.InsertObject(null, -1)).setImageFileName(photo.ToString(), true);
                                }
                                else if (nBox == null)
                                {
                                    nBox = ((ExPhotoObject) photo).Clone();
                                    bool found = false;
                                    // Here the size lookup covers only pages before the current
                                    // one, nearest first.
                                    for (pageIndex = count - 1; pageIndex >= 0; pageIndex--)
                                    {
                                        PhotoPage page = this.manager.PageManager[pageIndex];
                                        for (int j = 0; j < page.BoxVirtarWidth.Count; j++)
                                        {
                                            if (nBox.I_Sequence <= Convert.ToInt32(page.BoxVirtarWidth[j].ToString().Split(new char[] { ',' })[0]))
                                            {
                                                nBox.Virtarwidth = Convert.ToDouble(page.BoxVirtarWidth[j].ToString().Split(new char[] { ',' })[1]);
                                                nBox.Virtarheight = Convert.ToDouble(page.BoxVirtarWidth[j].ToString().Split(new char[] { ',' })[2]);
                                                found = true;
                                                break;
                                            }
                                        }
                                        if (found)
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
                        // An empty lone page gets the Flip_Book layout and page 1 is deleted,
                        // ending this pass.
                        if ((item.PhotoEC_Control.PageObject.objectsEX_list.Count == 0) && (this.manager.PageManager.PageCount == 1))
                        {
                            item.PhotoEC_Control.setObject(PaperType.Flip_Book, new XmlNode[] { templateNode });
                            this.manager.PageManager.delPage(1);
                            break;
                        }
                        else
                        {
                            // A page holding exactly one object gets Left_Page or Right_Page by
                            // its side when count equals PageCount or 0. Otherwise it gets
                            // Left_Page when the helper check holds. Every other case gets
                            // Both_Page.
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
                            // A page holding exactly TempImageCount objects with no images left
                            // ends this pass with flag4 true, so the method finishes.
                            if ((item.PhotoEC_Control.PageObject.objectsEX_list.Count == this._TempImageCount) && (this._imagelist.Count == 0))
                            {
                                break;
                            }
                            // Objects beyond TempImageCount are deleted from the end. With 7
                            // objects and a count of 5, num runs 7 and 6, deleting two.
                            if ((item.PhotoEC_Control.PageObject.objectsEX_list.Count > this._TempImageCount) && (this._imagelist.Count == 0))
                            {
                                for (num = item.PhotoEC_Control.PageObject.objectsEX_list.Count; num >= (this._TempImageCount + 1); num--)
                                {
                                    int last = item.PhotoEC_Control.PageObject.objectsEX_list.IndexOf(item.PhotoEC_Control.PageObject.objectsEX_list[item.PhotoEC_Control.PageObject.objectsEX_list.Count - 1]);
                                    item.PhotoEC_Control.delObject(last);
                                }
                                item.PhotoEC_Control.ClearSelectArea();
                                item.PhotoEC_Control.selectObject(-1);
                                item.PhotoEC_Control.isSelected = false;
                            }
                            if (!flag && (item.PhotoEC_Control.PageObject.objectsEX_list.Count >= this._TempImageCount))
                            {
                                flag = true;
                            }
                            // With the list empty, a page at or under the count ends the pass,
                            // while an overfull one sets flag2 instead.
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
                                // Leftover images go to a new builder on a new page with
                                // Sort_Index count + 1. MainWindow is told the new page count
                                // before this pass ends.
                                if (this._imagelist.Count != 0)
                                {
                                    TemplatePhotoBuilder builder = new TemplatePhotoBuilder(this.manager, this._xml, this._imagelist);
                                    builder._I_Temp_ID = this._I_Temp_ID;
                                    builder._TempImageCount = this._TempImageCount;
                                    PhotoPage nextPage = new PhotoPage(builder);
                                    nextPage.Sort_Index = count + 1;
                                    this.manager.PageManager.Add(nextPage);
                                    ((MainWindow) this.manager.Owner).fManager_onPageAdd(this.manager.PageManager.PageCount);
                                    break;
                                }
                                // With flag on, the loop runs once more with flag4 false. That
                                // pass pops the next template index and exits, and the outer loop
                                // moves to the earlier page. TempImageCount becomes this page's
                                // object count.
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
                                        PhotoPage laterPage = new PhotoPage(builder2);
                                        laterPage.Sort_Index = (count + (2 * (list.Count + 1))) + 1;
                                        list.Add(laterPage);
                                    }
                                }
                                else if (flag)
                                {
                                    // The list is empty here: flag2 is set, and flag stays on only
                                    // when a single page exists.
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
                    // Moves to the earlier page. The finishing block below only runs when flag4
                    // stayed true.
                    count--;
                    if (flag4)
                    {
                        // Clearing the XML makes later calls return at once.
                        this._xml = null;
                        bool anySelected = this.manager.PageManager.FindAll(new Predicate<PhotoPage>(TemplatePhotoBuilder.IsSelected)).Count > 0;
                        PhotoPage[] collection = new PhotoPage[this.manager.PageManager.PageCount];
                        this.manager.PageManager.CopyTo(0, collection, 0, collection.Length);
                        int index = 0;
                        // The page loop uses index 0, which applies Both_Page to every page. When
                        // flag is off and the helper check holds, it uses index 1 instead, which
                        // applies Left_Page to left-side pages only.
                        if (!flag && Cata2DataTableHelper.gAi4FiA03(CategoryTemplateType.CategoryTemplateTypeStr))
                        {
                            index = 1;
                            flag = true;
                        }
                        else
                        {
                            index = 0;
                        }
                        foreach (PhotoPage page in collection)
                        {
                            if (((count < -1) && (this.manager.PageManager.PageCount == 1)) && (!page.Selected || !anySelected))
                            {
                                continue;
                            }
                            switch (index)
                            {
                                case 0:
                                    page.PhotoEC_Control.setObject(PaperType.Both_Page, new XmlNode[] { templateNode });
                                    break;

                                case 1:
                                    if (!page.PageType_Left)
                                    {
                                        break;
                                    }
                                    page.PhotoEC_Control.setObject(PaperType.Left_Page, new XmlNode[] { templateNode });
                                    flag = false;
                                    break;

                                case 2:
                                    if (page.PageType_Left)
                                    {
                                        break;
                                    }
                                    page.PhotoEC_Control.setObject(PaperType.Right_Page, new XmlNode[] { templateNode });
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
