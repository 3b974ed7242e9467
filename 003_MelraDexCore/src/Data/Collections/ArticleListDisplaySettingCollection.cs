using System;

using MelraDex.Core.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Represents a collection of ArticleListDisplaySetting objects.
    ///</summary>
    [Serializable]
    public class ArticleListDisplaySettingCollection : Collection<ArticleListDisplaySetting>
    {
        /// <summary>
        /// Here Collection refers to the MelraDex.Core.Collections type, not the
        /// ObjectModel one.
        /// </summary>
        public ArticleListDisplaySettingCollection() { }
    }
}
