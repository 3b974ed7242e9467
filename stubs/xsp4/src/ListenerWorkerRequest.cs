// Stand-in for xsp4 (see Server.cs): one HTTP request of HttpListener as the ASP.NET runtime sees it.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Xsp
{
    public class ListenerWorkerRequest : HttpWorkerRequest
    {
        private readonly HttpListenerContext context;
        private readonly HttpListenerRequest request;
        private readonly HttpListenerResponse response;
        private readonly MemoryStream body = new MemoryStream();

        public ListenerWorkerRequest(HttpListenerContext context)
        {
            this.context = context;
            request = context.Request;
            response = context.Response;
        }

        public ManualResetEvent Done { get; } = new ManualResetEvent(false);

        public override string GetUriPath() { return request.Url.AbsolutePath; }
        public override string GetQueryString() { return request.Url.Query.TrimStart('?'); }
        public override string GetRawUrl() { return request.RawUrl; }
        public override string GetHttpVerbName() { return request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + request.ProtocolVersion; }
        public override string GetRemoteAddress() { return request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return request.LocalEndPoint.Port; }
        public override string GetServerName() { return request.Url.Host; }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
        public override string GetFilePath() { return request.Url.AbsolutePath; }
        public override string GetFilePathTranslated() { return MapPath(GetFilePath()); }
        public override string GetPathInfo() { return string.Empty; }

        public override string MapPath(string virtualPath)
        {
            // ASP.NET may pass "//x" for "~/x" in an application at the root
            string relative = virtualPath.TrimStart('/');
            return Path.Combine(HttpRuntime.AppDomainAppPath, relative.Replace('/', Path.DirectorySeparatorChar));
        }

        public override string GetKnownRequestHeader(int index)
        {
            return request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            var headers = new System.Collections.Generic.List<string[]>();
            foreach (string name in request.Headers.AllKeys)
            {
                if (GetKnownRequestHeaderIndex(name) < 0)
                {
                    headers.Add(new[] { name, request.Headers[name] });
                }
            }
            return headers.ToArray();
        }

        public override byte[] GetPreloadedEntityBody()
        {
            if (!request.HasEntityBody) return null;
            var buffer = new MemoryStream();
            request.InputStream.CopyTo(buffer);
            return buffer.ToArray();
        }

        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            response.StatusCode = statusCode;
            response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase)) return;
            if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase)) { response.ContentType = value; return; }
            if (string.Equals(name, "Location", StringComparison.OrdinalIgnoreCase)) { response.RedirectLocation = value; return; }
            // AppendHeader keeps every value of a header sent more than once (each Set-Cookie); AddHeader keeps the last
            response.AppendHeader(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            body.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                SendResponseFromFile(file.SafeFileHandle.DangerousGetHandle(), offset, length);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (var file = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read))
            {
                file.Seek(offset, SeekOrigin.Begin);
                var buffer = new byte[length];
                int read = file.Read(buffer, 0, buffer.Length);
                body.Write(buffer, 0, read);
            }
        }

        /// <summary>
        /// The whole response is held in memory and written only at the final flush, with
        /// Content-Length taken from it. A page that flushes early therefore sends the client
        /// nothing until the request ends, where xsp4 sends each flush as it comes.
        /// </summary>
        public override void FlushResponse(bool finalFlush)
        {
            if (finalFlush)
            {
                response.ContentLength64 = body.Length;
                body.Position = 0;
                body.CopyTo(response.OutputStream);
            }
        }

        public override void EndOfRequest()
        {
            Done.Set();
        }
    }
}
