using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// This is a data transfer object (DTO) class which represents a GuidedBrowseUrl.
    /// GuidedBrowseUrl is an entity that contains the information of a URL with a specific category and search options.
    /// </summary>
    public class GuidedBrowseUrl : BaseRapidDto
    {
        /// <summary>
        /// Identifier of the GuidedBrowseUrl.
        /// </summary>
        public long GuidedBrowseUrlId { get; set; }

        /// <summary>
        /// SiteId of the GuidedBrowseUrl, it signifies which site the URL is referring to.
        /// </summary>
        public long SiteId { get; set; }

        /// <summary>
        /// Id of the FixedUrl associated with this GuidedBrowseUrl.
        /// </summary>
        public long FixedUrlId { get; set; }

        /// <summary>
        /// Ids of the search options of the GuidedBrowseUrl.
        /// </summary>
        public long SearchOptionIds { get; set; }

        /// <summary>
        /// Name of the category of the GuidedBrowseUrl.
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// Names of the search options of the GuidedBrowseUrl tied together as a string.
        /// </summary>
        public string SearchOptionNames { get; set; }

        /// <summary>
        /// Flag to check if the GuidedBrowseUrl is active or not.
        /// </summary>
        public long Enabled { get; set; }

        /// <summary>
        /// Date that signifies when the GuidedBrowseUrl was created.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Date that signifies when the GuidedBrowseUrl was last modified.
        /// </summary>
        public DateTime? Modified { get; set; }
    }
}
