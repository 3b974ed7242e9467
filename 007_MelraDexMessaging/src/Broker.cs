namespace MelraDex.Messaging {

    /// <summary>
    /// Represents a Messaging Broker.
    /// </summary>
    public abstract class Broker {

        /// <summary>
        /// Gets or sets the username used for authenticating with the Broker.
        /// </summary>
        /// <value>The username.</value>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password used for authenticating with the Broker.
        /// </summary>
        /// <value>The password.</value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the name of the host.
        /// </summary>
        /// <value>The name of the host.</value>
        public string HostName { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets the name of the queue.
        /// </summary>
        /// <value>The name of the queue.</value>
        public string QueueName { get; set; }

        /// <summary>
        /// Gets or sets the name of the exchange.
        /// </summary>
        /// <value>The name of the exchange.</value>
        public string ExchangeName { get; set; }

        /// <summary>
        /// Gets or sets the type of the exchange.
        /// </summary>
        /// <value>The type of the exchange.</value>
        public ExchangeType ExchangeType { get; set; }

        /// <summary>
        /// Gets or sets the routing key.
        /// </summary>
        /// <value>The routing key.</value>
        public string RoutingKey { get; set; }

        #region Methods

        /// <summary>
        /// Creates the specified queue.
        /// </summary>
        /// <param name="queueName">Name of the queue.</param>
        public abstract void Create(string queueName);

        /// <summary>
        /// Sends the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public abstract void Send(Message message);

        /// <summary>
        /// Sends the specified messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        public abstract void Send(MessageCollection messages);

        /// <summary>
        /// Sends the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exchangeType">Type of the exchange.</param>
        /// <param name="exchangeName">Name of the exchange.</param>
        /// <param name="queueName">Name of the queue.</param>
        /// <param name="routingKey">The routing key.</param>
        public abstract void Send(Message message, ExchangeType exchangeType, string exchangeName, string queueName, string routingKey);

        /// <summary>
        /// Sends the specified messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <param name="exchangeType">Type of the exchange.</param>
        /// <param name="exchangeName">Name of the exchange.</param>
        /// <param name="queueName">Name of the queue.</param>
        /// <param name="routingKey">The routing key.</param>
        public abstract void Send(MessageCollection messages, ExchangeType exchangeType, string exchangeName, string queueName, string routingKey);

        /// <summary>
        /// Receives this message.
        /// </summary>
        /// <returns>Message.</returns>
        public abstract Message Receive();

        /// <summary>
        /// Returns the first {Message} that is received from the queue. This method is blocking
        /// and will wait until a message is available to be returned.
        /// </summary>
        /// <param name="queueName">Name of the queue.</param>
        /// <returns>Message.</returns>
        public abstract Message Receive(string queueName);

        /// <summary>
        /// Receives the specified queue name.
        /// </summary>
        /// <param name="queueName">Name of the queue.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns>Message.</returns>
        public abstract Message Receive(string queueName, int timeout);

        /// <summary>
        /// Reiceves the specified number of messages.
        /// </summary>
        /// <param name="numberOfMessages">The number of messages.</param>
        /// <returns>MessageCollection.</returns>
        public abstract MessageCollection Receive(int numberOfMessages);

        /// <summary>
        /// Receives the specified number of messages.
        /// </summary>
        /// <param name="numberOfMessages">The number of messages.</param>
        /// <param name="queueName">Name of the queue.</param>
        /// <returns>MessageCollection.</returns>
        public abstract MessageCollection Receive(int numberOfMessages, string queueName);

        /// <summary>
        /// Receives the specified from timestamp.
        /// </summary>
        /// <param name="fromTimestamp">From timestamp.</param>
        /// <param name="toTimestamp">To timestamp.</param>
        /// <returns>MessageCollection.</returns>
        public abstract MessageCollection Receive(System.DateTime fromTimestamp, System.DateTime toTimestamp);

        /// <summary>
        /// Receives the specified from timestamp.
        /// </summary>
        /// <param name="fromTimestamp">From timestamp.</param>
        /// <param name="toTimestamp">To timestamp.</param>
        /// <param name="queueName">Name of the queue.</param>
        /// <returns>MessageCollection.</returns>
        public abstract MessageCollection Receive(System.DateTime fromTimestamp, System.DateTime toTimestamp, string queueName);

        /// <summary>
        /// Creates the message queue.
        /// </summary>
        /// <param name="queueName">Name of the queue.</param>
        public abstract void CreateMessageQueue(string queueName);

        /// <summary>
        /// Deletes this instance.
        /// </summary>
        public abstract void Delete();

        /// <summary>
        /// Deletes the specified queue name.
        /// </summary>
        /// <param name="queueName">Name of the queue.</param>
        public abstract void Delete(string queueName);

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public abstract void Clear();

        /// <summary>
        /// Clears the specified queue name.
        /// </summary>
        /// <param name="queueName">Name of the queue.</param>
        public abstract void Clear(string queueName);

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Broker"/> class.
        /// </summary>
        protected Broker() { }
    }
}
