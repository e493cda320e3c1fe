/*
 * The project's image library and its sub-libraries.
 */
namespace _lorlaLor.Element
{
    public class ProjImageLib
    {
        public static void LoadSubLibList()
        {
            throw new System.NotImplementedException();
        }
    }
}
