/*
 * Declares a package publisher whose only member is a public parameterless constructor that does
 * nothing, so creating one has no side effects.
 */
using _fenmeVikDB.Model;
using _fenmeVikDB;
using _fenmeVikDB.DBUtility;
using _lorlaLor.Product;
using System.Windows.Forms;
using _lorlaLor.PackageInstall;
using _lorlaLor.ProjFile;

namespace _lorlaLor.PackageInstall
{
    public class PublishPackage
    {
         #region 构造函数
         public PublishPackage()
        {
           
        }
        #endregion
    }
}
