/*
 * Builds media URLs, app-relative paths, file-system paths and image file names for sites, and
 * resizes images into JPEG bytes. Image names follow one scheme: a resource code or content id,
 * then '-' and a "WxH" size string, then an extension. The size string comes from
 * GetImageDimensions, and GetThumbImageSize maps it back to a size. Content media paths are the
 * site's media URL plus "m/<site code>/<content type>/", usually lowercased. Public-site folders
 * under "~/Media" are resolved through HttpContext.Current, so those members need an active
 * request, and several of them fall back to the "Default" folder when the site folder is missing
 * on disk. The class holds no instance fields, only constants, so calls can come in any order.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using MelraDex.Caching;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using System.Linq;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Every path and name is built from constants and the arguments alone, so the same inputs
    /// always give the same strings, apart from the members that check the disk.
    /// </summary>
    public class MediaService : ServiceBase, IMediaService
    {
        /// <summary>
        /// First path segment under a site's media URL for content media, giving "&lt;media
        /// url&gt;/m/&lt;site code&gt;/&lt;content type&gt;/".
        /// </summary>
        private const string TopLevelMediaFolder = "m";
        private const string FlashExtention = ".swf";
        /// <summary>
        /// Separates the resource code or content id from the "WxH" size string in image file
        /// names, as in "42-134x100.jpg".
        /// </summary>
        private const char Delimiter = '-';

        // Relative Media Paths
        private const string ContainerFolderName = "Containers";
        private const string TemplateFolderName = "Templates";
        public const string PublicSiteMediaFolder = "Media";
        public const string PublicSiteCommonMediaFolder = "Common";
        public const string PublicSiteCommonHeaderMediaFolder = "CommonHeader";
        public const string PublicSiteCommonFooterMediaFolder = "CommonFooter";
        public const string StylesMediaFolder = "Styles";
        public const string DocumentsMediaFolder = "Document";
        public const string SiteMapFolder = "Sitemaps";
        public const string BulkEmailUserReportFolder = "BulkEmailUserReport";
        public const string ImagesFolder = "Images";
        public const string JavaScriptsMediaFolder = "Js";
        public const string JavaScriptsHeaderMediaFolder = "header";
        public const string JavaScriptFilePattern = "*.js";
        public const string CssFilePattern = "*.css";
        public const string SiteMapFilePattern = "*.xml";
        public const string SiteMapZipFilePattern = "*.xml.gz";
        public const string EmailPublicUsersExcelFolder = "PublicUserExcels";
        
        /// <summary>
        /// Fallback folder under "~/Media" that the style, script and email-template lookups switch
        /// to when the site-specific folder does not exist.
        /// </summary>
        private const string PublicSiteDefaultMediaFolder = "Default";

        /// <summary>
        /// Returns "WxH" for every size except None, which gives an empty string. Example:
        /// ThumbnailImage gives "134x100". Sizes that GetImageDimensions does not list throw before
        /// the None check is reached.
        /// </summary>
        public string GetImageSizeString(ThumbImagesSize imageSize)
        {
            // GetImageDimensions is called even for None. None maps to 134x100 there, so this call
            // does not throw for None.
            Size isize = GetImageDimensions(imageSize);
            string size = string.Empty;

            // Need extensions on anymore but none.
            if (imageSize != ThumbImagesSize.None)
            {
                // Width comes first. FeaturedImage 187x140 gives "187x140".
                size = isize.Width + "x" + isize.Height;
            }

            return size;
        }

        /// <summary>
        /// mediaUrl is prepended as given, with no slash added, so it must already end in one.
        /// Example: "/m/", "Abc.jpg", MicroImage gives "/m/" + "abc" + "-" + "52x39" + ".jpg". With
        /// None the size part is empty, which gives "/m/abc-.jpg".
        /// </summary>
        public string GetImageUrl(string mediaUrl, string imageResourceCode, ThumbImagesSize imageSize)
        {
            return mediaUrl + GetResourceCode(imageResourceCode) + Delimiter + GetImageSizeString(imageSize) + DefaultImageExtension;
        }

        /// <summary>
        /// Codes ending in ".jpg" in any case come back lowercased and with ".jpg" removed. Any
        /// other code comes back unchanged, case included. Example: "Abc-134x100.JPG" becomes
        /// "abc-134x100". A null code throws NullReferenceException at the EndsWith call.
        /// </summary>
        public string GetResourceCode(string resourceCode)
        {
            if (resourceCode.EndsWith(DefaultImageExtension, StringComparison.OrdinalIgnoreCase))
            {
                // Lowercasing runs before Replace so that an upper-case ".JPG" matches the
                // lowercase DefaultImageExtension. Replace removes every ".jpg" in the string, not
                // just the last one.
                resourceCode = resourceCode.ToLower(CultureInfo.InvariantCulture).Replace(DefaultImageExtension, string.Empty);

                string resolvedResourceCode = string.Empty;

                // Get Size
                string[] codeParts = resourceCode.Split(new char[] { Delimiter });
                for (int i = 0; i < codeParts.Length; i++)
                {
                    if (i == 0)
                    {
                        resolvedResourceCode = codeParts[i];

                    }
                    else
                    {
                        resolvedResourceCode = resolvedResourceCode + Delimiter + codeParts[i];
                    }
                }

                // The split and rejoin on Delimiter put the same parts back in the same order, so
                // this returns the lowercased code with ".jpg" removed.
                return resolvedResourceCode;
            }
            else
            {
                return resourceCode;
            }
        }

        /// <summary>
        /// The media URL goes through PathHelper.GetMediaUrl, then the code is appended with
        /// ".swf". The code is not lowercased.
        /// </summary>
        public string GetFlashUrl(string mediaUrl, string flashResourceCode)
        {
            return PathHelper.GetMediaUrl(mediaUrl) + flashResourceCode + FlashExtention;
        }

        /// <summary>
        /// imageName must contain a '.', or name[1] throws IndexOutOfRangeException. Only the text
        /// before the first dot and the text between the first and second dots are used. Example:
        /// "photo.png" with FeaturedImage gives "photo-187x140.png".
        /// </summary>
        public string GetImageWithSizeExtension(string imageName, ThumbImagesSize sizeExtension)
        {
            string[] name = imageName.Split(new char[] { '.' });
            return string.Format(CultureInfo.InvariantCulture, "{0}-{1}.{2}", name[0], GetImageSizeString(sizeExtension), name[1]);
        }

        /// <summary>
        /// Keeps the caller's case and extension as given. Unlike GetContentImageFileName, it
        /// neither lowercases nor takes the extension out of fileName.
        /// </summary>
        public string GetImageFileName(string fileName, ThumbImagesSize size, string fileExtension)
        {
            string sizeAppendix = string.Empty;
            // If extensions is None then we need not to put any extension.
            if (size != ThumbImagesSize.None)
            {
                sizeAppendix = Delimiter + GetImageSizeString(size);
            }

            return fileName + sizeAppendix + fileExtension;
        }

        public string GetContentImage(Site site, ContentType contentType, int contentId, ThumbImagesSize size)
        {
            return GetContentImage(site, contentType, contentId.ToString(CultureInfo.InvariantCulture), size);
        }

        /// <summary>
        /// The file name is first reduced by GetResourceCode, then the size suffix and ".jpg" are
        /// added and the result lowercased. Example: "42" with ThumbnailImage gives "&lt;media
        /// url&gt;/m/&lt;code&gt;/&lt;type&gt;/42-134x100.jpg".
        /// </summary>
        public string GetContentImage(Site site, ContentType contentType, string fileName, ThumbImagesSize size)
        {
            string contentTypeMediaPath = GetContentTypeMediaPath(site, contentType);

            // The name is lowercased here but the folder part is already lowercase, so the whole
            // URL ends up lowercase.
            fileName = this.GetContentImageFileName(GetResourceCode(fileName), size);

            return contentTypeMediaPath + fileName;
        }

        /// <summary>
        /// customThumbSize is expected as "WxH", which GetCustomThumbImageSize can parse. Example:
        /// "Abc.jpg" with "300x200" gives "abc-300x200.jpg" under the content-type folder. The size
        /// text keeps its case.
        /// </summary>
        public string GetArticleListCustomSizeImage(Site site, ContentType contentType, string fileName, string customThumbSize)
        {
            string customThumbSizeExtension = "-" + customThumbSize; // this is used for mapping custom file name

            // GetResourceCode strips any ".jpg" first, so DefaultImageExtension is not doubled.
            fileName = GetResourceCode(fileName) + customThumbSizeExtension + DefaultImageExtension;

            return GetContentImage(site, contentType, fileName);
        }

        public string GetArticleThumbnailImageForSharing(Site site, ContentType contentType, string thumbnailImageCode)
        {
            string fileName = GetResourceCode(thumbnailImageCode) + DefaultImageExtension;
            return GetContentImage(site, contentType, fileName);
        }

        /// <summary>
        /// Appends fileName untouched. Callers that need lowercasing or size suffixes apply them
        /// before calling.
        /// </summary>
        public string GetContentImage(Site site, ContentType contentType, string fileName)
        {
            string contentTypeMediaPath = GetContentTypeMediaPath(site, contentType);

            return contentTypeMediaPath + fileName;
        }

        /// <summary>
        /// Uses the per-type default size. Product ids get "-400x300.jpg", and every other type
        /// gets plain "&lt;id&gt;.jpg" because its default is None.
        /// </summary>
        public string GetContentImage(Site site, ContentType contentType, int contentId)
        {
            return GetContentImage(site, contentType, contentId, this.GetDefaultImagesSizeForContentType(contentType));
        }

        public string GetContentImageFileName(int contentId, ThumbImagesSize size, string extension)
        {
            return GetContentImageFileName(contentId.ToString(CultureInfo.InvariantCulture), size, extension);
        }

        public string GetContentImageFileName(string name, ThumbImagesSize size)
        {
            return GetContentImageFileName(name, size, DefaultImageExtension);
        }

        public string GetContentImageFileNameWithoutDefaultExtension(string name, ThumbImagesSize size)
        {
            return GetContentImageFileName(name, size, string.Empty);
        }

        public string GetContentImageOriginalFileNameWithoutDefaultExtension(string name, ThumbImagesSize size)
        {
            return GetContentOriginalImageFileName(name, size, string.Empty);
        }

        /// <summary>
        /// Builds name + "-WxH" + extension and lowercases the whole result with the current
        /// culture.
        /// </summary>
        public string GetContentImageFileName(string name, ThumbImagesSize size, string extension)
        {
            string sizeAppendix = string.Empty;
            // If extensions is None then we need not to put any extension.
            if (size != ThumbImagesSize.None)
            {
                sizeAppendix = Delimiter + GetImageSizeString(size);
            }
            // A null or empty extension means "take it from name". The extension then starts at
            // the last '.', so "Photo.PNG" with FeaturedImage gives "photo-187x140.png". A name
            // with no '.' makes LastIndexOf return -1, and Substring then throws
            // ArgumentOutOfRangeException.
            if (string.IsNullOrEmpty(extension))
            {
                //extract extension from file name.
                int extIndex = name.LastIndexOf('.');
                // The split keeps the dot in the extension, so the size suffix goes before it.
                extension = name.Substring(extIndex, name.Length - extIndex);
                name = name.Substring(0, extIndex);
            }
            return (name + sizeAppendix + extension).ToLower();
        }
        
        /// <summary>
        /// Same construction as GetContentImageFileName, but the case of name and extension is
        /// kept. For example "Photo.PNG" with None stays "Photo.PNG".
        /// </summary>
        public string GetContentOriginalImageFileName(string name, ThumbImagesSize size, string extension)
        {
            string sizeAppendix = string.Empty;
            // If extensions is None then we need not to put any extension.
            if (size != ThumbImagesSize.None)
            {
                sizeAppendix = Delimiter + GetImageSizeString(size);
            }
            if (string.IsNullOrEmpty(extension))
            {
                //extract extension from file name.
                int extIndex = name.LastIndexOf('.');
                extension = name.Substring(extIndex, name.Length - extIndex);
                name = name.Substring(0, extIndex);
            }
            return name + sizeAppendix + extension;
        }

        public string GetContentImageFileName(int contentId, ThumbImagesSize size)
        {
            return GetContentImageFileName(contentId, size, DefaultImageExtension);
        }

        public string GetContentImageFileName(int contentId)
        {
            return GetContentImageFileName(contentId, ThumbImagesSize.None);
        }

        /// <summary>
        /// Everything is lowercased, including the media URL, the site code and the enum name of
        /// contentType. Example: MediaUrl "/Static", Code "AB", Article gives
        /// "/static/m/ab/article/".
        /// </summary>
        public string GetContentTypeMediaPath(Site site, ContentType contentType)
        {
            // AppendTrailingSlash adds a '/' only when MediaUrl lacks one, so "/static" and
            // "/static/" give the same result.
            return (VirtualPathUtility.AppendTrailingSlash(site.MediaUrl) + TopLevelMediaFolder + '/' + site.Code + '/' + contentType + '/').ToLower();
        }

        public string GetContentTypeMediaPath(string siteCode, ContentType contentType, string contentId, string mediaUrl)
        {
            return (VirtualPathUtility.AppendTrailingSlash(mediaUrl) + TopLevelMediaFolder + '/' + siteCode + '/' + contentType + '/' + contentId + '/').ToLower();
        }

        /// <summary>
        /// The one site-level path here that is not lowercased, so the media URL and site code keep
        /// their case.
        /// </summary>
        public string GetSiteMediaPath(Site site)
        {
            return (VirtualPathUtility.AppendTrailingSlash(site.MediaUrl) + TopLevelMediaFolder + '/' + site.Code + '/');
        }

        public string GetAppRelativeContentTypeMediaPath(string siteCode, ContentType contentType)
        {
            return ("~/" + TopLevelMediaFolder + '/' + siteCode + '/' + contentType + '/').ToLower();
        }

        /// <summary>
        /// Same folder as GetAppRelativeContentTypeMediaPath plus an "o/" subfolder, lowercased
        /// together.
        /// </summary>
        public string GetAppRelativeContentTypeOtherMediaPath(string siteCode, ContentType contentType)
        {
            return ("~/" + TopLevelMediaFolder + '/' + siteCode + '/' + contentType + '/' + "o/").ToLower();
        }

        public string GetAppRelativeMediaFolderPath()
        {
            return ("~/" + TopLevelMediaFolder).ToLower();
        }

        /// <summary>
        /// Produces one lowercased file name per size from GetImageSizesForContentType, in that
        /// order. Example: Product, id 7, ".jpg" gives "7-400x300.jpg", "7-52x39.jpg" and
        /// "7-1600x1200.jpg". Types whose list includes None also get "7.jpg".
        /// </summary>
        public StringCollection GetAllContentImageFileNames(int contentId, string extension, ContentType contentType)
        {
            StringCollection collection = new StringCollection();
            // The size list is built fresh on each call, so the collection always matches that
            // method's current mapping.
            foreach (ThumbImagesSize size in GetImageSizesForContentType(contentType))
            {
                string sizeAppendix = string.Empty;
                // If extensions is None then we need not to put any extension.
                if (size != ThumbImagesSize.None)
                {
                    sizeAppendix = Delimiter + GetImageSizeString(size);
                }

                // contentId is turned into text by string concatenation here, not with the
                // invariant culture used elsewhere.
                string fileName = (contentId + sizeAppendix + extension).ToLower();
                collection.Add(fileName);
            }
            return collection;
        }

        public StringCollection GetAllContentImageFileNames(int contentId, ContentType contentType)
        {
            return this.GetAllContentImageFileNames(contentId, this.DefaultImageExtension, contentType);
        }

        /// <summary>
        /// Decodes imageContent, draws it scaled into a new bitmap at the given DPI and returns the
        /// bitmap as JPEG bytes. The target box comes from the size enum, or from the source's own
        /// dimensions when size is None. With maintainAspectRatio the image is scaled to fit inside
        /// that box, which can also enlarge it.
        /// </summary>
        public byte[] ResizeImage(byte[] imageContent, ThumbImagesSize size, ImageFormat format, int resolution, long quality, bool maintainAspectRatio = true)
        {
            MemoryStream ms = new MemoryStream(imageContent);
            Image sourceImage = Image.FromStream(ms);
            // GDI+ needs the stream an Image was loaded from to stay open while the Image is in
            // use. ms is reassigned later for the output, so this reference lets the finally block
            // dispose the source stream after sourceImage.
            MemoryStream sourceStream = ms;
            // None keeps the source's own pixel size here, unlike GetImageDimensions(None), which
            // gives 134x100.
            Size imageSize = size != ThumbImagesSize.None ? GetImageDimensions(size) : GetImageDimensions(sourceImage);
            Bitmap result = null;
            try
            {
                // The smaller of the two ratios is used so that both sides fit inside the box.
                // Example: an 800x400 source into ThumbnailImage 134x100 gives wRatio 0.1675 and
                // hRatio 0.25. With 0.1675 the output is 134x67.
                if (maintainAspectRatio)
                {
                    double wRatio = (double)imageSize.Width / sourceImage.Width;
                    double hRatio = (double)imageSize.Height / sourceImage.Height;
                    double ratio = wRatio < hRatio ? wRatio : hRatio;
                    // Convert.ToInt32 rounds to the nearest integer, not down. Without aspect
                    // preservation the box size is used as is and the image is stretched.
                    imageSize.Height = Convert.ToInt32(sourceImage.Height * ratio);
                    imageSize.Width = Convert.ToInt32(sourceImage.Width * ratio);
                }
                // The bitmap exists before the try block's body runs, so the finally block can
                // dispose it even if drawing or saving fails.
                result = new Bitmap(imageSize.Width, imageSize.Height);
                // Sets the DPI metadata written with the JPEG. The pixel dimensions are unchanged.
                result.SetResolution(resolution, resolution);

                using (Graphics gfx = Graphics.FromImage(result))
                {
                    gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    gfx.SmoothingMode = SmoothingMode.AntiAlias;
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    // Draws the whole source into the full target rectangle, which does the
                    // scaling.
                    gfx.DrawImage(sourceImage, new Rectangle(Point.Empty, imageSize));
                }

                ms = new MemoryStream();
                ImageFormat encoderInfo = ImageFormat.Jpeg;
                // For JPEG, GDI+ reads the quality value on a 0 to 100 scale, with higher values
                // meaning better quality and larger output.
                EncoderParameter qualityParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);

                ImageCodecInfo imageCodecInfo = null;
                ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
                // Scans all installed encoders for the JPEG MIME type, so the quality parameter
                // can be passed along.
                foreach (ImageCodecInfo currImageCodecInfo in encoders)
                {
                    if (currImageCodecInfo.MimeType == "image/jpeg")
                        imageCodecInfo = currImageCodecInfo;
                }

                EncoderParameters codecParameter = new EncoderParameters(1);
                codecParameter.Param[0] = qualityParam;

                // The quality parameter is only applied when a JPEG encoder was found. Otherwise
                // the format-only Save uses the codec's default quality.
                if (imageCodecInfo != null)
                {
                    result.Save(ms, imageCodecInfo, codecParameter);
                }
                else
                {
                    result.Save(ms, encoderInfo);
                }

                return ms.ToArray();
            }
            finally
            {
                // result is null only if creating the bitmap threw. sourceImage is disposed before
                // sourceStream to keep the stream open while the image is alive.
                if (result != null)
                {
                    result.Dispose();
                }
                sourceImage.Dispose();
                sourceStream.Dispose();
            }
        }

        /// <summary>
        /// Fixed pixel boxes for each named size. Any size not listed throws
        /// ArgumentOutOfRangeException, and so do GetImageSizeString and ResizeImage for that size.
        /// </summary>
        public Size GetImageDimensions(ThumbImagesSize size)
        {
            Size sizeOfImage;
            switch (size)
            {
                // None shares ThumbnailImage's 134x100. That makes None a safe input to
                // GetImageSizeString and the default in GetCustomThumbImageSize.
                case ThumbImagesSize.None:
                case ThumbImagesSize.ThumbnailImage:
                    {
                        sizeOfImage = new Size(134, 100);
                        break;
                    }
                case ThumbImagesSize.MicroImage:
                    {
                        sizeOfImage = new Size(52, 39);
                        break;
                    }
                case ThumbImagesSize.AuthorMicroImage:
                    {
                        sizeOfImage = new Size(40, 55);
                        break;
                    }
                case ThumbImagesSize.FeaturedImage:
                    {
                        sizeOfImage = new Size(187, 140);
                        break;
                    }
                case ThumbImagesSize.ExtraLargeImage:
                    {
                        sizeOfImage = new Size(400, 300);
                        break;
                    }
                case ThumbImagesSize.HeroImage:
                    {
                        sizeOfImage = new Size(1600, 1200);
                        break;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException("size", "Invalid image size.");
                    }
            }

            return sizeOfImage;
        }

        /// <summary>
        /// Returns the image's own width and height. A null image throws ArgumentNullException
        /// instead of returning an empty size.
        /// </summary>
        public Size GetImageDimensions(Image image)
        {
            Size sizeOfImage;
            if (image != null)
            {
                sizeOfImage = new Size(image.Width, image.Height);
            }
            else
            {
                throw new ArgumentNullException("image", "Provided Image is Null.");
            }

            return sizeOfImage;
        }

        /// <summary>
        /// Expects the extension with its leading dot, compared without regard to case: ".JPEG"
        /// gives Jpeg and "jpg" without the dot throws. A null extension throws
        /// NullReferenceException from ToLowerInvariant.
        /// </summary>
        public ImageFormat GetImageFormatFromExtension(string fileExtension)
        {
            ImageFormat encoderInfo = null;
            switch (fileExtension.ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    {
                        encoderInfo = ImageFormat.Jpeg;
                        break;
                    }
                case ".gif":
                    {
                        encoderInfo = ImageFormat.Gif;
                        break;
                    }
                case ".png":
                    {
                        encoderInfo = ImageFormat.Png;
                        break;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException(fileExtension, "Unsupported image type.");
                    }
            }

            return encoderInfo;
        }

        /// <summary>
        /// Converts the ArgumentOutOfRangeException from GetImageFormatFromExtension into false.
        /// Only that exception is caught, so a null extension still throws.
        /// </summary>
        public bool CheckForValidImageExtension(string fileExtension)
        {
            bool result = true;

            try
            {
                GetImageFormatFromExtension(fileExtension);
            }
            catch (ArgumentOutOfRangeException)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Lowercase ".jpg". GetResourceCode lowercases codes before removing this value so that
        /// the two match.
        /// </summary>
        public string DefaultImageExtension
        {
            get { return ".jpg"; }
        }

        /// <summary>
        /// Built from the numeric site id rather than a site code, giving
        /// "~/Media/&lt;id&gt;/Images/productdefault.jpg".
        /// </summary>
        public string GetProductDefaultImage(int siteId)
        {
            return string.Format(CultureInfo.InvariantCulture, "~/Media/{0}/Images/{1}.jpg", siteId, "productdefault");
        }

        public string GetAppRelativeContainerFolderPath()
        {
            return "~/" + ContainerFolderName;
        }

        public string GetAppRelativeTemplateFolderPath()
        {
            return "~/" + TemplateFolderName;
        }

        public string GetAppRelativePublicSiteMediaFolderPath()
        {
            return "~/" + PublicSiteMediaFolder;
        }

        public string GetAppRelativePublicSiteDefaultMediaFolderPath()
        {
            return "~/" + PublicSiteMediaFolder + "/" + PublicSiteDefaultMediaFolder;
        }

        public string GetAppRelativePublicSiteDefaultJavaScriptMediaFolderPath()
        {
            return "~/" + PublicSiteMediaFolder + "/" + PublicSiteDefaultMediaFolder + "/" + JavaScriptsMediaFolder;
        }

        public string GetAppRelativePublicSiteDefaultStyleMediaFolderPath()
        {
            return "~/" + PublicSiteMediaFolder + "/" + PublicSiteDefaultMediaFolder + "/" + StylesMediaFolder;
        }

        public string GetAppRelativePublicSiteMediaFolderPath(string siteCode)
        {
            return "~/" + PublicSiteMediaFolder + "/" + siteCode;
        }

        public string GetAppRelativePublicSiteImagesMediaFolderPath(string siteCode)
        {
            return "~/" + PublicSiteMediaFolder + "/" + siteCode + "/"  + ImagesFolder;
        }

        /// <summary>
        /// Checks the physical folder "~/Media/&lt;site code&gt;/Styles". If it does not exist, the
        /// shared "~/Media/Default/Styles" is returned instead, and whether that folder exists is
        /// not checked.
        /// </summary>
        public string GetAppRelativePublicSiteStyleMediaFolderPath(string siteCode)
        {
            string path = "~/" + PublicSiteMediaFolder + "/" + siteCode + "/" + StylesMediaFolder;

            // Needs HttpContext.Current through GetPhysicalPath, so this fallback only works
            // inside a request.
            if (!Directory.Exists(GetPhysicalPath(path)))
            {
                path = GetAppRelativePublicSiteDefaultStyleMediaFolderPath();
            }

            return path;
        }

        public string GetAppRelativePublicSiteCommonJavaScriptMediaFolderPath()
        {
            return "~/" + PublicSiteMediaFolder + "/" + PublicSiteCommonMediaFolder + "/" + JavaScriptsMediaFolder;
        }

        public string GetAppRelativePublicSiteCommonStyleMediaFolderPath()
        {
            return "~/" + PublicSiteMediaFolder + "/" + PublicSiteCommonMediaFolder + "/" + StylesMediaFolder;
        }

        public string GetAppRelativePublicSiteJavaScriptMediaFolderPath(string siteCode)
        {
            string path = "~/" + PublicSiteMediaFolder + "/" + siteCode + "/" + JavaScriptsMediaFolder;

            if (!Directory.Exists(GetPhysicalPath(path)))
            {
                path = GetAppRelativePublicSiteDefaultJavaScriptMediaFolderPath();
            }

            return path;
        }

        /// <summary>
        /// Uses "~/Media/CommonHeader" when it exists, otherwise the Default script folder. The
        /// footer lookup below follows the same rule with "CommonFooter".
        /// </summary>
        public string GetAppRelativePublicSiteHeaderJavaScriptMediaFolderPath()
        {
            string path = "~/" + PublicSiteMediaFolder + "/" + PublicSiteCommonHeaderMediaFolder;

            if (!Directory.Exists(GetPhysicalPath(path)))
            {
                path = GetAppRelativePublicSiteDefaultJavaScriptMediaFolderPath();
            }

            return path;
        }

        public string GetAppRelativePublicSiteFooterJavaScriptMediaFolderPath()
        {
            string path = "~/" + PublicSiteMediaFolder + "/" + PublicSiteCommonFooterMediaFolder;

            if (!Directory.Exists(GetPhysicalPath(path)))
            {
                path = GetAppRelativePublicSiteDefaultJavaScriptMediaFolderPath();
            }

            return path;
        }

        /// <summary>
        /// Path.Combine joins with the platform separator, so on Windows this gives for example
        /// "~/Media/ab/Js\header". If the site has no Js folder, the base is already
        /// "~/Media/Default/Js", and the header folder is then looked up there.
        /// </summary>
        public string GetAppRelativePublicSiteSpecificHeaderJavaScriptMediaFolderPath(string siteCode)
        {
            return Path.Combine(GetAppRelativePublicSiteJavaScriptMediaFolderPath(siteCode), JavaScriptsHeaderMediaFolder);
        }

        public string GetAppRelativePublicSiteDocumentPath(string siteCode, string documentName)
        {
            return "~/" + PublicSiteMediaFolder + "/" + siteCode + "/" + DocumentsMediaFolder + "/" + documentName;
        }

        public string GetAppRelativePublicSiteSiteMapFolderPath(string siteCode)
        {
            return "~/" + SiteMapFolder + "/" + siteCode;
        }

        /// <summary>
        /// Resolves a "~/" virtual path to a disk path through the current request. Outside a
        /// request HttpContext.Current is null and this throws NullReferenceException.
        /// </summary>
        public string GetPhysicalPath(string virtualPath)
        {
            return HttpContext.Current.Server.MapPath(virtualPath);
        }

        public string[] GetSiteSpecificJavaScriptFileNames(string siteCode)
        {
            string physicalPath = this.GetPhysicalPath(this.GetAppRelativePublicSiteJavaScriptMediaFolderPath(siteCode));

            return this.GetFiles(physicalPath, JavaScriptFilePattern);
        }

        public string[] GetSiteSpecificHeaderJavaScriptFileNames(string siteCode)
        {
            string physicalPath = this.GetPhysicalPath(this.GetAppRelativePublicSiteSpecificHeaderJavaScriptMediaFolderPath(siteCode));

            return this.GetFiles(physicalPath, JavaScriptFilePattern);
        }

        public string[] GetAllSitesCommonHeaderJavaScriptFileNames()
        {
            string virtualPath = "~/" + PublicSiteMediaFolder + "/" + PublicSiteCommonHeaderMediaFolder;

            string physicalPath = this.GetPhysicalPath(virtualPath);

            return this.GetFiles(physicalPath, JavaScriptFilePattern);
        }

        public string[] GetAllSitesCommonFooterJavaScriptFileNames()
        {
            string virtualPath = "~/" + PublicSiteMediaFolder + "/" + PublicSiteCommonFooterMediaFolder;

            string physicalPath = this.GetPhysicalPath(virtualPath);

            return this.GetFiles(physicalPath, JavaScriptFilePattern);
        }

        public string[] GetCommonJavaScriptFileNames()
        {
            string physicalPath = this.GetPhysicalPath(this.GetAppRelativePublicSiteCommonJavaScriptMediaFolderPath());

            return this.GetFiles(physicalPath, JavaScriptFilePattern);
        }

        public string[] GetSiteSpecificCssFileNames(string siteCode)
        {
            string physicalPath = this.GetPhysicalPath(this.GetAppRelativePublicSiteStyleMediaFolderPath(siteCode));

            return this.GetFiles(physicalPath, CssFilePattern);
        }

        public string GetPublicSiteMediaContentImageAppPath(string siteCode, string name, ThumbImagesSize thumbImagesSize)
        {
            string imageName = this.GetContentImageFileName(name, thumbImagesSize);
            return VirtualPathUtility.AppendTrailingSlash(this.GetAppRelativePublicSiteImagesMediaFolderPath(siteCode)) + imageName;
        }

        public string[] GetCommonCssFileNames()
        {
            string physicalPath = this.GetPhysicalPath(this.GetAppRelativePublicSiteCommonStyleMediaFolderPath());

            return this.GetFiles(physicalPath, CssFilePattern);
        }

        /// <summary>
        /// Returns the gzipped sitemaps if there are any, and only otherwise the plain ".xml"
        /// files, so the two kinds are never mixed in one result.
        /// </summary>
        public string[] GetSiteMapFileNames(string siteCode)
        {
            string physicalPath = this.GetPhysicalPath(this.GetAppRelativePublicSiteSiteMapFolderPath(siteCode));
            string[] sitemapFileNamesWithDefaultExtension = this.GetFiles(physicalPath, SiteMapZipFilePattern);

            // An empty array here also covers a missing folder, because GetFiles returns an empty
            // array rather than throwing.
            if (sitemapFileNamesWithDefaultExtension.Length == 0)
            {
                sitemapFileNamesWithDefaultExtension = this.GetFiles(physicalPath, SiteMapFilePattern);
            }

            return sitemapFileNamesWithDefaultExtension;
        }

        /// <summary>
        /// Returns full file paths matching pattern, not bare names. A missing directory gives an
        /// empty array, so callers can loop over the result without a separate existence check.
        /// </summary>
        public string[] GetFiles(string directoryPath, string pattern)
        {
            string[] fileNames = null;
            
            if (Directory.Exists(directoryPath))
            {
                fileNames = Directory.GetFiles(directoryPath, pattern);
            }
            else
            {
                fileNames = new string[0];
            }

            return fileNames;
        }

        /// <summary>
        /// Reverse of GetImageSizeString, comparing the exact "WxH" text with case sensitivity.
        /// Text that matches no size returns None. "134x100" gives ThumbnailImage, because None is
        /// never tested even though it shares those dimensions.
        /// </summary>
        public ThumbImagesSize GetThumbImageSize(string imageSize)
        {
            ThumbImagesSize size = ThumbImagesSize.None;
            if (imageSize == GetImageSizeString(ThumbImagesSize.MicroImage))
            {
                size = ThumbImagesSize.MicroImage;
            }
            else if (imageSize == GetImageSizeString(ThumbImagesSize.ThumbnailImage))
            {
                size = ThumbImagesSize.ThumbnailImage;
            }
            else if (imageSize == GetImageSizeString(ThumbImagesSize.FeaturedImage))
            {
                size = ThumbImagesSize.FeaturedImage;
            }
            else if (imageSize == GetImageSizeString(ThumbImagesSize.ExtraLargeImage))
            {
                size = ThumbImagesSize.ExtraLargeImage;
            }
            else if (imageSize == GetImageSizeString(ThumbImagesSize.AuthorMicroImage))
            {
                size = ThumbImagesSize.AuthorMicroImage;
            }
            else if (imageSize == GetImageSizeString(ThumbImagesSize.HeroImage))
            {
                size = ThumbImagesSize.HeroImage;
            }

            return size;
        }
                        
        /// <summary>
        /// Flag images sit in the "cm" folder directly under the media URL, not under "m/&lt;site
        /// code&gt;". Example: "US" gives "&lt;media url&gt;/cm/us.gif", with the whole path
        /// lowercased.
        /// </summary>
        public string GetCountryFlagImage(string countryIso, Site site)
        {
            return (VirtualPathUtility.AppendTrailingSlash(site.MediaUrl) + CommonMediaFolder + '/' + countryIso + ".gif").ToLower();
        }

        /// <summary>
        /// Parses "WxH" text into a Size, with 'x' in either case. Anything that does not give
        /// exactly two integer parts falls back to 134x100. Examples: "300X200" gives 300x200,
        /// "300x" fails to parse the empty part, and "1x2x3" has three parts.
        /// </summary>
        public Size GetCustomThumbImageSize(string customImageSize)
        {
            Size newSize = GetImageDimensions(ThumbImagesSize.None);
            if (customImageSize.ToLower(CultureInfo.InvariantCulture).IndexOf('x') != -1)
            {
                //split string by x to get height and width items
                string[] imgSize = customImageSize.ToLower(CultureInfo.InvariantCulture).Split('x');
                int imgWidth = 0;
                int imgHeight = 0;
                // Both parts must parse before either is assigned, so a half-valid input never
                // yields a mixed size.
                if (imgSize.Length == 2)
                {
                    if (int.TryParse(imgSize[0], out imgWidth) && int.TryParse(imgSize[1], out imgHeight))
                    {
                        //parsing is done, done construct new item for size of image accordingly
                        newSize.Width = imgWidth;
                        newSize.Height = imgHeight;
                    }
                }
            }
            return newSize;
        }

        /// <summary>
        /// Returns the full path of one "sitemap_index_*.xml" file, or an empty string when there
        /// is none or the folder is missing. With several matches it takes the first one
        /// Directory.GetFiles returns.
        /// </summary>
        public string GetIndexFileNames(string siteCode)
        {
            string fileName = string.Empty;

            string sitemapDirectory = GetPhysicalPath(GetAppRelativePublicSiteSiteMapFolderPath(siteCode));
            string[] sitemapFileNames = GetFiles(sitemapDirectory, IndexFilePattern);
            if (sitemapFileNames.Length > 0)
            {
                fileName = sitemapFileNames[0];
            }

            return fileName;
        }
       
        /// <summary>
        /// Static and not lowercased, so site code and type name keep their case. The ToLower
        /// variant below differs only in lowercasing.
        /// </summary>
        public static string GetAppRelativeContentTypeContentMediaPath(string siteCode, ContentType contentType, int contentId)
        {
            return "~/" + TopLevelMediaFolder + '/' + siteCode + '/' + contentType + '/' + contentId + '/';
        }

        public static string GetAppRelativeContentTypeContentMediaPathToLower(string siteCode, ContentType contentType, int contentId)
        {
            return ("~/" + TopLevelMediaFolder + '/' + siteCode + '/' + contentType + '/' + contentId + '/').ToLower();
        }

        /// <summary>
        /// Same resolution as GetPhysicalPath, with the same need for an active request.
        /// </summary>
        public string MapPath(string virtualPath)
        {
            return HttpContext.Current.Server.MapPath(virtualPath);
        }

        #region IMediaService Members

        /// <summary>
        /// Glob for sitemap index files, used by GetIndexFileNames.
        /// </summary>
        public const string IndexFilePattern = "sitemap_index_*.xml";

        #endregion

        #region IMediaService Members

        /// <summary>
        /// Returns "~/Media/&lt;site code&gt;/EmailTemplates/" with a trailing slash when that
        /// folder exists on disk, otherwise the Default templates folder.
        /// </summary>
        public string GetSiteSpecificEmailTemplatesFolder(string siteCode)
        {
            string path = "~/" + MediaService.PublicSiteMediaFolder + "/" + siteCode + "/" + MediaService.EmailTemplatesFolder + "/";

            if (!Directory.Exists(GetPhysicalPath(path)))
            {
                path = GetDefaultEmailTemplatesFolder();
            }

            return path;
        }

        public string GetDefaultEmailTemplatesFolder()
        {
            return ("~/" + MediaService.PublicSiteMediaFolder + "/" + MediaService.PublicSiteDefaultMediaFolder + "/" + MediaService.EmailTemplatesFolder + "/");
        }

        /// <summary>
        /// Folder name for the country flag images in GetCountryFlagImage.
        /// </summary>
        public const string CommonMediaFolder = "cm";
        public const string EmailTemplatesFolder = "EmailTemplates";

        #endregion


        /// <summary>
        /// Sets which sizes are generated for a content type, in order. GetAllContentImageFileNames
        /// lists names in this order. Each call returns a new array, so callers may change it.
        /// </summary>
        public ThumbImagesSize[] GetImageSizesForContentType(ContentType contentType)
        {
            switch (contentType)
            {
                // Products have no None entry, so they get no unsuffixed image name. They also
                // have the only HeroImage (1600x1200) entry.
                case ContentType.Product:
                    {
                        return new ThumbImagesSize[] { ThumbImagesSize.ExtraLargeImage,
                        ThumbImagesSize.MicroImage,ThumbImagesSize.HeroImage};
                    }
                case ContentType.Author:
                    {
                        // Authors get the default list plus AuthorMicroImage (40x55).
                        return new ThumbImagesSize[] { ThumbImagesSize.None,
                        ThumbImagesSize.ExtraLargeImage,
                        ThumbImagesSize.FeaturedImage, 
                        ThumbImagesSize.ThumbnailImage,ThumbImagesSize.MicroImage,
                        ThumbImagesSize.AuthorMicroImage};
                    }
                default:
                    {
                        return new ThumbImagesSize[] { ThumbImagesSize.None,
                        ThumbImagesSize.ExtraLargeImage,
                        ThumbImagesSize.FeaturedImage, ThumbImagesSize.ThumbnailImage,
                        ThumbImagesSize.MicroImage};
                    }
            }
        }

        /// <summary>
        /// Only products default to a sized image (400x300). Every other type defaults to None,
        /// which means no size suffix in file names.
        /// </summary>
        public ThumbImagesSize GetDefaultImagesSizeForContentType(ContentType contentType)
        {
            if (contentType == ContentType.Product)
            {
                return ThumbImagesSize.ExtraLargeImage;
            }
            else
            {
                return ThumbImagesSize.None;
            }
        }

        /// <summary>
        /// Article and product defaults are ".png" files and category is ".jpg", each in that
        /// type's lowercase media folder. Any other type uses "contentdefault.jpg" in the site
        /// folder.
        /// </summary>
        public string GetDefaultContentImage(Site site, ContentType contentType)
        {
            string image = string.Empty;

            switch(contentType)
            {
                case ContentType.Article:
                    {
                        image = (this.GetContentTypeMediaPath(site, ContentType.Article) + "articledefault.png");
                        break;
                    }
                case ContentType.Product:
                    {
                        image = (this.GetContentTypeMediaPath(site, ContentType.Product) + "productdefault.png");
                        break;
                    }
                case ContentType.Category:
                    {
                        image = (this.GetContentTypeMediaPath(site, ContentType.Category) + "categorydefault.jpg");
                        break;
                    }
                default:
                    {
                        // Lowercased before the file name is appended, so this matches the case
                        // that GetContentTypeMediaPath produces for the other branches.
                        image = ((VirtualPathUtility.AppendTrailingSlash(site.MediaUrl) + TopLevelMediaFolder + '/' + site.Code) + '/').ToLower() + "contentdefault.jpg";
                        break;
                    }
            }

            return image;
        }
    }
}
