/*
 * The languages the program's interface can show.
 */
namespace _lorlaLor.Language
{
    public enum Language
    {
        SimplifiedChinese,
        TraditionalChinese,
        English
    }
}
