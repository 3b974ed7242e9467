/*
 * Builds one T-SQL batch that returns a single page of a site's recently active forum threads,
 * sorted by title, last post date, user or post count. GenerateSql appends the fragments in a
 * fixed order. It copies qualifying threads into #siteForumThread and fills the sort-specific and
 * last-post columns. It then numbers the rows in a WITH clause and inserts the requested row range
 * into #pagedForumThreadInformation. Only those page rows are enriched with post counts, author
 * names and topic titles before being selected, and the overall match count is assigned to
 * @totalCount before both temp tables are dropped. The only values concatenated into the SQL are
 * ints; sortBy and sortOrder only choose between fixed strings.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Forum Post List Query Builder
    /// </summary>
    public static class ForumPostListQueryBuilder
    {
        /// <summary>
        /// Generates the SQL.
        /// </summary>
        /// <param name="startIndex">Index of the start.</param>
        /// <param name="endIndex">Index of the end.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="noOfDays">No of days.</param>
        /// <returns></returns>
        public static string GenerateSql(int startIndex, int endIndex, string sortBy, string sortOrder, int siteId, int noOfDays)
        {
            // The helpers' fragments are joined with no separator, so each relies on its own
            // leading or trailing space. The result is one batch that has to run as a whole on one
            // connection, because later statements read the session temp tables created by earlier
            // ones.
            StringBuilder finalQuery = new StringBuilder();

            //Create the temp table with Basic info that is common to all the queries
            finalQuery.Append(CreateTempTableAndInsert(siteId));

            //Create the temp paged table that will end up having the final query result.
            finalQuery.Append(CreatePagedThreadTempTable());

            //Update the #forumThread after creating temp table since Post Count is different and does not match modified date.
            //Note: update post count and first name only if we are sorting by these values to speed up the querry.
            if (sortBy == "post")
            {
                // Only the post sort reads post_count from #siteForumThread. For other sorts that
                // column stays NULL there, and the returned page gets its counts later from
                // UpdatePagedTablePostCount.
                finalQuery.Append(UpdatePostCount());
            }
            else if (sortBy == "user")
            {
                // first_name is only needed by the user sort's ordering. For other sorts it stays
                // NULL, which the CASE in the WITH clause turns into 'Anonymous' for public users.
                finalQuery.Append(UpdateUserFirstName());
            }

            //Update the #forumThread to get correct last post date.
            finalQuery.Append(UpdateLastPostdate());

            //Popupate the entire query statement using With Clause
            finalQuery.Append(PopulateWithStatement(sortBy, sortOrder, noOfDays));

            //Insert to paged table using the With Clause
            finalQuery.Append(PopulateInsertToPagedTempFromSelectQuery(startIndex, endIndex, sortBy, sortOrder));

            //Update the #pagedSiteForumThread post and lastpost count to get up to date info since it is normalized.
            finalQuery.Append(UpdatePagedTablePostCount());
            // Has to follow the page insert, since it matches posts against the
            // last_post_modified_date copied there from the CTE's last_post_date.
            finalQuery.Append(UpdatePagedTableLastPostUserIdIsPublicUser());

            //Update the #pagedSiteForumThread post author or anonymous if required
            finalQuery.Append(UpdateLastPostAuthor());

            //Update the #pagedSiteForumThread thread author or anonymous if required
            finalQuery.Append(UpdateThreadAuthor());

            //Update the #pagedSiteForumThread topic title
            finalQuery.Append(UpdateForumTopicTitleInPagedForumTempTable());

            //Retrieve the Paged Result
            finalQuery.Append(PopulateFinalSelectQueryFromPagedTempTable());

            //Retrieve the total count
            finalQuery.Append(PopulateTotalCountQuery(noOfDays));

            //Drop the forum thread tables
            finalQuery.Append(DropTempTable());
            // Dropping both tables at the end lets the same connection run another generated batch
            // without CREATE TABLE failing on an existing temp table.
            finalQuery.Append(DropPagedTempTable());

            return finalQuery.ToString();
        }

        /// <summary>
        /// Creates the temp table and insert.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        private static string CreateTempTableAndInsert(int siteId)
        {
            // Copies enabled threads whose topic is enabled and belongs to siteId. post_count,
            // first_name, last_post_date and last_post_enable are left NULL here for the later
            // UPDATE fragments to fill.
            return "CREATE TABLE #siteForumThread " +
                 " (forum_thread_id int, forum_topic_id int, [user_id] int, title varchar(500), " +
                 " [status] int, is_public_user bit, " +
                 " [enabled]  bit, modified smalldatetime, created smalldatetime, post_count int, " +
                 " first_name varchar(500), last_post_date smalldatetime, last_post_enable bit) " +
                 " INSERT INTO #siteForumThread " +
                "(forum_thread_id, forum_topic_id, [user_id], title, [status], is_public_user, " +
                "[enabled], modified, created) " +
                 " SELECT ft.forum_thread_id, ft.forum_topic_id, ft.[user_id], ft.title, ft.[status], " +
                 " ft.is_public_user, ft.[enabled], ft.modified, ft.created " +
                 " FROM forum_thread ft " +
                 " INNER JOIN forum_topic " +
                 " ON ft.forum_topic_id = forum_topic.forum_topic_id " +
                 " AND forum_topic.[enabled] = 1 " +
                 " WHERE ft.[enabled] = 1 AND forum_topic.site_id = " + siteId;
        }

        /// <summary>
        /// Creates the paged thread temp table.
        /// </summary>
        /// <returns></returns>
        private static string CreatePagedThreadTempTable()
        {
            // Holds only the requested page. The author, topic title and last-post columns are
            // filled after the insert, so those lookups touch at most endIndex - startIndex + 1
            // rows.
            return " CREATE TABLE #pagedForumThreadInformation (" +
                   " forum_thread_id int, forum_topic_id int, [user_id] int, title varchar(500), " +
            		" [status] int, is_public_user bit, [enabled]  bit, modified smalldatetime, " +
                   " created smalldatetime, post_count int, post_author varchar(500), " +
                   " thread_author varchar(500), last_post_modified_date smalldatetime, " +
            		" topic_title varchar(500), last_post_user_id int, last_post_is_public_user bit)";
        }

    
        /// <summary>
        /// Updates the post count.
        /// </summary>
        /// <returns></returns>
        private static string UpdatePostCount()
        {
            // Counts enabled posts per thread. A thread with no enabled posts gets no row in t and
            // keeps post_count NULL rather than 0.
            return " UPDATE #siteForumThread " +
                   " SET #siteForumThread.post_count = t.post_count " +
                   " FROM (" +
                   " SELECT fp.forum_thread_id, COUNT(fp.forum_thread_post_id) as post_count " +
                   " FROM forum_thread_post fp " +
                   " INNER JOIN #siteForumThread " +
                   " ON #siteForumThread.forum_thread_id = fp.forum_thread_id " +
                   " WHERE fp.[enabled] = 1" +
                   " GROUP BY fp.forum_thread_id " +
                   " ) t " +
                   " WHERE t.forum_thread_id = #siteForumThread.forum_thread_id";
        }

        /// <summary>
        /// Updates the user first name.
        /// </summary>
        /// <returns></returns>
        private static string UpdateUserFirstName()
        {
            // Admin-authored threads (is_public_user = 0) and public users without a profile row
            // keep first_name NULL. The CASE in the WITH clause later maps those to 'Admin' and
            // 'Anonymous' respectively.
            return " UPDATE #siteForumThread " +
                   " SET #siteForumThread.first_name = pu.first_name " +
                   " FROM public_user_profile pu " +
                   " WHERE pu.public_user_id = #siteForumThread.[user_id] AND " +
                   " #siteForumThread.is_public_user = 1";   
        }

        /// <summary>
        /// Updates the last postdate.
        /// </summary>
        /// <returns></returns>
        private static string UpdateLastPostdate()
        {
            // The inner query keeps only enabled posts, so last_post_enable becomes 1 for a thread
            // with at least one enabled post and stays NULL otherwise; the later filters therefore
            // drop threads without enabled posts. The trailing semicolon matters because the next
            // fragment starts with WITH, and the statement before a WITH must be terminated.
            return " UPDATE #siteForumThread " +
                   " SET #siteForumThread.last_post_date = t.lastDate, last_post_enable = t.[lastPostEnable] " +
                   " FROM ( " +
                   " SELECT fp.forum_thread_id, MAX(fp.modified) lastDate, fp.[enabled] AS lastPostEnable " +
                   " FROM forum_thread_post fp " +
                   "INNER JOIN #siteForumThread " +
                   "ON #siteForumThread.forum_thread_id = fp.forum_thread_id " +
                   " WHERE  fp.forum_thread_id = #siteForumThread.forum_thread_id AND fp.[enabled] = 1" +
                   " GROUP BY fp.forum_thread_id, fp.[enabled] " +
                   " ) t " +
                   " WHERE t.forum_thread_id = #siteForumThread.forum_thread_id; ";
        }

        /// <summary>
        /// Populates the with statement.
        /// </summary>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <param name="noOfDays">No of days.</param>
        /// <returns></returns>
        private static string PopulateWithStatement(string sortBy, string sortOrder, int noOfDays)
        {
            // The CTE's column list overrides the aliases used in the SELECT, so the row-number
            // column is always known by the name appended to this list (titleDesc, titleRow,
            // createdDesc, createdRow, userDesc, userAsc, postDesc or post).
            // PopulateInsertToPagedTempFromSelectQuery must use the same names, and the CTE only
            // exists for the single statement that follows it.
            string sql = " With temp_forum_threads( forum_thread_id, forum_topic_id, [user_id], title " +
             		", [status], is_public_user " +
             		", [enabled], modified, created, post_count, first_name, last_post_date ,";


             // Column list shared by every sort. It ends with a comma so that the ROW_NUMBER
             // expression appended in each case becomes the last column.
             string selectStatement = " ft.forum_thread_id, ft.forum_topic_id, ft.[user_id], " +
             		" ft.title, ft.[status], ft.is_public_user " +
             		", ft.[enabled], ft.modified, ft.created, ft.post_count AS post_count " +
             		", CASE ft.is_public_user " + 
                    "WHEN 1 THEN ISNULL(ft.first_name, 'Anonymous') " +
                    "WHEN 0 THEN 'Admin' " +
                    "END " +
                    "AS first_name " + 
             		", ft.last_post_date AS last_post_date, " ;

            //Order By The sort by and sort order.
            switch (sortBy)
            {
                // ROW_NUMBER starts at 1 and this ordering has no second key, so threads with
                // equal titles are numbered in whatever order the server chooses.
                case "title":
                    // The comparison is exact and case-sensitive: only "desc" gives descending
                    // order, and any other sortOrder, including null, falls to ascending.
                    if (sortOrder == "desc")
                    {
                        sql = sql + " titleDesc ) AS" +
                                    "( " +
                                    " SELECT " + selectStatement + " ROW_NUMBER() OVER (ORDER BY ft.title DESC) AS titleDesc ";
                    }
                    else
                    {
                        sql = sql + " titleRow ) AS" +
                                    "( " +
                                    " SELECT " + selectStatement + " ROW_NUMBER() OVER (ORDER BY ft.title ASC) AS titleRow ";
                    }
                    break;
                // The date sort orders by the last enabled post's modified date, not by the
                // thread's created column.
                case "date":
                    if (sortOrder == "desc")
                    {
                        sql = sql + " createdDesc ) AS" +
                                    "( " +
                                    " SELECT " + selectStatement + " ROW_NUMBER() OVER (ORDER BY ft.last_post_date DESC)" +
                                    " AS createdDesc ";
                    }
                    else
                    {
                        sql = sql + " createdRow ) AS" +
                                    "( " +
                                    " SELECT " + selectStatement + " ROW_NUMBER() OVER (ORDER BY ft.last_post_date ASC) AS created ";
                    }
                    break;
                // The display-name CASE is repeated inside ORDER BY because the first_name alias
                // from the same SELECT can't be referenced in its OVER clause. As a result, all
                // admin threads sort together under 'Admin'.
                case "user":
                    if (sortOrder == "desc")
                    {
                        sql = sql + " userDesc ) AS" +
                                    "( " +
                                    " SELECT " + selectStatement + " ROW_NUMBER() OVER (ORDER BY (CASE ft.is_public_user " +
                                    " WHEN 1 THEN ISNULL(ft.first_name, 'Anonymous') " +
                                    " WHEN 0 THEN 'Admin' " +
                                    "  END) DESC) AS userDesc ";
                    }
                    else
                    {
                        sql = sql + " userAsc ) AS" +
                                    "( " +
                                    " SELECT " + selectStatement + " ROW_NUMBER() OVER (ORDER BY (CASE ft.is_public_user " +
                                    " WHEN 1 THEN ISNULL(ft.first_name, 'Anonymous') " +
                                    " WHEN 0 THEN 'Admin' " +
                                    " END) ASC) AS userAsc ";

                    }
                    break;
                // Every row that survives the last_post_enable filter has at least one enabled
                // post, so the post_count filled by UpdatePostCount isn't NULL for any ordered
                // row.
                case "post":
                    if (sortOrder == "desc")
                    {
                        sql = sql + " postDesc ) AS" +
                                    "( " +
                                    " SELECT " + selectStatement + " ROW_NUMBER() OVER (ORDER BY ft.post_count DESC) AS postDesc ";
                    }
                    else
                    {
                        sql = sql + " post ) AS" +
                                    "( " +
                                    " SELECT " + selectStatement + " ROW_NUMBER() OVER (ORDER BY ft.post_count ASC) AS post ";
                    }
                    break;
            }
            // Closes the CTE. Subtracting an int from GETDATE() subtracts days, so noOfDays = 7
            // keeps threads whose last enabled post is newer than one week ago. noOfDays = 0
            // compares with the current moment and keeps only posts dated later than that.
            sql = sql + " FROM #siteForumThread ft " + 
                        " WHERE ft.[enabled] = 1 AND ft.last_post_enable = 1 " +
            			" AND ft.last_post_date > (GETDATE() - " + noOfDays + ")) ";

            return sql;
        }

        /// <summary>
        /// Populates the insert to paged temp from select query.
        /// </summary>
        /// <param name="startIndex">Index of the start.</param>
        /// <param name="endIndex">Index of the end.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <returns></returns>
        private static string PopulateInsertToPagedTempFromSelectQuery(int startIndex, int endIndex, string sortBy, string sortOrder)
        {
            // BETWEEN is inclusive. startIndex 11 and endIndex 20 insert row numbers 11 to 20, the
            // second page of ten. Since numbering starts at 1, a startIndex of 0 returns the same
            // rows as 1.
            StringBuilder finalQuery = new StringBuilder();

            // The CTE's last_post_date is stored as last_post_modified_date, which
            // UpdatePagedTableLastPostUserIdIsPublicUser later compares with post modified dates.
            finalQuery.Append("INSERT INTO #pagedForumThreadInformation" +
                       "(forum_thread_id, forum_topic_id, [user_id], title, [status], is_public_user," +
                       "[enabled], modified, created, last_post_modified_date)");

            //Select the paged statement
            finalQuery.Append(" SELECT forum_thread_id AS id, forum_topic_id, [user_id], title, [status],  is_public_user, [enabled], modified, created, last_post_date FROM temp_forum_threads ");

            //Order By The sort by and sort order.
            switch (sortBy)
            {
                // Each case filters and orders on the row-number column named in the matching case
                // of PopulateWithStatement, so the two switches have to be changed together.
                case "title":
                    if (sortOrder == "desc")
                    {
                        finalQuery.Append(" WHERE titleDesc BETWEEN " + startIndex + " AND " + endIndex);
                        finalQuery.Append(" ORDER BY titleDesc ");
                    }
                    else
                    {
                        finalQuery.Append(" WHERE titleRow BETWEEN " + startIndex + " AND " + endIndex);
                        finalQuery.Append(" ORDER BY titleRow ");
                    }
                    break;
                case "date":
                    if (sortOrder == "desc")
                    {
                        finalQuery.Append(" WHERE createdDesc BETWEEN " + startIndex + " AND " + endIndex);
                        finalQuery.Append(" ORDER BY createdDesc ");
                    }
                    else
                    {
                        finalQuery.Append(" WHERE createdRow BETWEEN " + startIndex + " AND " + endIndex);
                        finalQuery.Append(" ORDER BY createdRow ");
                    }
                    break;
                case "user":
                    if (sortOrder == "desc")
                    {
                        finalQuery.Append(" WHERE userDesc BETWEEN " + startIndex + " AND " + endIndex);
                        finalQuery.Append(" ORDER BY userDesc ");
                    }
                    else
                    {
                        finalQuery.Append(" WHERE userAsc BETWEEN " + startIndex + " AND " + endIndex);
                        finalQuery.Append(" ORDER BY userAsc ");
                    }
                    break;
                case "post":
                    if (sortOrder == "desc")
                    {
                        finalQuery.Append(" WHERE postDesc BETWEEN " + startIndex + " AND " + endIndex);
                        finalQuery.Append(" ORDER BY postDesc ");
                    }
                    else
                    {
                        finalQuery.Append(" WHERE post BETWEEN " + startIndex + " AND " + endIndex);
                        finalQuery.Append(" ORDER BY post ");
                    }
                    break;
            }
            return finalQuery.ToString();
        }

        /// <summary>
        /// Populates the total count query.
        /// </summary>
        /// <param name="noOfdays">The no ofdays.</param>
        /// <returns></returns>
        private static string PopulateTotalCountQuery(int noOfdays)
        {
            StringBuilder finalQuery = new StringBuilder();

            // Applies the same conditions as the WITH clause but without paging, so @totalCount
            // holds every matching thread, not just the page. The variable isn't declared anywhere
            // in the generated text, so the command that runs this batch has to supply it. The
            // filter must also be kept in step with the one in PopulateWithStatement.
            finalQuery.Append(" SELECT @totalCount = Count(*) "  +
                        " FROM #siteForumThread ft " + 
                        " WHERE ft.[enabled] = 1 AND ft.last_post_enable = 1" +
            			" AND ft.last_post_date > (GETDATE() - " + noOfdays + ") ");

            return finalQuery.ToString();
        }

        /// <summary>
        /// Updates the paged table post count.
        /// </summary>
        /// <returns></returns>
        private static string UpdatePagedTablePostCount()
        {
            // Runs for every sort, so the page's post_count is filled even when UpdatePostCount
            // was skipped. It counts enabled posts only for the rows already in the paged table.
            return " UPDATE #pagedForumThreadInformation" + 
                    " SET #pagedForumThreadInformation.post_count = t.post_count " + 
                    " FROM ( " + 
        		    " SELECT fp.forum_thread_id, COUNT(fp.forum_thread_post_id) as post_count " + 
        		    " FROM  forum_thread_post fp " + 
                    " INNER JOIN #pagedForumThreadInformation " + 
                    " ON #pagedForumThreadInformation.forum_thread_id = fp.forum_thread_id " + 
        		    " WHERE fp.[enabled] = 1" + 
        		    " GROUP BY fp.forum_thread_id " + 
        		    " ) t " + 
                    "WHERE t.forum_thread_id = #pagedForumThreadInformation.forum_thread_id";
        }

        /// <summary>
        /// Updates the paged table last post user id is public user.
        /// </summary>
        /// <returns></returns>
        private static string UpdatePagedTableLastPostUserIdIsPublicUser()
        {
            // Picks the enabled post whose modified value equals the stored last post date and
            // copies its author id and public-user flag. If several posts share that timestamp,
            // the UPDATE takes values from one of them and which one is not defined. Rows with no
            // match keep both columns NULL.
            return " UPDATE #pagedForumThreadInformation  " +
                    " SET #pagedForumThreadInformation.last_post_user_id = t.last_post_user_id, " +
                    " #pagedForumThreadInformation.last_post_is_public_user = t.last_post_is_public_user " +
                    " FROM ( " +
                    " SELECT fp.forum_thread_id, fp.[user_id] AS last_post_user_id, " +
                    " fp.is_public_user AS last_post_is_public_user, fp.modified AS last_post_modified_date " +
                    " FROM  forum_thread_post fp " +
                    " INNER JOIN #pagedForumThreadInformation " +
                    " ON #pagedForumThreadInformation.forum_thread_id = fp.forum_thread_id " +
                    " AND #pagedForumThreadInformation.last_post_modified_date = fp.modified " +
                    " WHERE fp.forum_thread_id = #pagedForumThreadInformation.forum_thread_id AND fp.[enabled] = 1 " +
                    " ) t " +
                    " WHERE t.forum_thread_id = #pagedForumThreadInformation.forum_thread_id " +
                    " AND #pagedForumThreadInformation.last_post_modified_date = t.last_post_modified_date;";
        }

        /// <summary>
        /// Updates the last post author.
        /// </summary>
        /// <returns></returns>
        private static string UpdateLastPostAuthor()
        {
            // Three updates run in order: public last posters get their profile first name, public
            // posts without a user id get 'Anonymous', and non-public posters get 'Admin'. A
            // public user id with no profile row, or a row whose last poster wasn't found, leaves
            // post_author NULL.
            StringBuilder finalQuery = new StringBuilder();
            string lastpostUpdate = " UPDATE #pagedForumThreadInformation " + 
                                     " SET #pagedForumThreadInformation.post_author = pu.first_name " + 
                                     " FROM  public_user_profile pu " + 
                                     " WHERE  pu.public_user_id = #pagedForumThreadInformation.last_post_user_id " +
                                     " AND #pagedForumThreadInformation.last_post_is_public_user = 1 ";
            
            // Can't overwrite names set by the first update, because a NULL last_post_user_id
            // never matches a profile row.
            string lastpostCaseOne = " UPDATE #pagedForumThreadInformation " + 
                                     " SET post_author = 'Anonymous' " + 
                                     " WHERE last_post_user_id IS NULL AND last_post_is_public_user = 1";


            string lastpostCaseTwo = " UPDATE #pagedForumThreadInformation " + 
                                     " SET #pagedForumThreadInformation.post_author = 'Admin' " + 
                                     " FROM  public_user_profile pu " +
                                     " WHERE #pagedForumThreadInformation.last_post_is_public_user = 0 ";
            
            finalQuery.Append(lastpostUpdate + lastpostCaseOne + lastpostCaseTwo);

            return finalQuery.ToString();
        }

        /// <summary>
        /// Updates the thread author.
        /// </summary>
        /// <returns></returns>
        private static string UpdateThreadAuthor()
        {
            // Uses the same three-step naming as UpdateLastPostAuthor, but keyed on the thread
            // starter's [user_id] and is_public_user, both copied from #siteForumThread.
            StringBuilder finalQuery = new StringBuilder();
            string threadUpdate = " UPDATE #pagedForumThreadInformation " +
                                 " SET #pagedForumThreadInformation.thread_author = pu.first_name " +
                                 " FROM  public_user_profile pu " +
                                 " WHERE  pu.public_user_id = #pagedForumThreadInformation.[user_id] " +
                                 " AND #pagedForumThreadInformation.is_public_user = 1 ";

            string threadCaseOne = " UPDATE #pagedForumThreadInformation " +
                                     " SET #pagedForumThreadInformation.thread_author = 'Anonymous' " +
                                     " WHERE #pagedForumThreadInformation.is_public_user = 1 " +
                                     " AND #pagedForumThreadInformation.[user_id] IS NULL";


            string threadCaseTwo = " UPDATE #pagedForumThreadInformation " +
                                     " SET #pagedForumThreadInformation.thread_author = 'Admin' " +
                                     " FROM  public_user_profile pu " +
                                     " WHERE #pagedForumThreadInformation.is_public_user = 0 ";

            finalQuery.Append(threadUpdate + threadCaseOne + threadCaseTwo);

            return finalQuery.ToString();
        }

        /// <summary>
        /// Updates the forum topic title in paged forum temp table.
        /// </summary>
        /// <returns></returns>
        private static string UpdateForumTopicTitleInPagedForumTempTable()
        {
            // Every page row has a matching topic here, because the initial insert already joined
            // forum_topic on the same id.
            return " UPDATE #pagedForumThreadInformation " +
                   " SET #pagedForumThreadInformation.topic_title = t.title " +
                   " FROM  forum_topic t " +
                   " INNER JOIN #pagedForumThreadInformation p " +
                   " ON t.forum_topic_id = p.forum_topic_id";
        }

        /// <summary>
        /// Populates the final select query from paged temp table.
        /// </summary>
        /// <returns></returns>
        private static string PopulateFinalSelectQueryFromPagedTempTable()
        {
            StringBuilder finalQuery = new StringBuilder();

            // This is the batch's only result set; the INSERTs, UPDATEs and the @totalCount
            // assignment return none. forum_thread_id is returned as id, and last_post_user_id and
            // last_post_is_public_user are not returned.
            finalQuery.Append(" SELECT forum_thread_id as id, forum_topic_id, [user_id], title, " +
                              " [status], is_public_user, [enabled], modified, created, post_count, post_author, " +
                              " thread_author, last_post_modified_date, topic_title " +
                              " FROM #pagedForumThreadInformation ");

            return finalQuery.ToString();
        }

        /// <summary>
        /// Drops the temp table.
        /// </summary>
        /// <returns></returns>
        private static string DropTempTable()
        {
            StringBuilder finalQuery = new StringBuilder();

            // Runs after the total-count query, which still reads #siteForumThread, so this drop
            // has to stay after it.
            finalQuery.Append(" DROP TABLE #siteForumThread ");

            return finalQuery.ToString();
        }

        /// <summary>
        /// Drops the paged temp table.
        /// </summary>
        /// <returns></returns>
        private static string DropPagedTempTable()
        {
            StringBuilder finalQuery = new StringBuilder();

            // Must come after the final SELECT, which is the last statement that reads this table.
            finalQuery.Append(" DROP TABLE #pagedForumThreadInformation ");

            return finalQuery.ToString();
        }
    }
}
