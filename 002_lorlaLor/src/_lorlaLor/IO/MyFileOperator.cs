/*
 * File helpers for the project's photos: delete, and the names shown for a path.
 */
using System;

namespace _lorlaLor.IO
{
    public class MyFileOperator
    {
        public static void DeleteFile(string path)
        {
            throw new NotImplementedException();
        }

        public static string FilterFileName(string path)
        {
            throw new NotImplementedException();
        }

        public static string ConvertFileNameDisplayKind(string path)
        {
            throw new NotImplementedException();
        }
    }
}
