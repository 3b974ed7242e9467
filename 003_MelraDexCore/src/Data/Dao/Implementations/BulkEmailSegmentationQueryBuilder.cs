/*
 * Builds, as text only, one T-SQL batch that turns a campaign's segment rules into recipient rows,
 * either for saving into campaign_recipient, for a paged and searchable email preview, or for a
 * paged export or a count. Each public method stores the CampaignSegmentInformation and then runs
 * a fixed pipeline: one temp table of user ids per expression-segment field, expression recipient
 * tables built by INTERSECT within a segment and UNION across segments, and a #cappedEmails step
 * that TOP may limit. The save and preview methods then UNION #cappedEmails with the non-capped
 * inclusion and expression rows, while the export method reads #cappedEmails alone; every method
 * ends with DROP statements. The private steps share instance flags and a list of block ids that
 * earlier steps write and later steps read, so the call order matters.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Holds the state of one batch in its fields, which the private steps below write and read in
    /// a fixed order.
    /// </summary>
    public class BulkEmailSegmentationQueryBuilder
    {
        #region Private Members

        /// <summary>
        /// Starts true. A capped generator clears it when it finds no capped source, and from then
        /// on GenerateSegmentationSql, the drop step and the export select no longer refer to
        /// #cappedEmails, which was not created.
        /// </summary>
        private bool _cappedApplicable = true;
        /// <summary>
        /// Set by GenerateSegmentFieldQueries when a segment with CappedApplicable produced at
        /// least one field table. It gates the creation, reading and dropping of the two capped
        /// expression tables.
        /// </summary>
        private bool _cappedExpressionsExist = false;
        /// <summary>
        /// The same as the flag above, for expression segments without CappedApplicable and the two
        /// non-capped expression tables.
        /// </summary>
        private bool _nonCappedExpressionsExist = false;
        /// <summary>
        /// Input of the current batch. Each public method replaces it before any step runs.
        /// </summary>
        private CampaignSegmentInformation _campaignSegmentInformation = new CampaignSegmentInformation();
        /// <summary>
        /// Suffixes of the #segmentField_ tables that were actually created. PopulateFieldQuery
        /// references only ids in this list, and the drop step drops exactly these tables.
        /// </summary>
        private List<string> _segmentFieldCodeBlockIds = new List<string>();

        /// <summary>
        /// Generates the select recipients statement.
        /// </summary>
        private string GenerateSegmentationSql()
        {
            // Left empty when no #cappedEmails exists; GenerateNonCappedQuery then starts its
            // UNION chain with the next part that is not empty.
            string segmentationSql = string.Empty;

            // Reads the flag that the capped step leaves behind, so this has to run after
            // GenerateCappedSql.
            if (this._cappedApplicable)
            {
                segmentationSql = "SELECT * FROM #cappedEmails";
            }

            return segmentationSql;
        }

        /// <summary>
        /// Populates the query to get the list of qualifying users
        /// exceeding the recipient cap limit.
        /// </summary>
        private string GenerateSegmentFieldQueries()
        {
            // Each field of an expression segment becomes its own SELECT ... INTO of user ids.
            // This pass also sets the flags and the block list that every later step reads, so it
            // must run first in each public method.
            StringBuilder queryBuilder = new StringBuilder();

            foreach (SegmentInformation segment in this._campaignSegmentInformation.SegmentInformation)
            {
                Segment seg = segment.Segment;

                // Inclusion and exclusion segments get no field tables; their addresses are read
                // from segment_additional_email later on.
                if (seg.Type == SegmentType.Expression)
                {
                    int siteId = seg.SiteId;

                    foreach (SegmentFieldInformation sfi in segment.SegmentFieldInformation)
                    {
                        // Example: a field with Id 57 gives the block id "57", and its table is
                        // #segmentField_57.
                        string segmentFieldCodeBlockId = this.GetSegmentFieldCodeBlockId(sfi);
                        // The conditions of one field are joined with OR, so the table holds users
                        // who match any of them.
                        string conditionQuery = this.PopulateConditionQuery(sfi);

                        // A block with no usable conditions gets no table. Its id is then not
                        // recorded below.
                        if (!string.IsNullOrEmpty(conditionQuery))
                        {
                            queryBuilder.AppendLine("SELECT pu.public_user_id");
                            queryBuilder.AppendLine("INTO #segmentField_" + segmentFieldCodeBlockId);
                            queryBuilder.AppendLine("FROM public_user pu");
                            // The profile join is LEFT, so users without a profile row stay in the
                            // FROM. Their pro columns are NULL, and a SQL comparison against NULL
                            // is never true, so such users pass no static or region condition on
                            // pro columns.
                            queryBuilder.AppendLine("	LEFT JOIN public_user_profile pro");
                            queryBuilder.AppendLine("		ON pu.public_user_id = pro.public_user_id");

                            if (sfi.SegmentField.FieldType == SegmentFieldType.Custom)
                            {
                                // This INNER JOIN keeps only users who have at least one custom
                                // field value row. Each condition then pins field.field_id, so
                                // only the value rows of this field can satisfy it.
                                queryBuilder.AppendLine("	INNER JOIN public_user_field field");
                                queryBuilder.AppendLine("		ON pu.public_user_id = field.public_user_id");
                                queryBuilder.AppendLine("	LEFT JOIN public_user_field_to_field_option opt");
                                queryBuilder.AppendLine("		ON field.public_user_field_id = opt.public_user_field_id");
                            }

                            // Only opted-in, enabled users of the segment's own site qualify.
                            // siteId is an int, so it is appended as plain digits.
                            queryBuilder.AppendLine("WHERE pu.email_optout = 0 AND pu.enabled = 1 AND " + 
                                                    "pu.site_id = " + siteId + " AND");

                            if (sfi.SegmentField.FieldType == SegmentFieldType.Custom)
                            {
                                // Appended on the same line. Rows without an option row, as for text
                                // fields, are kept, so the text reads "... AND
                                // (opt.public_user_field_id IS NULL OR opt.enabled = 1) AND(".
                                queryBuilder.Append(" (opt.public_user_field_id IS NULL OR opt.enabled = 1) AND");
                            }

                            queryBuilder.AppendLine("(");
                            // The parentheses around the ORed conditions make them bind together
                            // before the ANDs that come before them.
                            queryBuilder.AppendLine("\t" + conditionQuery + ")");
                            queryBuilder.AppendLine();
                        }

                        // A block without a table is neither recorded nor counted below.
                        if (string.IsNullOrEmpty(conditionQuery))
                        {
                            continue;
                        }

                        // Recording the id here is what lets PopulateFieldQuery and the drop step
                        // find this table.
                        this._segmentFieldCodeBlockIds.Add(segmentFieldCodeBlockId);
                        
                        // The segment's CappedApplicable flag decides which of the two expression
                        // recipient tables its users later land in.
                        if (seg.CappedApplicable)
                        {
                            this._cappedExpressionsExist = true;
                        }
                        else
                        {
                            this._nonCappedExpressionsExist = true;
                        }
                    }
                }
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Generates SQL query for expression recipients.
        /// </summary>
        private string GenerateExpressionRecipients()
        {
            // Each half is written only when its flag is set, so the result is empty when no
            // expression segment produced a table.
            StringBuilder queryBuilder = new StringBuilder();

            if (this._cappedExpressionsExist)
            {
                queryBuilder.AppendLine("SELECT public_user_id");
                queryBuilder.AppendLine("INTO #cappedExpressionRecipientIds");
                queryBuilder.AppendLine("FROM");
                queryBuilder.AppendLine("(");
                // The inner query is a UNION over capped segments, where each segment is an
                // INTERSECT of its field tables. The ids are therefore users who match every field
                // of at least one capped segment.
                queryBuilder.AppendLine(this.PopulateExpressionSegmentsQuery(true));
                queryBuilder.AppendLine(") AS cappedExpressionRecipientIdsTable");
                queryBuilder.AppendLine();
                // In SQL Server, string + NULL gives NULL under the default settings, so users
                // without a profile row get a NULL recipient_name.
                queryBuilder.AppendLine("SELECT pu.public_user_id, pu.email, pu.site_id, pu.created, (pro.first_name + ' ' + pro.last_name) AS recipient_name");
                queryBuilder.AppendLine("INTO #cappedExpressionRecipients");
                queryBuilder.AppendLine("FROM public_user pu");
                queryBuilder.AppendLine("	INNER JOIN #cappedExpressionRecipientIds eids");
                queryBuilder.AppendLine("		ON pu.public_user_id = eids.public_user_id");
                queryBuilder.AppendLine("	LEFT JOIN public_user_profile pro");
                queryBuilder.AppendLine("		ON pu.public_user_id = pro.public_user_id");
                queryBuilder.AppendLine();
            }

            if (this._nonCappedExpressionsExist)
            {
                queryBuilder.AppendLine("SELECT public_user_id");
                queryBuilder.AppendLine("INTO #nonCappedExpressionRecipientIds");
                queryBuilder.AppendLine("FROM");
                queryBuilder.AppendLine("(");
                // The same UNION-of-INTERSECTs shape as above, limited to segments whose
                // CappedApplicable is false.
                queryBuilder.AppendLine(this.PopulateExpressionSegmentsQuery(false));
                queryBuilder.AppendLine(") AS nonCappedExpressionRecipientIdsTable");
                queryBuilder.AppendLine();
                // This table carries email, site_id, created and recipient_name but no
                // public_user_id. Its readers select only those columns by name.
                queryBuilder.AppendLine("SELECT pu.email, pu.site_id, pu.created, (pro.first_name + ' ' + pro.last_name) AS recipient_name");
                queryBuilder.AppendLine("INTO #nonCappedExpressionRecipients");
                queryBuilder.AppendLine("FROM public_user pu");
                queryBuilder.AppendLine("	INNER JOIN #nonCappedExpressionRecipientIds eids");
                queryBuilder.AppendLine("		ON pu.public_user_id = eids.public_user_id");
                queryBuilder.AppendLine("	LEFT JOIN public_user_profile pro");
                queryBuilder.AppendLine("		ON pu.public_user_id = pro.public_user_id");
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Generates Sql query for expression recipients for Excel Download scenario.
        /// </summary>
        private string GenerateExpressionRecipientsForExcelDownload(bool onlyCount)
        {
            // Same shape as GenerateExpressionRecipients. When onlyCount is true, only id, email and
            // creation date are carried, which is all the count, the exclusion lists and the capped
            // ordering need.
            StringBuilder queryBuilder = new StringBuilder();

            if (this._cappedExpressionsExist)
            {
                // The id step is identical to GenerateExpressionRecipients; only the projection of
                // the second table differs by onlyCount.
                queryBuilder.AppendLine("SELECT public_user_id");
                queryBuilder.AppendLine("INTO #cappedExpressionRecipientIds");
                queryBuilder.AppendLine("FROM");
                queryBuilder.AppendLine("(");
                queryBuilder.AppendLine(this.PopulateExpressionSegmentsQuery(true));
                queryBuilder.AppendLine(") AS cappedExpressionRecipientIdsTable");
                queryBuilder.AppendLine();
                if (onlyCount)
                {
                    queryBuilder.AppendLine("SELECT pu.public_user_id, pu.email, pu.created");
                }
                else
                {
                    // The full shape keeps the status and audit columns that the export pages out,
                    // along with recipient_name, which GenerateCappedSqlForExcelDownload selects
                    // from this table.
                    queryBuilder.AppendLine("SELECT pu.public_user_id, pu.site_id, pu.email, pu.email_optout, pu.[enabled], pu.modified, pu.created, (pro.first_name + ' ' + pro.last_name) AS recipient_name");
                }
                queryBuilder.AppendLine("INTO #cappedExpressionRecipients");
                queryBuilder.AppendLine("FROM public_user pu");
                queryBuilder.AppendLine("	INNER JOIN #cappedExpressionRecipientIds eids");
                queryBuilder.AppendLine("		ON pu.public_user_id = eids.public_user_id");
                queryBuilder.AppendLine("	LEFT JOIN public_user_profile pro");
                queryBuilder.AppendLine("		ON pu.public_user_id = pro.public_user_id");
                queryBuilder.AppendLine();
            }

            if (this._nonCappedExpressionsExist)
            {
                // Built for the export too, since GenerateCappedSqlForExcelDownload falls back to
                // this table when no capped expression table exists.
                queryBuilder.AppendLine("SELECT public_user_id");
                queryBuilder.AppendLine("INTO #nonCappedExpressionRecipientIds");
                queryBuilder.AppendLine("FROM");
                queryBuilder.AppendLine("(");
                queryBuilder.AppendLine(this.PopulateExpressionSegmentsQuery(false));
                queryBuilder.AppendLine(") AS nonCappedExpressionRecipientIdsTable");
                queryBuilder.AppendLine();
                if (onlyCount)
                {
                    queryBuilder.AppendLine("SELECT pu.public_user_id, pu.email, pu.created");
                }
                else
                {
                    queryBuilder.AppendLine("SELECT pu.public_user_id, pu.site_id, pu.email, pu.email_optout, pu.[enabled], pu.modified, pu.created, (pro.first_name + ' ' + pro.last_name) AS recipient_name");
                }
                queryBuilder.AppendLine("INTO #nonCappedExpressionRecipients");
                queryBuilder.AppendLine("FROM public_user pu");
                queryBuilder.AppendLine("	INNER JOIN #nonCappedExpressionRecipientIds eids");
                queryBuilder.AppendLine("		ON pu.public_user_id = eids.public_user_id");
                queryBuilder.AppendLine("	LEFT JOIN public_user_profile pro");
                queryBuilder.AppendLine("		ON pu.public_user_id = pro.public_user_id");
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Populates the query to get the list of qualifying users for 
        /// each expression segment.
        /// </summary>
        private string PopulateExpressionSegmentsQuery(bool cappedApplicable)
        {
            StringBuilder queryBuilder = new StringBuilder();
            // Records whether a branch was already written, so UNION goes only between branches
            // and never before the first one.
            bool queryPopulated = false;

            foreach (SegmentInformation segment in this._campaignSegmentInformation.SegmentInformation)
            {
                Segment seg = segment.Segment;

                if (seg.Type == SegmentType.Expression && seg.CappedApplicable == cappedApplicable)
                {
                    // Empty when none of this segment's fields produced a table; such a segment
                    // adds no branch.
                    string fieldQuery = this.PopulateFieldQuery(segment);

                    if (!string.IsNullOrEmpty(fieldQuery))
                    {
                        if (queryPopulated)
                        {
                            // UNION also removes duplicate ids, so a user who matches two segments
                            // appears once.
                            queryBuilder.AppendLine("	UNION");
                        }

                        queryBuilder.AppendLine("	(");
                        queryBuilder.AppendLine("		" + fieldQuery);
                        queryBuilder.AppendLine("	)");

                        queryPopulated = true;
                    }
                }
            }

            // Returns an empty string when no segment of this kind has a table. Both callers call
            // it only when the matching flag is set.
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Generates query to drop all the temporary segment tables.
        /// </summary>
        private string GenerateDropSegmentFieldTempTablesQuery()
        {
            // Mirrors what the earlier steps created. Because it reads the same flags and the
            // block list, it must run last, after the capped step has settled _cappedApplicable.
            StringBuilder queryBuilder = new StringBuilder();

            if (_cappedApplicable)
            {
                queryBuilder.AppendLine("DROP TABLE #cappedEmails");
            }

            if (this._cappedExpressionsExist)
            {
                queryBuilder.AppendLine("DROP TABLE #cappedExpressionRecipientIds");
                queryBuilder.AppendLine("DROP TABLE #cappedExpressionRecipients");
            }

            if (this._nonCappedExpressionsExist)
            {
                queryBuilder.AppendLine("DROP TABLE #nonCappedExpressionRecipientIds");
                queryBuilder.AppendLine("DROP TABLE #nonCappedExpressionRecipients");
            }

            foreach (string segmentFieldCodeBlockId in this._segmentFieldCodeBlockIds)
            {
                // Example: block ids 57 and 58 give DROP TABLE #segmentField_57 and DROP TABLE
                // #segmentField_58.
                queryBuilder.AppendLine("DROP TABLE #segmentField_" + segmentFieldCodeBlockId);
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Genrates capped sql to be inserted into a campaign.
        /// </summary>
        private string GenerateCappedSql(string projectionColumns, int capLimit)
        {
            StringBuilder queryBuilder = new StringBuilder();

            // Records whether TOP is used, because a capped pick is ranked by score and an
            // uncapped one by newest created.
            bool requestCapAlreadyApplied = false;

            // A cap of 0 means no limit. GetRecepientCapLimit returns 0 when capping is off or the
            // campaign cap is 0. Example: a capLimit of 500 gives SELECT TOP (500) ... INTO
            // #cappedEmails.
            if (capLimit == 0)
            {
                queryBuilder.AppendLine("SELECT " + projectionColumns + " INTO #cappedEmails FROM");
            }
            else
            {
                queryBuilder.AppendLine("SELECT TOP (" + capLimit + ") " + projectionColumns + " INTO #cappedEmails FROM");
                requestCapAlreadyApplied = true;
            }

            queryBuilder.AppendLine("(");

            if (this._cappedExpressionsExist)
            {
                // Capped expression users come first. DISTINCT drops duplicate rows before the
                // inclusion rows are added.
                queryBuilder.AppendLine("	SELECT DISTINCT public_user_id, email, site_id, created, recipient_name");
                queryBuilder.AppendLine("	FROM #cappedExpressionRecipients");
            }

            // The expression flag is passed so that the inclusion part begins with UNION only when
            // a SELECT comes before it. The five columns match the DISTINCT list above, in number
            // and in order.
            string inclusionsSql = this.PopulateCappApplicableInclusionSegmentsQuery("pu.public_user_id, sae.email, s.site_id AS site_id, sae.created AS created, CAST(NULL AS VARCHAR(MAX)) AS recipient_name", this._cappedExpressionsExist);

            queryBuilder.AppendLine(inclusionsSql);
            queryBuilder.AppendLine(")");
            queryBuilder.AppendLine("AS includedRecipients");

            if (requestCapAlreadyApplied)
            {
                // The score join exists only under a cap, to feed the ORDER BY that decides which
                // users TOP keeps. Users without a score row get NULL, which SQL Server sorts last
                // in descending order.
                queryBuilder.AppendLine("LEFT JOIN public_user_score pus");
                queryBuilder.AppendLine("	ON pus.public_user_id = includedRecipients.public_user_id");
            }

            // The exclusion WHERE filters the derived table before TOP counts rows, so excluded
            // addresses do not use up the cap.
            queryBuilder.Append(this.PopulateExclusionSegmentsQuery());

            if (requestCapAlreadyApplied)
            {
                queryBuilder.AppendLine("ORDER BY pus.public_user_score DESC");
            }
            else
            {
                queryBuilder.AppendLine("ORDER BY created desc");
            }

            // With no capped source at all, the text is discarded and the flag is cleared.
            // #cappedEmails is then never created, and later steps skip it.
            if (!this._cappedExpressionsExist && string.IsNullOrEmpty(inclusionsSql))
            {
                this._cappedApplicable = false;
                queryBuilder = new StringBuilder();
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Populates the query to get the list of qualifying users
        /// from email inclusion segments with cappApplicable flag as true.
        /// </summary>
        /// <param name="inclusionColumns">The columns selected, matching the expression SELECT before it.</param>
        /// <param name="expressionsExist">Whether an expression SELECT comes before, so UNION is needed.</param>
        private string PopulateCappApplicableInclusionSegmentsQuery(string inclusionColumns, bool expressionsExist)
        {
            StringBuilder queryBuilder = new StringBuilder();
            // All capped inclusion segments share one SELECT. The first one writes the header, and
            // the ones after it only append their ids. Example: segments 4 and 9 give WHERE
            // sae.segment_id IN ( 4, 9 ).
            bool queryPopulated = false;

            foreach (SegmentInformation segment in this._campaignSegmentInformation.SegmentInformation)
            {
                Segment seg = segment.Segment;

                if (seg.Type == SegmentType.Inclusion && seg.CappedApplicable)
                {
                    if (!queryPopulated)
                    {
                        if (expressionsExist)
                        {
                            // This UNION attaches the inclusion rows to the expression SELECT
                            // that the caller writes just before this text.
                            queryBuilder.AppendLine("	UNION");
                        }

                        // The caller's columns match its expression SELECT in number and order, as
                        // UNION requires. The name is a typed NULL so the column types line up.
                        queryBuilder.AppendLine("	SELECT " + inclusionColumns);
                        queryBuilder.AppendLine("	FROM segment_additional_email sae");
                        queryBuilder.AppendLine("		INNER JOIN segment s");
                        queryBuilder.AppendLine("			ON s.segment_id = sae.segment_id");
                        queryBuilder.AppendLine("		LEFT JOIN public_user pu");
                        // The site filter in this join comes from the first matching segment only;
                        // later segments add nothing but their ids.
                        queryBuilder.AppendLine("			ON sae.email = pu.email AND pu.site_id = " + seg.SiteId.ToString(CultureInfo.InvariantCulture));
                        queryBuilder.AppendLine("	WHERE sae.segment_id IN");
                        queryBuilder.AppendLine("	(");
                        // The id list is left open here and closed after the loop.
                        queryBuilder.Append("		" + seg.Id);

                        queryPopulated = true;
                    }
                    else
                    {
                        queryBuilder.Append(", ");
                        queryBuilder.Append(seg.Id);
                    }
                }
            }

            if (queryPopulated)
            {
                queryBuilder.AppendLine("	)");
                // The pu columns are NULL for addresses that match no user on that site. IS NULL
                // keeps those raw addresses, while users who opted out are dropped.
                queryBuilder.AppendLine("	 AND ( pu.email_optout IS NULL OR pu.email_optout = 0 )");
            }

            // Empty when no capped inclusion segment exists, and the caller's empty check relies
            // on that.
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Populates the exclusion segment criteria applicable for 
        /// all recipients for a campaign.
        /// </summary>
        private string PopulateExclusionSegmentsQuery()
        {
            StringBuilder queryBuilder = new StringBuilder();
            // The filter is written as a WHERE on the caller's derived table, so it has to come
            // right after the FROM (...) alias and any joins, and before ORDER BY.
            bool queryPopulated = false;

            foreach (SegmentInformation segment in this._campaignSegmentInformation.SegmentInformation)
            {
                Segment seg = segment.Segment;

                if (seg.Type == SegmentType.Exclusion)
                {
                    if (!queryPopulated)
                    {
                        queryBuilder.AppendLine("WHERE email NOT IN (");
                        queryBuilder.AppendLine("	SELECT email");
                        queryBuilder.AppendLine("	FROM segment_additional_email");
                        queryBuilder.AppendLine("	WHERE segment_id IN (");
                        // Example: exclusion segments 3 and 8 give WHERE email NOT IN ( SELECT
                        // email FROM segment_additional_email WHERE segment_id IN ( 3, 8 ) ).
                        queryBuilder.Append("		" + seg.Id);

                        queryPopulated = true;
                    }
                    else
                    {
                        queryBuilder.Append(", ");
                        queryBuilder.Append(seg.Id);
                    }
                }
            }

            if (queryPopulated)
            {
                // Two closing parentheses: one ends the id list and one ends the subquery.
                queryBuilder.AppendLine(")");
                queryBuilder.AppendLine(")");
            }

            // Empty when the campaign has no exclusion segment, so the caller's SELECT is left
            // unfiltered.
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Populates the field query considering all segment
        /// fields(conditions) inside a expression segment.
        /// </summary>
        private string PopulateFieldQuery(SegmentInformation segment)
        {
            StringBuilder fieldQuery = new StringBuilder();

            // Looks the segment up again by Id in the stored collection and walks that entry's
            // field list.
            SegmentFieldInformationCollection sfic = _campaignSegmentInformation.SegmentInformation.FirstOrDefault(si => si.Segment.Id == segment.Segment.Id).SegmentFieldInformation;

            bool intersectExists = false;
            foreach (SegmentFieldInformation sfi in sfic)
            {
                string segmentFieldCodeBlockId = this.GetSegmentFieldCodeBlockId(sfi);

                // Fields that produced no table are skipped, so a field without usable conditions
                // does not empty the INTERSECT.
                if (this._segmentFieldCodeBlockIds.Contains(segmentFieldCodeBlockId))
                {
                    if (intersectExists)
                    {
                        // INTERSECT joins fields with AND: a user has to be in every listed field
                        // table.
                        fieldQuery.AppendLine("\t\tINTERSECT");
                    }

                    fieldQuery.AppendLine("\t\tSELECT public_user_id FROM #segmentField_" + segmentFieldCodeBlockId);

                    intersectExists = true;
                }
            }

            // Example: fields 57 and 58 give SELECT public_user_id FROM #segmentField_57 INTERSECT
            // SELECT public_user_id FROM #segmentField_58. The result is empty when no field has a
            // table.
            return fieldQuery.ToString();
        }

        /// <summary>
        /// Populates the condition query based on the
        /// segment field type.
        /// </summary>
        private string PopulateConditionQuery(SegmentFieldInformation segmentField)
        {
            string segmentFieldQuery = string.Empty;

            // Field types other than these three give an empty string, which makes
            // GenerateSegmentFieldQueries skip the block.
            switch (segmentField.SegmentField.FieldType)
            {
                case SegmentFieldType.Region:
                    segmentFieldQuery = this.GetRegionFieldConditionQuery(segmentField);
                    break;
                case SegmentFieldType.Static:
                    segmentFieldQuery = this.GetStaticFieldConditionQuery(segmentField);
                    break;
                case SegmentFieldType.Custom:
                    segmentFieldQuery = this.GetCustomFieldConditionQuery(segmentField);
                    break;
            }

            return segmentFieldQuery;
        }

        /// <summary>
        /// Generates sql query for static fields of entity UserProfile.
        /// </summary>
        private string GetStaticFieldConditionQuery(SegmentFieldInformation segmentField)
        {
            StringBuilder sqlQuery = new StringBuilder();
            SegmentConditionCollection conditionCollection = segmentField.SegmentConditions;

            bool whereClausePopulated = false;
            foreach (SegmentCondition condition in conditionCollection)
            {
                string operand = string.Empty;
                // Only email is read from public_user; every other static field name is read as a
                // column of public_user_profile. Example: the FieldName first_name gives
                // pro.first_name.
                if (segmentField.SegmentField.FieldName != "email")
                {
                    operand = "pro." + segmentField.SegmentField.FieldName;
                }
                else
                {
                    operand = "pu." + segmentField.SegmentField.FieldName;
                }

                string value = condition.Value;
                string whereClause = this.GetFieldCondition(operand, condition.Operator, value);

                if (!whereClausePopulated)
                {
                    sqlQuery.AppendLine(whereClause);
                    whereClausePopulated = true;
                }
                else
                {
                    // The conditions of one field are joined with OR, each on its own line.
                    sqlQuery.AppendLine(" OR ");
                    sqlQuery.AppendLine(whereClause);
                }
            }

            return sqlQuery.ToString();
        }

        /// <summary>
        /// Generates segment condition query for Custom fields,
        /// i.e which are not a part of user profile entity.
        /// Custom fields considered are of 2 types:
        /// Text type and selection type(drop down, checkbox, radio button).
        /// </summary>
        private string GetCustomFieldConditionQuery(SegmentFieldInformation segmentField)
        {
            StringBuilder sqlQuery = new StringBuilder();

            // Without a FieldId the result is empty, so no table is built for this field.
            if (segmentField.SegmentField.FieldId.HasValue)
            {
                bool isSelectionType = false;
                // The field definition decides the operand: check box, drop-down and radio lists
                // compare the chosen option id, while other types compare the stored text value.
                Field field = _campaignSegmentInformation.Fields.FirstOrDefault(fi => fi.Id == segmentField.SegmentField.FieldId.Value);
                if (field.FieldType == FieldType.CheckBoxList ||
                    field.FieldType == FieldType.DropDownList ||
                    field.FieldType == FieldType.RadioButtonList)
                {
                    isSelectionType = true;
                }

                SegmentConditionCollection conditionCollection = segmentField.SegmentConditions;

                bool whereClausePopulated = false;
                foreach (SegmentCondition condition in conditionCollection)
                {
                    string operand = string.Empty;
                    if (isSelectionType)
                    {
                        // fieldOption
                        operand = "opt." + "field_option_id";
                    }
                    else
                    {
                        // value
                        operand = "field." + "field_value";
                    }

                    string value = condition.Value;
                    string whereClause = this.GetFieldCondition(operand, condition.Operator, value);

                    if (!whereClausePopulated)
                    {
                        // Each condition repeats the field id, so a value row of another custom
                        // field cannot satisfy it. Example: field 7, a DropDownList, with Equal
                        // "3" gives (field.field_id = 7 AND opt.field_option_id = '3').
                        sqlQuery.Append("(field.field_id = " + field.Id + " AND ");
                        sqlQuery.AppendLine(whereClause + ")");
                        whereClausePopulated = true;
                    }
                    else
                    {
                        sqlQuery.AppendLine(" OR ");
                        sqlQuery.Append("(field.field_id = " + field.Id + " AND ");
                        sqlQuery.AppendLine(whereClause + ")");
                    }
                }
            }

            return sqlQuery.ToString();
        }

        /// <summary>
        /// Generates segment condition query for static region fields of
        /// region type country and state.
        /// </summary>
        private string GetRegionFieldConditionQuery(SegmentFieldInformation segmentField)
        {
            StringBuilder queryBuilder = new StringBuilder();

            // Region conditions apply only when the segment field has no FieldId; otherwise the
            // result is empty.
            if (!segmentField.SegmentField.FieldId.HasValue)
            {
                SegmentConditionCollection segmentConditions = segmentField.SegmentConditions;

                // Becomes true once the first clause is written; after that, each clause is
                // prefixed with OR.
                bool firstSegmentCondition = false;
                foreach (SegmentCondition segmentCondition in segmentConditions)
                {
                    int regionId;
                    // The condition value holds a region id. Values that do not parse as an int
                    // are skipped and add no clause.
                    bool success = int.TryParse(segmentCondition.Value, out regionId);

                    if (success)
                    {
                        RegionInformation regionInfo = _campaignSegmentInformation.Regions.FirstOrDefault(r => r.Region.Id == regionId);
                        Region region = regionInfo.Region;

                        string operand = string.Empty;

                        // Countries compare the profile country_id with location ids, and states
                        // compare the profile state with ISO codes.
                        if (region.Type == RegionType.Country)
                        {
                            operand = "pro.country_id";
                        }
                        else if (region.Type == RegionType.State)
                        {
                            operand = "pro.state";
                        }

                        StringBuilder values = new StringBuilder();
                        RegionLocationCollection regionLocations = regionInfo.RegionLocations;
                        // Builds a comma list of quoted values. Example: a country region with
                        // locations 12 and 40 gives '12', '40'.
                        bool valueFound = false;
                        foreach (RegionLocation location in regionLocations)
                        {
                            if (!valueFound)
                            {
                                if (region.Type == RegionType.Country)
                                {
                                    values.Append("'" + location.LocationId + "'");
                                }
                                else if (region.Type == RegionType.State)
                                {
                                    // A state location id is mapped through the States collection
                                    // to its IsoCode, because pro.state is matched against codes.
                                    string isoCode = _campaignSegmentInformation.States.FirstOrDefault(s => s.Id == location.LocationId).IsoCode;
                                    values.Append("'" + isoCode + "'");
                                }

                                valueFound = true;
                            }
                            else
                            {
                                values.Append(", ");
                                if (region.Type == RegionType.Country)
                                {
                                    values.Append("'" + location.LocationId + "'");
                                }
                                else if (region.Type == RegionType.State)
                                {
                                    string isoCode = _campaignSegmentInformation.States.FirstOrDefault(s => s.Id == location.LocationId).IsoCode;
                                    values.Append("'" + isoCode + "'");
                                }
                            }
                        }

                        // Example: continuing the country case with Equal gives pro.country_id IN
                        // ('12', '40').
                        string whereClause = this.GetRegionCondition(operand, segmentCondition.Operator, values.ToString());

                        if (!firstSegmentCondition)
                        {
                            queryBuilder.AppendLine(whereClause);
                            firstSegmentCondition = true;
                        }
                        else
                        {
                            queryBuilder.AppendLine(" OR ");
                            queryBuilder.AppendLine(whereClause);
                        }
                    }
                }
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Generates where clause for the sql query based on each 
        /// field condition specified in the segment.
        /// </summary>
        private string GetFieldCondition(string operand, SegmentOperator segmentOperator, string value)
        {
            string whereClause = string.Empty;
            // Quotes are doubled before the value is wrapped in a literal. Example: Contains with
            // the value d'or on pro.first_name gives pro.first_name LIKE '%d''or%'.
            value = EscapeSqlLiteral(value);

            // Operators not listed here leave whereClause empty.
            switch (segmentOperator)
            {
                case SegmentOperator.Equal:
                    whereClause = operand + " = " + "'" + value + "'";
                    break;
                case SegmentOperator.NotEqual:
                    whereClause = operand + " <> " + "'" + value + "'";
                    break;
                case SegmentOperator.Contains:
                    whereClause = operand + " LIKE " + "'%" + value + "%'";
                    break;
                case SegmentOperator.NotContains:
                    whereClause = operand + " NOT LIKE " + "'%" + value + "%'";
                    break;
                case SegmentOperator.BeginsWith:
                    whereClause = operand + " LIKE " + "'" + value + "%'";
                    break;
                case SegmentOperator.NotBeginsWith:
                    whereClause = operand + " NOT LIKE " + "'" + value + "%'";
                    break;
                case SegmentOperator.EndsWith:
                    whereClause = operand + " LIKE " + "'%" + value + "'";
                    break;
                case SegmentOperator.NotEndsWith:
                    whereClause = operand + " NOT LIKE " + "'%" + value + "'";
                    break;
            }

            return whereClause;
        }

        /// <summary>
        /// Doubles single quotes so that a value can be placed inside a SQL string literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Null passes through as null. Concatenated into a C# string it adds nothing, so the
            // literal ends up empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Generates condition for region fields of type segment field.
        /// </summary>
        private string GetRegionCondition(string operand, SegmentOperator segmentOperator, string value)
        {
            string whereClause = string.Empty;

            // Only Equal and NotEqual are mapped, to IN and NOT IN over the list; any other
            // operator gives an empty string.
            switch (segmentOperator)
            {
                case SegmentOperator.Equal:
                    whereClause = operand + " IN (" + value + ")";
                    break;
                case SegmentOperator.NotEqual:
                    whereClause = operand + " NOT IN (" + value + ")";
                    break;
            }

            return whereClause;
        }

        #endregion Private Members

        #region Public Methods

        /// <summary>
        /// Generates SQL statement for inserting capped and noncapped email address
        /// in #cappedEmails temp table as separate tables.
        /// for #cappedEmails limit applies for inclusion segments inculding additional emails,
        /// expression segments are included without limit
        /// </summary>
        /// <param name="campaignSegmentInformation"> campaignSegmentInformation  </param>
        /// <returns> Segmentation query </returns>
        public string GenerateSaveCampaignRecipientsQuery(CampaignSegmentInformation campaignSegmentInformation)
        {
            // The steps below must run in this order: the field tables set the flags, the
            // expression tables need those flags, the capped step may clear _cappedApplicable, and
            // the union and the drops read it.
            this._campaignSegmentInformation = campaignSegmentInformation;
            Campaign campaign = this._campaignSegmentInformation.Campaign;

            StringBuilder queryBuilder = new StringBuilder();

            queryBuilder.AppendLine(this.GenerateSegmentFieldQueries());
            queryBuilder.AppendLine(this.GenerateExpressionRecipients());
            // Eight columns in the order of the INSERT list below. email, site_id and
            // recipient_name come from the derived table, and status is the Ready enum value as an
            // int.
            string cappedProjectionColumns = campaign.Id + " AS campaign_id, " +
                                            "email, site_id, " +
                                            "recipient_name, " +
                                            ((int)CampaignRecipientStatus.Ready).ToString() + " AS status, " +
                                            "1 AS enabled, " +
                                            "GETDATE() AS createdDate, GETDATE() as modifiedDate";
            // The same eight columns for rows read straight from segment_additional_email, with
            // recipient_name set to NULL.
            string nonCapProjectionColumns = campaign.Id + " AS campaign_id, " +
                                                  "sae.email, s.site_id, " +
                                                  "NULL, " +
                                                  ((int)CampaignRecipientStatus.Ready).ToString() + " AS status, " +
                                                  "1 AS enabled, " +
                                                  "GETDATE() AS createdDate, GETDATE() as modifiedDate";

            // Read once here and passed in, so the capped step sees one fixed limit.
            int capLimit = GetRecepientCapLimit();

            // Creates #cappedEmails from the capped sources, or writes nothing when none exist.
            queryBuilder.AppendLine(this.GenerateCappedSql(cappedProjectionColumns, capLimit));

            // The INSERT takes the UNION built next, made of #cappedEmails, the non-capped
            // inclusion rows and the non-capped expression rows. UNION drops rows that are
            // identical across these parts.
            queryBuilder.AppendLine("INSERT INTO dbo.campaign_recipient(");
            queryBuilder.AppendLine("campaign_id, email, site_id, recipient_name, status, [enabled], created, modified)");

            // The non-capped expression part reuses the capped projection, because
            // #nonCappedExpressionRecipients has the email, site_id and recipient_name columns it
            // names.
            queryBuilder.AppendLine(this.GenerateNonCappedQuery(nonCapProjectionColumns, cappedProjectionColumns));
            queryBuilder.AppendLine(this.GenerateDropSegmentFieldTempTablesQuery());

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns the campaign's CappedRecipients only when a campaign type exists and has capping
        /// enabled, and 0 otherwise. The capped generators read 0 as no TOP.
        /// </summary>
        private int GetRecepientCapLimit()
        {
            int capLimit = 0;

            if (this._campaignSegmentInformation.CampaignType != null && this._campaignSegmentInformation.CampaignType.RecipientsCappedEnabled)
            {
                capLimit = this._campaignSegmentInformation.Campaign.CappedRecipients;
            }

            return capLimit;
        }

        /// <summary>
        /// Generates SQL statement for campaign recipient preview by including/excluding 
        /// email address got from segment criterias(capped and non capped).
        /// </summary>
        /// <param name="campaignSegmentInformation"> campaignSegmentInformation  </param>
        /// <returns> Recipients list query </returns>
        public string GenerateCampaignRecipientsPreviewQuery(CampaignSegmentInformation campaignSegmentInformation, int startIndex, int endIndex, string searchText)
        {
            this._campaignSegmentInformation = campaignSegmentInformation;

            StringBuilder queryBuilder = new StringBuilder();

            queryBuilder.AppendLine(this.GenerateSegmentFieldQueries());
            queryBuilder.AppendLine(this.GenerateExpressionRecipients());
            // Projecting only email gives #cappedEmails a single column, which matches the
            // single-column inclusion and expression parts passed below.
            queryBuilder.AppendLine(this.GenerateCappedSql("email", GetRecepientCapLimit()));

            // DISTINCT collapses an address that several sources produce.
            queryBuilder.AppendLine("SELECT DISTINCT email INTO #includedRecipientsWithPaging FROM(");
            queryBuilder.AppendLine(this.GenerateNonCappedQuery("sae.email", "email"));
            queryBuilder.AppendLine(" ) AS includedRecipientsWithPaging ");
            queryBuilder.AppendLine();
            // Numbers the emails alphabetically from 1 after the search filter, so paging follows
            // the filtered list.
            queryBuilder.AppendLine("SELECT email , ROW_NUMBER() OVER (ORDER BY email) AS row_id ");
            queryBuilder.AppendLine("INTO #includedRecipientsWithPagingSearch");
            queryBuilder.AppendLine("FROM #includedRecipientsWithPaging  WHERE email LIKE ");
            // The search text is escaped and wrapped in %. An empty or null search gives '%%',
            // which keeps every non-null email.
            queryBuilder.AppendLine("'%" + EscapeSqlLiteral(searchText) + "%'");
            queryBuilder.AppendLine();

            // BETWEEN includes both ends: startIndex 1 and endIndex 20 return rows 1 through 20.
            queryBuilder.Append("SELECT email FROM #includedRecipientsWithPagingSearch WHERE row_id BETWEEN ");
            queryBuilder.Append(startIndex.ToString(CultureInfo.InvariantCulture));
            queryBuilder.Append(" AND ");
            queryBuilder.AppendLine(endIndex.ToString(CultureInfo.InvariantCulture));
            queryBuilder.AppendLine();

            // The total counts the filtered list, not the page. The batch needs @totalCount
            // declared by whatever runs it.
            queryBuilder.AppendLine("SELECT @totalCount = COUNT(*) FROM #includedRecipientsWithPagingSearch ");
            queryBuilder.AppendLine();
            queryBuilder.AppendLine("DROP TABLE #includedRecipientsWithPaging ");
            queryBuilder.AppendLine("DROP TABLE #includedRecipientsWithPagingSearch ");
            queryBuilder.AppendLine(this.GenerateDropSegmentFieldTempTablesQuery());

            return queryBuilder.ToString();
        }

        public string GenerateCampaignRecipientsExcelDownloadQuery(CampaignSegmentInformation campaignSegmentInformation, int startIndex, int endIndex, bool onlyCount = false)
        {
            this._campaignSegmentInformation = campaignSegmentInformation;

            StringBuilder queryBuilder = new StringBuilder();

            queryBuilder.AppendLine(this.GenerateSegmentFieldQueries());
            queryBuilder.AppendLine(this.GenerateExpressionRecipientsForExcelDownload(onlyCount));
            // The same limit rule as the save and preview paths.
            int capLimit = GetRecepientCapLimit();
            if (onlyCount)
            {
                queryBuilder.AppendLine(this.GenerateCappedSqlForExcelDownload("public_user_id, created", capLimit, onlyCount));
                // In count mode row_id is just the distinct user id, which is enough for COUNT(*).
                // Raw addresses with no matching user all have a NULL id, and DISTINCT folds them
                // into one row.
                queryBuilder.AppendLine("SELECT DISTINCT public_user_id AS row_id INTO #includedRecipientsForTemplateDownload FROM(");
            }
            else
            {
                queryBuilder.AppendLine(this.GenerateCappedSqlForExcelDownload("public_user_id, site_id, email, email_optout, [enabled], modified, created", capLimit, onlyCount));
                // ROW_NUMBER over email gives each row a 1-based position for the page filter
                // below.
                queryBuilder.AppendLine("SELECT DISTINCT public_user_id, site_id, email, email_optout, [enabled], modified, created, ROW_NUMBER() OVER (ORDER BY email) AS row_id INTO #includedRecipientsForTemplateDownload FROM(");
            }
            // #cappedEmails exists only when the capped step found a source. Otherwise an empty
            // set with the same columns is read instead.
            if (this._cappedApplicable)
            {
                queryBuilder.AppendLine("SELECT * FROM #cappedEmails");
            }
            else
            {
                queryBuilder.AppendLine("SELECT " + (onlyCount ? "public_user_id, created" : "public_user_id, site_id, email, email_optout, [enabled], modified, created") + " FROM public_user WHERE 1 = 0");
            }
            queryBuilder.AppendLine(" ) AS includedRecipientsForTemplateDownload ");

            if(!onlyCount)
            {
                queryBuilder.AppendLine();
                // Example: startIndex 21 and endIndex 40 return the rows numbered 21 through 40.
                queryBuilder.Append("SELECT public_user_id as id, site_id, email, email_optout, [enabled], modified, created FROM #includedRecipientsForTemplateDownload WHERE row_id BETWEEN ");
                queryBuilder.Append(startIndex.ToString(CultureInfo.InvariantCulture));
                queryBuilder.Append(" AND ");
                queryBuilder.AppendLine(endIndex.ToString(CultureInfo.InvariantCulture));
                queryBuilder.AppendLine();
            }

            // Runs in both modes, so a count is returned even when no page is returned.
            queryBuilder.AppendLine("SELECT @totalCount = COUNT(*) FROM #includedRecipientsForTemplateDownload ");
            queryBuilder.AppendLine("DROP TABLE #includedRecipientsForTemplateDownload ");
            queryBuilder.AppendLine(this.GenerateDropSegmentFieldTempTablesQuery());

            return queryBuilder.ToString();
        }
        /// <summary>
        /// Like GenerateCappedSql, but without the score ranking: rows are always ordered newest
        /// created first, and it falls back to non-capped expression users when no capped ones
        /// exist.
        /// </summary>
        private string GenerateCappedSqlForExcelDownload(string projectionColumns, int capLimit, bool onlyCount)
        {
            StringBuilder queryBuilder = new StringBuilder();

            if (capLimit == 0)
            {
                queryBuilder.AppendLine("SELECT " + projectionColumns + " INTO #cappedEmails FROM");
            }
            else
            {
                queryBuilder.AppendLine("SELECT TOP (" + capLimit + ") " + projectionColumns + " INTO #cappedEmails FROM");
            }

            queryBuilder.AppendLine("(");

            // Only one expression table is read: the capped one when it exists, otherwise the
            // non-capped one.
            if (this._cappedExpressionsExist)
            {
                if (onlyCount)
                {
                    queryBuilder.AppendLine("	SELECT DISTINCT public_user_id, email, created");
                }
                else
                {
                    queryBuilder.AppendLine("	SELECT DISTINCT public_user_id, site_id, email, email_optout, [enabled], modified, created, recipient_name");
                }
                queryBuilder.AppendLine("	FROM #cappedExpressionRecipients");
            }
            else if (this._nonCappedExpressionsExist)
            {
                if (onlyCount)
                {
                    queryBuilder.AppendLine("	SELECT DISTINCT public_user_id, email, created");
                }
                else
                {
                    queryBuilder.AppendLine("	SELECT DISTINCT public_user_id, site_id, email, email_optout, [enabled], modified, created, recipient_name");
                }
                queryBuilder.AppendLine("	FROM #nonCappedExpressionRecipients");
            }

            // The inclusion part starts with UNION when either expression table is read, and
            // selects the same columns as that expression SELECT.
            string inclusionsSql = this.PopulateCappApplicableInclusionSegmentsQuery(
                onlyCount ? "pu.public_user_id, sae.email, sae.created AS created" : "pu.public_user_id, s.site_id AS site_id, sae.email, pu.email_optout, pu.[enabled], pu.modified, sae.created AS created, CAST(NULL AS VARCHAR(MAX)) AS recipient_name",
                this._cappedExpressionsExist || this._nonCappedExpressionsExist);

            queryBuilder.AppendLine(inclusionsSql);
            queryBuilder.AppendLine(")");
            queryBuilder.AppendLine("AS includedRecipients");
            queryBuilder.Append(this.PopulateExclusionSegmentsQuery());
            // With a cap, TOP keeps the newest rows after the exclusions.
            queryBuilder.AppendLine("ORDER BY created desc");

            // Nothing feeds the table here, so the flag is cleared and the text dropped. The
            // export then reads an empty set with the same columns instead.
            if (!this._cappedExpressionsExist && !this._nonCappedExpressionsExist && string.IsNullOrEmpty(inclusionsSql))
            {
                this._cappedApplicable = false;
                queryBuilder = new StringBuilder();
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Populates the query to get the list of qualifying users
        /// from email inclusion segments with cappApplicable flag as false.
        /// </summary>
        private string PopulateNonCappedInclusionSegmentsQuery(string projectionColumns)
        {
            StringBuilder queryBuilder = new StringBuilder();
            // Same shape as the capped inclusion query, for inclusion segments without
            // CappedApplicable. It writes no UNION; GenerateNonCappedQuery adds that.
            bool queryPopulated = false;

            foreach (SegmentInformation segment in this._campaignSegmentInformation.SegmentInformation)
            {
                Segment seg = segment.Segment;

                if (seg.Type == SegmentType.Inclusion && !seg.CappedApplicable)
                {
                    if (!queryPopulated)
                    {
                        queryBuilder.AppendLine("	SELECT ");
                        queryBuilder.AppendLine(projectionColumns);
                        queryBuilder.AppendLine("	FROM segment_additional_email sae");
                        queryBuilder.AppendLine("		INNER JOIN segment s");
                        queryBuilder.AppendLine("			ON s.segment_id = sae.segment_id");
                        queryBuilder.AppendLine("		LEFT JOIN public_user pu");
                        // As in the capped version, the site filter in this join uses the first
                        // matching segment's SiteId.
                        queryBuilder.AppendLine("			ON sae.email = pu.email AND pu.site_id = " + seg.SiteId.ToString(CultureInfo.InvariantCulture));
                        queryBuilder.AppendLine("	WHERE sae.segment_id IN");
                        queryBuilder.Append("	(");
                        queryBuilder.Append("		" + seg.Id);

                        queryPopulated = true;
                    }
                    else
                    {
                        queryBuilder.Append(", ");
                        queryBuilder.Append(seg.Id);
                    }
                }
            }

            if (queryPopulated)
            {
                queryBuilder.AppendLine("	)");
                // Keeps raw addresses with no matching user and drops users who opted out.
                queryBuilder.AppendLine("	 AND ( pu.email_optout IS NULL OR pu.email_optout = 0 )");
            }

            return queryBuilder.ToString();
        }


        /// <summary>
        /// Genrates non capped sql to be inserted into a campaign.
        /// </summary>
        private string GenerateNonCappedQuery(string inclusionColumns, string expressionColumns)
        {
            // Chains up to three parts with UNION, adding each one only if it is not empty, and
            // puts UNION only between parts.
            bool preceedingQueryFound = false;
            StringBuilder nonCappedQuery = new StringBuilder();

            // Must follow the capped step, whose outcome decides whether #cappedEmails is read.
            string segmentationQuery = this.GenerateSegmentationSql();

            if (!string.IsNullOrEmpty(segmentationQuery))
            {
                nonCappedQuery.AppendLine(segmentationQuery);
                nonCappedQuery.AppendLine();
                preceedingQueryFound = true;
            }

            string inclusionQuery = this.PopulateNonCappedInclusionSegmentsQuery(inclusionColumns);
            if (!string.IsNullOrEmpty(inclusionQuery))
            {
                if (preceedingQueryFound)
                {
                    nonCappedQuery.AppendLine("UNION");
                }

                nonCappedQuery.AppendLine(inclusionQuery);
                nonCappedQuery.AppendLine();
                preceedingQueryFound = true;
            }

            // The expression part carries its own exclusion filter. The caller passes the column
            // list, which must match the other parts in number and order.
            string expressionQuery = this.PopulateNonCappedExpressionSegmentsQuery(expressionColumns);
            if (!string.IsNullOrEmpty(expressionQuery))
            {
                if (preceedingQueryFound)
                {
                    nonCappedQuery.AppendLine("UNION");
                }

                nonCappedQuery.AppendLine(expressionQuery);
                nonCappedQuery.AppendLine();
            }

            return nonCappedQuery.ToString();
        }

        /// <summary>
        /// Generates sql for non capped recipients for expressions to be inserted naively into campaign_recipients table.
        /// </summary>
        private string PopulateNonCappedExpressionSegmentsQuery(string projectionColumns)
        {
            StringBuilder queryBuilder = new StringBuilder();
            // Empty unless the non-capped expression table was created. The exclusion filter
            // follows the ncer alias directly.
            if (this._nonCappedExpressionsExist)
            {
                queryBuilder.AppendLine("	SELECT ");
                queryBuilder.AppendLine(projectionColumns);
                queryBuilder.AppendLine("	FROM #nonCappedExpressionRecipients ncer");

                queryBuilder.AppendLine(this.PopulateExclusionSegmentsQuery());
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets Unique segment field key for each segment.
        /// </summary>
        private string GetSegmentFieldCodeBlockId(SegmentFieldInformation segmentFieldInfo)
        {
            string segmentFieldCodeBlockId = string.Empty;

            // A positive Id is used as digits. Otherwise the SegmentCodeBlockIdentifier string
            // becomes the table suffix, so it has to be usable inside a temp table name.
            if (segmentFieldInfo.SegmentField.Id > 0)
            {
                segmentFieldCodeBlockId = segmentFieldInfo.SegmentField.Id.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                segmentFieldCodeBlockId = segmentFieldInfo.SegmentCodeBlockIdentifier;
            }

            return segmentFieldCodeBlockId;
        }

        #endregion Public Methods
    }
}
