/*
 * Logging entry point whose WriteLine accepts a string and discards it.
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
        }
    }


}
