using System.Web.Security;
using System.Data.Common;
using System.Xml.Xsl;
using System.Security.Principal;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Messaging;

using MelraDex.Core.Web.Dto.TemplatesDownload;
using MelraDex.Core.Web.Dto.Vendor;

namespace MelraDex.Core.Services.Interfaces
{
    /// <summary>
    /// Service contract for the message queues used for background work. Each Queue method has a
    /// matching Read or Receive method that returns the same information type, so producer and
    /// consumer must agree on that type. ReceiveMessage reads from a named queue and waits up to
    /// the given timeout.
    /// </summary>
    public interface IMessagingService
    {
        /// <summary>
        /// Queues the searchable data modified content.
        /// </summary>
        /// <param name="info">The info.</param>
        void QueueSearchableDataModifiedContent(ModifiedSearchContentDataInformation info);

        /// <summary>
        /// Reads the searchable data modified content.
        /// </summary>
        /// <returns></returns>
        ModifiedSearchContentDataInformation ReadSearchableDataModifiedContent();

        /// <summary>
        /// Queues the excel download information.
        /// </summary>
        /// <param name="excelDownloadInfo">The excel download information.</param>
        void QueueExcelDownloadInformation(ExcelDownloadInformation excelDownloadInfo);

        /// <summary>
        /// Receives the message.
        /// </summary>
        /// <param name="queueName">Name of the queue.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns></returns>
        Message ReceiveMessage(string queueName, int timeout);

        /// <summary>
        /// Queues the update of all products of a vendor with vendor setting's template id
        /// </summary>
        /// <param name="info"></param>
        void QueueUpdateAllProductsWithVendorSettingsTemplateInformation(UpdateAllProductsWithVendorSettingsTemplateInformation info);

        /// <summary>
        /// Reads the update all products with vendor settings template.
        /// </summary>
        /// <returns></returns>
        UpdateAllProductsWithVendorSettingsTemplateInformation ReadUpdateAllProductsWithVendorSettingsTemplate();

        /// <summary>
        /// Recieves the Vendor Associated product Enabled Status Togglnng Message
        /// </summary>
        /// <returns></returns>
        ToggleVendorEnabledStatusInformation RecieveToggleVendorAssociatedProductEnabledStatusMessage();
    }
}
