/*
 * Carries the lead form popup exchange. A request lists the form fields, each with its type,
 * value, required flag and validation pattern. A response holds a redirect flag, the redirect URL
 * and a data string. A separate DTO holds the lead's category, product, vendor, site and content
 * identifiers.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dto
{
	public class LeadFormPopupRequest
	{
		public List<LeadFormPopupFeild> FeildList { get; set; }
		public bool FirstPage { get; set; }
	}

	public class LeadFormPopupResponse
	{
		public bool IsRedirect { get; set; }
		public string RedirectUrl { get; set; }
		public string Data { get; set; }
	}

	public class LeadFormPopupLeadInfoDto
	{
		public string CategoryId { get; set; }
		public string ProductId { get; set; }
		public string VendorId { get; set; }
		public int SiteId { get; set; }
		public string LeadType { get; set; }
		public string ContentIds { get; set; }
		public string ContentTypeId { get; set; }
	}

	public class LeadFormPopupFeild
	{
		public int Id { get; set; }
		public int FeildType { get; set; }
		public string FeildValue { get; set; }
		public bool IsRequired { get; set; }
		public string RegularExpression { get; set; }
		public string OptionalValue { get; set; }
	}
}
