/*
 * The project's image library and its sub-libraries: the folders of the project's pages, source
 * images and thumbnails (AppInfo.AppPath_*). Loading the list makes each folder ready.
 */
using System.IO;
using _lorlaLor.ProjFile;

namespace _lorlaLor.Element
{
    public class ProjImageLib
    {
        public static void LoadSubLibList()
        {
            foreach (string dir in new string[] { AppInfo.AppPath_pages, AppInfo.AppPath_soucreImages, AppInfo.AppPath_ThumbImages })
            {
                Directory.CreateDirectory(dir);
            }
        }
    }
}
