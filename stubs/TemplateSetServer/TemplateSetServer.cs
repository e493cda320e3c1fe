/*
 * Stand-in for the template-set server, which can't be had. It serves, from the files of one
 * folder, at the address of the program's TemplateSetServer setting (on 127.0.0.1):
 *   GET TemplateSetList?category=C  the rows of sets.xml (DataSet XML, one element a set) whose
 *                                   category is C, or all rows when C is empty, as DataSet XML
 *                                   with its schema;
 *   GET any/other/path              that file of the folder, such as a thumbnail.
 * Start: TemplateSetServer.exe FOLDER [ADDRESS]; tests start it in-process.
 */
using System;
using System.Data;
using System.IO;
using System.Net;

namespace TemplateSetServer
{
    public class TemplateSetServer : IDisposable
    {
        private readonly string folder;
        private readonly HttpListener listener = new HttpListener();

        public TemplateSetServer(string folder, string address)
        {
            this.folder = folder;
            listener.Prefixes.Add(address);
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public static void Main(string[] args)
        {
            using (new TemplateSetServer(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:8781/"))
            {
                Console.WriteLine("Serving " + args[0] + "; Enter stops.");
                Console.ReadLine();
            }
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            using (HttpListenerResponse response = context.Response)
            {
                string name = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'));
                string file = Path.Combine(folder, name == "TemplateSetList" ? "sets.xml" : name);
                if (!File.Exists(file))
                {
                    response.StatusCode = 404;
                    return;
                }
                if (name != "TemplateSetList")
                {
                    byte[] bytes = File.ReadAllBytes(file);
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                    return;
                }
                DataSet sets = new DataSet();
                sets.ReadXml(file);
                string category = context.Request.QueryString["category"];
                foreach (DataTable table in sets.Tables)
                {
                    foreach (DataRow row in table.Select())
                    {
                        if (!string.IsNullOrEmpty(category) && !category.Equals(row["category"]))
                            row.Delete();
                    }
                }
                sets.AcceptChanges();
                response.ContentType = "text/xml";
                sets.WriteXml(response.OutputStream, XmlWriteMode.WriteSchema);
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
