using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace MelraDex.Tests
{
    /// <summary>
    /// Runs a call the way an admin page makes it: inside an ASP.NET application domain of its own (a site folder
    /// with this project's config as its web.config and this project's output as its bin/, as xsp4 hosts the admin
    /// site), during a request, so HttpContext.Current.Server.MapPath resolves "~/..." under that folder. Under Mono
    /// System.Web replaces a process's configuration system, so web calls can't run in the tests' own domain.
    /// </summary>
    public sealed class AdminWebDomain : MarshalByRefObject
    {
        private static readonly Lazy<AdminWebDomain> Host = new Lazy<AdminWebDomain>(Create);

        /// <summary>The folder where the admin pages keep uploaded and generated Excel files (~/Platform/Excel/Temp).</summary>
        public static string ExcelFolder
        {
            get { return Path.Combine(Host.Value.SiteFolder, "Platform", "Excel", "Temp"); }
        }

        public string SiteFolder
        {
            get { return HttpRuntime.AppDomainAppPath; }
        }

        /// <summary>
        /// Runs the call during a request of the site. The call is a lambda that captures nothing (so it crosses into
        /// the site's domain); the argument and the result are serializable values.
        /// </summary>
        public static TResult Run<TArgument, TResult>(TArgument argument, Func<TArgument, TResult> call)
        {
            return Host.Value.Invoke(argument, call);
        }

        public TResult Invoke<TArgument, TResult>(TArgument argument, Func<TArgument, TResult> call)
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("Default.aspx", string.Empty, new StringWriter()));
            try
            {
                return call(argument);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private static AdminWebDomain Create()
        {
            string output = AppDomain.CurrentDomain.BaseDirectory;
            string site = Path.Combine(Path.GetTempPath(), "melradex-core-tests-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            Directory.CreateDirectory(Path.Combine(site, "Platform", "Excel", "Temp"));
            foreach (string file in Directory.GetFiles(output))
            {
                File.Copy(file, Path.Combine(site, "bin", Path.GetFileName(file)));
            }
            File.Copy(Path.Combine(output, "MelraDex.Core.Tests.dll.config"), Path.Combine(site, "web.config"));
            return (AdminWebDomain)ApplicationHost.CreateApplicationHost(typeof(AdminWebDomain), "/", site);
        }
    }
}
