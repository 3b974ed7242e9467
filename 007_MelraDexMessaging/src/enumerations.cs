namespace MelraDex.Messaging {

    /// <summary>
    /// Defines the MessagingProvider.
    /// </summary>
    public enum MessagingProvider {

        /// <summary>
        /// Defines the None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Defines the RabbitMQ.
        /// </summary>
        RabbitMQ = 1,
    }

    /// <summary>
    /// Enum MessagingType.
    /// </summary>
    public enum MessagingType {

        /// <summary>
        /// Defines the None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Defines the SpiderManagement.
        /// </summary>
        SpiderManagement = 1,

        /// <summary>
        /// Defines the Selenium.
        /// </summary>
        Selenium = 2,

        /// <summary>
        /// Defines ProductTemplateDownload.
        /// </summary>
        ProductTemplateDownload = 3,
    }

    /// <summary>
    /// Defines the ExchangeType.
    /// </summary>
    public enum ExchangeType {

        /// <summary>
        /// Defines the None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Defines the Direct.
        /// </summary>
        Direct = 1,

        /// <summary>
        /// Defines the Fanout.
        /// </summary>
        Fanout = 2,

        /// <summary>
        /// Defines the Topic.
        /// </summary>
        Topic = 3,
    }
}
