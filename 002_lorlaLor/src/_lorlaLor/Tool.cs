/*
 * Helpers: a string search in a list, a template set from an online row, an image copy and a
 * process stop.
 */
using System;
using System.Drawing;
using _lorlaLor.Project;

namespace _lorlaLor
{
    public class Tool
    {
        public static bool ContainString(string[] list, string value)
        {
            throw new NotImplementedException();
        }

        public static Template_Set DataRowFormDataRow_Template_Set(_fenmeVikDB.Model.TBLTEMPLATE_SET row)
        {
            throw new NotImplementedException();
        }

        public static Image GetCloneImage(Image image, Rectangle rect)
        {
            throw new NotImplementedException();
        }

        public static bool StopProcess(int processId)
        {
            throw new NotImplementedException();
        }
    }
}
