/*
 * The result of a segment preview: a list of email addresses plus a TotalCount that is set
 * separately and is not derived from the list.
 */
using System.Collections.Specialized;

namespace MelraDex.Admin.Web.UI.BulkEmail
{
    public class SegmentPreviewInformation
    {
        private StringCollection _emailList = new StringCollection();
        public StringCollection EmailList
        {
            get
            {
                return _emailList;
            }
        }
        public int TotalCount
        {
            get;
            set;
        }

    }
}
