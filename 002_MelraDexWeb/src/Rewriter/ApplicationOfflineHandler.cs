/*
 * When the application-wide offline flag is set, writes the offline message and reports the
 * request handled; otherwise it reports unhandled.
 */
namespace MelraDex.Web.Rewriter
{
    public class ApplicationOfflineHandler : IHandler
    {
		public bool Handle()
		{
			bool handled = false;
			if(Configuration.ApplicationOffline)
			{
				handled = true;
				OfflineHelper.WriteOfflineMessage();
			}			
			return handled;
		}    
    }
}
