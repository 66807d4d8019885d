using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Rentevia.Stubs;

namespace Rentevia.Tests.Common.Storage
{
    /// <summary>
    /// Stands in for a WebDAV server on loopback: serves a folder with PROPFIND, MKCOL and DELETE
    /// to one user (Basic authentication).
    /// </summary>
    internal sealed class WebDavStandIn : LoopbackServer
    {
        private readonly string _root;
        private readonly string _authorization;

        public WebDavStandIn(string root, string user, string password)
        {
            _root = root;
            _authorization = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = $"http://127.0.0.1:{port}";
            Listen(BaseUrl + "/");
        }

        public string BaseUrl { get; }

        protected override void Handle(HttpListenerContext context)
        {
            try
            {
                Answer(context.Request, context.Response);
            }
            catch (Exception)
            {
                context.Response.StatusCode = 500;
            }

            context.Response.Close();
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            // The scheme name is case-insensitive; the client writes "basic".
            var authorization = (request.Headers["Authorization"] ?? "").Split(' ');
            if (authorization.Length != 2 || !authorization[0].Equals("Basic", StringComparison.OrdinalIgnoreCase) || authorization[1] != _authorization)
            {
                response.StatusCode = 401;
                response.AddHeader("WWW-Authenticate", "Basic realm=\"stand-in\"");
                return;
            }

            var path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            var local = Path.Combine(_root, path.Trim('/').Replace('/', Path.DirectorySeparatorChar));
            switch (request.HttpMethod)
            {
                case "PROPFIND":
                    if (!File.Exists(local) && !Directory.Exists(local))
                    {
                        response.StatusCode = 404;
                        return;
                    }

                    var body = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><D:multistatus xmlns:D=\"DAV:\">");
                    body.Append(Entry(path, local));
                    if (Directory.Exists(local) && request.Headers["Depth"] == "1")
                    {
                        foreach (var child in Directory.GetFileSystemEntries(local).OrderBy(e => e))
                        {
                            body.Append(Entry(path.TrimEnd('/') + "/" + Path.GetFileName(child), child));
                        }
                    }

                    Write(response, 207, body.Append("</D:multistatus>").ToString());
                    return;
                case "MKCOL":
                    response.StatusCode = Directory.Exists(local) ? 405 : 201;
                    Directory.CreateDirectory(local);
                    return;
                case "DELETE":
                    if (Directory.Exists(local))
                    {
                        Directory.Delete(local, true);
                    }
                    else
                    {
                        File.Delete(local);
                    }

                    response.StatusCode = 204;
                    return;
                default:
                    response.StatusCode = 405;
                    return;
            }
        }

        private static string Entry(string href, string local)
        {
            var isDirectory = Directory.Exists(local);
            var info = isDirectory ? (FileSystemInfo) new DirectoryInfo(local) : new FileInfo(local);
            var hrefPath = string.Join("/", href.TrimEnd('/').Split('/').Select(Uri.EscapeDataString)) + (isDirectory ? "/" : "");
            return $"<D:response><D:href>{hrefPath}</D:href><D:propstat><D:prop>" +
                   $"<D:displayname>{(href == "/" ? "" : info.Name)}</D:displayname>" +
                   (isDirectory ? "<D:resourcetype><D:collection/></D:resourcetype>" : $"<D:resourcetype/><D:getcontentlength>{((FileInfo) info).Length}</D:getcontentlength>") +
                   $"<D:getlastmodified>{info.LastWriteTimeUtc:R}</D:getlastmodified>" +
                   "</D:prop><D:status>HTTP/1.1 200 OK</D:status></D:propstat></D:response>";
        }

        private static void Write(HttpListenerResponse response, int status, string text)
        {
            var content = Encoding.UTF8.GetBytes(text);
            response.ContentType = "application/xml; charset=utf-8";
            response.StatusCode = status;
            response.ContentLength64 = content.Length;
            response.OutputStream.Write(content, 0, content.Length);
        }
    }
}
