using System;
using System.Diagnostics;
using System.IO;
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
    internal static class AspNetApplication
    {
        public static T Create<T>(Func<string, string> editConfig = null) where T : MarshalByRefObject
        {
            // the application's folder: web.config and bin/ (a link to this test's output folder)
            string root = Path.Combine(Path.GetTempPath(), "melradex-core-tests-app-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string config = File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            File.WriteAllText(Path.Combine(root, "web.config"), editConfig == null ? config : editConfig(config));
            Process.Start("ln", "-s \"" + AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "\" \"" + Path.Combine(root, "bin") + "\"").WaitForExit();
            return (T)ApplicationHost.CreateApplicationHost(typeof(T), "/", root);
        }
    }
}
