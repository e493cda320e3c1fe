/*
 * Turns the rows of a DataTable into records whose properties carry the column names.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace _fenmeVikDB
{
    public static class DataTableExtensions
    {
        public static List<T> ToList<T>(this DataTable table) where T : new()
        {
            throw new NotImplementedException();
        }
    }
}
