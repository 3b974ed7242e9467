/*
 * Pairs an Action with a read-only, never-null list of ActionUrlInformation entries, each holding
 * a URL with its updated and deleted locations.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ContentActionUrlInformation
    {
        private readonly ActionUrlInformationCollection _actionUrlInformationList = new ActionUrlInformationCollection();
        public Action Action { get; set; }
        public ActionUrlInformationCollection ActionUrlInformationList
        {
            get { return _actionUrlInformationList; }
        }
    }
}
