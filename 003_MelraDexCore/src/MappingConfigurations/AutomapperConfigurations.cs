/*
 * Builds one AutoMapper configuration that maps MelraDex Core data types onto the types of the
 * same name under Elastic.Core. The first call to InitializeAutoMapper creates the configuration,
 * and later calls return that same instance. Three collection-valued members are not left to
 * convention but filled through private helpers. Each helper builds its own one-map configuration
 * and copies the items one at a time into a new Elastic collection.
 */
using AutoMapper;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.MappingConfigurations
{
    public static class AutomapperConfigurations
    {
        /// <summary>
        /// Null until InitializeAutoMapper first runs; after that this static field keeps the same
        /// instance.
        /// </summary>
        private static MapperConfiguration config;
        /// <summary>
        /// Returns the configuration and not a mapper, so callers build their own mapper from it,
        /// for example with CreateMapper.
        /// </summary>
        public static MapperConfiguration InitializeAutoMapper()
        {
            // Only the first call runs this block, so maps cannot be added to the returned
            // configuration later.
            if (config == null)
            {
                config = new MapperConfiguration(conf =>
               {
                   // ArticleTypes is filled by the helper, and the other members of
                   // SiteSearchInformation map by matching names.
                   conf.CreateMap<Data.CompositeEntities.SiteSearchInformation, Elastic.Core.Data.CompositeEntities.SiteSearchInformation>()
                       .ForMember(m => m.ArticleTypes, op => op.MapFrom(src => ConvertCoretoElasticArticleTypeCollection(src.ArticleTypes)));

                   // On both category search types, SearchOptions and AspectContents go through
                   // the helpers, and all other members map by matching names.
                   conf.CreateMap<Data.CompositeEntities.CategorySearchInformation, Elastic.Core.Data.CompositeEntities.CategorySearchInformation>()
                       .ForMember(m => m.SearchOptions, op => op.MapFrom(src => ConvertCoretoElasticSearchOptionCollection(src.SearchOptions)))
                       .ForMember(m => m.AspectContents, op => op.MapFrom(src => ConvertCoretoElasticSearchAspectCollection(src.AspectContents)));

                   conf.CreateMap<Data.CompositeEntities.CategorySearchFeaturedProductInformation, Elastic.Core.Data.CompositeEntities.CategorySearchFeaturedProductInformation>()
                       .ForMember(m => m.SearchOptions, op => op.MapFrom(src => ConvertCoretoElasticSearchOptionCollection(src.SearchOptions)))
                       .ForMember(m => m.AspectContents, op => op.MapFrom(src => ConvertCoretoElasticSearchAspectCollection(src.AspectContents)));

                   // The remaining maps pair each Core type with the Elastic type of the same
                   // class name and rely only on matching member names.
                   conf.CreateMap<Data.CompositeEntities.AdminCategorySearchInformation, Elastic.Core.Data.CompositeEntities.AdminCategorySearchInformation>();
                   conf.CreateMap<Data.CompositeEntities.ProgressiveFilterInformation, Elastic.Core.Data.CompositeEntities.ProgressiveFilterInformation>();
                   conf.CreateMap<Web.UI.Articles.ArticleListQueryParameter, Elastic.Core.Data.Dao.ArticleListQueryParameter>();
                   conf.CreateMap<Web.UI.DisplayAttributes.EnumDisplayNameAttribute, Elastic.Core.Data.DisplayEntities.EnumDisplayNameAttribute>();
                   conf.CreateMap<Data.Collections.ArticleTypeCollection, Elastic.Core.Data.Collections.ArticleTypeCollection>();
                   conf.CreateMap<Data.Collections.CategorySearchAspectContentCollection, Elastic.Core.Data.Collections.CategorySearchAspectContentCollection>();
                   conf.CreateMap<Data.Collections.ContentRelevancyCollection, Elastic.Core.Data.Collections.ContentRelevancyCollection>();
                   conf.CreateMap<Data.Entities.EntityBase, Elastic.Core.Data.Entities.EntityBase>();
                   conf.CreateMap<Data.Entities.ArticleType, Elastic.Core.Data.Entities.ArticleType>();
                   conf.CreateMap<Data.Entities.Category, Elastic.Core.Data.Entities.Category>();
                   conf.CreateMap<Data.Entities.CategorySearchAspectContent, Elastic.Core.Data.Entities.CategorySearchAspectContent>();
                   conf.CreateMap<Data.Entities.CategoryType, Elastic.Core.Data.Entities.CategoryType>();
                   conf.CreateMap<Data.Entities.ContentType, Elastic.Core.Data.Entities.ContentType>();
                   conf.CreateMap<Data.Entities.GeoLocation, Elastic.Core.Data.Entities.GeoLocation>();
                   conf.CreateMap<Data.Entities.MatrixType, Elastic.Core.Data.Entities.MatrixType>();
                   conf.CreateMap<Data.Entities.NavigationLevel, Elastic.Core.Data.Entities.NavigationLevel>();
                   conf.CreateMap<Data.Entities.Rank, Elastic.Core.Data.Entities.Rank>();
                   conf.CreateMap<Data.Entities.ListType, Elastic.Core.Data.Entities.ListType>();
                   conf.CreateMap<Data.Entities.SearchOption, Elastic.Core.Data.Entities.SearchOption>();
                   conf.CreateMap<Data.Entities.Country, Elastic.Core.Data.Entities.Country>();
                   conf.CreateMap<Data.Entities.ContentRelevancy, Elastic.Core.Data.Entities.ContentRelevancy>();
               });

            }
            return config;
        }

        /// <summary>
        /// Builds a SearchOption-only configuration and mapper on each call, then maps every item
        /// in turn into a new Elastic collection. For example, three options give three mapped
        /// options in the same order. The collection must not be null, because foreach reads it
        /// directly.
        /// </summary>
        private static Elastic.Core.Data.Collections.SearchOptionCollection ConvertCoretoElasticSearchOptionCollection(SearchOptionCollection collection)
        {
            // This mapper knows only the SearchOption map, so items are mapped apart from the
            // shared configuration cached above.
            var _mapper = new Mapper(new MapperConfiguration(conf =>
            {
                conf.CreateMap<Data.Entities.SearchOption, Elastic.Core.Data.Entities.SearchOption>();
            }));
            Elastic.Core.Data.Collections.SearchOptionCollection returnCollection = new Elastic.Core.Data.Collections.SearchOptionCollection();
            foreach (var searchOption in collection)
            {
                returnCollection.Add(_mapper.Map<Elastic.Core.Data.Entities.SearchOption>(searchOption));

            }
            return returnCollection;
        }
        /// <summary>
        /// Same steps as the search option helper, applied to CategorySearchAspectContent items;
        /// both category search maps use it.
        /// </summary>
        private static Elastic.Core.Data.Collections.CategorySearchAspectContentCollection ConvertCoretoElasticSearchAspectCollection(CategorySearchAspectContentCollection collection)
        {
            var _mapper = new Mapper(new MapperConfiguration(conf =>
            {
                conf.CreateMap<Data.Entities.CategorySearchAspectContent, Elastic.Core.Data.Entities.CategorySearchAspectContent>();
            }));
            Elastic.Core.Data.Collections.CategorySearchAspectContentCollection returnCollection = new Elastic.Core.Data.Collections.CategorySearchAspectContentCollection();
            foreach (var aspect in collection)
            {
                returnCollection.Add(_mapper.Map<Elastic.Core.Data.Entities.CategorySearchAspectContent>(aspect));

            }
            return returnCollection;
        }
        /// <summary>
        /// Same steps again for ArticleType items; only the SiteSearchInformation map uses it.
        /// </summary>
        private static Elastic.Core.Data.Collections.ArticleTypeCollection ConvertCoretoElasticArticleTypeCollection(ArticleTypeCollection collection)
        {
            var _mapper = new Mapper(new MapperConfiguration(conf =>
            {
                conf.CreateMap<Data.Entities.ArticleType, Elastic.Core.Data.Entities.ArticleType>();
            }));
            Elastic.Core.Data.Collections.ArticleTypeCollection returnCollection = new Elastic.Core.Data.Collections.ArticleTypeCollection();
            foreach (var articleType in collection)
            {
                returnCollection.Add(_mapper.Map<Elastic.Core.Data.Entities.ArticleType>(articleType));
            }
            return returnCollection;
        }
    }
}
