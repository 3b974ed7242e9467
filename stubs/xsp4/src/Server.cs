// Stand-in for xsp4, the web server that hosts the sites under Mono. Debian's xsp4 4.2 stops at start on Mono 6.8
// (it needs TLS types that Mono.Security no longer has), so this small server takes its place with the same command
// line: `mono xsp4.exe --port 8080 --root <site folder>`. It hands each request, whatever its Host header, to the
// ASP.NET runtime of the site's own application domain; the site's bin/ must hold xsp4.exe (scripts/site.sh copies it).
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Xsp
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            int port = 8080;
            string root = ".";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--root") root = args[i + 1];
            }
            root = Path.GetFullPath(root);
            // ASP.NET unloads the site's application domain when web.config or bin/ changes: a new one
            // then takes over the port, as in xsp4. (Nothing here calls into the old domain while it unloads.)
            while (true)
            {
                var unloaded = new Unloaded();
                var host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", root);
                host.Listen(port, unloaded);
                Console.WriteLine("Listening on port " + port + ", root " + root);
                unloaded.Event.WaitOne();
                Thread.Sleep(1000);
            }
        }
    }

    /// <summary>
    /// Lives in the server's own domain; the site's domain sets it when it unloads.
    /// </summary>
    public class Unloaded : MarshalByRefObject
    {
        public ManualResetEvent Event { get; } = new ManualResetEvent(false);

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Set()
        {
            Event.Set();
        }
    }

    /// <summary>
    /// Lives in the site's application domain: accepts requests and runs each through HttpRuntime.
    /// </summary>
    public class SiteHost : MarshalByRefObject
    {
        private HttpListener listener;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Listen(int port, Unloaded unloaded)
        {
            listener = new HttpListener();
            // any Host header: the sites tell their aliases apart by it
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            // frees the port when ASP.NET unloads this domain
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                listener.Close();
                unloaded.Set();
            };
            new Thread(Accept) { IsBackground = true }.Start();
        }

        private void Accept()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // the listener was closed
                    break;
                }
                ThreadPool.QueueUserWorkItem(state => Process((HttpListenerContext)state), context);
            }
        }

        private static void Process(HttpListenerContext context)
        {
            var request = new ListenerWorkerRequest(context);
            try
            {
                HttpRuntime.ProcessRequest(request);
                request.Done.WaitOne(TimeSpan.FromMinutes(2));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
            }
        }
    }
}
