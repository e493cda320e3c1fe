/*
 * Adds to the TBLTEMPLATE record an I_Sequence integer, which TemplateManager fills from the sixth
 * column of each query row.
 */
namespace _lorlaLor.Project
{
    using _fenmeVikDB.Model;

    public class TemplateData : TBLTEMPLATE
    {
        private int _I_Sequence;

        public int I_Sequence
        {
            get
            {
                return this._I_Sequence;
            }
            set
            {
                this._I_Sequence = value;
            }
        }
    }
}
