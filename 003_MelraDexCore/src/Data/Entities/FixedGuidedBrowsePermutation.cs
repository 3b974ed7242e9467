/*
 * Stores one search option permutation, as a string, for a fixed guided browse.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class FixedGuidedBrowsePermutation : EntityBase
    {
        public int FixedGuidedBrowseId { get; set; }
        public string SearchOptionPermutation { get; set; }
    }
}
