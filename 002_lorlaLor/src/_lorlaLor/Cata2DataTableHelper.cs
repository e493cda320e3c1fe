/*
 * Tells whether a category or business type string is switched on: "1" or "true" (any case).
 */
using System;

namespace _lorlaLor
{
    public class Cata2DataTableHelper
    {
        public static bool gAi4FiA03(string typeStr)
        {
            return typeStr != null && (typeStr.Trim() == "1" || bool.TrueString.Equals(typeStr.Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
