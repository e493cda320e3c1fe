/*
 * What a template package holds: template sets, their details and templates.
 */
using System;
using _fenmeVikDB.Model;

namespace _lorlaLor.PackageInstall
{
    public class PackageContent
    {
        public void AddPackageTemplateSet(TBLTEMPLATE_SET templateSet)
        {
            throw new NotImplementedException();
        }

        public void RemovePackageTemplateSet(string templateSetId)
        {
            throw new NotImplementedException();
        }

        public void AddPackageTemplateSetDetail(TBLTEMPLATE_SET_DETAIL detail)
        {
            throw new NotImplementedException();
        }

        public void AddPackageTemplate(TBLTEMPLATE template)
        {
            throw new NotImplementedException();
        }
    }
}
