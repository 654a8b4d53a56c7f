// Stand-in for the web servers the program fetches files from: the vendor's site (version file, release
// notes, updater, revoked-licence list) and the ministry's outage-notice directory. It serves the files of
// the folder it is given on 127.0.0.1, a folder as an Apache-style listing (name and GMT date of each file,
// the form the notices check parses), and refuses the licence and statistics endpoint.
// Use: mono SitoWeb.exe <folder> [port]   (default port 8081)
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

static class Program
{
    static void Main(string[] args)
    {
        string root = Path.GetFullPath(args[0]);
        string port = args.Length > 1 ? args[1] : "8081";
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("SitoWeb: " + root + " on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try { Rispondi(root, context); }
            catch (Exception ex) { Console.Error.WriteLine(ex.Message); }
            finally { context.Response.Close(); }
        }
    }

    static void Rispondi(string root, HttpListenerContext context)
    {
        string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
        string path = Path.GetFullPath(Path.Combine(root, relative));
        Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
        byte[] body;
        if (relative.EndsWith("checkLicenza.aspx", StringComparison.OrdinalIgnoreCase))
        {
            // The licence and statistics endpoint always refuses.
            context.Response.StatusCode = 403;
            body = Encoding.UTF8.GetBytes("RIFIUTATO");
        }
        else if (!path.StartsWith(root))
        {
            context.Response.StatusCode = 403;
            body = new byte[0];
        }
        else if (File.Exists(path))
            body = File.ReadAllBytes(path);
        else if (Directory.Exists(path))
        {
            context.Response.ContentType = "text/html";
            body = Encoding.UTF8.GetBytes(Elenco(path));
        }
        else
        {
            context.Response.StatusCode = 404;
            body = Encoding.UTF8.GetBytes("Not found");
        }
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
    }

    /// <summary>A directory listing: one row per file, its link on one line and its modification date (GMT) on the next.</summary>
    static string Elenco(string folder)
    {
        var html = new StringBuilder("<html><body><table>\n");
        foreach (FileInfo file in new DirectoryInfo(folder).GetFiles().OrderBy(f => f.Name))
        {
            html.Append("<tr><td><a href=\"" + Uri.EscapeDataString(file.Name) + "\"><tt>" + WebUtility.HtmlEncode(file.Name) + "</tt></a>\n");
            html.Append("</td><td align=\"right\"><tt>" + file.LastWriteTimeUtc.ToString("ddd, d MMM yyyy HH:mm:ss", CultureInfo.InvariantCulture) + " GMT</tt></td></tr>\n");
        }
        return html.Append("</table></body></html>\n").ToString();
    }
}
