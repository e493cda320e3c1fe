/*
 * A photo object that can be copied onto another page.
 */
using System;

namespace ePhotoMaker
{
    public class ExPhotoObject : CXQPKhAJUacLKlpBqx
    {
        public ExPhotoObject Clone()
        {
            throw new NotImplementedException();
        }
    }
}
