/*
 * Pairs a ContentLeadActionLocation with its content locations.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    public class ContentLeadActionLocationInformation
    {
        public ContentLeadActionLocation ContentLeadActionLocation { get; set; }

        public ContentLocationCollection ContentLocations { get; set; }
        /// <summary>
        /// Both properties have public setters, so the constructor fills them to keep a new
        /// instance non-null until a caller assigns null.
        /// </summary>
        public ContentLeadActionLocationInformation()
        {
            ContentLeadActionLocation = new ContentLeadActionLocation();
            ContentLocations = new ContentLocationCollection();
        }
    }
}
