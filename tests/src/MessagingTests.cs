using System;
using MelraDex.Messaging;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The configured RabbitMQ broker against the local rabbitmq-server.
    /// </summary>
    public class MessagingTests
    {
        [Fact]
        public void BrokerFactorySendsAndReceivesThroughRabbitMQ()
        {
            Broker broker = BrokerFactory.GetBroker();
            Assert.Equal("MelraDex.Messaging.Rabbit.RabbitMQBroker", broker.GetType().FullName);
            Assert.Equal("ProductTemplateDownload", broker.QueueName);
            // the sites publish to the exchange "MelraDex" as a fanout exchange (MessagingService); declared here as the
            // configured broker's direct exchange it would refuse one of the two on the same server
            broker.ExchangeName = "MelraDex.Tests";
            broker.CreateMessageQueue(broker.QueueName);
            broker.Clear();

            string payload = "template " + Guid.NewGuid();
            broker.Send(new Message { Timestamp = DateTime.Now, Payload = payload });

            Message received = broker.Receive(broker.QueueName, 5000);
            Assert.NotNull(received);
            Assert.Equal(payload, received.Payload);
        }

        [Fact]
        public void ReceiveWithTimeoutOnAnEmptyQueueGivesNull()
        {
            Broker broker = BrokerFactory.GetBroker();
            string queue = "empty-" + Guid.NewGuid().ToString("N");
            Assert.Null(broker.Receive(queue, 300));
            broker.Delete(queue);
        }
    }
}
