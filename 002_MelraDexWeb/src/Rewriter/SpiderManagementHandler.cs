/*
 * When spider management is enabled, checks requests for fixed URLs other than the homepage
 * against stored user-agent and IP lists. ValidateRequest returns Valid, Blocked or Unknown.
 * Unknown requests are queued to the messaging service for a worker to classify, and Blocked ones
 * are sent to the site's ForbiddenAccess page. ValidateRequest writes the access-denied code into
 * _accessDeniedErrorCode, which TransferToForbiddenAccessPage reads, so the two must run in that
 * order.
 */
using System;
using System.Linq;
using System.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using MelraDex.Core.Web.Dto.Spider;

namespace MelraDex.Web.Rewriter
{
    public class SpiderManagementHandler : IHandler
    {
        private SpiderManagementService _spiderService = ServiceFactory.CreateService<SpiderManagementService>();
        private MessagingService _messagingService = ServiceFactory.CreateService<MessagingService>();
        /// <summary>
        /// Set by ValidateRequest on every path that returns Blocked. Because it is a field, its
        /// value remains on the instance between calls.
        /// </summary>
        private string _accessDeniedErrorCode = string.Empty;

        private enum RequestStatus
        {
            None, Valid, Unknown, Blocked
        }

        public bool Handle()
        {
            var handled = false;
            if (Configuration.SpiderManagementEnabled)
            {
                var fixedUrl = SiteContext.Current.FixedUrl;
                // Requests whose current page is already ForbiddenAccess are not checked again; a
                // null CurrentPage still gets checked.
                if (fixedUrl != null && fixedUrl.PageId != SiteContext.Current.Site.HomepageId &&
                    (SiteContext.Current.CurrentPage == null || SiteContext.Current.CurrentPage.Name != "ForbiddenAccess"))
                {
                    var request = HttpContext.Current.Request;
                    string ip = IPAddressHelper.GetRequestIP(request);
                    string agentString = request.UserAgent;
                    string requestUrl = SiteContext.Current.Url;

                    var requestStatus = ValidateRequest(ip, agentString, fixedUrl);
                    // Only a Blocked result returns true. An Unknown request is queued but still
                    // returns false, and a Valid one passes with no action.
                    if (requestStatus == RequestStatus.Unknown)
                    {
                        // Send the request information to the messaging service so 
                        // the worker role can log the request and determine if the
                        // request should be blocked.
                        var requestInfo = new RequestInformation();

                        requestInfo.IP = ip;
                        requestInfo.UserAgent = agentString;
                        requestInfo.FixedUrl = fixedUrl;
                        requestInfo.AbsoluteUrl = requestUrl;

                        _messagingService.QueueSpiderManagementMessage(requestInfo);
                    }
                    else if (requestStatus == RequestStatus.Blocked)
                    {
                        TransferToForbiddenAccessPage(ip, agentString, fixedUrl);
                        handled = true;
                    }
                }
            }

            return handled;
        }

