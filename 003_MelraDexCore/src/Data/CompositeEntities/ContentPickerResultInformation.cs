/*
 * Holds content picker results as a list of name-value rows, with a separate Total count that
 * nothing here ties to the length of the list.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ContentPickerResultInformation
    {
        private List<NameValueCollection> _results = 
            new List<NameValueCollection>();

        public List<NameValueCollection> Results
        {
            get { return _results; }
        }

        public int Total{ get; set; }
    }
}
