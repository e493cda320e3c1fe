/*
 * One row of the TBLELEMENT_SPECIAL table: the special an element belongs to.
 */

namespace _fenmeVikDB.Model
{
    public class TBLELEMENT_SPECIAL
    {
        public string ElementID { get; set; }
        public string name { get; set; }
    }
}
