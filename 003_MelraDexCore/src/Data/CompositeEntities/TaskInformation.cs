using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.SettingCollections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    /// <summary>
    /// Composite object associating the core.Task entity with
    /// zero or many associated core.TaskSetting entities AND
    /// zero or many associated core.Trigger entities.
    ///</summary>
    [Serializable]
    public class TaskInformation
    {
        /// <summary>
        /// Both collections are created eagerly, so a task with no settings or triggers exposes
        /// empty lists, not null.
        /// </summary>
        private TaskSettingCollection _taskSettings = new TaskSettingCollection();
        private TriggerInformationCollection _triggerInformation = new TriggerInformationCollection();

        #region Properties

        /// <summary>
        /// Gets or sets the core.Task entity property.
        ///</summary>
        public Task Task { get; set; }

        /// <summary>
        /// Gets the core.TaskSettingCollection collection property.
        ///</summary>
        public TaskSettingCollection TaskSettings
        {
            // Read-only reference; settings are added in place.
            get { return _taskSettings; }
        }

        /// <summary>
        /// Gets the core.TriggerInformationCollection collection property.
        ///</summary>
        public TriggerInformationCollection TriggerInformation
        {
            // Read-only reference; each trigger entry carries its own settings list inside
            // TriggerInformation.
            get { return _triggerInformation; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only Task starts null; both collections already exist.
        /// </summary>
        public TaskInformation()
        {
        }

        #endregion
    }
}
