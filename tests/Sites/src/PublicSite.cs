using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The test classes of the public site share one start of it and run one after another.
    /// </summary>
    [CollectionDefinition(PublicSite.Collection)]
    public class PublicSiteCollection : ICollectionFixture<PublicSite>
    {
    }

    /// <summary>
    /// The public site on port 8080, started with scripts/site.sh (build, MariaDB, servers, xsp4) and
    /// stopped at the end.
    /// </summary>
    public sealed class PublicSite : IDisposable
    {
        public const string Collection = "Public site";

        public PublicSite()
        {
            int exitCode = Run("scripts/site.sh start public");
            Assert.True(exitCode == 0, "scripts/site.sh start public failed; see /tmp/melradex-site-public.log");
        }

        public void Dispose()
        {
            Run("scripts/site.sh stop public");
        }

        /// <summary>
        /// GET http://127.0.0.1:8080{path} with the given Host header; redirects are not followed.
        /// </summary>
        public static Answer Get(string host, string path)
        {
            return Send("http://127.0.0.1:8080" + path, host, null, null);
        }

        /// <summary>
        /// A request with an optional Host header, cookie jar, form (POSTed when given) and "Name: value" headers;
        /// redirects are not followed.
        /// </summary>
        public static Answer Send(string url, string host, CookieContainer cookies, string form, params string[] headers)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            if (host != null)
            {
                request.Host = host;
            }
            request.CookieContainer = cookies;
            // a browser's User-Agent: the site's App_Browsers files (the menu adapter) apply to browsers that send one
            request.UserAgent = "Mozilla/5.0 (MelraDex tests)";
            request.AllowAutoRedirect = false;
            request.Timeout = 120000;
            foreach (string header in headers)
            {
                string[] pair = header.Split(new[] { ": " }, 2, StringSplitOptions.None);
                if (pair[0] == "User-Agent") request.UserAgent = pair[1]; else request.Headers[pair[0]] = pair[1];
            }
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(form);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }

            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return new Answer((int)response.StatusCode, response.Headers["Location"], response.ContentType, reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Asks again (the site restarts after a change of its web.config) until the body holds the text.
        /// </summary>
        public static Answer GetUntil(string host, string path, string text)
        {
            Answer answer = null;
            for (int i = 0; i < 60; i++)
            {
                try
                {
                    answer = Get(host, path);
                    if (answer.Body.Contains(text))
                    {
                        break;
                    }
                }
                catch (WebException)
                {
                }
                Thread.Sleep(1000);
            }
            return answer;
        }

        public static string SiteFile(string name)
        {
            return Path.Combine(RepositoryRoot(), "002_MelraDexWeb", "site", name);
        }

        internal static int Run(string command)
        {
            var start = new ProcessStartInfo("bash", command)
            {
                WorkingDirectory = RepositoryRoot(),
                UseShellExecute = false
            };
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        // tests/Sites/src/ -> the repository
        private static string RepositoryRoot([CallerFilePath] string sourceFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sourceFile), "..", "..", ".."));
        }
    }

    public class Answer
    {
        public Answer(int status, string location, string contentType, string body)
        {
            Status = status;
            Location = location;
            ContentType = contentType;
            Body = body;
        }

        public int Status { get; }

        public string Location { get; }

        public string ContentType { get; }

        public string Body { get; }
    }
}
