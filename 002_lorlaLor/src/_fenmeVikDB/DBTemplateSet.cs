/*
 * Queries over the template-set tables: the specials, and the local search of template sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using _lorlaLor.Project;

namespace _fenmeVikDB
{
    public class DBTemplateSet
    {
        public static DataSet GetSpecialList()
        {
            throw new NotImplementedException();
        }

        public static Dictionary<string, Template_Set> LocalSearchTplSetList(string key, string category)
        {
            throw new NotImplementedException();
        }

        public static Dictionary<string, Template_Set> LocalSearchTplSetList(string key, string category, int recentCount)
        {
            throw new NotImplementedException();
        }
    }
}
