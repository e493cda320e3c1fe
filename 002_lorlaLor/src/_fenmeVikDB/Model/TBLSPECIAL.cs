/*
 * One row of the TBLSPECIAL table: a named special with its content and property.
 */

namespace _fenmeVikDB.Model
{
    public class TBLSPECIAL
    {
        public string name { get; set; }
        public string value { get; set; }
        public string SP_CONTENT { get; set; }
        public string I_SPROPERTY { get; set; }
    }
}
