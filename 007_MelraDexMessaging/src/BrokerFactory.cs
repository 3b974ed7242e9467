/*
 * Creates one shared Broker on first use and fills its connection and routing settings from the
 * messaging configuration section. GetBroker builds the broker by reflection only when the
 * configured provider is RabbitMQ, then passes it to PopulateBrokerProperties and caches it in a
 * static field for later calls. With any other provider the field stays null, so null is returned.
 * Callers get the same configured instance each time, so changes made to it are seen by every
 * later caller.
 */
using System.Reflection;

namespace MelraDex.Messaging {

    /// <summary>
    /// Class BrokerFactory.
    /// </summary>
    public static class BrokerFactory {

        /// <summary>
        /// The _broker
        /// </summary>
        private static Broker _broker = null;

        /// <summary>
        /// Returns an instance of a concrete Broker based upon the Messaging configuration section.
        /// </summary>
        /// <returns>Broker.</returns>
        public static Broker GetBroker() {
            // Once the field is set, configuration is not read again, so later changes to the
            // settings do not reach the cached broker.
            if (_broker == null) {
                if (MessagingConfiguration.Settings.Provider == MessagingProvider.RabbitMQ) {
                    // return an instance of RabbitMQBroker
                    var assembly = Assembly.Load("MelraDex.Messaging.Rabbit");
                    // The type is looked up by its full name, so the loaded assembly must define
                    // it with exactly this namespace and name.
                    var brokerType = assembly.GetType("MelraDex.Messaging.Rabbit.RabbitMQBroker");
                    var brokerConstructor = brokerType.GetConstructor(System.Type.EmptyTypes);
                    // The "as" cast yields null if the type does not derive from Broker, and
                    // PopulateBrokerProperties then does nothing.
                    _broker = brokerConstructor.Invoke(new object[] { }) as Broker;
                    PopulateBrokerProperties(_broker);
                }
            }
            return _broker;
        }

        /// <summary>
        /// Populates the broker properties.
        /// </summary>
        /// <param name="broker">The broker.</param>
        private static void PopulateBrokerProperties(Broker broker) {
            if (broker != null) {
                broker.HostName = MessagingConfiguration.Settings.HostName;
                broker.Port = MessagingConfiguration.Settings.Port;
                broker.UserName = MessagingConfiguration.Settings.UserName;
                broker.Password = MessagingConfiguration.Settings.Password;
                // Connection settings are always copied. Selenium sets only the exchange, leaving
                // QueueName and RoutingKey null, and None leaves all four routing properties
                // unset.
                switch (MessagingConfiguration.Settings.MessagingType) {
                    case (MessagingType.SpiderManagement): {
                        broker.QueueName = "SpiderManagement";
                        broker.ExchangeName = "MelraDex";
                        broker.RoutingKey = "AnalyzeHttpRequests";
                        broker.ExchangeType = ExchangeType.Direct;
                        break;
                    }
                    case (MessagingType.Selenium): {
                        broker.ExchangeName = "MelraDex";
                        broker.ExchangeType = ExchangeType.Direct;
                        break;
                    }
                    case (MessagingType.ProductTemplateDownload): {
                        broker.QueueName = "ProductTemplateDownload";
                        broker.ExchangeName = "MelraDex";
                        broker.RoutingKey = "DownloadProductTemplate";
                        broker.ExchangeType = ExchangeType.Direct;
                        break;
                    }
                }
            }
        }
    }
}
