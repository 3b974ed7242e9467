/*
 * Describes one directory setting by a string id, a title, a column number and an optional index.
 */
using System;

namespace MelraDex.Core.Data.CompositeEntities
{
    [Serializable]
    public class FixedGuidedBrowseProductDirectorySetting
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public int Column { get; set; }
        public int? Index { get; set; }
    }
}
