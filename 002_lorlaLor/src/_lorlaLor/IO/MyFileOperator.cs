/*
 * File helpers for the project's photos: delete, the names shown for a path, and reading and
 * writing images through file streams, so that no image keeps its file open.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace _lorlaLor.IO
{
    public class MyFileOperator
    {
        /// <summary>
        /// 删除文件，或文件夹连同其内容；不存在时不做任何事
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (File.Exists(path)) File.Delete(path);
            else FileOperate.DeleteDirectory(path);
        }

        /// <summary>
        /// 路径中的文件名，不含扩展名
        /// </summary>
        public static string FilterFileName(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        /// 显示给用户的文件名，带扩展名以示文件类型
        /// </summary>
        public static string ConvertFileNameDisplayKind(string path)
        {
            return Path.GetFileName(path);
        }

        /// <summary>
        /// 从文件读出图像的副本，文件随即关闭
        /// </summary>
        public static Image ReadImage(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            using (Image image = Image.FromStream(stream))
                return new Bitmap(image);
        }

        /// <summary>
        /// 把图像存为JPEG文件
        /// </summary>
        public static void SaveImage(Image image, string path)
        {
            using (FileStream stream = File.Create(path))
                image.Save(stream, ImageFormat.Jpeg);
        }
    }
}
