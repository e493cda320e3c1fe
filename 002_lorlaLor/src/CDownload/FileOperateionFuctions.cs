/*
 * After a package is unpacked: log in to the template database and register the image types of the
 * unpacked template set.
 */
namespace CDownload
{
    public class FileOperateionFuctions
    {
        public static bool loginDb()
        {
            throw new System.NotImplementedException();
        }

        public static void getImagetypeList(string path)
        {
            throw new System.NotImplementedException();
        }
    }
}
