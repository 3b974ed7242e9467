/*
 * Holds the field descriptions in a list that is created with the object and has no setter, so
 * callers fill it in place.
 */
using System.Collections.Generic;

namespace MelraDex.Admin.Web.UI.BulkEmail
{
    public class FieldInformation
    {
        #region Declare private variable
        private List<Field> _fields = new List<Field>();
        #endregion
        public List<Field> Fields
        {
            get
            {
                return _fields;
            }
        }
        
    }
}
