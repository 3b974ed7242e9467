/*
 * Citation lookup by product, DOI and PubMed id, plus an update taking an optional last run date.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    public interface ICitationService
    {
        Citation GetCitationsByProductIdDoiPubMedId(int productId, string doi, string pubMedId);
        void UpdateProductContentModified(DateTime? taskLastRunDate);
    }
}
