/*
 * Prepares the ui-package.xml that unpacks a package installed without a key: the key it is
 * unpacked with, and the size of the package it belongs to.
 */
using System.IO;
using System.Xml;

namespace _lorlaLor.PackageInstall
{
    public class ProductKey
    {
        /// <summary>
        /// Writes the key the package is unpacked with: &lt;package key="..."/&gt;.
        /// </summary>
        public static void CreateSystemResource(string key, string xmlPath)
        {
            XmlDocument document = new XmlDocument();
            XmlElement package = document.CreateElement("package");
            package.SetAttribute("key", key);
            document.AppendChild(package);
            document.Save(xmlPath);
        }

        /// <summary>
        /// Records the package file's length: unpacking reads that many bytes and drops whatever
        /// was appended after them.
        /// </summary>
        public static void GetSizeRemoveEnding(string file, string xmlPath)
        {
            XmlDocument document = new XmlDocument();
            document.Load(xmlPath);
            document.DocumentElement.SetAttribute("size", new FileInfo(file).Length.ToString());
            document.Save(xmlPath);
        }
    }
}
