/*
 * Logging entry point: WriteLine appends the line to Log\ePhotoMaker.log in the program's data
 * folder, beside the project and trace logs.
 */
using System;
using System.Runtime.CompilerServices;
namespace ePhotoMaker
{
    public class FileIO
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteLine(String str)
        {
            _lorlaLor.Default.WriteLog("ePhotoMaker.log", str);
        }
    }


}
