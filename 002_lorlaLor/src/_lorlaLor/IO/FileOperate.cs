/*
 * Static file-system helpers: copy a file or a whole folder tree, delete a folder, build
 * parent-folder names from a path, make sure a file's folder exists, and unpack a package file
 * into a folder. UnPackFiles takes one of two routes by key. When DecryptKey is empty, it prepares
 * a ui-package.xml in the target folder's parent through ProductKey calls, unpacks against that
 * file and deletes it on success. Otherwise it unpacks with the key and, if the database login
 * succeeds, passes the unpacked Template-set folder to getImagetypeList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CDownload;

namespace _lorlaLor.IO
{
    public class FileOperate
    {
        /// <summary>
        /// Copies only when the source exists and does nothing otherwise; the destination folder is
        /// created as needed and an existing destination file is overwritten.
        /// </summary>
        public static void CopyFiles(string yanfilepath, string mudifilepath)
        {
            if (File.Exists(yanfilepath))
            {
                CheckPathExistFromFileCreate(mudifilepath);
                File.Copy(yanfilepath, mudifilepath, true);
            }
        }
        public static void CopyDirectory(string Src, string Dst)
        {
            if (!Directory.Exists(Src)) return;
            if (!Directory.Exists(Dst)) Directory.CreateDirectory(Dst);
            DirectoryInfo srcinfo = new DirectoryInfo(Src);
            FileInfo[] fileinfo = srcinfo.GetFiles();
            foreach (FileInfo _fileinfo in fileinfo)
            {
                string dstname = Dst + "\\" + _fileinfo.Name;
                // On a name clash the current tick count is prefixed, for example photo.jpg
                // becomes <ticks>photo.jpg, retried until the name is unused, so files already in
                // Dst are never overwritten despite the overwrite flag.
                while (File.Exists(dstname))
                {
                    dstname = Dst + "\\" + DateTime.Now.Ticks.ToString() + _fileinfo.Name;
                }
                _fileinfo.CopyTo(dstname, true);
            }
            DirectoryInfo[] direinfo = srcinfo.GetDirectories();
            foreach (DirectoryInfo _direinfo in direinfo)
            {
                string dstname = Dst + "\\" + _direinfo.Name;

                // Subfolders are copied recursively and merge into same-named folders that already
                // exist in Dst.
                CopyDirectory(_direinfo.FullName, dstname);
            }
        }
        public static void DeleteDirectory(string path)
        {
            if (!Directory.Exists(path)) return;
            else Directory.Delete(path, true);
        }
        /// <summary>
        /// Walks upward, prepending each ancestor's name and a backslash, and stops once an
        /// ancestor has no parent. For C:\a\b\f.txt it prepends b, then a, then the root's name, so
        /// the drive is included and the result ends with a backslash.
        /// </summary>
        private static void BuildParentPath(string path, ref string result)
        {
            DirectoryInfo info = Directory.GetParent(path);
            result = info.Name + "\\" + result;
            if (info.Parent != null && info.Parent.Name.Length > 0)
                BuildParentPath(info.FullName, ref result);
        }
       
        /// <summary>
        /// 返回路径[父目录名]
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static string GetFileFolderUncleck(string filepath)
        {
            string app = "";
            BuildParentPath(filepath, ref app);
            return app;
        }
        /// <summary>
        /// 返回路径的父目录名
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static string GetFileFolder(string filepath)
        {
            // Gives only the immediate parent's name, such as b for C:\a\b\f.txt; for a root path
            // GetParent returns null and reading Name throws NullReferenceException.
            return Directory.GetParent(filepath).Name;
        }

        /// <summary>
        /// 检查路径是否存在，不存在则创建
        /// </summary>
        /// <param name="filepath"></param>
        public static bool CheckPathExistFromFileCreate(string filepath)
        {
            // The return value reports whether the folder already existed: false means it was just
            // created, not that creating it failed.
            if (!Directory.Exists(Directory.GetParent(filepath).FullName))
            {
                Directory.CreateDirectory(Directory.GetParent(filepath).FullName);
                return false;
            }
            else return true;
        }
        /// <summary>
        /// 检查一个路径是否存在
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static bool CheckPathExistFromFile(string filepath)
        {
            if (!Directory.Exists(Directory.GetParent(filepath).FullName))
            {
                return false;
            }
            else return true;
        }

        public static bool UnPackFiles(string file, string dir, string DecryptKey)
        {
            // Returns false when the file is missing or when SaveUnPackage reports failure.
            if (!File.Exists(file))
            {
                return false;
            }
            else if (DecryptKey == "")
            {
                // The xml goes into dir's parent folder, not into dir itself, and is deleted only
                // when unpacking succeeds.
                _lorlaLor.PackageInstall.ProductKey.CreateSystemResource("PACKAGE_KEY_PLACEHOLDER", Directory.GetParent(dir).FullName + @"\ui-package.xml");
                _lorlaLor.PackageInstall.ProductKey.GetSizeRemoveEnding(file, Directory.GetParent(dir).FullName + "\\ui-package.xml");
                _lorlaLor.PackageInstall.UnPackage unpackage = new _lorlaLor.PackageInstall.UnPackage(file, dir, Directory.GetParent(dir).FullName + @"\ui-package.xml");
                if (unpackage.SaveUnPackage())
                {
                    File.Delete(Directory.GetParent(dir).FullName + @"\ui-package.xml");
                    return true;
                }
            }
            else
            {
                _lorlaLor.PackageInstall.UnPackage unpackage = new _lorlaLor.PackageInstall.UnPackage(file, dir, DecryptKey);
                string pack = dir + @"\Template-set";
                if (unpackage.SaveUnPackage())
                {
                    // getImagetypeList runs only after loginDb succeeds, but true is returned
                    // either way once unpacking has succeeded.
                    if (CDownload.FileOperateionFuctions.loginDb())
                    {
                        CDownload.FileOperateionFuctions.getImagetypeList(pack);
                    }
                    return true;
                }
            }
            
            return false;
        }
    }
}
