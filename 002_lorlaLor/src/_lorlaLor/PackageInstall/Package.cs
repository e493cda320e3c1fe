/*
 * A template package: what it is (PackageBaseInfo) and what it holds (PackageContent). Save writes
 * it to its PackageFileName as a zip archive: the content's data set under the data source's name
 * (see DataSetLoader) and the template files under Template-set.
 */
using System.IO;
using DataLoading;
using ICSharpCode.SharpZipLib.Zip;
using _fenmeVikDB.Model;
using _lorlaLor.IO;

namespace _lorlaLor.PackageInstall
{
    public class Package
    {
        private PackageBaseInfo packageBaseInfo = new PackageBaseInfo();
        private PackageContent packageContent = new PackageContent();

        public PackageBaseInfo PackageBaseInfo
        {
            get { return packageBaseInfo; }
        }

        public PackageContent PackageContent
        {
            get { return packageContent; }
        }

        /// <summary>
        /// Each template's file is packed as Template-set\&lt;ElementID&gt;&lt;extension&gt;, and the
        /// template then names that path, relative to the folder the package is unpacked to.
        /// </summary>
        public void Save()
        {
            FileOperate.CheckPathExistFromFileCreate(packageBaseInfo.PackageFileName);
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(packageBaseInfo.PackageFileName)))
            {
                foreach (TBLTEMPLATE template in packageContent.Templates)
                {
                    if (!File.Exists(template.OwnerNativePath)) continue;
                    string name = @"Template-set\" + template.ElementID + Path.GetExtension(template.OwnerNativePath);
                    AddFile(zip, name, template.OwnerNativePath);
                    template.OwnerNativePath = name;
                }
                string data = Path.GetTempFileName();
                DataSetLoader.SaveDataSet(packageContent.GetDataSet(), data);
                AddFile(zip, packageBaseInfo.DataSourceName + ".dat", data);
                File.Delete(data);
            }
        }

        private static void AddFile(ZipOutputStream zip, string name, string file)
        {
            zip.PutNextEntry(new ZipEntry(ZipEntry.CleanName(name)));
            using (FileStream input = File.OpenRead(file))
            {
                input.CopyTo(zip);
            }
        }
    }
}
