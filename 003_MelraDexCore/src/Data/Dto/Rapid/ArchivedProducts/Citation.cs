using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Represents the data transfer object (DTO) for a rapid product citation.
    /// </summary>
    public class Citation : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID of the associated product.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the title of the citation.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the name of the journal associated with the citation.
        /// </summary>
        public string JournalName { get; set; }

        /// <summary>
        /// Gets or sets the date when the citation was published.
        /// </summary>
        public DateTime? PublishedDate { get; set; }

        /// <summary>
        /// Gets or sets the Ralneren URL of the citation.
        /// </summary>
        public string RalnerenUrl { get; set; }

        /// <summary>
        /// Gets or sets the article URL of the citation.
        /// </summary>
        public string ArticleUrl { get; set; }

        /// <summary>
        /// Gets or sets the Digital Object Identifier (DOI) of the citation.
        /// </summary>
        public string Doi { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the citation is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the date when the citation was created.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the authors of the citation.
        /// </summary>
        public string Authors { get; set; }

        /// <summary>
        /// Gets or sets the PubMed URL of the citation.
        /// </summary>
        public string PubmedUrl { get; set; }

        /// <summary>
        /// Gets or sets the PubMed ID of the citation.
        /// </summary>
        public string PubmedId { get; set; }
    }
}
