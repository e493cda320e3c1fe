/*
 * A template package: what it is (PackageBaseInfo) and what it holds (PackageContent).
 */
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
    }
}
