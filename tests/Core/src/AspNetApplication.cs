using System;
using System.Diagnostics;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace MelraDex.Tests
{
    /// <summary>
    /// Runs a part of a test in an ASP.NET application domain, as the sites run Core, with this test assembly's config
    /// (changed by <c>editConfig</c> where given) as its web.config. Calls that take a System.Web request need it under
    /// Mono: the first use of HttpRequest (its static constructor reads WebConfigurationManager) puts the web
    /// configuration in place of the process's configuration, and outside an ASP.NET application that has no
    /// connection strings or sections.
    /// </summary>
    public sealed class AspNetApplication : MarshalByRefObject
    {
        private static readonly Lazy<AspNetApplication> Shared = new Lazy<AspNetApplication>(() => Create<AspNetApplication>());

        /// <summary>The folder where the admin pages keep uploaded and generated Excel files (~/Platform/Excel/Temp).</summary>
        public static string ExcelFolder
        {
            get { return Path.Combine(Shared.Value.SiteFolder, "Platform", "Excel", "Temp"); }
        }

        public string SiteFolder
        {
            get { return HttpRuntime.AppDomainAppPath; }
        }

        public static T Create<T>(Func<string, string> editConfig = null) where T : MarshalByRefObject
        {
            // the application's folder: web.config, bin/ (a link to this test's output folder) and the Excel folder
            string root = Path.Combine(Path.GetTempPath(), "melradex-core-tests-app-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Platform", "Excel", "Temp"));
            string config = File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            File.WriteAllText(Path.Combine(root, "web.config"), editConfig == null ? config : editConfig(config));
            Process.Start("ln", "-s \"" + AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "\" \"" + Path.Combine(root, "bin") + "\"").WaitForExit();
            return (T)ApplicationHost.CreateApplicationHost(typeof(T), "/", root);
        }

        /// <summary>
        /// Runs the call the way an admin page makes it: in one shared application, during a request, so
        /// HttpContext.Current.Server.MapPath resolves "~/..." under its folder. The call is a lambda that captures
        /// nothing (so it crosses into the application's domain); the argument and the result are serializable values.
        /// </summary>
        public static TResult Run<TArgument, TResult>(TArgument argument, Func<TArgument, TResult> call)
        {
            return Shared.Value.Invoke(argument, call);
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
    }
}
