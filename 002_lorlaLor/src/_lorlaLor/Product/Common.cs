/*
 * Keeps one process-wide MessageResult, starting at Cancel, that any code may read or overwrite.
 */
using _fenmeVikDB.Model;
using _lorlaLor.Project;
using System.Windows.Forms;

namespace _lorlaLor.Product
{
    public class Common
    {
        public static MessageResult msgResult = MessageResult.Cancel;
    }
}
