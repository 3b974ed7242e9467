/*
 * Bundles an Action with its ActionContent, its ActionUrl and the content locations tied to that
 * URL.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ActionInformation
    {
        /// <summary>
        /// Created with the object and exposed only through a getter, so it is never null and
        /// callers fill it in place.
        /// </summary>
        private readonly ContentLocationCollection _actionUrlLocations = new ContentLocationCollection();
        public Action Action { get; set; }
        public ActionContent ActionContent { get; set; }
        public ActionUrl ActionUrl { get; set; }
        public ContentLocationCollection ActionUrlLocations
        {
            get { return _actionUrlLocations; }
        }
    }
}
