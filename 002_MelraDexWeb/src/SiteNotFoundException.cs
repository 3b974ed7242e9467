/*
 * Exception thrown when no site is resolved for the request. Its constructors pass through to the
 * base exception, including the protected one used for deserialization.
 */
using System;
using System.Runtime.Serialization;
using MelraDex.Core;

namespace MelraDex.Web
{
	[Serializable]
	public class SiteNotFoundException : MelraDexException
	{
		#region Constructors

		public SiteNotFoundException()
		{
		}

		public SiteNotFoundException(string message) : base(message)
		{
		}

		public SiteNotFoundException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected SiteNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion
	}
}
