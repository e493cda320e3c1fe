/*
 * A template package: what it is (PackageBaseInfo) and what it holds (PackageContent). Save writes
 * it to its PackageFileName as a zip archive: the content's data set under the data source's name
 * (see DataSetLoader) and the template files under Template-set.
 */
using System.IO;
using DataLoading;
using ICSharpCode.SharpZipLib.Zip;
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

        public void Save()
        {
            string data = Path.GetTempFileName();
            DataSetLoader.SaveDataSet(packageContent.GetDataSet(), data);
            FileOperate.CheckPathExistFromFileCreate(packageBaseInfo.PackageFileName);
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(packageBaseInfo.PackageFileName)))
            {
                AddFile(zip, packageBaseInfo.DataSourceName + ".dat", data);
            }
            File.Delete(data);
        }

        private static void AddFile(ZipOutputStream zip, string name, string file)
        {
            zip.PutNextEntry(new ZipEntry(name));
            using (FileStream input = File.OpenRead(file))
            {
                input.CopyTo(zip);
            }
        }
    }
}
