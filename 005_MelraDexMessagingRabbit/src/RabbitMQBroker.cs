/*
 * Implements the messaging broker over RabbitMQ, opening a fresh connection and channel for every
 * operation and disposing both before returning, so no state carries between calls. Overloads that
 * take no queue, exchange or routing key forward to the fuller overload, using the values
 * configured on the base broker. Sending declares the exchange and queue, binds them with the
 * routing key, then publishes each message's bytes. Receiving declares the queue, pulls deliveries
 * with manual acknowledgement, and acknowledges only the messages it returns.
 */
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using RabbitMQ.Client.MessagePatterns;
using System;
using System.Text;
using MelraDex.Messaging;

namespace MelraDex.Messaging.Rabbit
{
    public class RabbitMQBroker : Broker
    {


        public override void Send(Message message)
        {
            // A single message is wrapped in a collection so that every send goes through the same
            // publishing path and one connection.
            Send(new MessageCollection() { message });
        }

        public override void Send(MessageCollection messages)
        {
            Send(messages, this.ExchangeType, this.ExchangeName, this.QueueName, this.RoutingKey);
        }

        public override void Send(Message message, ExchangeType exchangeType, string exchangeName, string queueName, string routingKey)
        {
            Send(new MessageCollection() { message }, exchangeType, exchangeName, queueName, routingKey);
        }

        public override void Send(MessageCollection messages, ExchangeType exchangeType, string exchangeName, string queueName, string routingKey)
        {
            // Only an unreachable broker is wrapped in MessagingException; any other client
            // exception reaches the caller unchanged.
            try
            {
                var f = GetConnectionFactory();
                using (var connection = f.CreateConnection())
                {
                    using (IModel channel = connection.CreateModel())
                    {
                        // The exchange is declared on every send, so publishing works on a fresh
                        // server; redeclaring with the same name and type has no further effect.
                        channel.ExchangeDeclare(exchangeName, GetRabbitMQExchangeType(exchangeType));
                        // The arguments are not durable, not exclusive, not auto-delete and no
                        // extra arguments, the same as in every Receive and Create here, so the
                        // declarations agree with each other.
                        channel.QueueDeclare(queueName, false, false, false, null);
                        channel.QueueBind(queueName, exchangeName, routingKey);

                        foreach (var message in messages)
                        {
                            // Basic properties are null, so messages carry no persistence flag;
                            // each one is routed through the exchange to any queue bound with this
                            // routing key.
                            channel.BasicPublish(exchangeName, routingKey, null, message.GetBytes());
                        }
                    }
                }
            }
            catch (RabbitMQ.Client.Exceptions.BrokerUnreachableException ex)
            {
                throw new MessagingException("Messaging error", ex);
            }
        }

        public override Message Receive()
        {
            return Receive(this.QueueName);
        }

        public override Message Receive(string queueName)
        {
            var f = GetConnectionFactory();

            using (var connection = f.CreateConnection())
            {
                using (IModel channel = connection.CreateModel())
                {
                    channel.QueueDeclare(queueName, false, false, false, null);

                    // Passing false turns off automatic acknowledgement, so a delivery stays owned
                    // by this channel until Ack is called.
                    var subscription = new Subscription(channel, queueName, false);

                    // Next blocks with no time limit until a delivery arrives.
                    var ea = subscription.Next();

                    var message = Message.GetMessage(ea.Body);
                    // Acknowledgement comes after deserialising, so if GetMessage throws, the
                    // delivery stays unacknowledged and goes back to the queue when the channel is
                    // disposed.
                    subscription.Ack(ea);

                    return message;
                }
            }
        }

        public override Message Receive(string queueName, int timeout)
        {
            var f = GetConnectionFactory();

            Message message = null;

            using (var connection = f.CreateConnection())
            {
                using (IModel channel = connection.CreateModel())
                {
                    channel.QueueDeclare(queueName, false, false, false, null);

                    var subscription = new Subscription(channel, queueName, false);

                    BasicDeliverEventArgs ea;

                    // The timeout is in milliseconds; Next returns false when it expires, and
                    // message stays null.
                    if (subscription.Next(timeout, out ea))
                    {
                        message = Message.GetMessage(ea.Body);
                        subscription.Ack(ea);
                    }
                }
            }

            return message;
        }

        public override MessageCollection Receive(int numberOfMessages)
        {
            return Receive(numberOfMessages, this.QueueName);
        }

        public override MessageCollection Receive(int numberOfMessages, string queueName)
        {
            var f = GetConnectionFactory();
            var messages = new MessageCollection();

            using (var connection = f.CreateConnection())
            {
                using (IModel channel = connection.CreateModel())
                {
                    channel.QueueDeclare(queueName, false, false, false, null);

                    var subscription = new Subscription(channel, queueName, false);

                    // Blocks until exactly numberOfMessages deliveries have arrived; zero or a
                    // negative count returns an empty collection without waiting.
                    for (int i = 0; i < numberOfMessages; i++)
                    {
                        var ea = subscription.Next();

                        var m = Message.GetMessage(ea.Body);
                        messages.Add(m);
                        subscription.Ack(ea);
                    }
                }
            }

            return messages;
        }

