/*
 * Ties a fixed URL on a site to search option ids, search option names and a category name, all
 * held as strings.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class GuidedBrowseUrl : EntityBase
    {
        public int SiteId  { get; set; }   
        public int FixedUrlId  { get; set; }
        public string SearchOptionIds { get; set; }
        public string CategoryName { get; set; }
        public string SearchOptionNames { get; set; }
    }
}
