/*
 * Links an action to one typed piece of content, with a default flag and sort position, and can
 * copy itself.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class ActionContent : EntityBase
    {
        public int ActionId { get; set; }
        public ContentType ContentType { get; set; }
        public int ContentId { get; set; }
        public bool DefaultAction { get; set; }
        public int SortOrder { get; set; }

        public ActionContent Clone()
        {
            // MemberwiseClone makes a shallow copy that keeps the source's Id.
            return (ActionContent)MemberwiseClone();
        }
    }
}
