/*
 * Extends IDao<Citation> with citation reads by product, by product with DOI and PubMed id, or by
 * duration with sorting and a row range. It also adds an update tied to a nullable run date.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    using System;

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    public interface ICitationDao : IDao<Citation>
    {
        /// <summary>
        /// Returns a single Citation despite the plural name.
        /// </summary>
        Citation GetCitationsByProductIdDoiPubMedId(int productId, string doi, string pubMedId);

        CitationCollection GetCitationsByProductIdDuration(
            int productId,
            int duration,
            string sortParams,
            int startIndex,
            int endIndex);

        CitationCollection GetCitationsByProductId(int productId);

        void UpdateProductContentModified(DateTime? taskLastRunDate);
    }
}
