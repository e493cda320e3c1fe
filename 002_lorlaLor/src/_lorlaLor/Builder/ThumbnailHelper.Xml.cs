/*
 * The part of ThumbnailHelper that reads template XML text and its size attributes.
 */
using System;
using System.Drawing;
using System.Xml;

namespace _lorlaLor.Builder
{
    public partial class ThumbnailHelper
    {
        private static XmlElement DocBySring(string xml)
        {
            throw new NotImplementedException();
        }

        private static Size Chkformat(string sizeText)
        {
            throw new NotImplementedException();
        }
    }
}
