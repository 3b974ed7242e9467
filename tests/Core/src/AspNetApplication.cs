using System;
using System.Diagnostics;
using System.IO;
using System.Web.Hosting;

namespace MelraDex.Tests
{
    /// <summary>
    /// Runs a part of a test in an ASP.NET application domain, as the sites run Core, with this test assembly's config
    /// as its web.config. Calls that take a System.Web request need it under Mono: the first use of HttpRequest (its
    /// static constructor reads WebConfigurationManager) puts the web configuration in place of the process's
    /// configuration, and outside an ASP.NET application that has no connection strings or sections.
    /// </summary>
    internal static class AspNetApplication
    {
        public static T Create<T>() where T : MarshalByRefObject
        {
            // the application's folder: web.config and bin/ (a link to this test's output folder)
            string root = Path.Combine(Path.GetTempPath(), "melradex-core-tests-app");
            Directory.CreateDirectory(root);
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(root, "web.config"), true);
            if (!Directory.Exists(Path.Combine(root, "bin")))
            {
                Process.Start("ln", "-s \"" + AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "\" \"" + Path.Combine(root, "bin") + "\"").WaitForExit();
            }
            return (T)ApplicationHost.CreateApplicationHost(typeof(T), "/", root);
        }
    }
}
