using System.Configuration;

namespace MelraDex.Messaging {

    /// <summary>
    /// Defines the MessagingConfiguration.
    /// </summary>
    public class MessagingConfiguration : System.Configuration.ConfigurationSection {

        #region Fields

        /// <summary>
        /// The provider key
        /// </summary>
        private const string ProviderKey = "providerName";

        /// <summary>
        /// The user name key
        /// </summary>
        private const string UserNameKey = "username";

        /// <summary>
        /// The password key
        /// </summary>
        private const string PasswordKey = "password";

        /// <summary>
        /// The host name key
        /// </summary>
        private const string HostNameKey = "hostName";

        /// <summary>
        /// The port key
        /// </summary>
        private const string PortKey = "port";

        /// <summary>
        /// The type key
        /// </summary>
        private const string TypeKey = "messagingType";

        /// <summary>
        /// The _settings
        /// </summary>
        private static MessagingConfiguration _settings = System.Configuration.ConfigurationManager.GetSection("melraDex/messaging") as MessagingConfiguration;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public static MessagingConfiguration Settings { get { return _settings; } }

        /// <summary>
        /// Gets or sets the provider.
        /// </summary>
        /// <value>The provider.</value>
        [ConfigurationProperty(ProviderKey, DefaultValue = MessagingProvider.RabbitMQ, IsRequired = true)]
        public MessagingProvider Provider {
            // Each key is the attribute name in the melraDex/messaging section, so renaming a
            // constant changes what the configuration file must contain. Enum values are written
            // by name, for example RabbitMQ.
            get { return (MessagingProvider)this[ProviderKey]; }
            set { this[ProviderKey] = value; }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        [ConfigurationProperty(UserNameKey, DefaultValue = "guest", IsRequired = false)]
        public string UserName {
            // The DefaultValue is used when the attribute is omitted.
            get { return (string)this[UserNameKey]; }
            set { this[UserNameKey] = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        [ConfigurationProperty(PasswordKey, DefaultValue = "guest", IsRequired = false)]
        public string Password {
            get { return (string)this[PasswordKey]; }
            set { this[PasswordKey] = value; }
        }

        /// <summary>
        /// Gets or sets the name of the host.
        /// </summary>
        /// <value>The name of the host.</value>
        [ConfigurationProperty(HostNameKey, DefaultValue = "localhost", IsRequired = false)]
        public string HostName {
            get { return (string)this[HostNameKey]; }
            set { this[HostNameKey] = value; }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        [ConfigurationProperty(PortKey, DefaultValue = 5672, IsRequired = false)]
        public int Port {
            // DefaultValue must stay an int literal, because the unboxing cast fails for any other
            // boxed type.
            get { return (int)this[PortKey]; }
            set { this[PortKey] = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [ConfigurationProperty(TypeKey, DefaultValue = MessagingType.SpiderManagement, IsRequired = true)]
        public MessagingType MessagingType {
            // With IsRequired, a section that lacks this attribute raises
            // ConfigurationErrorsException instead of falling back to the default. The value
            // selects the queue, exchange and routing key in BrokerFactory.
            get { return (MessagingType)this[TypeKey]; }
            set { this[TypeKey] = value; }
        }

        #endregion
    }
}
