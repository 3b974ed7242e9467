/*
 * Carries the filter, sort and page settings read by AdminUserListQueryBuilder, defaulting to no
 * site, empty names, rows 0 to 0 and ascending by id. It renders itself as a string by
 * XML-serializing its public properties and Base64-encoding the bytes.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace MelraDex.Core.Data.Dao.Implementations
{
  [Serializable]
  public class AdminUserListQueryParameter
  {
    public AdminUserListQueryParameter()
    {
      this.SiteId = null;
      this.FirstName = string.Empty;
      this.LastName = string.Empty;
      this.StartIndex = 0;
      this.EndIndex = 0;
      this.SortColumn = "id";
      this.SortOrder = "asc";
    }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public int StartIndex { get; set; }

    public int EndIndex { get; set; }

    public string SortOrder { get; set; }
    
    public string SortColumn { get; set; }

    public int? SiteId { get; set; }

    public override string ToString()
    {
      string res = "Null";

      // The string depends only on the serialized property values, so two parameters with equal
      // values give equal strings.
      using (MemoryStream ms = new MemoryStream())
      {
        XmlSerializer serializer = new XmlSerializer(typeof(AdminUserListQueryParameter));
        serializer.Serialize(ms, this);

        ms.Seek(0, System.IO.SeekOrigin.Begin);
        byte[] Content = new byte[ms.Length];
        ms.Read(Content, 0, Content.Length);
        res = Convert.ToBase64String(Content);
      }

      return res;
    }
  }
}
