/*
 * Serves a site's forum: topics, threads within topics, posts within threads, and per-user thread
 * subscriptions. Nearly every public method forwards its arguments to a DAO from DaoFactory and
 * returns the result unchanged. Saving a topic or thread also writes a FixedUrl through
 * SiteService inside the same TransactionScope, so the row and its friendly URL commit together.
 * Saving a post through SaveForumThreadPostSendMail turns the bracket markup in the post into HTML
 * and hands the alert e-mails to a thread-pool worker, so the caller does not wait for mail
 * delivery.
 */
using System;
using System.Text;
using System.Transactions;
using System.Collections.Generic;
using System.Threading;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Web;
using System.Globalization;
using System.Linq;

namespace MelraDex.Core.Services
{
    public class ForumService : ServiceBase, IForumService
    {
        #region ForumTopic methods
        public ForumTopic GetForumTopic(int forumTopicId)
        {
            return DaoFactory.CreateDao<IForumTopicDao>().GetById(forumTopicId);
        }

        /// <summary>
        /// The topic row and its FixedUrl share one TransactionScope; if SaveTopicPageUrl throws,
        /// Complete is never reached and disposing the scope rolls back both writes. Save runs
        /// first because the URL, ContentId and query string are all built from forumTopic.Id.
        /// </summary>
        public void SaveForumTopic(ForumTopic forumTopic, string url)
        {
            using (TransactionScope transaction = new TransactionScope())
            {
                DaoFactory.CreateDao<IForumTopicDao>().Save(forumTopic);
                SaveTopicPageUrl(forumTopic, url);
                transaction.Complete();
            }
        }

        /// <summary>
        /// Reuses the topic's existing FixedUrl when one exists, so a rename updates that record
        /// instead of adding a second one. An empty or null url falls back to a generated path. For
        /// topic 7 this is "/7-" followed by StringHelper.FormatUrl of the title and a closing
        /// slash.
        /// </summary>
        public void SaveTopicPageUrl(ForumTopic forumTopic, string url)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();

            FixedUrl fixedUrl = siteService.GetFixedUrl(ContentType.ForumTopic, forumTopic.Id);
            if (fixedUrl == null)
            {
                fixedUrl = new FixedUrl();
            }

            if (String.IsNullOrEmpty(url))
            {
                StringBuilder strbUrl = new StringBuilder();
                strbUrl.AppendFormat(CultureInfo.InvariantCulture, "/{0}-{1}/", forumTopic.Id, StringHelper.FormatUrl(forumTopic.Title));
                fixedUrl.Url = strbUrl.ToString();
            }
            else
            {
                fixedUrl.Url = url;
            }

            // The routing fields are filled only when the site has a page named "ForumThread".
            // Without that page the record is still saved, but only Url changes: a new record
            // keeps its defaults and an existing one keeps its old values.
            Page threadPage = siteService.GetPage(forumTopic.SiteId, "ForumThread");

            if (threadPage != null)
            {
                fixedUrl.SiteId = forumTopic.SiteId;
                fixedUrl.PageId = threadPage.Id;
                fixedUrl.ContentType = ContentType.ForumTopic;
                fixedUrl.ContentId = forumTopic.Id;
                fixedUrl.QueryString = String.Format(CultureInfo.InvariantCulture, "ftid={0}", forumTopic.Id);
                fixedUrl.Enabled = true;
            }

            siteService.SaveFixedUrl(fixedUrl);
        }

        /// <summary>
        /// Does the same work as SaveTopicPageUrl, one level down. The generated path nests the
        /// thread under its topic, for example "/7-&lt;topic&gt;/42-&lt;thread&gt;/" for topic 7
        /// and thread 42. The site id is read from the topic, not from the thread.
        /// </summary>
        public void SaveThreadPageUrl(ForumThread forumThread, int topicId, string url)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();

            FixedUrl fixedUrl = siteService.GetFixedUrl(ContentType.ForumThread, forumThread.Id);

            ForumTopic forumTopic = GetForumTopic(topicId);
            // The topic is loaded before anything is written, because its title is needed for the
            // default path and its SiteId for the page lookup. A missing topic throws
            // ServiceException and saves nothing; inside a caller's TransactionScope this also
            // rolls back the thread save.
            if (forumTopic == null)
            {
                throw new ServiceException("Could not save fixed url for forum thread. Forum topic is null");
            }

            if (fixedUrl == null)
            {
                fixedUrl = new FixedUrl();
            }

            if (String.IsNullOrEmpty(url))
            {
                StringBuilder strbUrl = new StringBuilder();
                strbUrl.AppendFormat(CultureInfo.InvariantCulture, "/{0}-{1}/{2}-{3}/", topicId, StringHelper.FormatUrl(forumTopic.Title), forumThread.Id, StringHelper.FormatUrl(forumThread.Title));
                fixedUrl.Url = strbUrl.ToString();
            }
            else
            {
                fixedUrl.Url = url;
            }

