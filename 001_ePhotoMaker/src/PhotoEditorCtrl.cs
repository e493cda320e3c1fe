/*
 * The page editor: shows one page's photo objects, lays them out from template XML and renders the
 * page into m_BmpShow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using _lorlaLor.Project;

namespace ePhotoMaker
{
    public class PhotoEditorCtrl : UserControl
    {
        public Bitmap m_BmpShow;
        public bool isSelected;
        private PageObject pageObject = new PageObject();

        public PageObject PageObject
        {
            get { return pageObject; }
        }

        public int TemplateIndex { get; set; }

        public object InsertObject(CXQPKhAJUacLKlpBqx obj, int index)
        {
            throw new NotImplementedException();
        }

        public void delObject(int index)
        {
            throw new NotImplementedException();
        }

        public void selectObject(int index)
        {
            throw new NotImplementedException();
        }

        public void ClearSelectArea()
        {
            throw new NotImplementedException();
        }

        public void setObject(PaperType paperType, XmlNode[] nodes)
        {
            throw new NotImplementedException();
        }
    }
}
