/*
 * Always returns false, so no request is ever handled here.
 */
namespace MelraDex.Web.Rewriter
{
    public class AjaxLoaderHandler : IHandler
    {
		public bool Handle()
		{
		    return false;
		}    
    }
}
