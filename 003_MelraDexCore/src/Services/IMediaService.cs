/*
 * Declares the media operations: building flash and image URLs, naming and locating content image
 * files for each ThumbImagesSize, and resizing raw image bytes. It also maps sizes and file
 * extensions to System.Drawing dimensions and ImageFormat values. File names and paths come back
 * as plain strings or StringCollections built from content ids, sizes, extensions and a Site or
 * site code.
 */
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
	public interface IMediaService
	{
		string GetFlashUrl(string mediaUrl, string flashResourceCode);
		string GetImageUrl(string mediaUrl, string imageResourceCode, ThumbImagesSize imageSize);
		string GetImageWithSizeExtension(string imageName, ThumbImagesSize sizeExtension);
		string GetImageFileName(string fileName, ThumbImagesSize size, string fileExtension);
		/// <summary>
		/// The three GetContentImageFileName overloads drop the extension and then the size,
		/// leaving the content id alone as the minimum input.
		/// </summary>
		string GetContentImageFileName(int contentId, ThumbImagesSize size, string extension);
		string GetContentImageFileName(int contentId, ThumbImagesSize size);
		string GetContentImageFileName(int contentId);
		string GetContentImage(Site site, ContentType contentType, int contentId, ThumbImagesSize size);
		string GetContentImage(Site site, ContentType contentType, int contentId);
		string GetContentTypeMediaPath(Site site, ContentType contentType);
		string GetAppRelativeContentTypeMediaPath(string siteCode, ContentType contentType);
		string GetAppRelativeContentTypeOtherMediaPath(string siteCode, ContentType contentType);

		StringCollection GetAllContentImageFileNames(int contentId, string extension,
			ContentType contentType);

		StringCollection GetAllContentImageFileNames(int contentId, ContentType contentType);

		/// <summary>
		/// maintainAspectRatio is an optional parameter, and C# copies its default of true into
		/// each calling site at compile time. Changing the default therefore affects only callers
		/// that are rebuilt.
		/// </summary>
		byte[] ResizeImage(byte[] imageContent, ThumbImagesSize size, ImageFormat format
			, int resolution, long quality, bool maintainAspectRatio = true);

		Size GetImageDimensions(ThumbImagesSize size);
		ImageFormat GetImageFormatFromExtension(string fileExtension);
		string GetProductDefaultImage(int siteId);
		string GetCountryFlagImage(string countryIso, Site site);
		ThumbImagesSize[] GetImageSizesForContentType(ContentType contentType);
		ThumbImagesSize GetDefaultImagesSizeForContentType(ContentType contentType);
	}
}
