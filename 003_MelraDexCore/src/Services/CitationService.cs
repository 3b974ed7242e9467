/*
 * Passes citation saves, lookups and the content-modified update straight to an ICitationDao. It
 * asks DaoFactory for the DAO on every call and adds no validation or caching of its own.
 */
using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    public class CitationService : ServiceBase, ICitationService
    {
        public void SaveCitation(Citation citation)
        {
            DaoFactory.CreateDao<ICitationDao>().Save(citation);
        }

        public Citation GetCitationsByProductIdDoiPubMedId(int productId, string doi, string pubMedId)
        {
            return DaoFactory.CreateDao<ICitationDao>().GetCitationsByProductIdDoiPubMedId(productId, doi, pubMedId);
        }

        public CitationCollection GetCitationsByProductId(int productId)
        {
            return DaoFactory.CreateDao<ICitationDao>().GetCitationsByProductId(productId);
        }

        /// <summary>
        /// The paging and sort arguments go to the DAO unchanged, so their meaning and valid ranges
        /// are set there.
        /// </summary>
        public CitationCollection GetCitationsByProductIdDuration(int productId, int duration, string sortParams, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<ICitationDao>().GetCitationsByProductIdDuration(productId, duration, sortParams, startIndex, endIndex);
        }

        /// <summary>
        /// A null date is passed through to the DAO as it is.
        /// </summary>
        public void UpdateProductContentModified(DateTime? taskLastRunDate)
        {
            DaoFactory.CreateDao<ICitationDao>().UpdateProductContentModified(taskLastRunDate);
        }
    }
}
