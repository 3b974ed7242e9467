/*
 * Holds one action of a site, with its type, name, title, optional landing page and alternate link
 * text. ToString renders these as newline-separated "name = value" lines after the base entity's
 * text.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class Action : EntityBase
    {
        public int SiteId { get; set; }
        public ActionType ActionType { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Nullable, so a null value prints as an empty value in ToString.
        /// </summary>
        public int? LandingPageId { get; set; }
        public string AlternateLinkText { get; set; }

        public override string ToString()
        {
            // Starting from EntityBase's text puts the inherited fields first; SiteId 5 then adds
            // a newline followed by "SiteId = 5".
            StringBuilder textString = new StringBuilder(base.ToString());

            textString.AppendFormat("\nSiteId = {0}", SiteId);
            textString.AppendFormat("\nActionType = {0}", ActionType);
            textString.AppendFormat("\nName = {0}", Name);
            textString.AppendFormat("\nTitle = {0}", Title);
            textString.AppendFormat("\nLandingPageId = {0}", LandingPageId);
            textString.AppendFormat("\nAlternateLinkText = {0}", AlternateLinkText);
            return textString.ToString();
        }
    }
}
