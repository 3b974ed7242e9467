/*
 * Holds a constant key string for the real-time lead deploy queue name.
 */
namespace MelraDex.Messaging.Models
{
    public static class QueueNames
    {
        public const string RealTimeLeadDeployQueueKey = "RealTimeLeadDeployQueueName";
    }
}
