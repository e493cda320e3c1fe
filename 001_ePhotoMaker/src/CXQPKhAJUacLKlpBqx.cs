/*
 * One photo object on a page of the page editor.
 */
using System;

namespace ePhotoMaker
{
    public class CXQPKhAJUacLKlpBqx
    {
        public int I_Sequence { get; set; }
        public double Virtarwidth { get; set; }
        public double Virtarheight { get; set; }

        public void setImageFileName(string fileName, bool fit)
        {
            throw new NotImplementedException();
        }

        public void setImage(PhotoEditorCtrl ctrl)
        {
            throw new NotImplementedException();
        }
    }
}
