/*
 * One row of the TBLTEMPLATE_SET table: a template set, local or from the online list.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE_SET
    {
        /// <summary>
        /// Left at 0, DbHelperOleDb.InsertSql leaves this key out so the table assigns it, and
        /// TBLTEMPLATE_SET_BLL.Add writes it back.
        /// </summary>
        public int I_Template_Set_ID { get; set; }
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
        /// <summary>
        /// The recent-set search orders by this, newest first, and keeps the first recentCount.
        /// </summary>
        public DateTime SortTime { get; set; }
        public string BLM { get; set; }
        public string XLM { get; set; }
        public string SubCategoryId { get; set; }
        public string UserId { get; set; }
        public string Ani { get; set; }
        /// <summary>
        /// The set's preview image, as PNG.
        /// </summary>
        public byte[] ReImage { get; set; }

        public void SetAni(string value)
        {
            this.Ani = value;
        }

        public void SetName(string value)
        {
            // One value fills all three name columns, so the local search, which matches name or
            // name_en and keys its result by name_en, finds the set under it.
            this.Sz_Template_Set_Name = value;
            this.name = value;
            this.name_en = value;
        }

        public void SetUser(_lorlaLor.Handle.LocalUser user)
        {
            // Only the user's id is kept; a null user throws here.
            this.UserId = user.UserId;
        }

        public void SetReImage(Image image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // Saving as PNG gives the same byte format whatever the image was loaded from; the
                // image itself is left to the caller.
                image.Save(stream, ImageFormat.Png);
                this.ReImage = stream.ToArray();
            }
        }

        public void SetSubCategoryId(string value)
        {
            this.SubCategoryId = value;
        }

        /// <summary>
        /// The set's id, given by the table when the set is inserted.
        /// </summary>
        public string GetTemplateSetId()
        {
            // Reads "0" until the set has gone through TBLTEMPLATE_SET_BLL.Add.
            return this.I_Template_Set_ID.ToString();
        }
    }
}
