/*
 * Builds an installable package object from a stored template set. BuildFromTemplateSet reads the
 * set's detail rows and names the package file as the data path, a LocalParameter.user value and
 * yoursName joined by SplitSignature_1, with an .exe suffix. It copies the detail rows and the
 * user's element rows into package entries, each stamped with LocalParameter.CurTemplateSetGuid,
 * and then swaps in the set record itself. The built package is kept in a field as well as
 * returned.
 */
using System.Data.SqlClient;
using System.Data;
using _fenmeVikDB;
using _fenmeVikDB.DAL;
using _fenmeVikDB.Model; using TBLTEMPLATE_SET = _fenmeVikDB.Model.TBLTEMPLATE_SET; using TBLTEMPLATE_SET_DETAIL = _fenmeVikDB.Model.TBLTEMPLATE_SET_DETAIL; using TBLTEMPLATE = _fenmeVikDB.Model.TBLTEMPLATE;
using _lorlaLor.Handle;

namespace _lorlaLor.Builder
{
    public class PackageBuilder
    {
        //Fields

        private _lorlaLor.PackageInstall.Package package;
        //packet 的顶层container
        private _fenmeVikDB.DAL.TBLTEMPLATE_SET tempSetDal;
        private _fenmeVikDB.DAL.TBLTEMPLATE_SET_DETAIL tempSetDetailDal;
        private _fenmeVikDB.DAL.TBLTEMPLATE templateDal;
        private _fenmeVikDB.DAL.TBLELEMENT elementDal;

        public PackageBuilder()
        {
            tempSetDal = new TBLTEMPLATE_SET_BLL();
            // The parameters are fetched first; the detail BLL is created whatever the fetch
            // returns, since BuildFromTemplateSet reads the set's details through it.
            LocalParameter.FetchParameterInfo();
            tempSetDetailDal = new TBLTEMPLATE_SET_DETAIL_BLL();
            templateDal = new TBLTEMPLATE_BLL();
            elementDal = new TBLELEMENT_BLL();
        }

        public _lorlaLor.PackageInstall.Package BuildFromTemplateSet(string TemplateSet_Id)
        {
            // The cast needs the field to hold a TBLTEMPLATE_SET_DETAIL_BLL, which the constructor
            // provides.
            TBLTEMPLATE_SET_DETAIL t_TempSetDetailCollection = ((TBLTEMPLATE_SET_DETAIL_BLL)tempSetDetailDal).GetListByTemplateSet(TemplateSet_Id);


            package = new _lorlaLor.PackageInstall.Package();

            //baseinfo
            package.PackageBaseInfo.PackageFileName = string.Format("{0}{1}{2}{3}{4}.exe"
                , _fenmeVik_Const.AppPath_data
                , _fenmeVik_Const.SplitSignature_1
                , LocalParameter.user.UserName
                , _fenmeVik_Const.SplitSignature_1
                , LocalParameter.yoursName);

            package.PackageBaseInfo.Product = _fenmeVik_Const.Current_product;
            //内部方式，数据库名
            package.PackageBaseInfo.DataSourceName = "fenmevik";
            //包含源图
            package.PackageBaseInfo.IncludeSourceImage = false;
            //修改模板集为工程本地的模板集
            package.PackageBaseInfo.ProjectName = "ImportPack";
            package.PackageBaseInfo.IsVIP = LocalParameter.IsVip;
            // Each detail row becomes a fresh detail object that carries only ObjectName and
            // ElementID and is stamped with the current set guid instead of TemplateSet_Id.
            foreach (DataRow dr in t_TempSetDetailCollection.Rows)
            {
                TBLTEMPLATE_SET_DETAIL tst = new TBLTEMPLATE_SET_DETAIL();
                tst.SetObjectName(dr["ObjectName"].ToString());
                tst.SetElementID(dr["ElementID"].ToString());
                tst.SetTemplateSetGuid(LocalParameter.CurTemplateSetGuid);

                package.PackageContent.AddPackageTemplateSetDetail(tst);
            }
            // Takes the first result of a lookup by TemplateSet_Id and throws when nothing
            // matches; any existing package entry for that id is removed before the record is
            // added, so it appears only once.
            TBLTEMPLATE_SET t_tempSet = ((TBLTEMPLATE_SET_BLL)tempSetDal).GetModelListByFields(new
                 string[] { "I_Template_Set_ID" }, new string[] { TemplateSet_Id }
                 )[0];
            package.PackageContent.RemovePackageTemplateSet(TemplateSet_Id);
            package.PackageContent.AddPackageTemplateSet(t_tempSet);

            ((TBLELEMENT_BLL)elementDal).GetListByFields(new string[] { "UserId" }, new string[] { LocalParameter.user.UserId });

            foreach (DataRow dr in elementDal.Rows)
            {
                TBLTEMPLATE tmplt = new TBLTEMPLATE();
                // Each field is read with a direct string cast, so a DBNull in any of these
                // columns throws InvalidCastException.
                tmplt.SetElementID((string)dr["ElementID"]);
                tmplt.SetOwnerNativePath((string)dr["OwnerNativePath"]);
                tmplt.SetElementType((string)dr["ElementType"]);
                tmplt.SetElementStatus((string)dr["ElementStatus"]);
                tmplt.SetElementText((string)dr["ElementText"]);
                //自定义模板套ID
                tmplt.SetTemplateSetGuid(LocalParameter.CurTemplateSetGuid);
                tmplt.SetObjectName((string)dr["ObjectName"]);

                package.PackageContent.AddPackageTemplate(tmplt);
            }
            return package;
        }

        public _lorlaLor.PackageInstall.Package BuildFromProject(_lorlaLor.Project.FlyProject MyProject)
        {
            #region
            return package;
            #endregion
        }
    }
}
