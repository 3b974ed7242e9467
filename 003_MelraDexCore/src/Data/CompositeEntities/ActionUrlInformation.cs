/*
 * Carries an ActionUrl with two location lists, one for locations to update and one for locations
 * to delete.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ActionUrlInformation
    {
        /// <summary>
        /// Both lists are created with the object and have no setters, so they are never null and
        /// callers add to them in place.
        /// </summary>
        private readonly ContentLocationCollection _updatedLocations = new ContentLocationCollection();
        private readonly ContentLocationCollection _deletedLocations = new ContentLocationCollection();
        
        public ActionUrl ActionUrl { get; set; }
        public ContentLocationCollection UpdatedLocations
        {
            get { return _updatedLocations; }
        }
        public ContentLocationCollection DeletedLocations
        {
            get { return _deletedLocations; }
        }
    }
}
