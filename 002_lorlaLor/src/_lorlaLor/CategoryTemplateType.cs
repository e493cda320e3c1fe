/*
 * The template type of the chosen category.
 */
namespace _lorlaLor
{
    public class CategoryTemplateType
    {
        public static string CategoryTemplateTypeStr
        {
            get { throw new System.NotImplementedException(); }
        }
    }
}
