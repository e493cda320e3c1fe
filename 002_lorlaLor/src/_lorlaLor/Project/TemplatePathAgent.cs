/*
 * Finds the image file of a template.
 */
namespace _lorlaLor.Project
{
    public class TemplatePathAgent
    {
        public static string GetImageStr(string templateImage)
        {
            throw new System.NotImplementedException();
        }
    }
}