        public override MessageCollection Receive(DateTime fromTimestamp, DateTime toTimestamp)
        {
            return Receive(fromTimestamp, toTimestamp, this.QueueName);
        }

        public override MessageCollection Receive(DateTime fromTimestamp, DateTime toTimestamp, string queueName)
        {
            var f = GetConnectionFactory();

            var messages = new MessageCollection();

            using (var connection = f.CreateConnection())
            {
                using (IModel channel = connection.CreateModel())
                {
                    channel.QueueDeclare(queueName, false, false, false, null);

                    // Example with from 10:00 and to 11:00, and a queue holding 09:59, 10:30,
                    // 11:05, 10:40: 09:59 is read and left, 10:30 is collected and acknowledged,
                    // 11:05 ends the loop unacknowledged, and 10:40 is never read.
                    BasicGetResult result;
                    Message m;

                    // Only messages in the range are acknowledged; the others stay unacknowledged
                    // and return to the queue when the channel closes. The loop ends after reading
                    // a message stamped later than toTimestamp, or when no ready message is left.
                    do
                    {
                        // Passing false means each fetched message needs an explicit BasicAck,
                        // which only messages in the range get.
                        result = channel.BasicGet(queueName, false);
                        if (result == null)
                        {
                            break;
                        }

                        // The body must be deserialised to read its Timestamp. A message stamped
                        // exactly toTimestamp does not end the loop, because only a later stamp
                        // does.
                        m = Message.GetMessage(result.Body);

                        // Both bounds are exclusive, so a message stamped exactly fromTimestamp or
                        // toTimestamp is left in the queue and not collected.
                        if ((m.Timestamp > fromTimestamp) && (m.Timestamp < toTimestamp))
                        {
                            messages.Add(m);
                            channel.BasicAck(result.DeliveryTag, false);
                        }
                    } while (!(m.Timestamp > toTimestamp));
                }
            }

            return messages;

        }

        /// <summary>
        /// A new factory is built on each call from the base broker's host, port and credentials,
        /// so changes to those settings apply to the next operation.
        /// </summary>
        private RabbitMQ.Client.ConnectionFactory GetConnectionFactory()
        {
            return new RabbitMQ.Client.ConnectionFactory()
            {
                HostName = this.HostName,
                Port = this.Port,
                UserName = this.UserName,
                Password = this.Password
            };
        }

        private string GetRabbitMQExchangeType(ExchangeType exchangeType)
        {
            // Any ExchangeType value without a case keeps this default, so an unknown value is
            // declared as a direct exchange.
            string exchangetype = "direct";

            switch (exchangeType)
            {
                case ExchangeType.Direct:
                    exchangetype = RabbitMQ.Client.ExchangeType.Direct;
                    break;
                case ExchangeType.Fanout:
                    exchangetype = RabbitMQ.Client.ExchangeType.Fanout;
                    break;
                case ExchangeType.Topic:
                    exchangetype = RabbitMQ.Client.ExchangeType.Topic;
                    break;
                default:
                    break;
            }

            return exchangetype;
        }

        public override void CreateMessageQueue(string queueName)
        {
            var f = GetConnectionFactory();
            using (var connection = f.CreateConnection())
            {
                using (IModel channel = connection.CreateModel())
                {
                    // The exchange and queue are declared but not bound; the binding with a
                    // routing key is made only in Send.
                    channel.ExchangeDeclare(this.ExchangeName, GetRabbitMQExchangeType(this.ExchangeType));
                    channel.QueueDeclare(queueName, false, false, false, null);
                }
            }
        }

        public override void Delete()
        {
            Delete(this.QueueName);
        }

        public override void Delete(string queueName)
        {
            var f = GetConnectionFactory();

            using (var connection = f.CreateConnection())
            {
                using (IModel channel = connection.CreateModel())
                {
                    // Called with only a name, the delete goes ahead even if the queue still has
                    // messages or consumers.
                    channel.QueueDelete(queueName);
                }
            }
        }

        public override void Clear()
        {
            Clear(this.QueueName);
        }

        public override void Clear(string queueName)
        {
            var f = GetConnectionFactory();

            using (var connection = f.CreateConnection())
            {
                using (IModel channel = connection.CreateModel())
                {
                    // Purging removes ready messages only; messages delivered but not yet
                    // acknowledged elsewhere are not removed.
                    channel.QueuePurge(queueName);
                }

            }
        }

        public override void Create(string queueName)
        {
            var f = GetConnectionFactory();

            using (var connection = f.CreateConnection())
            {
                using (var channel = connection.CreateModel())
                {
                    // Unlike CreateMessageQueue, this declares only the queue and leaves the
                    // exchange alone.
                    channel.QueueDeclare(queueName, false, false, false, null);
                }
            }
        }
    }
}
