/*
 * One row of the TBLSUBCATEGORY table: a sub-category of template sets.
 */

namespace _fenmeVikDB.Model
{
    public class TBLSUBCATEGORY
    {
    }
}
