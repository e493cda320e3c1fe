/*
 * Unpacks a package file into a folder, with a key or with a ui-package.xml. A package is a zip
 * archive; the key is its password. A ui-package.xml (see ProductKey) gives the key and the number
 * of bytes of the file that make the package.
 */
using System;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using _lorlaLor.IO;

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

        /// <summary>
        /// Writes every file of the package under targetDir; false when the file is no package or
        /// the key does not open it.
        /// </summary>
        public bool SaveUnPackage()
        {
            string key = keyOrXml;
            byte[] data = File.ReadAllBytes(packageFile);
            if (File.Exists(keyOrXml))
            {
                XmlDocument document = new XmlDocument();
                document.Load(keyOrXml);
                key = document.DocumentElement.GetAttribute("key");
                Array.Resize(ref data, int.Parse(document.DocumentElement.GetAttribute("size")));
            }
            try
            {
                using (ZipFile zip = new ZipFile(new MemoryStream(data)))
                {
                    zip.Password = key;
                    foreach (ZipEntry entry in zip)
                    {
                        if (!entry.IsFile) continue;
                        string target = targetDir + "\\" + entry.Name.Replace('/', '\\');
                        FileOperate.CheckPathExistFromFileCreate(target);
                        using (Stream input = zip.GetInputStream(entry))
                        using (FileStream output = File.Create(target))
                        {
                            input.CopyTo(output);
                        }
                    }
                }
                return true;
            }
            catch (ZipException)
            {
                return false;
            }
        }
    }
}
