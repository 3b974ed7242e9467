/*
 * Builds one T-SQL script that lists a page of a site's forum threads, with post counts, last post
 * dates and author names. GenerateSql chains the private builders in a fixed order. First it fills
 * #forumTopicThreads with the matching threads and, if the sort needs it, adds one extra column.
 * Then it ranks the rows into #limitedForumThreads, fills the display columns, selects the
 * requested row range, sets @totalCount and drops both temp tables. Each step reads temp tables
 * made by an earlier step, so the pieces only work in this order and as one script on one
 * connection. The script assigns @totalCount without declaring it, so the command that runs it
 * must supply that variable.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public static class ForumThreadQueryBuilder
	{
        /// <summary>
        /// Returns the script text only and runs nothing. StartIndex and EndIndex are 1-based
        /// inclusive row numbers of the chosen sort, so 11 and 20 give the second page of ten.
        /// </summary>
        public static string GenerateSql(ForumThreadListQueryParameter queryParameters)
		{
			var builder = new StringBuilder();

            builder.Append(CreateTempTableAndInsert(queryParameters.SiteId,
                queryParameters.ForumTopicIds,queryParameters.ManualListingForumThreadIds));

			// Only the "post", "user" and "date" sorts need a value computed before ranking, and
			// that value feeds the ROW_NUMBER ordering, so it must be filled before the SQL from
			// PopulateSelectStatement runs. "title" is already in the temp table, and any other
			// SortBy falls through to ranking by thread id.
			if (queryParameters.SortBy == "post")
			{
				builder.Append(UpdatePostCount("forumTopicThreads"));
			}
			else if (queryParameters.SortBy == "user")
			{
				builder.Append(UpdateUserFirstName("forumTopicThreads"));
			}
            else if (queryParameters.SortBy == "date")
            {
                builder.Append(UpdateLastPostdate("forumTopicThreads"));
            }

            builder.Append(PopulateSelectStatement(queryParameters.SortBy, queryParameters.SortOrder,queryParameters.MaximumThreads));

			builder.Append(PopulateDisplayQueryStatement(queryParameters.StartIndex, queryParameters.EndIndex));

			// The count is taken from #limitedForumThreads, so when MaximumThreads is set it is at
			// most that cap, not the number of all matching threads.
			builder.Append(PopulateTotalCountQuery());
			// Both temp tables are created unconditionally, and dropping them here lets the same
			// connection run the script again without a table name clash.
			builder.Append(DropTempTable());

			return builder.ToString();
		}

        /// <summary>
        /// When forumTopicIds has items, threads are filtered by topic; otherwise
        /// manualListingForumThreadIds is used as a list of thread ids. If both lists are empty,
        /// no thread matches.
        /// </summary>
        private static string CreateTempTableAndInsert(int siteId, List<int> forumTopicIds,List<int> manualListingForumThreadIds)
		{
            // With topic ids the IN filter applies to the topic column; without them the same IN
            // filter is applied to thread ids.
            var forumTopicField = forumTopicIds.Any() ? "ft.forum_topic_id" : "fth.forum_thread_id";

            var forumTopicIdsString = forumTopicIds.Any()
                ? StringHelper.GetCommaSeparatedString(forumTopicIds)
                 : StringHelper.GetCommaSeparatedString(manualListingForumThreadIds);
			
            var builder = new StringBuilder();

            // thread_author defaults to 'Anonymous'. post_count and last_post_date start as 0 and
            // NULL from the insert below and are filled only when a later step needs them.
            builder.AppendLine("CREATE TABLE #forumTopicThreads (forum_thread_id int, forum_topic_id int, user_id int, title varchar(500), \r\n\t\t\t\t\t" +
									"status int, enabled bit, modified smalldatetime, created smalldatetime,is_public_user bit, post_count int, \r\n\t\t\t\t\t" +
									"thread_author varchar(max) default 'Anonymous',last_post_date smalldatetime)");
			builder.AppendLine("CREATE TABLE #limitedForumThreads (forum_thread_id int, forum_topic_id int, user_id int, title varchar(500), status int, \r\n\t\t\t\t\t" +
									"enabled bit, modified smalldatetime, created smalldatetime, is_public_user bit, post_count int, \r\n\t\t\t\t\t" +
									"last_post_date smalldatetime, thread_author varchar(max), post_author varchar(max), topic_title varchar(max), row int)");

            builder.AppendLine("INSERT INTO #forumTopicThreads ");
			builder.Append("SELECT ");
            // The trailing literals fill post_count, thread_author and last_post_date by position,
            // because the INSERT names no columns and so follows the table's column order.
            builder.AppendLine("fth.forum_thread_id, fth.forum_topic_id, fth.[user_id], fth.title, fth.[status],  fth.[enabled], \r\n\t\t\t\t\t" +
			                   "fth.modified, fth.created, fth.is_public_user, 0, 'Anonymous', NULL ");

            builder.AppendLine(string.Format("FROM forum_thread fth INNER JOIN forum_topic ft ON ft.forum_topic_id = fth.forum_topic_id \r\n\t\t\t\t\t" +
									"AND ft.enabled = 1 AND  ft.site_id = {0} ", siteId));

            // An empty id string would leave "IN ()", which is not valid SQL, so "NULL" is put in
            // to keep the statement valid while matching nothing.
            builder.AppendLine(string.Format("WHERE fth.[enabled] = 1 AND {0} IN ({1}) ", forumTopicField,
                string.IsNullOrEmpty(forumTopicIdsString) ? "NULL" : forumTopicIdsString));

            // Grouping by every selected column keeps one row per distinct combination of them, so
            // a repeated row is inserted only once.
            builder.AppendLine("GROUP BY fth.forum_thread_id, fth.forum_topic_id, fth.[user_id], fth.title, fth.[status], \r\n\t\t\t\t\t" +
                               "fth.is_public_user, fth.[enabled], fth.modified, fth.created ");
            
			return builder.ToString();
		}

		/// <summary>
		/// Counts the enabled posts of each thread and writes the count into the given temp table.
		/// A thread with no enabled post is absent from the derived table t and keeps its
		/// post_count of 0. It is used on #forumTopicThreads before ranking by posts and again on
		/// #limitedForumThreads for display.
		/// </summary>
		private static string UpdatePostCount(string tempTable)
		{
			return "\n " +
			       "UPDATE #" + tempTable + " \n" +
			       "SET #" + tempTable + ".post_count = t.post_count \n" +
			       "FROM ( \n" +
			       "SELECT fp.forum_thread_id, COUNT(fp.forum_thread_post_id) as post_count " +
			       "FROM forum_thread_post fp " +
			       "INNER JOIN #" + tempTable + " ON #" + tempTable + ".forum_thread_id = fp.forum_thread_id AND fp.[enabled] = 1" +
			       "GROUP BY fp.forum_thread_id " +
			       ") t " +
			       "WHERE t.forum_thread_id = #" + tempTable + ".forum_thread_id \n";
		}

		/// <summary>
		/// Public users take the first name from an enabled public_user_profile row, and rows with
		/// is_public_user = 0 become 'Admin'. A public user with no enabled profile keeps the
		/// earlier value, 'Anonymous'.
		/// </summary>
		private static string UpdateUserFirstName(string tempTable)
		{
			var query = "UPDATE #" + tempTable + " SET #" + tempTable + ".thread_author = pu.first_name " +
			       "FROM public_user_profile pu " +
			       "WHERE pu.[enabled] = 1 AND pu.public_user_id = #" + tempTable + ".[user_id] AND #" + tempTable + ".is_public_user = 1";
			query += " UPDATE #" + tempTable + " SET #" + tempTable + ".thread_author = 'Admin' " +
					 " WHERE #" + tempTable + ".is_public_user = 0";
			return query;
		}

        /// <summary>
        /// Sets last_post_date to the latest modified time among the thread's enabled posts. A
        /// thread with no enabled post keeps NULL, and in SQL Server NULL sorts before any date in
        /// ascending order.
        /// </summary>
        private static string UpdateLastPostdate(string tempTable)
        {
            return "UPDATE #" + tempTable + " SET #" + tempTable + ".last_post_date = t.lastDate " + 
                   " FROM ( SELECT fp.forum_thread_id, MAX(fp.modified) lastDate " +
                   "FROM forum_thread_post fp " +
                   "INNER JOIN #" + tempTable + " ON #" + tempTable + ".forum_thread_id = fp.forum_thread_id AND fp.[enabled] = 1" +
                   "WHERE  fp.forum_thread_id = #" + tempTable + ".forum_thread_id " + 
                   "GROUP BY fp.forum_thread_id " + 
                   ") t " +
                   "WHERE t.forum_thread_id = #" + tempTable + ".forum_thread_id \n";
        }

        private static string PopulateSelectStatement(
            string sortField, string sortOrder,int? maximumThreads)
        {
            // The leading semicolon ends the statement before it, because T-SQL requires the
            // statement before WITH to be terminated.
            var statement = "; With temp_forum_threads(forum_thread_id, forum_topic_id, [user_id], title," +
                "[status], is_public_user, [enabled], modified, created, row) AS ( \n";

            var maximumThreadsString = string.Empty;
            var maximumThreadsOrder = string.Empty;

            // TOP with an ORDER BY on the row number keeps the first MaximumThreads rows of the
            // requested sort.
            if (maximumThreads.HasValue)
            {
                maximumThreadsString = string.Format("TOP ({0}) ", maximumThreads.Value);
                maximumThreadsOrder = "ORDER BY row ";
            }

            statement += " SELECT " + maximumThreadsString + "forum_thread_id, forum_topic_id, [user_id], title," +
                "[status], is_public_user, [enabled], modified, created, ";

            // Only the exact value "desc" gives descending order; any other sortOrder, including
            // null, ranks ascending. Row numbers start at 1, follow this order and are what
            // PopulateDisplayQueryStatement pages by.
            switch (sortField)
            {
                case ("title"):
                    if (sortOrder == "desc")
                    {
                        statement += "ROW_NUMBER() OVER (ORDER BY title DESC) AS row \n";
                    }
                    else
                    {
                        statement += "ROW_NUMBER() OVER (ORDER BY title ASC) AS row \n";
                    }
                    break;
                case ("date"):
                    if (sortOrder == "desc")
                    {
                        statement += "ROW_NUMBER() OVER (ORDER BY last_post_date DESC) AS row \n";
                    }
                    else
                    {
                        statement += "ROW_NUMBER() OVER (ORDER BY last_post_date ASC) AS row \n";
                    }
                    break;
                case ("user"):
                    if (sortOrder == "desc")
                    {
                        statement += "ROW_NUMBER() OVER (ORDER BY thread_author DESC) AS row \n";
                    }
                    else
                    {
                        statement += "ROW_NUMBER() OVER (ORDER BY thread_author ASC) AS row \n";
                    }
                    break;
                case ("post"):
                    if (sortOrder == "desc")
                    {
                        statement += "ROW_NUMBER() OVER (ORDER BY post_count DESC) AS row \n";
                    }
                    else
                    {
                        statement += "ROW_NUMBER() OVER (ORDER BY post_count ASC) AS row \n";
                    }
                    break;
                // When sortField is none of the four values, rows are numbered by thread id.
                default:
                    statement += "ROW_NUMBER() OVER (ORDER BY forum_thread_id ASC) AS row \n";
                    break;
            }

            // The CTE rows are inserted with the display columns reset: post_count 0,
            // last_post_date NULL and both authors 'Anonymous'. topic_title comes from the join to
            // the enabled forum_topic. For example, with MaximumThreads 50 and sort "post" "desc",
            // only the 50 most-posted threads, numbered 1 to 50, reach #limitedForumThreads.
            return statement + " FROM #forumTopicThreads ft " + maximumThreadsOrder + ")" +
                    "INSERT INTO #limitedForumThreads \n" +
                    "SELECT tft.forum_thread_id, tft.forum_topic_id," +
                    "tft.[user_id], tft.title,tft.[status], tft.[enabled], tft.modified, tft.created,tft.is_public_user," +
                    "0, null, 'Anonymous', 'Anonymous', ft.title, row" +
                    "\n FROM temp_forum_threads tft INNER JOIN forum_topic ft ON ft.forum_topic_id = tft.forum_topic_id \n" +
                    "AND ft.[enabled] = 1";
        }

        private static string PopulateDisplayQueryStatement(int startIndex, int endIndex)
		{
			// These refills are needed for every sort, because #limitedForumThreads was inserted
			// with default values in all of its display columns.
			var formatQuery = UpdatePostCount("limitedForumThreads");
            formatQuery += UpdateLastPostdate("limitedForumThreads");

            // Before we retrieve the results, we want to populate the person last post to the table so that the display
            // can be happen later.
            formatQuery += UpdateUserFirstName("limitedForumThreads");
            // post_author comes from the post whose modified time equals last_post_date, so
            // UpdateLastPostdate must run first. A thread with no enabled post has NULL there,
            // matches nothing and keeps 'Anonymous'.
            formatQuery += "UPDATE #limitedForumThreads \n" +
	                    "SET #limitedForumThreads.post_author = pu.first_name FROM #limitedForumThreads INNER JOIN \n" +
                        "forum_thread_post AS fth ON #limitedForumThreads.forum_thread_id = fth.forum_thread_id \n" +
                        "AND fth.[enabled] = 1 AND fth.modified = last_post_date AND fth.is_public_user = 1 \n" +
                        " INNER JOIN public_user_profile pu ON pu.[enabled] = 1 AND pu.public_user_id = fth.user_id \n";
            // Uses the same match as the step above, but for posts with is_public_user = 0, which
            // display as 'Admin'.
            formatQuery += "UPDATE #limitedForumThreads \n" +
	                    "SET #limitedForumThreads.post_author = 'Admin' FROM #limitedForumThreads INNER JOIN \n" +
                        "forum_thread_post AS fth ON #limitedForumThreads.forum_thread_id = fth.forum_thread_id \n" +
                        "AND fth.[enabled] = 1 AND fth.modified = last_post_date AND fth.is_public_user = 0 \n";

            // BETWEEN is inclusive at both ends, so StartIndex 1 and EndIndex 10 return up to ten
            // rows, ordered by the sort's row number.
            formatQuery += " SELECT forum_thread_id AS id, forum_topic_id, \n" +
                        "user_id, title, status, enabled, modified \n" +
                        ",created,is_public_user, post_count,last_post_date, \n" +
                        "thread_author, post_author, topic_title FROM #limitedForumThreads \n" +
                        "WHERE row BETWEEN " + startIndex + " AND " + endIndex +
						"\n ORDER BY row";
			return formatQuery;
		}

		private static string PopulateTotalCountQuery()
		{
			return " SELECT @totalCount = Count(*) FROM #limitedForumThreads ";
		}

		private static string DropTempTable()
		{
			var builder = new StringBuilder();
			builder.Append(" DROP TABLE #forumTopicThreads ");
			builder.Append(" DROP TABLE #limitedForumThreads ");

			return builder.ToString();
		}
	}
}
