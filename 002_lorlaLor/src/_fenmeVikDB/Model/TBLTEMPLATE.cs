/*
 * One row of the TBLTEMPLATE table: a page template of a template set. Str_Template_Path is the
 * image path found for it, the element values are those of a package; neither is a column.
 */
using System;

namespace _fenmeVikDB.Model
{
    public class TBLTEMPLATE
    {
        public int I_Template_ID { get; set; }
        public int I_Template_Set_ID { get; set; }
        public DateTime T_Create_Date { get; set; }
        public int I_AnimateEffect { get; set; }
        public int I_Produce_Time { get; set; }
        public string I_Template_File_Name { get; set; }
        public string Str_Remark { get; set; }
        public string I_Template_Image { get; set; }
        public int I_Used_Count { get; set; }
        public int I_Template_Width { get; set; }
        public int I_Template_Height { get; set; }
        public int I_PPngW { get; set; }
        public int I_PPngH { get; set; }
        public int I_Template_Count { get; set; }
        public int I_Side_Horizontal { get; set; }
        public int I_Sidy_Vertical { get; set; }
        public int I_Left_Flag { get; set; }
        public string Str_Template_Path { get; set; }

        /// <summary>
        /// What a package carries for a template made from an element (PackageBuilder).
        /// </summary>
        public string ElementID { get; set; }
        public string OwnerNativePath { get; set; }
        public string ElementType { get; set; }
        public string ElementStatus { get; set; }
        public string ElementText { get; set; }
        public string TemplateSetGuid { get; set; }
        public string ObjectName { get; set; }

        public void SetElementID(string value)
        {
            this.ElementID = value;
        }

        public void SetOwnerNativePath(string value)
        {
            this.OwnerNativePath = value;
        }

        public void SetElementType(string value)
        {
            this.ElementType = value;
        }

        public void SetElementStatus(string value)
        {
            this.ElementStatus = value;
        }

        public void SetElementText(string value)
        {
            this.ElementText = value;
        }

        public void SetTemplateSetGuid(string value)
        {
            this.TemplateSetGuid = value;
        }

        public void SetObjectName(string value)
        {
            this.ObjectName = value;
        }
    }
}
