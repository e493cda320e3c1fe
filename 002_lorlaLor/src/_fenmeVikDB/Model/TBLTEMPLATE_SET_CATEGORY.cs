/*
 * One row of the TBLTEMPLATE_SET_CATEGORY table: a category of template sets.
 */

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE_SET_CATEGORY
    {
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
    }
}
