/*
 * One row of the TBLTEMPSET_SPECIAL table: the special a template set belongs to.
 */

namespace _fenmeVikDB.Model
{
    public class TBLTEMPSET_SPECIAL
    {
        public int I_Template_Set_ID { get; set; }
        public string name { get; set; }
    }
}
