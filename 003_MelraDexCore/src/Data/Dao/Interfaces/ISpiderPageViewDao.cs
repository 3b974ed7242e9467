using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the SpiderPageView table.
    /// </summary>
    public interface ISpiderPageViewDao : IDao<SpiderPageView>
    {
        /// <summary>
        /// Gets the spiders ipAddress to its pageview record as dictionary.
        /// </summary>
        /// <returns></returns>
        Dictionary<string, int> GetSpiderViewsBySliderWindowAndThreshold(DateTime timeInterval, int pageViewThreshold);

        /// <summary>
        /// Deletes the page views of ips in Spider table , for the records manually entered in database
        ///  marking it as a spider ip.
        /// </summary>
        /// <param name="expirationTime">time to delete ip.</param>
        void DeleteSpiderPageViewsByDateTime(DateTime expirationTime);
    }
}
