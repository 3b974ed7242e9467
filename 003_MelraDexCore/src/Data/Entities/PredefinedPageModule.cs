#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for DALPredefinedPageModule.
    /// </summary>
    [Serializable]
    public class PredefinedPageModule : EntityBase
    {
        /// <summary>
        /// Gets or sets the predefined page id.
        /// </summary>
        /// <value>The predefined page id.</value>
        public int PredefinedPageId { get; set; }

        /// <summary>
        /// Gets or sets the module id.
        /// </summary>
        /// <value>The module id.</value>
        public int ModuleId { get; set; }

        /// <summary>
        /// Base line followed by the page id and the module id.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nPredefinedPageId = {0}", PredefinedPageId);
            value.AppendFormat("\nModuleId = {0}", ModuleId);
            return value.ToString();
        }
    }
}
