/*
 * Collects ProjectObject items in a List. CompareProj returns 1 when two projects' full names
 * filter to the same file name and 0 otherwise, so it tests for equality rather than giving an
 * order.
 */
using System.Collections.Generic;
using _lorlaLor.IO;

namespace _lorlaLor.ProjFile
{
    public class ProjectList : List<ProjectObject>
    {
        public ProjectList()
        {   }
        /// <summary>
        /// 预备用来初始化非常近似的工程对象
        /// </summary>
        /// <param name="NearlyProjCount"></param>
        public ProjectList(int NearlyProjCount)
        {   }
        private static int CompareProj(ProjectObject a, ProjectObject b)
        {
            if (MyFileOperator.FilterFileName(a.ProjectFullName) == MyFileOperator.FilterFileName(b.ProjectFullName)) return 1;
            return 0;
        }
    }
}
