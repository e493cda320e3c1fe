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
        /// The detail rows of a set, as TBLTEMPLATE_SET_DETAIL_BLL.GetListByTemplateSet found them.
        /// </summary>
        public DataRowCollection Rows { get; set; }

        public void SetObjectName(string value)
        {
            this.ObjectName = value;
        }

        public void SetElementID(string value)
        {
            this.ElementID = value;
        }

        public void SetTemplateSetGuid(string value)
        {
            this.TemplateSetGuid = value;
        }

        public void SetSourceImagePath(string value)
        {
            this.SourceImagePath = value;
        }

        public void SetExecuteKey(string value)
        {
            this.ExecuteKey = value;
        }

        public void SetTemplateSetId(string value)
        {
            this.I_Template_Set_ID = value;
        }

        public void SetSequence(string value)
        {
            this.I_Sequence = value;
        }

        public void SetUser(_lorlaLor.Handle.LocalUser user)
        {
            this.UserId = user.UserId;
        }
    }
}
