/*
 * What a template package is: its file, product, data source and project.
 */
namespace _lorlaLor.PackageInstall
{
    public class PackageBaseInfo
    {
        public string PackageFileName { get; set; }
        public string Product { get; set; }
        public string DataSourceName { get; set; }
        public bool IncludeSourceImage { get; set; }
        public string ProjectName { get; set; }
        public bool IsVIP { get; set; }
    }
}
