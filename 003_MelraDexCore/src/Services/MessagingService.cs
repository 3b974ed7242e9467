using System;
using System.Globalization;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Web.Dto.Spider;
using MelraDex.Core.Web.Dto.TemplatesDownload;
using MelraDex.Core.Web.Dto.Vendor;
using MelraDex.Messaging;
using MelraDex.Messaging.Models;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// contains functionality related to messaging
    /// </summary>
    public class MessagingService : ServiceBase, IMessagingService
    {
        /// <summary>
        /// Passed as the wait argument to every Receive call below that takes one. When no message
        /// arrives within it, the typed read methods return null, or 0 for the product upload ids.
        /// </summary>
        private const int Timeout = 10000;
        private const string SpiderManagementQueueName = "SpiderManagement";
        private const string SpiderManagementRouteKey = "AnalyzeHttpRequests";

        /// <summary>
        /// Holds the same value as RabbitMQExchangeName, so methods using either constant publish
        /// to one exchange. Keep the two values equal, or the senders will be split across two
        /// exchanges.
        /// </summary>
        private const string ExchangeName = "MelraDex";

        /// <summary>
        /// The queue and routing key strings are the names the broker sees. Renaming one here
        /// orphans messages already waiting under the old name, and consumers still declaring it
        /// stop receiving.
        /// </summary>
        private const string SearchableDataModifiedCotnentQueueName = "SearchableDataModifiedContent";
        private const string SearchableDataModifiedContentRouteKey = "UpdateSearchableContentModified";

        private const string SegmentRecipientGenerateQueueName = "SegmentRecipientGenerateQueueName";
        private const string SegmentRecipientGenerateRouteKey = "SegmentRecipientGenerateRouteKey";

        private const string SearchPerformanceQueueName = "SearchPerformanceQueueName";
        private const string SearchPerformanceRouteKey = "SearchPerformanceRouteKey";

        private const string RabbitMQExchangeName = "MelraDex";
        private const string TemplateDownloadQueueName = "ProductTemplateDownload";

        private const string TemplateDownloadRoutingKey = "DownloadProductTemplate";

        private const string AssociateVendorAllProductsToArticleQueueName = "AssociateVendorAllProductsToArticleQueueName";
        private const string AssociateVendorAllProductsToArticleRoutingKey = "AssociateVendorAllProductsToArticleRoutingKey";

        private const string UpdateAllProductsWithVendorSettingsTemplateQueueName = "UpdateAllProductsWithVendorSettingsTemplateQueueName";
        private const string UpdateAllProductsWithVendorSettingsTemplateRoutingKey = "UpdateAllProductsWithVendorSettingsTemplateRoutingKey";

        private const string ProductUploadStagingQueueName = "ProductUploadStagingQueueName";
        private const string ProductUploadStagingRoutingKey = "ProductUploadStagingRoutingKey";

        private const string ProductUploadProductionQueueName = "ProductUploadProductionQueueName";
        private const string ProductUploadProductionRoutingKey = "ProductUploadProductionRoutingKey";

        private const string ToggleVendorAssociatedProductEnabledStatusQueueName = "ToggleVendorAssociatedProductEnabledStatusQueue";
        private const string ToggleVendorAssociatedProductEnabledStatusRoutingKey = "ToggleVendorAssociatedProductEnabledStatusRoutingKey";

        private const string ContentPageViewQueueName = "QueueContentPageView";
        private const string ContentPageViewRoutingKey = "SaveContentPageView";

        private const string SpiderPageViewsQueueName = "SpiderPageViews";

        private const string SearchOptionsReportQueueName = "SearchOptionsReportQueue";
        private const string SearchOptionsReportRoutingKey = "SearchOptionsReportRoutingKey";

        /// <summary>
        /// There is no matching queue-name constant. QueueRealTimeLeadDeploy passes its queue name
        /// inline, so change it there if it is renamed.
        /// </summary>
        private const string RealTimeLeadDeployRoutingKey = "RealTimeLeadDeployRoutingKey";


        /// <summary>
        /// queues the searchable data modified content
        /// </summary>
        /// <param name="info">the information related to the searchable data modified content</param>
        public void QueueSearchableDataModifiedContent(ModifiedSearchContentDataInformation info)
        {
            // Sends go to the direct exchange that BrokerFactory declares too: the routing key
            // picks the one queue named here.
            Broker broker = BrokerFactory.GetBroker();
            Message message = new Message();
            message.Payload = info;
            message.Timestamp = DateTime.Now;
            // A MessagingException is logged and swallowed, so callers cannot tell the content
            // change was not queued. Other exception types still propagate.
            try
            {
                broker.Send(message, ExchangeType.Direct, ExchangeName, SearchableDataModifiedCotnentQueueName, SearchableDataModifiedContentRouteKey);
            }
            catch (MessagingException error)
            {
                // The id is formatted with the invariant culture so the logged number does not
                // depend on server locale settings.
                Log.Error("Failed to send the searchable data modified content to message queue.Affected Content Type = " +
                          info.AffectedContentType + " " +
                          "Changed Content Type = " + info.ChangedContentType + " " +
                          "Changed Content Id = " + info.ChangedContentId.ToString(CultureInfo.InvariantCulture) +
                          ", error : " + error.ToString());
            }
        }

        /// <summary>
        /// Reads the searchable data modified content.
        /// </summary>
        public ModifiedSearchContentDataInformation ReadSearchableDataModifiedContent()
        {
            // Null means no message arrived before Timeout. The direct cast below throws
            // InvalidCastException if the payload is another type, rather than returning null.
            ModifiedSearchContentDataInformation info = null;
            Message message = BrokerFactory.GetBroker().Receive(SearchableDataModifiedCotnentQueueName, Timeout);

            if (message != null)
            {
                info = (ModifiedSearchContentDataInformation)message.Payload;
            }

            return info;
        }

        /// <summary>
        /// Queues the spider management request information.
        /// </summary>
        /// <param name="requestInformation">request information</param>
        public void QueueSpiderManagementMessage(RequestInformation requestInformation)
        {
            Broker broker = BrokerFactory.GetBroker();
            Message message = new Message();
            // The local server time, not UTC, is stamped on every message sent from this class.
            message.Timestamp = DateTime.Now;
            message.Payload = requestInformation;
            // Failures are logged and not rethrown, so the request this describes is simply
            // dropped from spider analysis.
            try
            {
                broker.Send(message, ExchangeType.Direct, ExchangeName, SpiderManagementQueueName, SpiderManagementRouteKey);
            }
            catch (MessagingException error)
            {
                Log.Error("Failed to send the request information to spider management. error - " + error.ToString());
            }
        }

        /// <summary>
        /// queues the segment recipient regenerate message
        /// </summary>
        /// <param name="info">the information related to the excel download</param>
        public void QueueSegmentRecipientRegenerateMessage(ExcelDownloadInformation info)
        {
            Broker broker = BrokerFactory.GetBroker();
            Message message = new Message();
            message.Payload = info;
            message.Timestamp = DateTime.Now;
            try
            {
                broker.Send(message, ExchangeType.Direct, ExchangeName, SegmentRecipientGenerateQueueName, SegmentRecipientGenerateRouteKey);
            }
            catch (MessagingException error)
            {
                // The segment id is taken from ContentId of the download information.
                Log.Error("Failed to send the segment recipient regenerate message to message queue." +
                          "Affected Segment Id = " + info.ContentId +
                          ", error : " + error.ToString());
            }
        }

        /// <summary>
        /// Reads the segment recipient regenerate message.
        /// </summary>
        public ExcelDownloadInformation ReadSegmentRecipientRegenerateMessage()
        {
            ExcelDownloadInformation info = null;
            Message message = BrokerFactory.GetBroker().Receive(SegmentRecipientGenerateQueueName, Timeout);

            if (message != null)
            {
                info = (ExcelDownloadInformation)message.Payload;
            }

            return info;
        }

        /// <summary>
        /// queues the search performance message
        /// </summary>
        /// <param name="info">the information related to the search performance</param>
        public void QueueSearchPerformanceMessage(SearchPerformance info)
        {
            Broker broker = BrokerFactory.GetBroker();
            Message message = new Message();
            message.Payload = info;
            message.Timestamp = DateTime.Now;
            try
            {
                broker.Send(message, ExchangeType.Direct, ExchangeName, SearchPerformanceQueueName, SearchPerformanceRouteKey);
            }
            catch (MessagingException error)
            {
                // Only the exception is logged here, with no details of the payload that was lost.
                Log.Error(error);
            }
        }

        /// <summary>
        /// Reads the search performance message.
        /// </summary>
        public SearchPerformance ReadSearchPerformanceMessage()
        {
            SearchPerformance info = null;
            Message message = BrokerFactory.GetBroker().Receive(SearchPerformanceQueueName, Timeout);

            if (message != null)
            {
                info = (SearchPerformance)message.Payload;
            }

            return info;
        }

        /// <summary>
        /// Queues the excel download information
        /// </summary>
        /// <param name="excelDownloadInfo"></param>
        public void QueueExcelDownloadInformation(ExcelDownloadInformation excelDownloadInfo)
        {
            // This method has no try/catch, unlike the sends above, so a MessagingException
            // reaches the caller. The download request is then known not to be queued.
            var broker = BrokerFactory.GetBroker();
            var message = new Message { Timestamp = DateTime.Now, Payload = excelDownloadInfo };
            broker.Send(message, ExchangeType.Direct, RabbitMQExchangeName, TemplateDownloadQueueName, TemplateDownloadRoutingKey);
        }


        /// <summary>
        /// Queues the update all products with vendor settings template information
        /// </summary>
        /// <param name="info">Update all products with vendor settings template information</param>
        public void QueueUpdateAllProductsWithVendorSettingsTemplateInformation(UpdateAllProductsWithVendorSettingsTemplateInformation info)
        {
            // Any broker failure propagates to the caller, with nothing logged here.
            var broker = BrokerFactory.GetBroker();
            var message = new Message { Timestamp = DateTime.Now, Payload = info };
            broker.Send(message, ExchangeType.Direct, RabbitMQExchangeName, UpdateAllProductsWithVendorSettingsTemplateQueueName, UpdateAllProductsWithVendorSettingsTemplateRoutingKey);
        }

        /// <summary>
        /// Queues the associate vendor all products to article
        /// </summary>
        /// <param name="contentToContent">Content to Content Association</param>
        public void QueueAssociateVendorAllProductsToArticle(ContentToContent contentToContent)
        {
            var broker = BrokerFactory.GetBroker();
            var message = new Message { Timestamp = DateTime.Now, Payload = contentToContent };
            broker.Send(message, ExchangeType.Direct, RabbitMQExchangeName, AssociateVendorAllProductsToArticleQueueName, AssociateVendorAllProductsToArticleRoutingKey);
        }

        /// <summary>
        /// Reads the associate vendor all products to article
        /// </summary>
        public ContentToContent ReadAssociateVendorAllProductsToArticle()
        {
            // Uses "as", so a payload of the wrong type yields null, the same result as an empty
            // queue. Callers cannot tell the two apart.
            ContentToContent ContentToContentRecord = null;
            var message = BrokerFactory.GetBroker().Receive(AssociateVendorAllProductsToArticleQueueName, Timeout);

            if (message != null)
            {
                ContentToContentRecord = message.Payload as ContentToContent;
            }

            return ContentToContentRecord;
        }

        /// <summary>
        /// Reads the update all products with vendor settings template
        /// </summary>
        public UpdateAllProductsWithVendorSettingsTemplateInformation ReadUpdateAllProductsWithVendorSettingsTemplate()
        {
            UpdateAllProductsWithVendorSettingsTemplateInformation UpdateAllProductsWithVendorSettingsTemplateInformationRecord = null;
            var message = BrokerFactory.GetBroker().Receive(UpdateAllProductsWithVendorSettingsTemplateQueueName, Timeout);

            if (message != null)
            {
                // "as" returns null for both a missing message and a foreign payload.
                UpdateAllProductsWithVendorSettingsTemplateInformationRecord = message.Payload as UpdateAllProductsWithVendorSettingsTemplateInformation;
            }

            return UpdateAllProductsWithVendorSettingsTemplateInformationRecord;
        }

        /// <summary>
        /// Receives a message from a messaging queue. The calling code is responsible for acknowledging
        /// the receipt of this message.
        /// </summary>
        /// <param name="queueName">The name of the queue that contains the message</param>
        /// <param name="timeout">The amount of time to wait for a message to appear in the queue</param>
        /// <returns>The message from the queue. Null if a message was not read before the timeout</returns>
        public Message ReceiveMessage(string queueName, int timeout)
        {
            // This is a raw pass-through. Unlike the typed readers, it hands back the whole
            // Message, including Timestamp, for the caller to acknowledge.
            return BrokerFactory.GetBroker().Receive(queueName, timeout);
        }

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="queueName">Name of the queue.</param>
        /// <param name="routingKey">The routing key that gets the messages to the right queue.</param>
        /// <param name="payload">The payload.</param>
        public void SendMessage(string queueName, string routingKey, object payload)
        {
            var broker = BrokerFactory.GetBroker();
            // The payload is sent as given, so the reader must cast to the same runtime type. For
            // example, the product upload readers unbox with (int) and would throw on a boxed
            // long.
            var message = new Message { Timestamp = DateTime.Now, Payload = payload };
            broker.Send(message, ExchangeType.Direct, RabbitMQExchangeName, queueName, routingKey);
        }

        /// <summary>
        /// queues the product staging upload
        /// </summary>
        /// <param name="productUploadTaskId">Id of the product upload task.</param>
        public void QueueProductStagingUpload(int productUploadTaskId)
        {
            // Only the task id is queued. The consumer must load the task details itself.
            SendMessage(ProductUploadStagingQueueName, ProductUploadStagingRoutingKey, productUploadTaskId);
        }

        /// <summary>
        /// receives the product staging upload message
        /// </summary>
        public int RecieveProductStagingUploadMessage()
        {
            // 0 is returned when no message arrives, so a real upload task must never use id 0.
            // Otherwise it is indistinguishable from an empty queue.
            int productUploadTaskId = 0;
            Message message = BrokerFactory.GetBroker().Receive(ProductUploadStagingQueueName, Timeout);

            if (message != null)
            {
                // Unboxing requires the payload to be exactly an int, which
                // QueueProductStagingUpload guarantees for messages it sent.
                productUploadTaskId = (int)message.Payload;
            }

            return productUploadTaskId;
        }

        /// <summary>
        /// queues the product production upload
        /// </summary>
        /// <param name="productUploadTaskId">Id of the product upload task.</param>
        public void QueueProductProductionUpload(int productUploadTaskId)
        {
            SendMessage(ProductUploadProductionQueueName, ProductUploadProductionRoutingKey, productUploadTaskId);
        }

        /// <summary>
        /// recieves the product production upload message
        /// </summary>
        public int RecieveProductProductionUploadMessage()
        {
            // As with staging, 0 signals that no message arrived within Timeout.
            int productUploadTaskId = 0;
            Message message = BrokerFactory.GetBroker().Receive(ProductUploadProductionQueueName, Timeout);

            if (message != null)
            {
                productUploadTaskId = (int)message.Payload;
            }

            return productUploadTaskId;
        }

        /// <summary>
        /// queues the toggle vendor associated product enabled status message
        /// </summary>
        /// <param name="info">The information related to the toggle vendor associated product enabled status message</param>
        public void QueueToggleVendorAssociatedProductEnabledStatusMessage(ToggleVendorEnabledStatusInformation info)
        {
            Broker broker = BrokerFactory.GetBroker();
            Message message = new Message();
            message.Payload = info;
            message.Timestamp = DateTime.Now;
            // Failures are logged with the vendor id and swallowed, so the enable or disable
            // toggle is never applied for that vendor.
            try
            {
                broker.Send(message, ExchangeType.Direct, ExchangeName, ToggleVendorAssociatedProductEnabledStatusQueueName, ToggleVendorAssociatedProductEnabledStatusRoutingKey);
            }
            catch (MessagingException error)
            {
                Log.Error("Failed to send the enable/disable vendor associated product message to message queue." +
                          "Affected Vendor Id = " + info.VendorId +
                          ", error : " + error);
            }
        }

        /// <summary> 
        /// Recieves the toggle vendor associated product enabled status message
        /// </summary> 
        public ToggleVendorEnabledStatusInformation RecieveToggleVendorAssociatedProductEnabledStatusMessage()
        {
            ToggleVendorEnabledStatusInformation info = null;
            Message message = BrokerFactory.GetBroker().Receive(ToggleVendorAssociatedProductEnabledStatusQueueName, Timeout);
            if (message != null)
            {
                // A wrong payload type returns null rather than throwing, unlike the direct casts
                // in the other readers.
                info = message.Payload as ToggleVendorEnabledStatusInformation;
            }

            return info;
        }

        /// <summary>
        /// queues the content page view details
        /// </summary>
        /// <param name="info">content page view information</param>
        public void QueueContentPageViewDetails(ContentPageView info)
        {
            Broker broker = BrokerFactory.GetBroker();
            Message message = new Message();
            message.Payload = info;
            message.Timestamp = DateTime.Now;
            // Page view sends never throw MessagingException to the caller, so a broker outage
            // loses views without interrupting the request that recorded them.
            try
            {
                broker.Send(message, ExchangeType.Direct, ExchangeName, ContentPageViewQueueName, ContentPageViewRoutingKey);
            }
            catch (MessagingException error)
            {
                Log.Error("Failed to send the content page view to message queue." +
                          "Content Id = " + info.ContentId + " " +
                          "Content Type = " + info.ContentTypeId +
                          ", error : " + error.ToString());
            }
        }

        /// <summary>
        /// receives the content page view message
        /// </summary>
        public ContentPageView ReceiveContentPageViewMessage()
        {
            // The direct cast throws if the payload is not a ContentPageView.
            ContentPageView info = null;
            Message message = BrokerFactory.GetBroker().Receive(ContentPageViewQueueName, Timeout);

            if (message != null)
            {
                info = (ContentPageView)message.Payload;
            }

            return info;
        }

        /// <summary>
        /// Receives a message from the spider analyzer queue.
        /// </summary>
        public Message ReceiveSpiderAnalyzerMessage()
        {
            // Calls the Receive overload without a timeout, so its waiting behaviour is whatever
            // that overload provides, not Timeout.
            return BrokerFactory.GetBroker().Receive(SpiderManagementQueueName);
        }

        /// <summary>
        /// reads the spider page view message
        /// </summary>
        public SpiderPageView ReceiveSpiderPageViewMessage()
        {
            RequestInformation requestInformation = null;
            SpiderPageView spiderPageView = null;

            // Reads through ReceiveMessage and so uses the same Timeout as the other readers.
            // SpiderPageViews is a separate queue from SpiderManagement, although both carry
            // RequestInformation.
            var message = ReceiveMessage(SpiderPageViewsQueueName, Timeout);

            if (message != null)
            {
                // The payload must be a RequestInformation. Only the IP and its numeric form are
                // copied, and the page view time is the message Timestamp, which is the local time
                // when it was sent.
                requestInformation = (RequestInformation)message.Payload;
                spiderPageView = new SpiderPageView();
                spiderPageView.IPAddress = requestInformation.IP;
                spiderPageView.IPNumeric = requestInformation.IPNumeric;
                spiderPageView.Timestamp = message.Timestamp;
                spiderPageView.Timestamp = message.Timestamp;
            }

            return spiderPageView;
        }
        /// <summary>
        /// Queues the excel download information
        /// </summary>
        /// <param name="excelDownloadInfo"></param>
        public void QueueSearchOptionsReportDownloadInformation(ExcelDownloadInformation excelDownloadInfo)
        {
            // This queues the same ExcelDownloadInformation type as template downloads, but on its
            // own queue and key. Consumers of one never see requests for the other, except through
            // fanout bindings.
            var broker = BrokerFactory.GetBroker();
            var message = new Message { Timestamp = DateTime.Now, Payload = excelDownloadInfo };
            broker.Send(message, ExchangeType.Direct, RabbitMQExchangeName, SearchOptionsReportQueueName, SearchOptionsReportRoutingKey);
        }

        /// <summary>
        /// Queues the real time lead deploy message
        /// </summary>
        /// <param name="queueMessage">The real time lead message</param>
        public void QueueRealTimeLeadDeploy(RealTimeLeadApiMessage queueMessage)
        {
            var broker = BrokerFactory.GetBroker();
            var message = new Message { Timestamp = DateTime.Now, Payload = queueMessage };
            // A broker failure here propagates to the caller, so a lead that failed to queue
            // surfaces as an exception, not a log entry.
            broker.Send(message, ExchangeType.Direct, RabbitMQExchangeName, "RealTimeLeadDeployQueueName", RealTimeLeadDeployRoutingKey);
        }

    }
}
