/*
 * The template type of the chosen category: "1" when its templates fill a single left page (the
 * template's I_Left_Flag), else "0". The template that is applied sets it.
 */
namespace _lorlaLor
{
    public class CategoryTemplateType
    {
        public static string CategoryTemplateTypeStr { get; set; }
    }
}
