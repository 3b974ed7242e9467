/*
 * Builds one minified CSS response for the current site from its site-specific and common
 * stylesheet files. ProcessRequest first sets cache headers from OptimizerConfiguration, then
 * takes the paths from GetStyleSheetFiles. For each file it picks the common or site media folder,
 * rewrites relative url() references with FixUrlPaths so they still resolve once served from the
 * handler's address, and minifies the result before appending it.
 */
namespace MelraDex.Web.ScriptOptimizer
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Web;
	using MelraDex.Core.Helpers;
	using MelraDex.Core.Services;

	/// <summary>
	/// The Style Sheet Combiner Handler
	/// </summary>
	public class StyleSheetCombinerHandler : IHttpHandler
	{
		/// <summary>
		/// Processes the request.
		/// </summary>
		/// <param name="context">The context.</param>
		public void ProcessRequest(HttpContext context)
		{
			HttpResponse response = context.Response;
			response.ContentType = "text/css";
			string[] filePaths = this.GetStyleSheetFiles();
			// With caching on, output is public for seven days and is dropped when any listed file
			// changes; the ETag and Last-Modified also come from those file dependencies.
			if (OptimizerConfiguration.Settings.EnableCaching)
			{
				// cache control related headers
				response.AddFileDependencies(filePaths);
				HttpCachePolicy cachePolicy = response.Cache;
				cachePolicy.SetCacheability(HttpCacheability.Public);
				// The cache varies by site, because each site combines a different set of files.
				cachePolicy.SetVaryByCustom(Helpers.VaryByCustomKeys.SiteId);
				// Changing the "r" query value forces a fresh cache entry.
				cachePolicy.VaryByParams[CombinerHelper.RandomCacheExpirationQueryStringKey] = true;
				cachePolicy.SetExpires(DateTime.Now.AddDays(7));
				cachePolicy.SetValidUntilExpires(true);
				cachePolicy.SetETagFromFileDependencies();
				cachePolicy.SetLastModifiedFromFileDependencies();
				cachePolicy.SetOmitVaryStar(true);
			}
			else
			{
				response.Cache.SetCacheability(HttpCacheability.NoCache);
			}

			StringBuilder outputcss = new StringBuilder();
			var mediaService = ServiceFactory.CreateService<MediaService>();
			var commonMediaPath = mediaService.GetAppRelativePublicSiteCommonStyleMediaFolderPath();
			var siteSpecificMediaPath = mediaService.GetAppRelativePublicSiteStyleMediaFolderPath(SiteContext.Current.Site.Code);
			foreach (var file in filePaths)
			{
				using (StreamReader reader = new StreamReader(file, true))
				{
					var fileInfo = new FileInfo(file);
					var relativeFolderPath = string.Empty;
					// Only a directory named exactly "Common" maps to the common media folder. The
					// path keeps the file name because FixUrlPaths strips the last segment.
					if (fileInfo.Directory.Name == "Common")
					{
						relativeFolderPath = commonMediaPath + "/" + fileInfo.Name;
					}
					else
					{
						relativeFolderPath = siteSpecificMediaPath + "/" + fileInfo.Name;
					}

					string css = FixUrlPaths(reader.ReadToEnd(), relativeFolderPath);
					outputcss.Append(CssMinifier.CssMinify(css));
				}
			}

			response.Write(outputcss);
		}

		/// <summary>
		/// Gets the style sheet files.
		/// </summary>
		/// <returns>Style Sheet Files</returns>
		private string[] GetStyleSheetFiles()
		{
			var mediaService = ServiceFactory.CreateService<MediaService>();
			var commonCss = mediaService.GetCommonCssFileNames();
			// Names beginning with a dot are filtered out of the merged list.
			return StringHelper.MergeArrays(mediaService.GetSiteSpecificCssFileNames(SiteContext.Current.Site.Code), commonCss).Where(file => !file.StartsWith(".", StringComparison.Ordinal)).ToArray();
		}

		/// <summary>
		/// Gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"/> instance.
		/// </summary>
		/// <value>true if the <see cref="T:System.Web.IHttpHandler"/> instance is reusable; otherwise, false.</value>
		public bool IsReusable
		{
			// No per-request state is kept in fields, so one instance can serve many requests.
			get { return true; }
		}

		/// <summary>
		/// Fixes the URL paths.
		/// </summary>
		/// <param name="cssFile">The CSS file.</param>
		/// <param name="cssFilePath">The CSS file path.</param>
		/// <returns>returns fixed url paths</returns>
		private static string FixUrlPaths(string cssFile, string cssFilePath)
		{
			System.Text.RegularExpressions.Regex parentDirectoryRegex = new System.Text.RegularExpressions.Regex(@"\.\.");
			System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"url\([^)]*\)");
			// Distinct is needed because Replace below rewrites every occurrence of a match at
			// once.
			foreach (string urlValue in r.Matches(cssFile).Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).Distinct())
			{
				if (!urlValue.ToLowerInvariant().Contains("http://") && !urlValue.ToLowerInvariant().Contains("https://"))
				{
					string oldUrlValue = urlValue.Substring(0, urlValue.IndexOf(")", StringComparison.Ordinal) + 1);
					oldUrlValue = oldUrlValue.Replace("url(", string.Empty);
					oldUrlValue = oldUrlValue.Replace(")", string.Empty);
					oldUrlValue = oldUrlValue.Replace("\"", string.Empty);
					oldUrlValue = oldUrlValue.Replace("'", string.Empty);
					// Each ".." counts as one folder level to climb.
					int iterations = parentDirectoryRegex.Matches(oldUrlValue).Count;
					string adjustedCssFilePath = cssFilePath;
					if (adjustedCssFilePath.LastIndexOf("/", StringComparison.Ordinal) != -1)
					{
						adjustedCssFilePath = adjustedCssFilePath.Substring(0, adjustedCssFilePath.LastIndexOf("/", StringComparison.Ordinal));
					}

					// Example: path "~/Media/Styles/site.css" and url(../img/a.png) give one
					// iteration. The folder "~/Media/Styles" becomes "~/Media", the url becomes
					// "/img/a.png", and the result is "~/Media/img/a.png". LastIndexOf strips all
					// ".." segments in the first pass.
					for (int i = 0; i < iterations; i++)
					{
						if (adjustedCssFilePath.LastIndexOf("/", StringComparison.Ordinal) != -1)
						{
							adjustedCssFilePath = adjustedCssFilePath.Substring(0, adjustedCssFilePath.LastIndexOf("/", StringComparison.Ordinal));
						}

						if (oldUrlValue.LastIndexOf("..", StringComparison.Ordinal) != -1)
						{
							oldUrlValue = oldUrlValue.Substring(oldUrlValue.LastIndexOf("..", StringComparison.Ordinal) + 2);
						}
					}

					// A root-relative url with no ".." already resolves, so it is kept.
					if (iterations == 0 && oldUrlValue.StartsWith("/", StringComparison.Ordinal))
					{
						continue;
					}

					if (!adjustedCssFilePath.EndsWith("/", StringComparison.Ordinal) && !oldUrlValue.StartsWith("/", StringComparison.Ordinal))
					{
						adjustedCssFilePath += "/";
					}

					// ToAbsolute turns the "~" app-relative path into a root-relative URL.
					var newUrlPath = System.Web.VirtualPathUtility.ToAbsolute(adjustedCssFilePath + oldUrlValue);
					string newUrlValue = "url(" + newUrlPath + ")";
					cssFile = cssFile.Replace(urlValue, newUrlValue);
				}
			}

			return cssFile;
		}
	}
}
