/*
 * Bundles a Campaign and its CampaignType with four lists: segments, regions, fields and states.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CampaignSegmentInformation
    {
        /// <summary>
        /// The four collections are created with the object and exposed only through getters, so
        /// they are never null and are filled in place rather than replaced.
        /// </summary>
        private SegmentInformationCollection _segments = new SegmentInformationCollection();
        private RegionInformationCollection _regions = new RegionInformationCollection();
        private FieldCollection _fields = new FieldCollection();
        private StateCollection _states = new StateCollection();

        public Campaign Campaign { get; set; }
        public CampaignType CampaignType { get; set; }
        public SegmentInformationCollection SegmentInformation
        {
            get { return _segments; }
        }
        public RegionInformationCollection Regions
        {
            get { return _regions; }
        }
        public FieldCollection Fields
        {
            get { return _fields; }
        }
        public StateCollection States
        {
            get { return _states; }
        }
    }
}
