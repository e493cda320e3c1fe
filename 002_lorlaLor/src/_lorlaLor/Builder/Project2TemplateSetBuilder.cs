/*
 * Turns a loaded project into two template-set records, one for page backgrounds and one for
 * foregrounds, plus a detail row per page that points into them. SaveTempSet loads the project for
 * template-set use and reports progress through the supplied delegate. It then creates and inserts
 * both set records with the same name, user, preview image and first sub-category id, and keeps
 * the string each returns from GetTemplateSetId. Finally it walks the pages in pairs: the even
 * page's large background path goes to the background set and the odd page's middle foreground
 * path goes to the foreground set. TempSetName and Template_set_ReImage must be set before calling
 * it.
 */
using System;
using System.Data.SqlClient;
using _fenmeVikDB;
using _fenmeVikDB.DAL;
using _fenmeVikDB.Model; using TBLTEMPLATE_SET = _fenmeVikDB.Model.TBLTEMPLATE_SET; using TBLTEMPLATE_SET_DETAIL = _fenmeVikDB.Model.TBLTEMPLATE_SET_DETAIL; using TBLTEMPLATE = _fenmeVikDB.Model.TBLTEMPLATE;
using _lorlaLor.Handle;

namespace _lorlaLor.Builder
{
    /// <summary>
    /// 将工程转换为可重复使用的模板套
    /// </summary>
    public class Project2TemplateSetBuilder//工具类
    {
        private _lorlaLor.Project.FlyProject srcProject;
        private PhotoMakeEngine engine;
        private String[] specialCateIds;
        /// <summary>
        /// Only element 0 is read; an empty array makes SaveTempSet throw IndexOutOfRangeException.
        /// </summary>
        private String[] tempSetSubIds;
        private ReportChangingIndex reportChangingIndex;
        private String tempSetName;
        private System.Drawing.Image tempSetImage;

        public Project2TemplateSetBuilder(_lorlaLor.Project.FlyProject SrcProject
            , string[] TempSetSubCateIds, string[] SpecialIds, ReportChangingIndex reportChanging)
        {
            srcProject = SrcProject;
            tempSetSubIds = TempSetSubCateIds;
            specialCateIds = SpecialIds;
            reportChangingIndex = reportChanging;

        }

        public string TempSetName
        {
            get { return tempSetName; }
            set { tempSetName = value; }
        }
        public System.Drawing.Image Template_set_ReImage
        {
            get { return tempSetImage; }
            set { tempSetImage = value; }
        }

