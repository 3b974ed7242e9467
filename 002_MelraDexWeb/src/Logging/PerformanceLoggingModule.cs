namespace MelraDex.Web.Logging
{
	using System;
	using System.Web;

	/// <summary>
	/// PerformanceLoggingModule
	/// </summary>
	public sealed class PerformanceLoggingModule : IHttpModule
	{
		#region IHttpModule Members

		/// <summary>
		/// Releases all resources.
		/// </summary>
		void IHttpModule.Dispose()
		{
		}

		/// <summary>
		/// Initalize module by passing context.
		/// </summary>
		/// <param name="context">HttpApplication that user is working on.</param>
		void IHttpModule.Init(HttpApplication context)
		{
			// Runs at EndRequest, after handlers have put their timings into Items.
			context.EndRequest += this.Context_EndRequest;
		}

		#endregion

		/// <summary>
		/// Contexts the end request.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The <see cref="System.EventArgs"/> instance containing the event data.
		/// </param>
		public void Context_EndRequest(object sender, EventArgs e)
		{
			string serverTimingStr = string.Empty;
			foreach (object key in HttpContext.Current.Items.Keys)
			{
				// Keys containing "vp_perf" must have a '|' followed by the description. Values
				// that are not long are reported as 0.
				if (key.ToString().IndexOf("vp_perf", StringComparison.Ordinal) > -1)
				{
					string desc = key.ToString().Split('|')[1];
					// Each entry gets a new GUID as its metric name, so names never collide.
					serverTimingStr += string.IsNullOrEmpty(serverTimingStr) ? Guid.NewGuid().ToString() : "," + Guid.NewGuid().ToString();
					serverTimingStr += string.Format(";desc=\"{0}\";dur={1}", desc, (HttpContext.Current.Items[key] is long ? (long)HttpContext.Current.Items[key] : 0));
				}
			}

			var totalMilliseconds = (DateTime.Now - HttpContext.Current.Timestamp).TotalMilliseconds;
			// Headers cannot be added once they are flushed. With no entries, the value ends with
			// a comma after the total.
			if (!HttpContext.Current.Response.HeadersWritten)
			{
				HttpContext.Current.Response.Headers.Add("Server-Timing", string.Format("TotalTime;desc=\"Total-Server-Time\";dur={0},{1}", totalMilliseconds, serverTimingStr));
			}
		}
	}
}
