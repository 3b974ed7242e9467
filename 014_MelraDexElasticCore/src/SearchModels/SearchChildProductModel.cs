/*
 * Child product nested under a parent product model. It does not inherit SearchBaseModel, so it
 * carries only an id, a name, a catalog value and specification strings.
 */
#region

using System.Collections.Generic;

#endregion

namespace MelraDex.Elastic.Core.SearchModels
{
    public class SearchChildProductModel
    {
        #region Properties

        /// <summary>
        /// Content Id
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// Content Name
        /// </summary>
        public string ContentName { get; set; }

        public string Catalog { get; set; }

        public List<string> Specifications { get; set; }

        #endregion
    }
}
