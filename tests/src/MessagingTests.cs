/*
 * Checks that BrokerFactory gives the RabbitMQ broker bound to queue ProductTemplateDownload, that
 * a message sent through it comes back with the same payload, and that receiving from a new empty
 * queue gives null once the wait ends.
 */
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
            // The type is compared by its full name as a string rather than through typeof.
            Assert.Equal("MelraDex.Messaging.Rabbit.RabbitMQBroker", broker.GetType().FullName);
            Assert.Equal("ProductTemplateDownload", broker.QueueName);
            broker.CreateMessageQueue(broker.QueueName);
            // Clearing the queue first stops a leftover message from being received in place of
            // the one sent here.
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
            // The queue name is new, so nothing can arrive and Receive must give null after
            // waiting 300; the queue is then deleted.
            Assert.Null(broker.Receive(queue, 300));
            broker.Delete(queue);
        }
    }
}
