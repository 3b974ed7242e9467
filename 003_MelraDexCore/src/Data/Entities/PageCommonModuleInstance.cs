using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="PageCommonModuleInstance"/> entity.
    /// </summary>
    [Serializable]
    public class PageCommonModuleInstance : EntityBase
    {
        /// <summary>
        /// Gets or sets the PageId.
        /// </summary>
        /// <seealso cref="Int32"/>
        public Int32 PageId { get; set; }

        /// <summary>
        /// Gets or sets the ModuleInstanceId.
        /// </summary>
        /// <seealso cref="Int32"/>
        public Int32 ModuleInstanceId { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether the record has been flagged as deleted.
        /// </summary>
        /// <seealso cref="Boolean"/>
        public Boolean Deleted { get; set; }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        /// <seealso cref="Int32"/>
        public Int32 SortOrder { get; set; }
    }
}
