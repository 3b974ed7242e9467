/*
 * Links a source field to a destination field with an optional prerequisite field id and
 * prerequisite option id, and prints the four ids in ToString.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class FieldToField : EntityBase
    {
        public int SourceFieldId { get; set; }
        public int DestinationFieldId { get; set; }
        /// <summary>
        /// Both prerequisite ids are nullable; a null value prints blank in ToString.
        /// </summary>
        public int? PrerequisiteFieldId { get; set; }
        public int? PrerequisiteFieldOptionId { get; set; }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nSourceField = {0}", SourceFieldId);
            str.AppendFormat("\nDestinationField = {0}", DestinationFieldId);
            str.AppendFormat("\nPrerequisiteField = {0}", PrerequisiteFieldId);
            str.AppendFormat("\nPrerequisiteFieldOption = {0}", PrerequisiteFieldOptionId);
            return str.ToString();
        }
    }
}
