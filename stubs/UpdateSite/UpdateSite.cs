// Stand-in for the update site (catalog.php and the files it lists) and for the WAN IP page,
// which can't be reached here. It listens on 127.0.0.1 only and answers from the folder it is given.
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace Stubs
{
    public class UpdateSite
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        public UpdateSite(string folder, int port)
        {
            this.folder = folder;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread t = new Thread(Serve);
            t.IsBackground = true;
            t.Start();
        }

        // usage: UpdateSite.exe FOLDER PORT
        public static void Main(string[] args)
        {
            new UpdateSite(args[0], int.Parse(args[1]));
            Console.WriteLine("Serving " + args[0] + " on http://127.0.0.1:" + args[1] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch { return; }
                try { Answer(c); } catch { c.Response.StatusCode = 500; }
                c.Response.Close();
            }
        }

        private void Answer(HttpListenerContext c)
        {
            string name = Path.GetFileName(Uri.UnescapeDataString(c.Request.Url.AbsolutePath));
            string path = Path.Combine(folder, name);
            byte[] body;
            if (name == "catalog.php")
                body = Encoding.UTF8.GetBytes(Catalog());
            else if (name == "ip")
                body = Encoding.UTF8.GetBytes("<html><head><title>Current IP Check</title></head><body>Current IP Address: "
                    + c.Request.RemoteEndPoint.Address + "</body></html>");
            else if (name != "" && File.Exists(path))
                body = File.ReadAllBytes(path);
            else
            {
                c.Response.StatusCode = 404;
                return;
            }
            c.Response.ContentLength64 = body.Length;
            c.Response.OutputStream.Write(body, 0, body.Length);
        }

        // The list that XmlSerializer reads into List<FileData>: each file's name and its hash as
        // Update computes it.
        private string Catalog()
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\"?>\n<ArrayOfFileData>\n");
            foreach (string file in Directory.GetFiles(folder))
            {
                string hash = FenmeNix.Update.GetHexHashCode(File.ReadAllBytes(file));
                xml.AppendFormat("  <FileData><name>{0}</name><hash>{1}</hash></FileData>\n",
                    SecurityElement.Escape(Path.GetFileName(file)), hash);
            }
            return xml.Append("</ArrayOfFileData>\n").ToString();
        }
    }
}
