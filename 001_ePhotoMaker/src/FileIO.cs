/*
 * Logging entry point: WriteLine appends the line to Log\ePhotoMaker.log in the program's data
 * folder, beside the project and trace logs.
 */
using System;
namespace ePhotoMaker
{
    public class FileIO
    {

        public static void WriteLine(String str)
        {
            _lorlaLor.Default.WriteLog("ePhotoMaker.log", str);
        }
    }


}
