/*
 * Replacement for the server that published albums are uploaded to: an HTTP server on the address
 * it is given (the program's UploadServer setting, http://127.0.0.1:8782/ by default) that stores
 * the body of each PUT request as a file under its folder, at the request's path, and answers 201.
 *
 *     mono UploadServer.exe [address] [folder]
 */
using System;
using System.IO;
using System.Net;

namespace UploadServer
{
    public static class UploadServer
    {
        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "http://127.0.0.1:8782/";
            HttpListener listener = Start(address, args.Length > 1 ? args[1] : "uploads");
            Console.WriteLine("Upload server on " + address + ", Enter ends it.");
            Console.ReadLine();
            listener.Close();
        }

        public static HttpListener Start(string address, string folder)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            AsyncCallback accept = null;
            accept = result =>
            {
                try
                {
                    HttpListenerContext context = listener.EndGetContext(result);
                    listener.BeginGetContext(accept, null);
                    Store(context, folder);
                }
                catch (Exception)
                {
                    // The listener is closed, or the request could not be stored.
                }
            };
            listener.BeginGetContext(accept, null);
            return listener;
        }

        private static void Store(HttpListenerContext context, string folder)
        {
            HttpListenerResponse response = context.Response;
            if (context.Request.HttpMethod != "PUT")
            {
                response.StatusCode = 405;
            }
            else
            {
                string path = Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (FileStream file = File.Create(path))
                    context.Request.InputStream.CopyTo(file);
                response.StatusCode = 201;
            }
            response.Close();
        }
    }
}
