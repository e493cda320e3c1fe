/*
 * Loads the online list of template sets and their catalogue images from the template-set server
 * whose address is the TemplateSetServer setting. When the server can't be reached, the list is
 * empty and the image null, and the error goes to the trace log.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using ePhotoMaker.Properties;

namespace _lorlaLor.Project
{
    public class ResourceHelper
    {
        public static TemplateSetManager LoadOnlineTplSetList(string category, SpecialManager manager)
        {
            DataSet ds = new DataSet();
            try
            {
                using (Stream list = Download("TemplateSetList?category=" + Uri.EscapeDataString(category ?? "")))
                {
                    ds.ReadXml(list);
                }
            }
            catch (WebException ex)
            {
                TraceHelper.WriteTraceLog("LoadOnlineTplSetList:" + ex.Message);
            }
            if (ds.Tables.Count == 0)
            {
                ds.Tables.Add();
            }
            return new TemplateSetManager(ds);
        }

        public static Image LoadCatalogImageByUrl(string fileName, string filePath)
        {
            try
            {
                // The bitmap keeps reading its stream, so the stream stays open.
                return new Bitmap(Download(filePath + "/" + fileName));
            }
            catch (Exception ex)
            {
                TraceHelper.WriteTraceLog("LoadCatalogImageByUrl:" + ex.Message);
                return null;
            }
        }

        private static Stream Download(string path)
        {
            using (WebClient client = new WebClient())
            {
                return new MemoryStream(client.DownloadData(new Uri(new Uri(Settings.Default.TemplateSetServer), path)));
            }
        }
    }
}
