/*
 * One row of the TBLTEMPLATE_SET_DETAIL table: a page of a template set and the element it shows.
 */
using System.Data;

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE_SET_DETAIL
    {
        public string I_Template_Set_ID { get; set; }
        public string I_Sequence { get; set; }
        public string ObjectName { get; set; }
        public string ElementID { get; set; }
        public string SourceImagePath { get; set; }
        public string ExecuteKey { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// The guid a package stamps on its details; not a column.
        /// </summary>
        public string TemplateSetGuid { get; set; }

        /// <summary>
        /// The detail rows of a set, as TBLTEMPLATE_SET_DETAIL_BLL.IRQM5Xm05wQtjNEFm found them.
        /// </summary>
        public DataRowCollection WTNHJXIr2q1uXVUBf { get; set; }

        public void jBdgFOc4DoByl52Ixx(string value)
        {
            this.ObjectName = value;
        }

        public void EHNKE1CDEsJLhIKpj(string value)
        {
            this.ElementID = value;
        }

        public void yt52GStPBXGtsYMXL(string value)
        {
            this.TemplateSetGuid = value;
        }

        public void Oesa6iHxbkQN87eO6V(string value)
        {
            this.SourceImagePath = value;
        }

        public void dIsIME31m6pHCKtAes(string value)
        {
            this.ExecuteKey = value;
        }

        public void XiCKyp4p6mLXRrdg0Q(string value)
        {
            this.I_Template_Set_ID = value;
        }

        public void mZEaUaQHPg79wf8fm(string value)
        {
            this.I_Sequence = value;
        }

        public void iRvCl6pczXK6BN7WBK(_lorlaLor.Handle.LocalUser user)
        {
            this.UserId = user.WTNHJXIr2q1uXVUBf;
        }
    }
}
