/*
 * Plain data holder for a playlist video, with a string id, name and image.
 */
namespace MelraDex.Core.Web.UI.Articles
{
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    public class VideoPlayListVideo
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Image { get; set; }
    }
}
