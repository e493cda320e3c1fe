using System;
using System.IO;
using _lorlaLor.IO;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class PackagesTests
    {
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ePhotoMaker.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void CopyDirectoryRenamesClashesAndMergesFolders()
        {
            string root = NewFolder();
            string src = Path.Combine(root, "src"), dst = Path.Combine(root, "dst");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            Directory.CreateDirectory(Path.Combine(dst, "sub"));
            File.WriteAllText(Path.Combine(src, "photo.jpg"), "new");
            File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "b");
            File.WriteAllText(Path.Combine(dst, "photo.jpg"), "old");

            FileOperate.CopyDirectory(src, dst);

            Assert.Equal("old", File.ReadAllText(Path.Combine(dst, "photo.jpg")));
            string[] renamed = Directory.GetFiles(dst, "*photo.jpg");
            Assert.Equal(2, renamed.Length);
            string copy = Array.Find(renamed, f => Path.GetFileName(f) != "photo.jpg");
            Assert.Equal("new", File.ReadAllText(copy));
            Assert.True(long.Parse(Path.GetFileName(copy).Replace("photo.jpg", "")) > 0);
            Assert.Equal("b", File.ReadAllText(Path.Combine(dst, "sub", "b.txt")));
            Assert.Equal("sub", FileOperate.GetFileFolder(Path.Combine(dst, "sub", "b.txt")));

            FileOperate.DeleteDirectory(root);
            Assert.False(Directory.Exists(root));
        }
    }
}
