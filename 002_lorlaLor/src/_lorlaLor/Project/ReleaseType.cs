/*
 * What a release of an album produces; the kinds combine.
 */
using System;

namespace _lorlaLor.Project
{
    [Flags]
    public enum ReleaseType
    {
        JPG = 1,
        PDF = 2,
        PlayerEXE = 4,
        Upload = 8
    }
}
