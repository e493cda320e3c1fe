/*
 * Tells that the page editor's photos have changed.
 */
using System;

namespace ePhotoMaker
{
    public class PhotoChangedEventArgs : EventArgs
    {
    }
}
