/*
 * One row of the TBLSUBCATEGORY table: a sub-category of template sets.
 */

namespace _fenmeVikDB.Model
{
    public class TBLSUBCATEGORY
    {
        public string SubCategoryId { get; set; }
        public string CategoryId { get; set; }
        public string SubCategoryName { get; set; }
    }
}
