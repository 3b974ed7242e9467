/*
 * Builds disk paths for per-site upload folders (Site, Article, Article/Section, Product,
 * ArticleLink, Vendor) and creates each folder on first use. It also builds media URLs, handles
 * file-name extensions, and builds timestamped Excel export paths. Every upload-path method
 * appends the folder to the root returned by GetRootUploadPath. On success it returns the folder
 * with a trailing backslash. If creating the folder throws an IO, permission, argument or
 * not-supported exception, it logs and returns an empty string, so callers must test for empty
 * before use. The Article/Section path is built on top of the Article path, so the article folder
 * is created first.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web;
using MelraDex.Core.Services;
using System.Globalization;

namespace MelraDex.Core.Helpers
{
    /// <summary>
    /// Sealed with a private constructor, so it is only used through its static members.
    /// </summary>
    public sealed class PathHelper
    {
        public const string SiteImageFolder = "Site";
        public const string ArticleImageFolder = "Article";
        public const string ArticleSectionImageFolder = "Section";
        public const string ProductImageFolder = "Product";
        public const string VendorImageFolder = "Vendor";
        public const string ArticleLinkImageFolder = "ArticleLink";
        public const string SiteMapFolder = "Sitemaps";
        


        /// <summary>
        /// Only ArticleImageType is read in this code, as the "jpg" entry of the allowed image
        /// types; the other two are not read here.
        /// </summary>
        private const string ArticleImageType = "jpg";
        private const string VendorImageType = "jpg";
        private const string ProductImageType = "jpg";
        private const string SponsorImageFolder = "Sponsor";

        private PathHelper()
        { }

        /// <summary>
        /// Check if the image extension is one of these formats .jpg, .gif, .png and .jpeg
        /// </summary>
        /// <param name="fileName">file name or file path to check the extension</param>
        /// <returns>True, if the format is one of the valid image format</returns>
        public static bool IsAllowedImageType(string fileName)
        {
            // Takes the text after the last dot. A name with no dot is compared whole, so "png"
            // alone passes, and "photo.JPG" passes because of the lower-casing.
            var extension = fileName.Split(".".ToCharArray());
            var imageType = extension[extension.Length - 1].ToLowerInvariant();
            if (imageType == ArticleImageType || imageType == "gif" || imageType == "png" || imageType == "jpeg")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the extension of a given filename
        /// </summary>
        /// <param name="fileName">file name or file path to check the extension</param>
        /// <returns>extension of the file</returns>
        public static string GetFileExtension(string fileName)
        {
            // Returns the text after the last dot, lower-cased. For example, "Report.XLSX" gives
            // "xlsx", but "README" gives "readme" because there is no dot.
            var extension = fileName.Split(".".ToCharArray());
            return extension[extension.Length - 1].ToLowerInvariant();
        }

        /// <summary>
        /// Method to get the root upload folder path from the provided root upload path
        /// </summary>
        /// <param name="rootUploadPath">root upload path</param>
        /// <returns></returns>
        public static string GetRootUploadPath(string rootUploadPath)
        {
            // Uses a Windows separator. For example, "D:\Uploads" becomes "D:\Uploads\", and a
            // path already ending in a backslash is returned unchanged.
            const string lastDirectory = @"\";
            if (!rootUploadPath.EndsWith(lastDirectory, StringComparison.Ordinal))
            {
                rootUploadPath += lastDirectory;
            }
            return rootUploadPath;
        }

        /// <summary>
        /// Path to store site images
        /// </summary>
        /// <returns></returns>
        public static string GetSiteImageUploadPath(string siteUploadPath)
        {
            // For example, a root of "D:\Uploads" gives "D:\Uploads\Site", returned as
            // "D:\Uploads\Site\" once it exists.
            var uploadPath = GetRootUploadPath(siteUploadPath) + SiteImageFolder;

            //Create the directories
            if (!Directory.Exists(uploadPath))
            {
                // Only the four exception types below are caught; any other exception from
                // CreateDirectory propagates to the caller.
                try
                {
                    Directory.CreateDirectory(uploadPath);
                }
                catch (IOException ex)
                {
                    var message = "Site image upload directory \"" + uploadPath + "\" does not exist.";
                    Log.Error(ex, message);
                    // An empty string tells callers the folder is unusable; nothing is thrown.
                    return string.Empty;
                }
                catch (UnauthorizedAccessException ex)
                {
                    var message = "Site image upload directory create failed due to lack of required permission.";
                    Log.Error(ex, message);
                    return string.Empty;
                }
                catch (ArgumentException ex)
                {
                    Log.Error(ex, "Site image upload directory create failed due to invalid arguments.");
                    return string.Empty;
                }
                catch (NotSupportedException ex)
                {
                    var message = "Site image upload directory create failed due to not supported path naming convention.";
                    Log.Error(ex, message);
                    return string.Empty;
                }
            }
            // The trailing backslash lets callers append a file name directly.
            return uploadPath + "\\";
        }

        /// <summary>
        /// Path to store article images
        /// </summary>
        /// <returns></returns>
        public static string GetArticleImageUploadPath(string siteUploadPath)
        {
            // Same create-on-demand flow as the site folder, producing "<root>\Article\".
            var uploadPath = GetRootUploadPath(siteUploadPath) + ArticleImageFolder;

            //Create the directories
            if (!Directory.Exists(uploadPath))
            {
                try
                {
                    Directory.CreateDirectory(uploadPath);
                }
                catch (IOException ex)
                {
                    var message = "Article image upload directory \"" + uploadPath + "\" does not exist.";
                    Log.Error(ex, message);
                    return string.Empty;
                }
                catch (UnauthorizedAccessException ex)
                {
                    Log.Error(ex, "Article image upload directory create failed due to lack of required permission.");
                    return string.Empty;
                }
                catch (ArgumentException ex)
                {
                    Log.Error(ex, "Article image upload directory create failed due to invalid arguments.");
                    return string.Empty;
                }
                catch (NotSupportedException ex)
                {
                    var message = "Article image upload directory create failed due to not supported path naming convention.";
                    Log.Error(ex, message);
                    return string.Empty;
                }
            }
            return uploadPath + "\\";
        }

        /// <summary>
        /// Relies on the article path ending in a backslash, so appending "Section" gives
        /// "&lt;root&gt;\Article\Section".
        /// </summary>
        public static string GetArticleSectionImageUploadPath(string siteUploadPath)
        {
            var uploadPath = PathHelper.GetArticleImageUploadPath(siteUploadPath);
            // An empty article path means the parent could not be created, so the section folder
            // is not attempted.
            if (!string.IsNullOrEmpty(uploadPath))
            {
                uploadPath = uploadPath + ArticleSectionImageFolder;

                //Create the directories
                if (!Directory.Exists(uploadPath))
                {
                    try
                    {
                        Directory.CreateDirectory(uploadPath);
                    }
                    catch (IOException ex)
                    {
                        var message = "Article section image upload directory \"" + uploadPath + "\" does not exist.";
                        Log.Error(ex, message);
                        return string.Empty;
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        var message = "Article section image upload directory create failed due to lack of required permission.";
                        Log.Error(ex, message);
                        return string.Empty;
                    }
                    catch (ArgumentException ex)
                    {
                        Log.Error(ex, "Article section image upload directory create failed due to invalid arguments.");
                        return string.Empty;
                    }
                    catch (NotSupportedException ex)
                    {
                        var message = "Article section image upload directory create failed due to not supported path naming convention.";
                        Log.Error(ex, message);
                        return string.Empty;
                    }
                }
                return uploadPath + "\\";
            }
            else
            {
                Log.Information("Article image upload directory and section image upload directory does not exist. ");
                return string.Empty;
            }
        }

        /// <summary>
        /// Path to store Product images
        /// </summary>
        /// <returns></returns>
        public static string GetProductImageUploadPath(string siteUploadPath)
        {
            // Same create-on-demand flow, producing "<root>\Product\" or an empty string.
            var uploadPath = GetRootUploadPath(siteUploadPath) + ProductImageFolder;

            //Create the directories
            if (!Directory.Exists(uploadPath))
            {
                try
                {
                    Directory.CreateDirectory(uploadPath);
                }
                catch (IOException ex)
                {
                    var message = "Product image upload directory \"" + uploadPath + "\" does not exist.";
                    Log.Error(ex, message);
                    return string.Empty;
                }
                catch (UnauthorizedAccessException ex)
                {
                    var message = "Product image upload directory create failed due to lack of required permission.";
                    Log.Error(ex, message);
                    return string.Empty;
                }
                catch (ArgumentException ex)
                {
                    Log.Error(ex, "Product image upload directory create failed due to invalid arguments.");
                    return string.Empty;
                }
                catch (NotSupportedException ex)
                {
                    var message = "Product image upload directory create failed due to not supported path naming convention.";
                    Log.Error(ex, message);
                    return string.Empty;
                }
            }
            return uploadPath + "\\";
        }

        public static string GetArticleLinkImageUploadPath(string siteUploadPath)
        {
            // Same create-on-demand flow, producing "<root>\ArticleLink\" or an empty string.
            var uploadPath = GetRootUploadPath(siteUploadPath) + ArticleLinkImageFolder;

            //Create the directories
            if (!Directory.Exists(uploadPath))
            {
                try
                {
                    Directory.CreateDirectory(uploadPath);
                }
                catch (IOException ex)
                {
                    var message = "Article link image upload directory \"" + uploadPath + "\" does not exist.";
                    Log.Error(ex, message);
                    return string.Empty;
                }
                catch (UnauthorizedAccessException ex)
                {
                    var message = "Article link image upload directory create failed due to lack of required permission.";
                    Log.Error(ex, message);
                    return string.Empty;
                }
                catch (ArgumentException ex)
                {
                    Log.Error(ex, "Article link image upload directory create failed due to invalid arguments.");
                    return string.Empty;
                }
                catch (NotSupportedException ex)
                {
                    var message = "Article link image upload directory create failed due to not supported path naming convention.";
                    Log.Error(ex, message);
                    return string.Empty;
                }
            }
            return uploadPath + "\\";
        }

        public static string GetVendorImageUploadPath(string siteUploadPath)
        {
            // Same rules as the other upload folders, but failures clear uploadPath instead of
            // returning early, and the shared tail below adds the backslash only when a path
            // remains.
            var uploadPath = GetRootUploadPath(siteUploadPath) + VendorImageFolder;

            //Create the directories
            if (!Directory.Exists(uploadPath))
            {
                try
                {
                    Directory.CreateDirectory(uploadPath);
                }
                catch (IOException exception)
                {
                    var message = "Vendor image upload directory creation failed due to IO exception. Path : " + uploadPath;
                    Log.Error(exception, message);
                    // Clearing the path makes the final check skip the trailing backslash, so the
                    // caller gets an empty string.
                    uploadPath = string.Empty;
                }
                catch (UnauthorizedAccessException exception)
                {
                    var message = "Vendor image upload directory creation failed due to lack of required permission. Path : " + uploadPath;
                    Log.Error(exception, message);
                    uploadPath = string.Empty;
                }
                catch (ArgumentException exception)
                {
                    var message = "Vendor image upload directory creation failed due to invalid arguments. Path : " + uploadPath;
                    Log.Error(exception, message);
                    uploadPath = string.Empty;
                }
                catch (NotSupportedException exception)
                {
                    var message = "Vendor image upload directory creation failed due to not supported naming convention. Path : " + uploadPath;
                    Log.Error(exception, message);
                    uploadPath = string.Empty;
                }
            }
            if (!string.IsNullOrEmpty(uploadPath))
            {
                uploadPath += "\\";
            }
            return uploadPath;
        }

        /// <summary>
        /// AppendTrailingSlash adds "/" only when it is missing, so "/media" and "/media/" both
        /// give "/media/". The URL helpers below depend on this to avoid double or missing slashes.
        /// </summary>
        public static string GetMediaUrl(string mediaUrl)
        {
            mediaUrl = VirtualPathUtility.AppendTrailingSlash(mediaUrl);
            return mediaUrl;
        }

        /// <summary>
        /// Site image media url 
        /// </summary>
        public static string GetSiteImagesMediaUrl(string mediaUrl)
        {
            return GetMediaUrl(mediaUrl) + SiteImageFolder + "/";
        }

        /// <summary>
        /// Article image media url 
        /// </summary>
        public static string GetArticleImagesMediaUrl(string mediaUrl)
        {
            return GetMediaUrl(mediaUrl) + ArticleImageFolder + "/";
        }

        /// <summary>
        /// Article section image media url 
        /// </summary>
        public static string GetArticleSectionImagesMediaUrl(string mediaUrl)
        {
            // For example, "/media" gives "/media/Article/Section/", matching the disk layout of
            // the section upload folder.
            return GetMediaUrl(mediaUrl) + ArticleImageFolder + "/" + ArticleSectionImageFolder + "/";
        }

        /// <summary>
        /// Check if the specification type is "Catalog Number". In this case do not create a 
        /// specification name
        /// </summary>
        /// <param name="specificationType">Name of the specification type</param>
        /// <returns></returns>
        public static bool IsAllowedSpecificationType(string specificationType)
        {
            // The comparison ignores case, so "Catalog Number" and "CATALOG NUMBER" are both
            // rejected; surrounding spaces are not trimmed.
            if (specificationType.ToLowerInvariant() == "catalog number")
            {
                return false;
            }
            return true;
        }

        public static string GetFileNameWithoutExtension(string fileName)
        {
            // Cuts at the last dot and lower-cases the rest. For example, "My.Photo.PNG" gives
            // "my.photo", and a name with no dot is only lower-cased.
            var lastDotIndex = fileName.LastIndexOf('.');
            return (lastDotIndex >= 0 ? fileName.Substring(0, lastDotIndex) : fileName).ToLowerInvariant();
        }

        /// <summary>
        /// Builds the same trailing-slash media URL with the Sponsor folder appended.
        /// </summary>
        public static string GetSponsorImageUrl(string mediaUrl)
        {
            return PathHelper.GetMediaUrl(mediaUrl) + SponsorImageFolder + "/";
        }

        /// <summary>
        /// This Method appends the new ticks of the day to bust the Browser Cache
        /// </summary>
        public static string CacheBust(string urlPath)
        {
            string cacheBusterPath;

            // Picks "&" when a query string is already present, so "a.css?v=2" becomes
            // "a.css?v=2&ts=…" and "a.css" becomes "a.css?ts=…".
            if (urlPath.Contains("?"))
            {
                // DateTime.Now.Ticks differs on nearly every call, so each call yields a new URL
                // and the browser fetches the file again.
                cacheBusterPath = urlPath + "&ts=" + DateTime.Now.Ticks;
            }
            else
            {
                cacheBusterPath = urlPath + "?ts=" + DateTime.Now.Ticks;
            }

            return cacheBusterPath;
        }

        /// <summary>
        /// Web calls map the given virtual path through HttpContext. Scheduler calls have no
        /// request, so they use a subfolder (by default named "ProdcutTemplateExcelReport") next to
        /// the executing assembly. The folder is created if missing. The file name is the prefix
        /// plus a timestamp and the Excel extension.
        /// </summary>
        public static string EnsurePhysicalPath(string fileNamePrefix, ExcelFormat format, bool isSchedulerServiceCall, string fileSaveVirtualPath, string productTemplateFileSavePath= "ProdcutTemplateExcelReport")
        {
            var fileSavePath = string.Empty;
            if (!isSchedulerServiceCall)
            {
                fileSavePath = HttpContext.Current.Server.MapPath(fileSaveVirtualPath);
            }
            else
            {
                fileSavePath = Path.Combine(
                        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        productTemplateFileSavePath);
            }

            if (!Directory.Exists(fileSavePath))
            {
                try
                {
                    Directory.CreateDirectory(fileSavePath);
                }
                catch (UnauthorizedAccessException)
                {                    
                    // Only a permission failure is turned into a MelraDexException; other
                    // CreateDirectory errors propagate unchanged.
                    throw new MelraDexException("User does not have permission to create the folder to store excel files. path : " +fileSavePath);
                }
            }
            // The stamp is day_month_year_hour_minute_AM/PM on a 12-hour clock with minute
            // precision. Two calls with the same prefix in the same minute therefore produce the
            // same path.
            var fileName = fileNamePrefix+DateTime.Now.ToString("dd_MM_yy_hh_mm_tt", CultureInfo.InvariantCulture) + GetFileExtension(format);
            // Replacing "&" also touches the prefix, so a prefix like "A&B" is saved as "A_B…".
            return Path.Combine(fileSavePath, fileName.Replace("&", "_"));            
        }

        /// <summary>
        /// Returns the extension with its leading dot, or an empty string for any format other than
        /// Xls and Xlsx.
        /// </summary>
        public static string GetFileExtension(ExcelFormat format)
        {
            var retVal = string.Empty;
            switch (format)
            {
                case ExcelFormat.Xls:
                    retVal = ".xls";
                    break;
                case ExcelFormat.Xlsx:
                    retVal = ".xlsx";
                    break;
            }
            return retVal;
        }

        public static bool ValidateExcelFileType(string fileName, out string fileExt)
        {
            // fileExt is the text after the last dot and is set even when the check fails. The
            // test is case-sensitive, so "Book.XLSX" returns false while "Book.xlsx" returns true.
            var extension = fileName.Split('.');
            fileExt = extension[extension.Length - 1];
            return fileExt == "xlsx" || fileExt == "xls";
        }

    }
}