            // The target page is "ForumThreadPostList" and the query string is "fthid=<thread
            // id>". As for topics, routing fields are set only when that page exists.
            Page PostListPage = siteService.GetPage(forumTopic.SiteId, "ForumThreadPostList");

            if (PostListPage != null)
            {
                fixedUrl.SiteId = forumTopic.SiteId;
                fixedUrl.PageId = PostListPage.Id;
                fixedUrl.ContentType = ContentType.ForumThread;
                fixedUrl.ContentId = forumThread.Id;
                fixedUrl.QueryString = String.Format(CultureInfo.InvariantCulture, "fthid={0}", forumThread.Id);
                fixedUrl.Enabled = true;
            }

            siteService.SaveFixedUrl(fixedUrl);
        }

        public void DeleteForumTopic(int forumTopicId)
        {
            DaoFactory.CreateDao<IForumTopicDao>().DeleteById(forumTopicId);
        }

        public ForumTopicCollection GetForumTopics(int siteId)
        {
            return DaoFactory.CreateDao<IForumTopicDao>().GetForumTopics(siteId);
        }

        public void UpdateForumThreadSearchContentModified(int threadId, bool searchContentModified)
        {
            DaoFactory.CreateDao<IForumThreadDao>().UpdateForumThreadSearchContentModified(threadId, searchContentModified);
        }

        public ForumThreadCollection GetUnindexedForumThreadsWithPaging(int siteId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetUnindexedForumThreadsWithPaging(siteId, startIndex, endIndex);
        }

        public ForumTopicCollection GetForumTopicsWithPaging(int siteId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<IForumTopicDao>().GetForumTopicsWithPaging(siteId, startIndex, endIndex);
        }

        /// <summary>
        /// Moves a topic one step by swapping SortOrder values with its nearest neighbour in the
        /// site's list. The two values are exchanged, so no other topic is renumbered. Example:
        /// orders 10, 20, 30; moving the 20 up picks the largest order below 20, which is 10, so
        /// the moved topic gets 10 and the other gets 20. An unknown id, or a topic already first
        /// when moving up (or last when moving down), finds no neighbour and saves nothing.
        /// </summary>
        public void ChangeOrderOfForumTopic(int forumTopicId, bool isMoveUp, int siteId)
        {
            using (TransactionScope transaction = new TransactionScope())
            {
                IForumTopicDao forumTopicDao = DaoFactory.CreateDao<IForumTopicDao>();

                ForumTopicCollection forumTopicCollection = forumTopicDao.GetForumTopics(siteId);

                // get the forum topic to move
                ForumTopic forumTopicToMove = forumTopicCollection.Where(x => x.Id == forumTopicId).FirstOrDefault();
                if (forumTopicToMove != null & isMoveUp)
                {
                    int sortOrder = forumTopicToMove.SortOrder;

                    // get the forum topic to swap with raw sortorder
                    ForumTopic forumTopicToSwitch = forumTopicCollection.Where(x => x.SortOrder < sortOrder)
                                                                        .OrderByDescending(x => x.SortOrder)
                                                                        .FirstOrDefault();

                    if (forumTopicToSwitch != null)
                    {
                        forumTopicToMove.SortOrder = forumTopicToSwitch.SortOrder;
                        forumTopicToSwitch.SortOrder = sortOrder;

                        // save both forum topics
                        forumTopicDao.Save(forumTopicToMove);
                        forumTopicDao.Save(forumTopicToSwitch);
                    }
                }
                else if (forumTopicToMove != null && !isMoveUp)
                {
                    int sortOrder = forumTopicToMove.SortOrder;

                    // get the forum topic to swap with raw sortorder
                    ForumTopic forumTopicToSwitch = forumTopicCollection.Where(x => x.SortOrder > sortOrder)
                                                                        .OrderBy(x => x.SortOrder)
                                                                        .FirstOrDefault();

                    if (forumTopicToSwitch != null)
                    {
                        forumTopicToMove.SortOrder = forumTopicToSwitch.SortOrder;
                        forumTopicToSwitch.SortOrder = sortOrder;

                        // save both forum topics
                        forumTopicDao.Save(forumTopicToMove);
                        forumTopicDao.Save(forumTopicToSwitch);
                    }
                }

                // Complete also runs when nothing was swapped; in that case the scope has no
                // writes to commit.
                transaction.Complete();
            }
        }
         
        public ForumTopicCollection GetEnableForumTopics(int siteId)
        {
            return DaoFactory.CreateDao<IForumTopicDao>().GetEnableForumTopics(siteId);
        }

        public ForumTopicCollection GetEnableForumTopics(int siteId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<IForumTopicDao>().GetEnableForumTopicsWithPaging(siteId, startIndex, endIndex);
        }
        #endregion

        #region ForumThread methods

        public ForumThread GetForumThread(int forumThreadId)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetById(forumThreadId);
        }

        public ForumThreadCollection GetForumThreads(int forumTopicId)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetForumThreads(forumTopicId);
        }

        public ForumThreadCollection GetForumThreadsWithPaging(int forumTopicId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetForumThreadsWithPaging(forumTopicId, startIndex, endIndex);
        }

        public ForumThreadInformationCollection GetEnableForumThreads(ForumThreadListQueryParameter queryParameter)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetEnableForumThreads(queryParameter);
        }

        public ForumThreadCollection GetEnableForumThreads(int startIndex, int endIndex, string sortBy, string sortOrder)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetEnableForumThreads(startIndex, endIndex, sortBy, sortOrder);
        }

        public ForumThreadCollection GetEnableForumThreadsBySiteId(int startIndex, int endIndex, string sortBy, string sortOrder, int siteId)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetEnableForumThreadsBySiteId(startIndex, endIndex, sortBy, sortOrder, siteId);
        }

        public ForumThreadInformationCollection GetMostRecentForumThreadsBySiteIdNoofDays(int startIndex, int endIndex, string sortBy, string sortOrder, int siteId, int noofDays)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetMostRecentForumThreadsBySiteIdNoofDays(startIndex, endIndex, sortBy, sortOrder, siteId, noofDays);
        }

        public ForumThreadCollection GetMostRecentForumThreadBySiteIdNoofDays(int siteId, int noOfDays)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetMostRecentForumThreadBySiteIdNoofDays(siteId, noOfDays);
        }

        /// <summary>
        /// The thread row, its FixedUrl, the post status update and the search flag all commit or
        /// roll back together. SaveThreadPageUrl reads forumThread.TopicId, so the thread must
        /// already carry its topic id before this call.
        /// </summary>
        public void SaveForumThread(ForumThread forumThread, string fixedUrl)
        {
            using (TransactionScope transaction = new TransactionScope())
            {
                DaoFactory.CreateDao<IForumThreadDao>().Save(forumThread);
                SaveThreadPageUrl(forumThread, forumThread.TopicId, fixedUrl);

                // Only disabling cascades. A disabled thread pushes Enabled = false to its posts
                // through UpdatePostStatus, while enabling a thread leaves post statuses as they
                // are.
                if (!forumThread.Enabled)
                {
                    UpdatePostStatus(forumThread.Id, forumThread.Enabled);
                }

                // Every save sets the thread's search-content-modified flag to true, whether or
                // not the searchable text changed.
                UpdateForumThreadSearchContentModified(forumThread.Id, true);

                transaction.Complete();
            }
        }

        /// <summary>
        /// Does the same as SaveForumThread but skips the post status cascade and the search flag.
        /// Use it when the posts must keep their own Enabled values.
        /// </summary>
        public void SaveForumThreadWithoutUpdatingPosts(ForumThread forumThread, string fixedUrl)
        {
            using (TransactionScope transaction = new TransactionScope())
            {
                DaoFactory.CreateDao<IForumThreadDao>().Save(forumThread);
                SaveThreadPageUrl(forumThread, forumThread.TopicId, fixedUrl);
                transaction.Complete();
            }
        }

        public void SaveForumThreadPost(ForumThreadPost forumThreadPost)
        {
            DaoFactory.CreateDao<IForumThreadPostDao>().Save(forumThreadPost);
        }

        /// <summary>
        /// Saves the post, sets its thread's search flag to true and then collects one alert per
        /// subscriber. These writes are not wrapped in a TransactionScope, unlike the topic and
        /// thread saves.
        /// </summary>
        public void SaveForumThreadPostSendMail(ForumThreadPost forumThreadPost)
        {
            DaoFactory.CreateDao<IForumThreadPostDao>().Save(forumThreadPost);
            UpdateForumThreadSearchContentModified(forumThreadPost.ForumThreadId, true);
            List<ForumPostInformation> informationForEmailAlert = new List<ForumPostInformation>();

            if (forumThreadPost != null)
            {
                UserForumThreadCollection userThreadWithForEmailAlert = GetRegisteredUsersForEmailAlert(forumThreadPost.ForumThreadId);
                UserService userService = ServiceFactory.CreateService<UserService>();
                SiteService siteService = ServiceFactory.CreateService<SiteService>();
                PublicUser publicUser = null;
                ForumPostInformation informationEmailAlert = null;
                Site forumSite = null;

                // A subscriber gets an alert only if it is not the post's author and
                // ReceiveEmailAlert is set. Users that GetPublicUser does not return are skipped.
                foreach (UserForumThread userforumThread in userThreadWithForEmailAlert)
                {
                    if (forumThreadPost.UserId != userforumThread.UserId && userforumThread.ReceiveEmailAlert)
                    {
                        publicUser = userService.GetPublicUser(userforumThread.UserId);

                        // The site is looked up once, from the first subscriber found, and that
                        // site's Name and Id are reused for every alert in this call.
                        if (forumSite == null && publicUser != null)
                        {
                            forumSite = siteService.GetSite(publicUser.SiteId);
                        }

                        if (publicUser != null )
                        {
                            informationEmailAlert = new ForumPostInformation();
                            informationEmailAlert.Email = publicUser.Email;                 
                            // The post body is converted through HtmlFormating once per recipient.
                            // Each alert carries the converted HTML, while the subject stays raw
                            // here and is encoded later in SendEmailAlert.
                            informationEmailAlert.Post = HtmlFormating(forumThreadPost.Post);
                            informationEmailAlert.PostSubject = forumThreadPost.Subject;
                            informationEmailAlert.SiteName = forumSite.Name;
                            informationEmailAlert.PostId = forumThreadPost.Id;
                            informationEmailAlert.ThreadId = forumThreadPost.ForumThreadId;
                            informationForEmailAlert.Add(informationEmailAlert);
                            informationEmailAlert.SiteId = forumSite.Id;
                        }                        
                    }
                }
            }

            // When there are no recipients, nothing is queued. Otherwise the whole list goes to
            // one pool work item, so mail is sent after this method returns, and a failure inside
            // SendEmailAlert never reaches this caller.
            if (informationForEmailAlert.Count > 0)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(SendEmailAlert), informationForEmailAlert);
            }
        }

        /// <summary>
        /// Turns a plain-text post into limited HTML. The text is HTML-encoded first, so any markup
        /// the user typed shows as text; only the bracket tags substituted afterwards become real
        /// tags. Swapping the order would let the encoder escape the inserted tags. Example:
        /// "[b]hi[/b]\r\nyo" becomes "&lt;b&gt;hi&lt;/b&gt;&lt;br&gt;yo".
        /// </summary>
        public string HtmlFormating(string post)
        {
            string postAfterSecondConversion;

            StringBuilder postStr = new StringBuilder(System.Net.WebUtility.HtmlEncode(post));
            postStr.Replace("[b]", "<b>");
            postStr.Replace("[/b]", "</b>");
            postStr.Replace("[i]", "<i>");
            postStr.Replace("[/i]", "</i>");
            postStr.Replace("[q]", "<blockquote>");
            postStr.Replace("[/q]", "</blockquote>");
            postStr.Replace("[u]", "<u>");
            postStr.Replace("[/u]", "</u>");
            postStr.Replace("\r\n", "<br>");
            postStr.Replace("[br]", "<br>");
            postStr.Replace("[/br]", "<br>");
            // These replacements run after the complete tags, so a complete "[/b]" is already gone
            // and is not matched twice. They patch closing tags that are missing one bracket, for
            // example "[b]hi[/b" and "[b]hi/b]" both end as "<b>hi</b>".
            postStr.Replace("[/b", "</b>");
            postStr.Replace("[/u", "</u>");
            postStr.Replace("[/i", "</i>");
            postStr.Replace("/b]", "</b>");
            postStr.Replace("/u]", "</u>");
            postStr.Replace("/i]", "</i>");
            postStr.Replace("<br />", "<br/>");
            // Link conversion runs after the tag substitutions and before the balance checks, so
            // an anchor's own markup is never counted as a u, b or i tag.
            postAfterSecondConversion = ConvertLinks(string.Empty, postStr.ToString());
            // Only surplus opening tags are handled here: the missing closing tags are appended at
            // the end of the text. Surplus closing tags are left for
            // StringHelper.FixHtmlTagErrors.
            postAfterSecondConversion = ValidateUnclosedTags(postAfterSecondConversion, "<u>", "</u>");
            postAfterSecondConversion = ValidateUnclosedTags(postAfterSecondConversion, "<b>", "</b>");
            postAfterSecondConversion = ValidateUnclosedTags(postAfterSecondConversion, "<i>", "</i>");
            postAfterSecondConversion = StringHelper.FixHtmlTagErrors(postAfterSecondConversion);
            return postAfterSecondConversion;
        }

        /// <summary>
        /// Adds one endTag per unmatched startTag at the very end of the post. Example:
        /// "&lt;b&gt;a&lt;b&gt;b&lt;/b&gt;" has two opening tags and one closing tag, so one
        /// "&lt;/b&gt;" is appended. The counts are taken from the unchanged post on each loop
        /// pass, so the loop runs exactly the difference.
        /// </summary>
        private string ValidateUnclosedTags(string post, string startTag, string endTag)
        {
            StringBuilder tempString = new StringBuilder(post);

            if (CountStringOccurrences(post,startTag) > CountStringOccurrences(post,endTag))
            {
                for (int i = 0; i < (CountStringOccurrences(post, startTag) - CountStringOccurrences(post,endTag)); i++)
                {
                    tempString.Append(endTag);
                }
            }

            return tempString.ToString();
        }

        /// <summary>
        /// Counts non-overlapping matches by moving past each match, so "aaaa" with pattern "aa"
        /// gives 2 and "aaa" gives 1. The pattern must be non-empty, because an empty pattern would
        /// never move the index forward. A null text throws.
        /// </summary>
        public int CountStringOccurrences(string text, string pattern)
        {
            int count = 0;
            int index = 0;

            while ((index = text.IndexOf(pattern, index)) != -1)
            {
                index += pattern.Length;
                count++;
            }

            return count;
        }

        /// <summary>
        /// Rewrites each "[link ...]url[/link]" in turn, recursing on the text that follows.
        /// newPostStr collects the finished output and remainedPost holds what is still to scan. If
        /// the counts of "[link" and "[/link]" differ, the rest of the text is appended as it is,
        /// with no further conversion.
        /// </summary>
        private string ConvertLinks(string newPostStr,string remainedPost)
        {
            bool checkForHrefValidation = true;
            if (remainedPost.ToLowerInvariant().Contains("[link") && remainedPost.ToLowerInvariant().Contains("[/link]"))
            {
                if (CountStringOccurrences(remainedPost, "[link") == CountStringOccurrences(remainedPost, "[/link]"))
                {
                    string firstLinkTrimmedPostStr;
                    // The chunk runs up to and including the first "[/link]"; the 7 is the length
                    // of that tag. Everything after it becomes the new remainder for the recursive
                    // call.
                    int firstLinkCloseIndex = remainedPost.ToLowerInvariant().IndexOf("[/link]", StringComparison.OrdinalIgnoreCase);
                    firstLinkTrimmedPostStr = remainedPost.Substring(0, firstLinkCloseIndex + 7);
                    remainedPost = remainedPost.Substring(firstLinkCloseIndex + 7);
                    if (firstLinkTrimmedPostStr.ToLowerInvariant().Contains("[link") && firstLinkTrimmedPostStr.ToLowerInvariant().Contains("[/link]"))
                    {
                        int firstLinkOpenIndex = firstLinkTrimmedPostStr.ToLowerInvariant().IndexOf("[link", StringComparison.OrdinalIgnoreCase);
                        int firstLinkClosedIndex = firstLinkTrimmedPostStr.ToLowerInvariant().IndexOf("[/link]", StringComparison.OrdinalIgnoreCase);
                        string firstLinkBodyStr = firstLinkTrimmedPostStr.Substring(firstLinkOpenIndex, firstLinkClosedIndex - firstLinkOpenIndex);

                        if (CountStringOccurrences(firstLinkBodyStr, "]") >= 1)
                        {
                            int firstLinkIndexOfEnd = firstLinkBodyStr.IndexOf("]", StringComparison.OrdinalIgnoreCase);
                            string httpLinkStr = string.Empty;
                            string httpLinkTextStr = "Link";
                            // With "name=", the link text is everything between the first "=" and
                            // the first "]", with quote characters removed. In the example above
                            // it is "Docs", and the URL is the trimmed text after the "]". Without
                            // "name=" the text stays "Link".
                            if (firstLinkBodyStr.ToLowerInvariant().Contains("name="))
                            {
                                int firstLinkNameIndex = firstLinkBodyStr.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                                // If the first "]" comes before the first "=", as in
                                // "[link]x?name=y", no name can be taken. The link is then not
                                // converted and stays as literal text.
                                if (firstLinkIndexOfEnd > firstLinkNameIndex)
                                {
                                    httpLinkTextStr = firstLinkBodyStr.Substring(firstLinkNameIndex + 1, firstLinkIndexOfEnd - (firstLinkNameIndex + 1));
                                    httpLinkTextStr = httpLinkTextStr.Replace("\"", string.Empty);
                                    httpLinkStr = firstLinkBodyStr.Substring(firstLinkIndexOfEnd + 1).Trim();
                                    httpLinkStr = GetValidateUrlLinks(httpLinkStr);
                                }
                                else
                                {
                                    checkForHrefValidation = false;
                                }
                            }
                            else
                            {
                                httpLinkStr = firstLinkBodyStr.Substring(firstLinkIndexOfEnd + 1).Trim();
                                httpLinkStr = GetValidateUrlLinks(httpLinkStr);
                            }
                            // A URL with a scheme that is not allowed leaves the whole "[link
                            // ...]...[/link]" span as plain text instead of building an anchor.
                            if (checkForHrefValidation && !IsAllowedLinkUrl(httpLinkStr))
                            {
                                checkForHrefValidation = false;
                            }
                            if (checkForHrefValidation)
                            {
                                // Quotes and angle brackets are percent-encoded so the URL cannot
                                // close the href attribute. The anchor then replaces the bracket
                                // span at the same position in the chunk.
                                string hrefValue = httpLinkStr.Replace("\"", "%22").Replace("<", "%3C").Replace(">", "%3E");
                                string anchor = "<a href=\"" + hrefValue + "\" target=\"&#95;blank\">" + httpLinkTextStr + "</a>";
                                if (firstLinkTrimmedPostStr.Length >= firstLinkClosedIndex + 7)
                                {
                                    firstLinkTrimmedPostStr = firstLinkTrimmedPostStr.Remove(firstLinkOpenIndex, (firstLinkClosedIndex + 7) - firstLinkOpenIndex);
                                }
                                firstLinkTrimmedPostStr = firstLinkTrimmedPostStr.Insert(firstLinkOpenIndex, anchor);
                            }
                        }
                        else
                        {
                            // A body with no "]" is left unconverted. The chunk is still appended
                            // below, so the text is never lost.
                            checkForHrefValidation = false;
                        }
                    }

                    newPostStr += firstLinkTrimmedPostStr;
                    // The remainder goes back through ConvertLinks only while it still holds both
                    // tags; otherwise it is appended verbatim and the recursion ends.
                    if ((remainedPost.ToString().ToLowerInvariant().Contains("[link") && remainedPost.ToString().ToLowerInvariant().Contains("[/link]")))
                    {
                        newPostStr = ConvertLinks(newPostStr, remainedPost);
                    }
                    else
                    {
                        newPostStr += remainedPost;
                    }
                }
                else
                {
                    newPostStr += remainedPost;
                }
            }
            else
            {
                newPostStr += remainedPost;
            }

            return newPostStr.ToString();
        }

        /// <summary>
        /// Decides whether a link target may become an href. The value is HTML-decoded and stripped
        /// of leading control and space characters (codes 0 to 32) before it is checked. A value
        /// with no colon, or with '/', '?' or '#' before the first colon, has no scheme and passes:
        /// "/a:b" passes, while "mailto:x" fails because its scheme is not http, https, ftp, news
        /// or file.
        /// </summary>
        private static bool IsAllowedLinkUrl(string url)
        {
            string decoded = System.Net.WebUtility.HtmlDecode(url ?? string.Empty)
                .TrimStart(Enumerable.Range(0, 33).Select(c => (char)c).ToArray());
            int colonIndex = decoded.IndexOf(':');
            if (colonIndex < 0)
            {
                return true;
            }
            int delimiterIndex = decoded.IndexOfAny(new[] { '/', '?', '#' });
            if (delimiterIndex >= 0 && delimiterIndex < colonIndex)
            {
                return true;
            }
            string scheme = decoded.Substring(0, colonIndex).ToLowerInvariant();
            return scheme == "http" || scheme == "https" || scheme == "ftp" || scheme == "news" || scheme == "file";
        }

        private static string GetValidateUrlLinks(string message)
        {
            System.Text.RegularExpressions.Regex regExpression = new System.Text.RegularExpressions.Regex(@"((www\.|(http|https|ftp|news|file)+\:\/\/)[&#95;.a-z0-9-]+\.[a-z0-9\/&#95;:@=.+?,##%&~-]*[^.|\'|\# |!|\(|?|,| |>|<|;|\)])", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            message = regExpression.Replace(message, "$1");

            if (!message.Contains("http://") && !message.Contains("https://") && !message.Contains("ftp://"))
            {
                message = message.Replace("www.", "http://www.");
            }
            message = message.Replace("&nbsp;", string.Empty);
            return message;
        }

        /// <summary>
        /// Runs on a thread-pool thread with the list queued by SaveForumThreadPostSendMail,
        /// sending one mail per entry in list order. Services are created inside this method
        /// instead of being shared with the request thread.
        /// </summary>
        private void SendEmailAlert(object data)
        {
            foreach (ForumPostInformation informationEmailAlert in data as List<ForumPostInformation>)
            {
                SiteService siteService = ServiceFactory.CreateService<SiteService>();
                StringBuilder url = new StringBuilder();
                HttpAlias primaryHttpAlias = siteService.GetPrimaryHttpAlias(informationEmailAlert.SiteId);
                // When the site has no primary alias, the first alias in the site's collection is
                // used. If the site has no aliases at all, url stays empty.
                if (primaryHttpAlias == null)
                {
                    HttpAliasCollection httpAliasCollection = siteService.GetHttpAliasCollectionBySiteId(informationEmailAlert.SiteId);
                    if (httpAliasCollection.Count > 0)
                    {
                        primaryHttpAlias = httpAliasCollection[0];
                    }
                }

                if (primaryHttpAlias != null)
                {
                    if (siteService.GetSite(informationEmailAlert.SiteId).IsHttps)
                    {
                        url.Append("https://");
                    }
                    else
                    {
                        url.Append("http://");
                    }
                    url.Append(primaryHttpAlias.HttpAliasName);
                }

                string sForumThreadFixedUrl = UrlProvider.GetForumThreadPostDetailPageUrl(informationEmailAlert.ThreadId, informationEmailAlert.PostId, informationEmailAlert.SiteId);
                string sForumThreadListFixedUrl = UrlProvider.GetForumThreadPostListPageUrl(informationEmailAlert.ThreadId, informationEmailAlert.SiteId);
                // The subject is HTML-encoded here, but the post is inserted as it is because it
                // was already converted by HtmlFormating.
                string body = "<div> Post Subject : " + System.Net.WebUtility.HtmlEncode(informationEmailAlert.PostSubject) + "</div><br><div>" + informationEmailAlert.Post + "</div>"
                + "<br><div> Post : " + sForumThreadFixedUrl + "</div><br><div> Thread : " + sForumThreadListFixedUrl + "</div>";  

                // The sender is built from the site name, as "user@<SiteName>.com", and the
                // recipient is the subscriber's own address.
                EmailHelper.SendMail("user@" + informationEmailAlert.SiteName + ".com", informationEmailAlert.Email, "Email alert", body, true);
            }
        }

        #endregion

        #region ForumThreadPost methods

        /// <summary>
        /// sortInAscendingOrder is passed straight to the DAO, which decides the direction of the
        /// page.
        /// </summary>
        public ForumThreadPostCollection GetForumThreadPostsWithPaging(int forumThreadId, int startIndex, int endIndex, bool sortInAscendingOrder)
        {
            return DaoFactory.CreateDao<IForumThreadPostDao>().GetForumThreadPostsWithPaging(forumThreadId, startIndex, endIndex, sortInAscendingOrder);
        }

        public ForumThreadPostCollection GetThreadPosts(int publicUserId, int startRowIndex, int endRowIndex)
        {
            return DaoFactory.CreateDao<IForumThreadPostDao>().GetThreadPosts(publicUserId, startRowIndex, endRowIndex);
        }

        public int GetNoOfThreads(int forumTopicId)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetNoOfThreads(forumTopicId);
        }

        public ForumThreadPost GetMostRecentPostForThread(int forumThreadId)
        {
            return DaoFactory.CreateDao<IForumThreadPostDao>().GetMostRecentPostForThread(forumThreadId);
        }

        public ForumThreadPost GetMostRecentPostForTopic(int forumTopicId)
        {
            return DaoFactory.CreateDao<IForumThreadPostDao>().GetMostRecentPostForTopic(forumTopicId);
        }

        public int GetNoOfPosts(int forumThreadId)
        {
            return DaoFactory.CreateDao<IForumThreadPostDao>().GetNoOfPosts(forumThreadId);
        }

        public int GetNoOfPostsByUser(int userId)
        {
            return DaoFactory.CreateDao<IForumThreadPostDao>().GetNoOfPostsByUser(userId);
        }

        public ForumThreadPost GetForumThreadPost(int forumThreadPostId)
        {
            return DaoFactory.CreateDao<IForumThreadPostDao>().GetById(forumThreadPostId);
        }

        public UserForumThread GetUserForumThreadByUserId(int userId, int threadId)
        {
            return DaoFactory.CreateDao<IUserForumThreadDao>().GetUserForumThread(userId,threadId);
        }

        public void SaveUserForumThread(UserForumThread userForumThread)
        {
            DaoFactory.CreateDao<IUserForumThreadDao>().Save(userForumThread);
        }

        public UserForumThreadCollection GetRegisteredUsersForEmailAlert(int forumThreadId)
        {
            return DaoFactory.CreateDao<IUserForumThreadDao>().GetRegisteredUsersForEmailAlert(forumThreadId);
        }

        public void DeleteForumThread(int forumThreadId)
        {
            DaoFactory.CreateDao<IForumThreadDao>().DeleteById(forumThreadId);
        }

        public void DeleteForumThreadPost(int forumThreadPostId)
        {
            DaoFactory.CreateDao<IForumThreadPostDao>().DeleteById(forumThreadPostId);
        }

        public void DeleteThreads(int forumTopicId)
        {
            DaoFactory.CreateDao<IForumThreadDao>().DeleteThreads(forumTopicId);
        }

        public void MoveThreads(int oldTopicId, int newTopicId)
        {
            DaoFactory.CreateDao<IForumThreadDao>().MoveThreads(oldTopicId, newTopicId);
        }

        public ForumThreadCollection GetForumThreads(int option, int? topicId, int? threadId, DateTime? fromDate, DateTime? toDate, int startIndex, int endIndex, int siteId)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetForumThreads(option, topicId, threadId, fromDate,toDate, startIndex, endIndex, siteId);
        }

        public ForumThreadPostCollection GetThreadPosts(int option, int? topicId, int? threadId, int? postId, DateTime? fromDate, DateTime? toDate, int startIndex, int endIndex, int siteId)
        {
            return DaoFactory.CreateDao<IForumThreadPostDao>().GetThreadPosts(option, topicId, threadId, postId, fromDate, toDate, startIndex, endIndex, siteId);
        }

        #region DeleteThread
        /// <summary>
        /// One DAO call removes the thread together with its posts. DeleteForumThread, by contrast,
        /// deletes only by the thread id.
        /// </summary>
        public void DeleteThreadAndPosts(int threadId)
        {
            DaoFactory.CreateDao<IForumThreadDao>().DeleteThreadAndPosts(threadId);
        }

        /// <summary>
        /// Sets Enabled on the posts of the given thread. SaveForumThread calls it only when a
        /// thread is disabled.
        /// </summary>
        public void UpdatePostStatus(int threadId, bool enabled)
        {
            DaoFactory.CreateDao<IForumThreadPostDao>().UpdatePostStatus(threadId, enabled);
        }    
        #endregion

        #endregion

        /// <summary>
        /// This method and the three below each remove one kind of forum data for a whole site in a
        /// single DAO call. None of them opens a transaction here, so a caller that runs them
        /// together decides the order and the atomicity.
        /// </summary>
        public void DeleteForumThreadPosts(int siteId)
        {
            DaoFactory.CreateDao<IForumThreadPostDao>().DeleteForumThreadPosts(siteId);
        }

        public void DeleteUserForumThreads(int siteId)
        {
            DaoFactory.CreateDao<IUserForumThreadDao>().DeleteUserForumThreads(siteId);
        }

        public void DeleteForumThreads(int siteId)
        {
            DaoFactory.CreateDao<IForumThreadDao>().DeleteForumThreads(siteId);
        }

        public void DeleteForumTopics(int siteId)
        {
            DaoFactory.CreateDao<IForumTopicDao>().DeleteForumTopics(siteId);
        }

    public string ValidateName(string currentNickname)
    {
        string[] testforedomain = currentNickname.Split('@');
        string modifiedNickname = string.Empty;
        bool emailValid = false;
        int j = 0;

        if (currentNickname.Contains("@"))
        {
            foreach (string str in testforedomain)
            {
                if (str != testforedomain[0] && str.Contains("."))
                    emailValid = true;
                if (emailValid)
                {
                    for (int count = 0; count < j; count++)
                    {
                        if (string.IsNullOrEmpty(modifiedNickname))
                            modifiedNickname = testforedomain[count];
                        else
                            modifiedNickname = modifiedNickname + "@" + testforedomain[count];
                    }
                    break;
                }
                j = j + 1;
            }
            // The ellipsis is added in every "@" case, but the next check puts back the original
            // name when no dotted part was found.
            modifiedNickname = modifiedNickname + "...";

            if (!emailValid)
                modifiedNickname = currentNickname;                
        }
        else
        {
            modifiedNickname = currentNickname;
        }
        return modifiedNickname;

    }

        /// <summary>
        /// The ids arrive as one string and are passed to the DAO without parsing; their format is
        /// set by the DAO.
        /// </summary>
        public ForumTopicCollection GetForumTopics(string forumTopicIds)
        {
            return DaoFactory.CreateDao<IForumTopicDao>().GetForumTopics(forumTopicIds);
        }

        public ForumThreadCollection GetForumThreads(string forumThreadIds)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetForumThreads(forumThreadIds);
        }

        /// <summary>
        /// Searches topics by text within one site. pageSize is handed to the DAO to limit the
        /// results.
        /// </summary>
        public ForumTopicCollection GetForumTopicContentResult(int siteId, int pageSize, string searchText)
        {
            return DaoFactory.CreateDao<IForumTopicDao>().GetForumTopicsBySearchTextSiteIdPageSize(siteId, pageSize, searchText);
        }

        public ForumThreadCollection GetForumThreadContentResult(int siteId, int pageSize, string searchText)
        {
            return DaoFactory.CreateDao<IForumThreadDao>().GetForumThreadsBySearchTextSiteIdPageSize(siteId, pageSize, searchText);
        }        
    }
}
