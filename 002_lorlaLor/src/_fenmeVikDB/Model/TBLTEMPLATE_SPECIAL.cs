/*
 * One row of the TBLTEMPLATE_SPECIAL table: the special a template belongs to.
 */

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE_SPECIAL
    {
        public int I_Template_ID { get; set; }
        public string name { get; set; }
    }
}
