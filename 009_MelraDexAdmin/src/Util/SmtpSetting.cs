/*
 * Plain holder for SMTP server, credentials and sender address; it contains no logic.
 */
using MelraDex.Core;

namespace MelraDex.Admin.Util
{
	public class SmtpSetting
	{
		public string SmtpServer { get; set; }
		public string SmtpUserName { get; set; }
		public string SmtpPassword { get; set; }
		public string FromEmailAddress { get; set; }
	}

}
