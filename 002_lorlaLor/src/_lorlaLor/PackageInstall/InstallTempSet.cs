/*
 * The template set that an install puts into the database: the name it gets, the folder of the
 * template directory its package was unpacked to, and, once imported, its id.
 */
namespace _lorlaLor.PackageInstall
{
    public class InstallTempSet
    {
        public string Name { get; set; }
        public string Folder { get; set; }
        public string TemplateSetId { get; set; }
    }
}