        public void SaveTempSet()
        {
            //6，保存模板套前的准备工作，生成一条新的tblTempSet纪录，绑定到pBuinder成员

            srcProject.LoadForTemplateSet();

            // Progress is reported twice, as pPageCount*2-1 and then pPageCount*2; for 10 pages
            // that is 19 and then 20.
            reportChangingIndex(srcProject.MyPager.pPageCount*2 - 1);
            // Each report is followed by blocking the calling thread for 300 ms.
            System.Threading.Thread.Sleep(300);
            //建立模板套for background
            TBLTEMPLATE_SET t_tempSet = new TBLTEMPLATE_SET();
            t_tempSet.SetAni(LocalParameter.ani);
            t_tempSet.SetName(TempSetName);
            t_tempSet.SetUser(LocalParameter.user);
            t_tempSet.SetReImage(Template_set_ReImage);
            t_tempSet.SetSubCategoryId(tempSetSubIds[0]);
            TBLTEMPLATE_SET_BLL bll_TempSet = new TBLTEMPLATE_SET_BLL();
            // The same BLL instance inserts both set records; the string read back from each is
            // what the detail rows are tied to.
            bll_TempSet.Add(t_tempSet);
            string Temp_set_Bac_guid = t_tempSet.GetTemplateSetId();

            reportChangingIndex(srcProject.MyPager.pPageCount * 2);
            System.Threading.Thread.Sleep(300);
            //建立模板套for foreground
            TBLTEMPLATE_SET t_tempSet01 = new TBLTEMPLATE_SET();
            t_tempSet01.SetAni(LocalParameter.ani);
            t_tempSet01.SetName(TempSetName);
            t_tempSet01.SetUser(LocalParameter.user);
            t_tempSet01.SetReImage(Template_set_ReImage);
            t_tempSet01.SetSubCategoryId(tempSetSubIds[0]);
            bll_TempSet.Add(t_tempSet01);
            string Temp_set_Fore_guid = t_tempSet01.GetTemplateSetId();

            //生成DETAIL信息
            string SourceImagePath = "";

            #region 产生模板详细信息
            //修正为先从小页开始
            //要求图片拷贝到 content文件夹
            int permincount = 0;
            // Counts pairs, not pages: both rows of a pair share the same sequence number.
            int pageSq = 0;
            // With a cover, the first two pages are skipped and pairing starts at index 2.
            if (srcProject.MyPager.IsTBCover) permincount += 2;
            //permincount只用于判决是否补偿封面的存在
            for (int i = permincount; i < srcProject.pPageSet.Count - 1; i += 2)
            {
                #region
                // Pairs run only while i is below Count-1, so i+1 is always a valid page: with 9
                // pages and no cover, pairs (0,1) through (6,7) are written; with 10 pages and a
                // cover, pairs run from (2,3) to (8,9).
                MyPage curBackPage = srcProject.MyPager.GetPage(i);
                MyPage curForePage = srcProject.MyPager.GetPage(i + 1);
                #endregion
                TBLTEMPLATE_SET_DETAIL tempSetDetail = new TBLTEMPLATE_SET_DETAIL();
                #region
                SourceImagePath = curBackPage.PageBg_LargeSourceNativePath;
                #endregion
                tempSetDetail.SetSourceImagePath(SourceImagePath);
                tempSetDetail.SetExecuteKey(_fenmeVik_Const.ExecuteKey);
                tempSetDetail.SetTemplateSetId(Temp_set_Bac_guid);
                tempSetDetail.SetElementID(curBackPage.TemplateObjectIdForTempSetDetail);
                tempSetDetail.SetSequence(pageSq.ToString());
                tempSetDetail.SetUser(LocalParameter.user);
                TBLTEMPLATE_SET_DETAIL tempSetDetail2 = new TBLTEMPLATE_SET_DETAIL();
                #region
                SourceImagePath = curForePage.PageFg_MiddleSourceNativePath;
                #endregion
                tempSetDetail2.SetSourceImagePath(SourceImagePath);
                tempSetDetail2.SetExecuteKey(_fenmeVik_Const.ExecuteKey);
                tempSetDetail2.SetTemplateSetId(Temp_set_Fore_guid);
                tempSetDetail2.SetElementID(curForePage.TemplateObjectIdForTempSetDetail);
                tempSetDetail2.SetSequence(pageSq.ToString());
                tempSetDetail2.SetUser(LocalParameter.user);
                pageSq++;

                // A new BLL is made for each pair, and both rows of the pair are inserted one
                // after the other.
                TBLTEMPLATE_SET_DETAIL_BLL bll_tempSetDetail = new TBLTEMPLATE_SET_DETAIL_BLL();
                bll_tempSetDetail.Add(tempSetDetail);
                bll_tempSetDetail.Add(tempSetDetail2);
            }
            if (!srcProject.MyPager.IsTBCover)
            {//背面封底
                // Without a cover, the last page by pPageSet index gets one extra background row
                // with the next sequence number and no foreground row; with 9 pages that is page
                // 8, the one the loop left unpaired.
                MyPage curBackPage = srcProject.MyPager.GetPage(srcProject.pPageSet.Count - 1);
                TBLTEMPLATE_SET_DETAIL tempSetDetail = new TBLTEMPLATE_SET_DETAIL();
                #region
                SourceImagePath = curBackPage.PageBg_LargeSourceNativePath;
                #endregion
                tempSetDetail.SetSourceImagePath(SourceImagePath);
                tempSetDetail.SetExecuteKey(_fenmeVik_Const.ExecuteKey);
                tempSetDetail.SetTemplateSetId(Temp_set_Bac_guid);
                tempSetDetail.SetElementID(curBackPage.TemplateObjectIdForTempSetDetail);
                tempSetDetail.SetSequence(pageSq.ToString());
                tempSetDetail.SetUser(LocalParameter.user);
                TBLTEMPLATE_SET_DETAIL_BLL bll_tempSetDetail = new TBLTEMPLATE_SET_DETAIL_BLL();
                bll_tempSetDetail.Add(tempSetDetail);
            }

            //一个工程写入完成
            #endregion
        }
        private int ComparePageNames(string first,string second)
        {   
            // Compares by the integer left after dropping each name's last three characters, so
            // 7xyz against 12xyz gives 7-12 = -5 and 7xyz sorts first; a name shorter than three
            // characters or without a numeric prefix makes Substring or int.Parse throw.
            return int.Parse(first.Substring(0,first.Length-3)) - int.Parse(second.Substring(0, second.Length - 3));
        }
    }
}
