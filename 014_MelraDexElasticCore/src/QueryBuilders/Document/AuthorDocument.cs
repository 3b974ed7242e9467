/*
 * Author as an indexed document. It inherits the site, id, URL and name keys from BaseDocument and
 * adds first name, last name and title.
 */
#region

using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class AuthorDocument : BaseDocument
    {
        #region Properties

        [JsonProperty(PropertyName = "first_name")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "last_name")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        #endregion
    }
}
