/*
 * One row of the TBLTEMPLATE_SET_CATEGORY table: a category of template sets.
 */
using System;
using System.Data;
using System.Drawing;

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE_SET_CATEGORY
    {
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
    }
}
