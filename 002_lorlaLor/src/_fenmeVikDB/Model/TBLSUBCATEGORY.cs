/*
 * One row of the TBLSUBCATEGORY table: a sub-category of template sets.
 */
using System;
using System.Data;
using System.Drawing;

namespace _fenmeVikDB.Model
{
    public class TBLSUBCATEGORY
    {
        public string SubCategoryId { get; set; }
        public string CategoryId { get; set; }
        public string SubCategoryName { get; set; }
    }
}
