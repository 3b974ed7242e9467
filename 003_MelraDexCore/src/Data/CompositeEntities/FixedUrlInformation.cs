/*
 * Holds a FixedUrl together with its collection of settings.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class FixedUrlInformation
    {
        /// <summary>
        /// The settings collection is read-only, while FixedUrl starts as a new instance but can be
        /// replaced, including with null.
        /// </summary>
        private readonly FixedUrlSettingCollection _fixedUrlSettingCollection = new FixedUrlSettingCollection();
        private FixedUrl _fixedUrl = new FixedUrl();
        public FixedUrlSettingCollection FixedUrlSettingCollection
        {
            get { return _fixedUrlSettingCollection; }
        }

        public FixedUrl FixedUrl
        {
            get { return _fixedUrl; }
            set { _fixedUrl = value; }
        }
    }
}
