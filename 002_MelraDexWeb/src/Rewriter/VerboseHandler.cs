/*
 * When Configuration.Verbose is set, logs the server machine name as information. It always
 * returns false so the handler chain continues.
 */
namespace MelraDex.Web.Rewriter
{
    using System.Text;
    using System.Web;

    public class VerboseHandler : IHandler
    {
        public bool Handle()
        {
            if (Configuration.Verbose)
            {
                var builder = new StringBuilder();
                builder.AppendLine("Machine name : " + HttpContext.Current.Server.MachineName);

                Core.Log.Information(builder.ToString());
            }

            return false;
        }
    }
}
