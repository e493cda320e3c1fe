/*
 * One row of the TBLTEMPLATE_SET table: a template set, local or from the online list.
 */
using System;
using System.Data;
using System.Drawing;

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE_SET
    {
        public string Sz_Template_Set_Name { get; set; }
        public string name { get; set; }
        public string name_en { get; set; }
        public string category { get; set; }
        public string file_path { get; set; }
        public string thumb_filename { get; set; }
        public string thumb_filepath { get; set; }
        public string DownUrl { get; set; }
        public int install { get; set; }
        public string Path { get; set; }
        public DateTime SortTime { get; set; }
        public string BLM { get; set; }
        public string XLM { get; set; }

        public void BY46UUCIc28RkcddTn6(string value)
        {
            throw new NotImplementedException();
        }

        public void qJ567encuQXyGcx6F1(string value)
        {
            throw new NotImplementedException();
        }

        public void Ei0WZinnFuNV6oXY5(_lorlaLor.Handle.LocalUser user)
        {
            throw new NotImplementedException();
        }

        public void GfOWJdnl6QBf9KMml(Image image)
        {
            throw new NotImplementedException();
        }

        public void Stw4mVn3EqAwqNPKU(string value)
        {
            throw new NotImplementedException();
        }

        public string yt52GStPBXGtsYMXL()
        {
            throw new NotImplementedException();
        }
    }
}
