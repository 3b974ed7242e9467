/*
 * Pairs an IP address group's id, name and description with an IPCount figure, none of them
 * validated here.
 */
using System;

namespace MelraDex.Core.Data.CompositeEntities
{
    [Serializable]
    public class IPAddressGroupCount
    {
        public string GroupName
        {
            get; set; }

        public string Description
        {
            get; set; }

        public int GroupId
        {
            get; set; }

        public int IPCount
        {
            get; set; }
    }
}
