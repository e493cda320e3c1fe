/*
 * Loads the online list of template sets and their catalogue images.
 */
using System;
using System.Drawing;

namespace _lorlaLor.Project
{
    public class ResourceHelper
    {
        public static TemplateSetManager LoadOnlineTplSetList(string category, SpecialManager manager)
        {
            throw new NotImplementedException();
        }

        public static Image LoadCatalogImageByUrl(string fileName, string filePath)
        {
            throw new NotImplementedException();
        }
    }
}
