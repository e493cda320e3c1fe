/*
 * Prepares the ui-package.xml that unpacks a package installed without a key.
 */
using System;

namespace _lorlaLor.PackageInstall
{
    public class ProductKey
    {
        public static void CreateSystemResource(string key, string xmlPath)
        {
            throw new NotImplementedException();
        }

        public static void GetSizeRemoveEnding(string file, string xmlPath)
        {
            throw new NotImplementedException();
        }
    }
}
