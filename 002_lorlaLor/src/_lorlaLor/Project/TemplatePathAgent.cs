/*
 * Finds the image file of a template: template files lie in the Template folder of the
 * application data, unless their path is rooted.
 */
using System.IO;

namespace _lorlaLor.Project
{
    public class TemplatePathAgent
    {
        public static string TemplateDirectory
        {
            get { return Default.ApplicationDataPath + @"\Template"; }
        }

        /// <summary>
        /// The path in this system's form, as the image loader takes it.
        /// </summary>
        public static string GetImageStr(string templateImage)
        {
            return Path.Combine(TemplateDirectory, templateImage).Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
