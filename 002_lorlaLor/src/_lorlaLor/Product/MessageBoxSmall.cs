/*
 * A small message box.
 */
namespace _lorlaLor.Product
{
    public class MessageBoxSmall
    {
        public static void Show(string text)
        {
            throw new System.NotImplementedException();
        }
    }
}
