/*
 * Serializable bundle of the inputs for an Excel download: which content and site, the format,
 * requesting user, content type, product status and template, report and simplified flags.
 */
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Core.Web.Dto.TemplatesDownload
{
    [System.Serializable]
    public class ExcelDownloadInformation
    {
        public int ContentId { get; set; }

        public int SiteId { get; set; }

        public ExcelFormat ExcelFormat { get; set; }

        public int UserId { get; set; }

        public ContentType ContentType { get; set; }

        public bool IsProductTemplate { get; set; }

        public string RequestedReport { get; set; }

        public ProductStatus ProductStatus { get; set; }

        public bool IsSimplified { get; set; }
    }
}
