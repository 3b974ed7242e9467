/*
 * Holds the settings of a video resource. The constructor fixes ResourceType to Video, and all
 * seven values are PersistableProperty.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class VideoResource : Resource
    {
        /// <summary>
        /// Each constant's text equals a property name below, so keep the two in step when renaming
        /// either.
        /// </summary>
        internal struct AttributeNames
        {
            internal const string VideoId = "VideoId";
            internal const string VideoLength = "VideoLength";
            internal const string IsVideoListing = "IsVideoListing";
            internal const string Width = "Width";
            internal const string Height = "Height";
            internal const string PlayerId = "PlayerId";
            internal const string IsAutoPlay = "IsAutoPlay";
        }

        /// <summary>
        /// Initializes a new instance of the VideoResource class.
        /// </summary>
        public VideoResource()
        {
            ResourceType = ResourceType.Video;
        }

        [PersistableProperty]
        public string VideoId { get; set; }

        [PersistableProperty]
        public string VideoLength { get; set; }

        [PersistableProperty]
        public bool IsVideoListing { get; set; }

        /// <summary>
        /// Width, Height and VideoLength are strings, so this class enforces no numeric range or
        /// unit on them.
        /// </summary>
        [PersistableProperty]
        public string Width { get; set; }

        [PersistableProperty]
        public string Height { get; set; }

        [PersistableProperty]
        public string PlayerId { get; set; }

        /// <summary>
        /// IsAutoPlay and IsVideoListing start false.
        /// </summary>
        [PersistableProperty]
        public bool IsAutoPlay { get; set; }
    }
}
