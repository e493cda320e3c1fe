/*
 * Represents one album page: its size, sort position, a lazily loaded thumbnail and the layout XML
 * with a linear undo/redo history. Assigning XmlInner records the text in the nested InnerXmlStack
 * and moves its cursor onto the new entry, while SetXmlInnerUnChangeNeedSave changes only the
 * text. The stack holds XML snapshots and a cursor, GoPrevious and GoNext step back and forth
 * through them (undo, redo), and it reports each state change through CanRedoOrUnDo. A page is made
 * from a page of the project; RenderPage draws its photo onto the template set's page.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using _lorlaLor.Builder;
using _lorlaLor.Product;
using _fenmeVikDB.DBUtility;
using ImageFilters;

namespace _lorlaLor.Project
{
    /// <summary>
    /// 表示相册的一页
    /// </summary>
    public class PhotoBookPage : PhotoPage
    {
        private ImageEffects _imageEffects = new ImageEffects();

        /// <summary>
        /// 工程的一页
        /// </summary>
        public PhotoBookPage(PageObject pageObject) : base(pageObject)
        {
            PageName = pageObject.PageName;
        }

        /// <summary>
        /// 把本页的照片绘到模板套的页面上，作为本页的图像
        /// </summary>
        public void RenderPage(TemplateSetState state)
        {
            PaintThumbImage = _imageEffects.RenderToTemplate(PhotoSourceImage, state, SortIndex);
            Width = PaintThumbImage.Width;
            Height = PaintThumbImage.Height;
        }

        /// <summary>
        /// 已经被套用的模板张数
        /// </summary>
        public int TemplateOrigCount { get; set; }
        /// <summary>
        /// 模板XmlDoc
        /// </summary>
        private XmlDocument _TemplateDoc;
        /// <summary>
        /// 模板XmlDoc
        /// </summary>
        public XmlDocument TemplateDoc
        {
            get { return _TemplateDoc; }
            set { _TemplateDoc = value; }
        }

        public string ViewName { get; set; }

        /// <summary>
        /// 页面Xml的类型
        /// </summary>
        public XMLType PageXmlType { get; set; }


        /// <summary>
        /// 获得一个 System.String ，表示本页属于哪个相册。
        /// </summary>
        private string _PageName;
        /// <summary>
        /// 获得一个 System.String ，表示ePhotoBookDB中该相册的ID。
        /// </summary>
        public string PageName
        {
            get {
                return _PageName; }
            set {
                _PageName = value; 
            }
        }
        /// <summary>
        /// 获得一个 System.Drawing.Image ，页面的缩略图。
        /// </summary>
        private string _PreBImagePath;
        private Image _PreBImage;
        public Image PaintThumbImage
        {
            get
            {
                // Loads from _PreBImagePath only while no image is cached; later reads reuse the
                // cached image, and a null path leaves the result null.
                if (_PreBImage == null && null != _PreBImagePath) {
                    _PreBImage = Image.FromFile(_PreBImagePath);
                }
                return _PreBImage;
            }
            set
            {
                _PreBImage = value;
            }
        }
        /// <summary>
        /// 返回XmlDoc的持久文本串
        /// </summary>
        public string XmlInner
        {
            get
            {
                return _xmlInner;
            }
            set
            {
                _xmlInner = value;

                // Null or empty text is stored but never enters the history.
                if (!string.IsNullOrEmpty(_xmlInner))
                {
                    // The stack is created on the first non-empty assignment, so XmlStack stays
                    // null until then.
                    if (XmlStack == null)
                        _xmlStack = new InnerXmlStack();

                    // A non-change push appends without moving the cursor; the loop below steps
                    // onto the new entry.
                    XmlStack.Push(_xmlInner,false);
                    // GoNext sets havnext to true only when no next entry exists, so the first
                    // successful step ends the loop. Example: history [A], cursor 0, assign B:
                    // Push gives [A, B] with cursor 0, GoNext returns B and moves the cursor to 1,
                    // then the loop stops.
                    for (int i = 0; i < XmlStack.ListCount; i++)
                    {
                        //定位 最新一位
                        bool havnext = false;
                        XmlStack.GoNext(ref havnext);
                        if (!havnext)
                        {
                            break;
                        }
                    }
                }
            }
        }

        private string _xmlInner;
        /// <summary>
        /// 设置XmlInner，但不引发更新xmldoc
        /// </summary>
        /// <param name="xmlinner"></param>
        public void SetXmlInnerUnChangeNeedSave(string xmlinner)
        {
            // No snapshot is pushed and no CanRedoOrUnDo event fires.
            _xmlInner = xmlinner;
        }
        /// <summary>
        /// 判断Xml是否已经修改过并且保存
        /// </summary>
        private bool _IsSaveView = false;

        /// <summary>
        /// 判断Xml是否已经修改过并且保存
        /// </summary>
        public bool IsSaveView
        {
            get { return _IsSaveView; }
            set { _IsSaveView = value; }
        }


        private InnerXmlStack _xmlStack;
        public InnerXmlStack XmlStack { get { return _xmlStack; } }

        /// <summary>
        /// PhotoBookManager.SortPhotoBook uses this as the ascending key among pages of the same
        /// PageXmlType.
        /// </summary>
        private int _sortIndex;
        /// <summary>
        /// 设置或返回页面序号
        /// </summary>
        public int SortIndex { get { return _sortIndex; } set { _sortIndex = value; } }
        private int _width;
        /// <summary>
        /// 返回宽度
        /// </summary>
        public int Width { get { return _width; } set { _width = value; } }
        private int _height;
        /// <summary>
        /// 返回高度
        /// </summary>
        public int Height { get { return _height; } set { _height = value; } }

        /// <summary>
        /// Xml存在栈类
        /// </summary>
        public class InnerXmlStack
        {
            /// <summary>
            /// Raised with the RedoOrUnDo state boxed as sender, so handlers read the state from
            /// sender.
            /// </summary>
            public event EventHandler CanRedoOrUnDo;//添加可撤销或重做事件

            /// <summary>
            /// IsPushChange true marks an edit: a snapshot equal to the newest is skipped and the
            /// cursor moves to the end; false appends without moving the cursor.
            /// </summary>
            public void Push(string XmlStr, bool IsPushChange)
            {
                if (_xmlList == null)
                    _xmlList = new List<string>();

                // Pushing after undo drops the redo branch: with [A, B, C] and cursor 0, C then B
                // are removed before the new entry is added.
                if (CurrentIndex < ListCount - 1)
                {
                    for (int i = ListCount - 1; i > CurrentIndex; i--)
                    {
                        _xmlList.RemoveAt(i);
                    }
                }

                if (IsPushChange)
                {
                    _state = RedoOrUnDo.CanAll;
                    // After the truncation the newest entry is the current one, so re-pushing
                    // unchanged XML returns early with no entry and no event.
                    if (_xmlList.Count > 0 && _xmlList[_xmlList.Count - 1] == XmlStr)
                    {
                        return;
                    }

                    _xmlList.Add(XmlStr);
                }
                else
                    _xmlList.Add(XmlStr);

                if (IsPushChange)
                {
                    if (_xmlList.Count > 0)
                        CurrentIndex = _xmlList.Count - 1;
                    else
                        CurrentIndex = 0;
                }

                //此部和LogOP才是按顺序来的
                //先触发撤销触发
                if (this.CurrentIndex > 0)
                    _state |= RedoOrUnDo.CanUnDo;
                //再触发重做触发
                if (ListCount > 1 && IsPushChange)
                    _state |= RedoOrUnDo.CanRedo;

         
                DoStateChange();
            }

            //取得最近的字符串
            public string Peek(ref bool HavRet)
            {
                string sXmlInner = null;
                // Peek never moves the cursor; a negative cursor or an empty list yields null with
                // HavRet set true.
                if (CurrentIndex < 0)
                {
                    HavRet = true;
                    return sXmlInner;
                }

                if (_xmlList.Count > 0)
                {
                    sXmlInner = _xmlList[CurrentIndex];
                }
                else
                    sXmlInner = GoPrevious(ref HavRet);

                return sXmlInner;
            }

            //取得后一字符串
            public string GoNext(ref bool HavRet)
            {
                string sXmlInner = null;
                // Returns the next entry and advances the cursor, or null with HavRet true at the
                // end; like ListCount it needs a prior Push, which creates the list.
                if (CurrentIndex <= ListCount - 1)
                {
                    if (CurrentIndex + 1 <= ListCount - 1)
                    {
                        sXmlInner = _xmlList[CurrentIndex + 1];
                        CurrentIndex++;
                    }
                    else
                        HavRet = true;
                }
                DoStateChange();
                return sXmlInner;
            }

            /// <summary>
            /// Handlers see the state as it was before this call; afterwards it resets to CanAll
            /// when entries exist beyond the cursor or the state is exactly CanUnDo.
            /// </summary>
            private void DoStateChange()
            {
                    if (CanRedoOrUnDo != null)
                    CanRedoOrUnDo(_state, new EventArgs());

                if (CurrentIndex < ListCount - 1 || _state == RedoOrUnDo.CanUnDo)
                    _state = RedoOrUnDo.CanAll;
            }

            //取得前一字符串
            public string GoPrevious(ref bool HavRet)
            {
                string sXmlInner = null;
                // Mirrors GoNext backwards but raises no event.
                if (CurrentIndex >= 0)
                {
                    if (0 <= CurrentIndex - 1)
                    {
                        sXmlInner = _xmlList[CurrentIndex - 1];
                        CurrentIndex--;
                    }
                    else
                        HavRet = true;
                }
                if (CurrentIndex < ListCount - 1 || _state == RedoOrUnDo.CanUnDo)
                    _state = RedoOrUnDo.CanAll;

                return sXmlInner;
            }

            public int ListCount { get { return _xmlList.Count; } }
            /// <summary>
            /// Starts at 0, so the first snapshot pushed becomes current whether or not it is a
            /// change.
            /// </summary>
            private int CurrentIndex
            {
                get { return _currentIndex; }
                set {
                    _currentIndex = value;
                }
            }

            private List<string> _xmlList;
            private int _currentIndex;
            private RedoOrUnDo _state;
            private EventArgs _VXObjectChangedEventArgs;


            static object _VXObjectChangedKey = new object();
        }
        /// <summary>
        ///     redo或是undo：可按位组合，CanAll即CanRedo与CanUnDo
        /// </summary>
        [Flags]
        public enum RedoOrUnDo
        {
            CanRedo = 1, CanUnDo = 2, CanAll = CanRedo | CanUnDo, CanNo = 0
        }
    }
}
