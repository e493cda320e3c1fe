/*
 * Unpacks a package file into a folder, with a key or with a ui-package.xml.
 */
using System;

namespace _lorlaLor.PackageInstall
{
    public class UnPackage
    {
        private string packageFile;
        private string targetDir;
        private string keyOrXml;

        public UnPackage(string file, string dir, string keyOrXml)
        {
            this.packageFile = file;
            this.targetDir = dir;
            this.keyOrXml = keyOrXml;
        }

        public bool SaveUnPackage()
        {
            throw new NotImplementedException();
        }
    }
}
