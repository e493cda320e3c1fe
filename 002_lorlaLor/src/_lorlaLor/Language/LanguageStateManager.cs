/*
 * Keeps one Language value for the whole process in a static field behind a static property; it
 * holds the type's default until something assigns it.
 */
namespace _lorlaLor.Language
{
    public class LanguageStateManager
    {
        private static _lorlaLor.Language.Language languageState;
        public static _lorlaLor.Language.Language LanguageState
        {
            get
            {
                return languageState;
            }
            set
            {
                languageState = value;
            }
        }
    }
}
