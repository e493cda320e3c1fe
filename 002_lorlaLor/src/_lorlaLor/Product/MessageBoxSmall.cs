/*
 * A small message box.
 */
using System.Windows.Forms;

namespace _lorlaLor.Product
{
    public class MessageBoxSmall
    {
        public static void Show(string text)
        {
            // Empty caption, a single OK button and the information icon; the call blocks until
            // the box closes.
            MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
