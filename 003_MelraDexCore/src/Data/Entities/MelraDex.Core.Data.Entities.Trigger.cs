namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents a Trigger entity in VP.
    /// </summary>
    [Serializable]
    public class Trigger : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the task id.
        /// </summary>
        public int TaskId { get; set; }

        /// <summary>
        /// Gets and sets the TriggerName.
        /// </summary>
        public string TriggerName { get; set; }

        /// <summary>
        /// Gets and sets the trigger type.
        /// </summary>
        public TriggerType Type { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the object as a string.
        /// The string contains all the values of its properties
        /// separated by a new line.
        /// </summary>
        /// <returns>The string version of the object.</returns>
        public override String ToString()
        {
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nTaskId = {0}", this.TaskId);
            builder.AppendFormat("\nTriggerName = {0}", this.TriggerName);
            // Type prints as its enum name.
            builder.AppendFormat("\nType = {0}", this.Type.ToString());
            return builder.ToString();
        }
        #endregion
    }
}
