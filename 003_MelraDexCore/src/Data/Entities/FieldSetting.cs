/*
 * Stores one named setting value, as a string, for a field id.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class FieldSetting : EntityBase
    {
        public int FieldId { get; set; }
        public string SettingName { get; set; }
        public string SettingValue { get; set; }   
    }
}