        /// <summary>
        /// A fixed URL pointing at the ForbiddenAccess page is always Valid; otherwise the user
        /// agent is checked first, and a blocked agent ends as Blocked. An IP record can then
        /// override the agent result: Dissallowed makes it Blocked even for an allowed agent, and
        /// Allowed makes it Valid. Any other status, or no record, keeps the agent result, which
        /// stays Unknown when the agent was not found.
        /// </summary>
        private RequestStatus ValidateRequest(string ip, string userAgentName, FixedUrl fixedUrl)
        {
            var requestStatus = RequestStatus.Unknown;

            var page = ServiceFactory.CreateService<PageService>().GetPage(fixedUrl.PageId);
            if (page.Name == "ForbiddenAccess")
            {
                requestStatus = RequestStatus.Valid;
            }
            else
            {
                var allUserAgents = _spiderService.GetAllUserAgents();
                UserAgent userAgent;
                if (!string.IsNullOrEmpty(userAgentName))
                {
                    // Exact, case-insensitive matches on FullNameMatch entries win. Only if none
                    // exists is the first entry whose name appears inside the agent string used,
                    // so "Mozilla/5.0 examplebot" matches an entry named "examplebot".
                    userAgent = allUserAgents.FirstOrDefault(x => x.FullNameMatch && string.Equals(x.Name, userAgentName, StringComparison.InvariantCultureIgnoreCase)) ??
                                    allUserAgents.FirstOrDefault(x => !x.FullNameMatch && userAgentName.ToLowerInvariant().Contains(x.Name.ToLowerInvariant()));
                }
                else
                {
                    // A missing or empty user agent is looked up as the list entry named
                    // "[empty]".
                    userAgent = allUserAgents.FirstOrDefault(x => string.Equals("[empty]", x.Name, StringComparison.InvariantCultureIgnoreCase));
                }

                if (userAgent != null)
                {
                    if (userAgent.Blocked)
                    {
                        _accessDeniedErrorCode = _spiderService.GetAccessDeniedErrorCode(BlockedCategory.UserAgent, ip, SiteContext.Current.Site.Id);
                        requestStatus = RequestStatus.Blocked;
                    }
                    else
                    {
                        var location = new GeoLocation(long.MaxValue, long.MaxValue, long.MaxValue, long.MaxValue, long.MaxValue);
                        SiteContext.Current.CurrentUser.Location = location;

                        requestStatus = RequestStatus.Valid;
                    }
                }
                
                // Only check if the IP address needs to be blocked,
                // if it hasn't already been blocked by the UserAgent.
                if (requestStatus != RequestStatus.Blocked)
                {
                    // Check if the ip address has already been validated
                    var requestIP = _spiderService.GetRequestIPAddress(ip);
                    if (requestIP != null)
                    {
                        if (requestIP.BlockedStatus == BlockedStatus.Dissallowed)
                        {
                            requestStatus = RequestStatus.Blocked;

                            // A stored access code is reused; otherwise one is generated and saved
                            // on the IP record, so later blocked requests from that address get
                            // the same code.
                            if (!string.IsNullOrWhiteSpace(requestIP.AccessCode))
                            {
                                _accessDeniedErrorCode = requestIP.AccessCode;
                            }
                            else
                            {
                                _accessDeniedErrorCode = _spiderService.GetAccessDeniedErrorCode(BlockedCategory.IPAddress, ip, SiteContext.Current.Site.Id);
                                requestIP.AccessCode = _accessDeniedErrorCode;
                                _spiderService.SaveIPAddress(requestIP);
                            }
                        }
                        else if (requestIP.BlockedStatus == BlockedStatus.Allowed)
                        {
                            requestStatus = RequestStatus.Valid;
                        }
                    }
                }
            }

            return requestStatus;
        }

        /// <summary>
        /// Logs the blocked request, then loads the site's ForbiddenAccess page with the access
        /// code that ValidateRequest produced. It rewrites with null parameters rather than
        /// redirecting.
        /// </summary>
        private void TransferToForbiddenAccessPage(string ip, string userAgent, FixedUrl fixedUrl)
        {
            // The "unknown" substitute is used only in the log line.
            if (string.IsNullOrWhiteSpace(userAgent))
            {
                userAgent = "unknown";
            }

            Core.Log.Warn("Forbidden Access. Request for url " + fixedUrl.Url + " from a blocked ip address '" + ip + "'. User agent is '" + userAgent + "'.");

            var forbiddenAccessPage = ServiceFactory.CreateService<SiteService>().GetPage(SiteContext.Current.Site.Id, "ForbiddenAccess");

            SiteContext.Current.RequestInfoAccessCode = _accessDeniedErrorCode;
            SiteContext.Current.LoadPage(forbiddenAccessPage.Id);

            UrlRewriter.RewriteUrl((System.Collections.Specialized.NameValueCollection)null);
        }
    }
}
