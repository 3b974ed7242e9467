// Stand-in for createsend_dotnet (Campaign Monitor's client; the service is hosted and can't be had):
// segments of a list and their rules, kept in memory, written from this project's calls. See
// README, "stubs/".
using System;
using System.Linq;

namespace createsend_dotnet
{
    /// <summary>
    /// One segment: the active subscribers of its list that meet its rules.
    /// </summary>
    public class Segment
    {
        private readonly AuthenticationDetails _auth;

        public Segment(AuthenticationDetails auth, string segmentID)
        {
            _auth = auth;
            SegmentID = segmentID;
        }

        public string SegmentID { get; set; }

        /// <summary>
        /// Creates a segment of the list and returns its id. Titles are unique within a list.
        /// </summary>
        public static string Create(AuthenticationDetails auth, string listID, string title, SegmentRuleGroups ruleGroups)
        {
            return CreatesendStore.Run(auth, account =>
            {
                ListData list = account.GetList(listID);
                if (string.IsNullOrWhiteSpace(title))
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidSegmentRuleCode, "A segment needs a title.");
                }

                if (account.Segments.Values.Any(s => s.ListId == listID && s.Title == title))
                {
                    throw CreatesendStore.Error(CreatesendStore.DuplicateSegmentTitleCode, "Duplicate Segment Title");
                }

                var segment = new SegmentData { Id = CreatesendStore.NewId(), ListId = listID, Title = title };
                if (ruleGroups != null)
                {
                    foreach (SegmentRuleGroup group in ruleGroups)
                    {
                        segment.RuleGroups.Add(SegmentData.CheckRuleGroup(list, group));
                    }
                }

                account.Segments.Add(segment.Id, segment);
                return segment.Id;
            });
        }

        /// <summary>
        /// Removes every rule; a segment without rules holds nobody.
        /// </summary>
        public void ClearRules()
        {
            CreatesendStore.Run(_auth, account =>
            {
                account.GetSegment(SegmentID).RuleGroups.Clear();
            });
        }

        /// <summary>
        /// Adds a rule group, which every member must meet from now on.
        /// </summary>
        public void AddRuleGroup(SegmentRuleGroup ruleGroup)
        {
            CreatesendStore.Run(_auth, account =>
            {
                SegmentData segment = account.GetSegment(SegmentID);
                segment.RuleGroups.Add(SegmentData.CheckRuleGroup(account.GetList(segment.ListId), ruleGroup));
            });
        }
    }
}
