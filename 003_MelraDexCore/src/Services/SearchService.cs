/*
 * Builds and queries a per-site search index made of content-text rows, one row per product,
 * product specification set, category and article. The save methods gather an entity's name,
 * linked vendors, tags and related text into one string. They pass that string through
 * PrepareSearchContentText, so ampersands and hyphens yield both a joined and a split form of the
 * words, and then store it. Incoming search text goes through the same preparation so both sides
 * match. SearchContent turns raw hits into a deduplicated result list, re-checking enabled flags,
 * category branches, vendors and location for each hit. Batch loops drive full and incremental
 * rebuilds; the remaining methods pass through to DAOs for status, relevancy, fixed URLs and bulk
 * lookups keyed by comma-separated id lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dto;
using MelraDex.Core.Helpers;
using System.Globalization;
using System.Dynamic;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Search indexing and querying service. Every method creates its DAOs and services on demand
    /// through DaoFactory and ServiceFactory and keeps no instance state, so calls do not depend on
    /// each other except through the stored rows.
    /// </summary>
    public class SearchService : ServiceBase, ISearchService
    {
        /// <summary>
        /// Words that PrepareSearchContentText puts in place of '&amp;' and '-'. They join the two
        /// sides of a symbol into one word, so a term such as "R&amp;D" can be indexed and searched
        /// as the single token "RAmpersandD" as well as "R" and "D".
        /// </summary>
        private static class ReplacementTokens
        {
            public const string Ampersand = "Ampersand";
            public const string Hyphen = "Hyphen";
        }

        #region Private Methods

        /// <summary>
        /// Writes or updates the Product content-text row for one product. A disabled product is
        /// skipped entirely, so any existing row keeps its old text and Enabled flag. The text is
        /// the name and catalog number, the name and keywords of each vendor where both the vendor
        /// link and the vendor are enabled, and the name of each enabled tag.
        /// </summary>
        private void SaveProductContentText(Data.Entities.Product product, ProductVendorInformationCollection productVendorInfos)
        {
            if (product.Enabled)
            {
                IContentTextDao contentTextDao = DaoFactory.CreateDao<IContentTextDao>();

                // Looks up the existing row by site, content type and id so that re-indexing
                // overwrites it instead of adding a second row. Only when none is found is a new
                // row built with its three key fields set.
                ContentText contentText = contentTextDao.GetContentTextByContentTypeIdAndContentId(product.SiteId,
                                                                                                   ContentType.
                                                                                                       Product,
                                                                                                   product.Id);
                if (contentText == null)
                {
                    contentText = new ContentText();
                    contentText.SiteId = product.SiteId;
                    contentText.ContentType = ContentType.Product;
                    contentText.ContentId = product.Id;
                }

                StringBuilder stringBuilder = new StringBuilder();
                // For a product "Scope" with catalog number "S100" the text starts as "Scope S100
                // "; vendor and tag parts are then appended, each with a leading space.
                stringBuilder.Append(product.Name + " " + product.CatalogNumber + " ");

                foreach (ProductVendorInformation productVendorsInfo in productVendorInfos)
                {
                    if (productVendorsInfo.ProductVendor.Enabled && productVendorsInfo.Vendor.Enabled)
                    {
                        // Vendor keywords are stored with '|' between them, and replacing the bar
                        // with a space splits them into separate words. Vendor "Acme" with
                        // keywords "laser|optic" appends " Acme laser optic".
                        stringBuilder.AppendFormat(" {0} {1}", productVendorsInfo.Vendor.Name, productVendorsInfo.Vendor.KeyWords.Replace("|", " "));
                    }
                }

                TagService tagService = ServiceFactory.CreateService<TagService>();

                TagCollection tags = tagService.GetTags(ContentType.Product, product.Id);
                foreach (Tag tag in tags)
                {
                    if (tag.Enabled)
                    {
                        stringBuilder.AppendFormat(" {0}", tag.TagName);
                    }
                }

                // The row flag does not copy product.Enabled, which is already true at this point.
                // ShouldProductContentTextEnabled reloads the product and also requires an enabled
                // link to an enabled category, so a product with no such link is indexed with a
                // disabled row.
                contentText.Enabled = ShouldProductContentTextEnabled(product.Id);
                // Rank is reset to 0 on every save.
                contentText.Rank = 0;

                // we need to check here for special characters and handle them accordingly   
                // currently handling only & , -
                contentText.SearchContentText = PrepareSearchContentText(stringBuilder.ToString());

                contentTextDao.Save(contentText);


            }
        }

        /// <summary>
        /// Writes or updates the ProductSpecifications row for one product. When the product has no
        /// specifications nothing is written and any existing row stays as it was. Unlike the
        /// product row, this row is always saved as enabled, whatever the product's own state.
        /// </summary>
        private void SaveProductSpecificationContentText(Data.Entities.Product product, SpecificationInformationCollection specificationInformationCollection)
        {
            if (specificationInformationCollection.Count > 0)
            {
                IContentTextDao contentTextDao = DaoFactory.CreateDao<IContentTextDao>();

                ContentText contentText = contentTextDao.GetContentTextByContentTypeIdAndContentId(product.SiteId,
                                                                                                   ContentType.
                                                                                                       ProductSpecifications,
                                                                                                   product.Id);
                if (contentText == null)
                {
                    contentText = new ContentText();
                    contentText.SiteId = product.SiteId;
                    contentText.ContentType = ContentType.ProductSpecifications;
                    contentText.ContentId = product.Id;
                }

                StringBuilder stringBuilder = new StringBuilder();

                // Only values whose specification type is search-enabled are added, each followed
                // by a space. If none qualify, the row is still saved, with empty text.
                foreach (SpecificationInformation specificationInformation in specificationInformationCollection)
                {
                    if (specificationInformation.SpecificationType.SearchEnabled)
                    {
                        stringBuilder.Append(specificationInformation.Specification.SpecificationValue + " ");
                    }
                }

                contentText.Enabled = true;
                contentText.Rank = 0;

                // we need to check here for special characters and handle them accordingly   
                // currently handling only & , -
                contentText.SearchContentText = PrepareSearchContentText(stringBuilder.ToString());

                contentTextDao.Save(contentText);
            }
        }

        /// <summary>
        /// Writes or updates the Category row for an enabled category; disabled categories are
        /// skipped and their existing rows are left unchanged. The text is the name, specification
        /// and short name, then the names of enabled nonpaying vendors of the category, then
        /// enabled tag names.
        /// </summary>
        private void SaveCategoryContentText(Data.Entities.Category category)
        {
            if (category.Enabled)
            {
                IContentTextDao contentTextDao = DaoFactory.CreateDao<IContentTextDao>();

                ContentText contentText =
                    contentTextDao.GetContentTextByContentTypeIdAndContentId(category.SiteId, ContentType.Category, category.Id);
                if (contentText == null)
                {
                    contentText = new ContentText();
                    contentText.SiteId = category.SiteId;
                    contentText.ContentType = ContentType.Category;
                    contentText.ContentId = category.Id;
                }

                StringBuilder stringBuilder = new StringBuilder();
                // With name "Lasers", specification "Fiber" and short name "Las" this gives
                // "Lasers Fiber Las"; an empty part still leaves its separating space.
                stringBuilder.AppendFormat("{0} {1} {2}", category.Name, category.Specification, category.ShortName);


                //add the nonpaying vendor's too in the search text
                ProductService productService = ServiceFactory.CreateService<ProductService>();
                // Nonpaying vendors are added so that a search on such a vendor's name finds the
                // category itself; disabled vendors are left out.
                VendorCollection nonpayingVendors = productService.GetAllNonpayingVendors(category.Id);
                foreach(var nonpayingVendor in nonpayingVendors)
                {
                    if (nonpayingVendor.Enabled)
                    {
                        stringBuilder.AppendFormat(" {0}",nonpayingVendor.Name);
                    }
                }


                TagService tagService = ServiceFactory.CreateService<TagService>();

                TagCollection tags = tagService.GetTags(ContentType.Category,category.Id);
                foreach (Tag tag in tags)
                {
                    if (tag.Enabled)
                    {
                        stringBuilder.AppendFormat(" {0}", tag.TagName);
                    }
                }

                // Inside the Enabled guard this is always true.
                contentText.Enabled = category.Enabled;
                contentText.Rank = 0;

                // we need to check here for special characters and handle them accordingly   
                // currently handling only & , -
                contentText.SearchContentText = PrepareSearchContentText(stringBuilder.ToString());

                contentTextDao.Save(contentText);
            }
        }

        /// <summary>
        /// Rewrites text in two regex passes, first for '&amp;' and then for '-', replacing each
        /// matched symbol with a joined word plus the separate parts. It is shared by indexing and
        /// querying so both produce the same tokens. A null argument makes Regex.Replace throw
        /// ArgumentNullException.
        /// </summary>
        internal static string PrepareSearchContentText(string contentText)
        {
            // Matches one or more word characters, '&', then exactly one word character. "R&D"
            // becomes "RAmpersandD R D". Because the third group takes a single character,
            // "Tom&Jerry" matches only "Tom&J", which becomes "TomAmpersandJ Tom J", and the
            // unmatched "erry" follows, giving "TomAmpersandJ Tom Jerry". An '&' with a space on
            // either side, as in "A & B", does not match and stays as it is.
            Regex regex = new Regex(@"(\w+)(&)(\w)");
            string searchText = regex.Replace(contentText, delegate(Match x)
            {
                // The replacement keeps the joined form first, then each side separated by spaces,
                // so a full-text match can hit either the compound or its parts.
                return x.Groups[1].Value + ReplacementTokens.Ampersand + x.Groups[3].Value + " " + x.Groups[1].Value + " " + x.Groups[3].Value;
            });

            // Every part around the '-' is optional, so each hyphen matches. "X-ray" becomes
            // "XHyphenray X ray". A hyphen with spaces on both sides matches with both groups
            // empty and becomes "Hyphen" followed by two spaces. This pass runs on the output of
            // the ampersand pass.
            regex = new Regex(@"([\w]*[\xa9]*[\x2122]*[\xAE]*[\w]*)(-)([\w]*[\xa9]*[\x2122]*[\xAE]*[\w]*)");
            searchText = regex.Replace(searchText, delegate(Match x)
            {
                return x.Groups[1].Value + ReplacementTokens.Hyphen + x.Groups[3].Value + " " + x.Groups[1].Value + " " + x.Groups[3].Value;
            });

            return searchText;
        }

        #endregion

        #region ISearchService Members

        /// <summary>
        /// Runs a full-text search for one target content type and returns filtered results. The
        /// raw hits come back in DAO order. Each hit is mapped to zero or more results by its own
        /// content type and the target, and entries with the same content type and id are added
        /// only once.
        /// </summary>
        public FilteredSearchResultCollection SearchContent(int siteId, string searchFor, ContentType targetContentType,
                                                            int numberOfResultsToRetrieve, GeoLocation location)
        {
            // The query is prepared exactly as the stored text was, so a query of "R&D" looks for
            // "RAmpersandD R D".
            searchFor = PrepareSearchContentText(searchFor);

            IContentSearchDao contentSearchDao = DaoFactory.CreateDao<IContentSearchDao>();

            // The limit applies to raw hits before filtering and deduplication, so fewer results
            // than numberOfResultsToRetrieve can be returned.
            ContentSearchResultCollection contentSearchResults =
                contentSearchDao.SearchContent(siteId, searchFor, numberOfResultsToRetrieve, targetContentType);

            FilteredSearchResultCollection filteredSearchResults = new FilteredSearchResultCollection();

            foreach (ContentSearchResult searchResult in contentSearchResults)
            {
                // Routing is by the type of the indexed row. Category rows give categories,
                // product and specification rows give either the product or its categories
                // depending on the target, and article rows give articles.
                switch (searchResult.ContentType)
                {
                    case ContentType.Category:
                        {
                            // A category hit is kept only when categories are the target; with a
                            // product or article target it is dropped.
                            if (searchResult.ContentType == targetContentType)
                            {
                                AddCategoryToSearchResult(filteredSearchResults, searchResult);
                            }
                            break;
                        }
                    case ContentType.Product:
                        {
                            // A product hit with a Category target yields the product's qualifying
                            // categories; with a Product target it yields the product itself; any
                            // other target drops it.
                            if (targetContentType == ContentType.Category)
                            {
                                AddCategoriesOfProductToSearchResult(filteredSearchResults, searchResult);
                            }
                            else if (targetContentType == ContentType.Product)
                            {
                                AddProductToSearchResult(filteredSearchResults, searchResult, location);
                            }
                            break;
                        }
                    // Specification rows use the product id as their content id, so they route
                    // exactly like product rows. When a product matches on both rows,
                    // deduplication keeps only the first entry.
                    case ContentType.ProductSpecifications:
                        {
                            if (targetContentType == ContentType.Category)
                            {
                                AddCategoriesOfProductToSearchResult(filteredSearchResults, searchResult);
                            }
                            else if (targetContentType == ContentType.Product)
                            {
                                AddProductToSearchResult(filteredSearchResults, searchResult, location);
                            }
                            break;
                        }
                    // Article hits count only for an Article target.
                    case ContentType.Article:
                        {
                            if (targetContentType == ContentType.Article)
                            {
                                AddArticleToSearchResult(filteredSearchResults, searchResult, location);
                            }
                            break;
                        }
                    // Hits of any other content type produce no result.
                    default:
                        {
                            break;
                        }
                }
            }

            return filteredSearchResults;
        }

        /// <summary>
        /// Searches articles directly in the DAO after preparing the text the same way as indexed
        /// content. The site and article type ids are passed through unchanged as strings.
        /// </summary>
        public ArticleCollection SearchArticleContent(string siteIds, string searchText, int databaseResults, GeoLocation location, string articleTypeIds)
        {
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

            searchText = PrepareSearchContentText(searchText);

            return articleDao.SearchArticleContent(siteIds, searchText, databaseResults, location, articleTypeIds);

        }

        /// <summary>
        /// Adds a category hit when the category exists, is enabled and has at least one enabled
        /// branch from a parent. A category with no parent categories never becomes valid, so it is
        /// never added. The hidden flag is not checked here, unlike in
        /// AddCategoriesOfProductToSearchResult.
        /// </summary>
        private void AddCategoryToSearchResult(FilteredSearchResultCollection resultCollection,
                                               ContentSearchResult searchResult)
        {
            bool isValidCategory = false;
            bool newWindow = false;
            UrlService urlService = ServiceFactory.CreateService<UrlService>();
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            Data.Entities.Category category = categoryDao.GetById(searchResult.ContentId);
            CategoryCollection parentCategories = categoryDao.GetParentCategories(searchResult.ContentId);
            ICategoryBranchDao categoryBranchDao = DaoFactory.CreateDao<ICategoryBranchDao>();

            // The scan stops at the first parent whose branch exists and is enabled; a null branch
            // is treated like a disabled one.
            foreach (var parentCategory in parentCategories)
            {
                var categoryBranch = categoryBranchDao.GetCategoryBranch(parentCategory.Id, searchResult.ContentId);
                if (categoryBranch != null)
                {
                    if(categoryBranch.Enabled)
                    {
                        isValidCategory = true;
                        break;
                    }
                }
            }

            // The null check on the category comes after the parent lookup, which runs with the
            // hit's id either way.
            if (category != null && category.Enabled && isValidCategory)
            {
                string redirectUrl = string.Empty;
                // A category linked to a URL record carries that URL and its new-window flag;
                // without one, the result has an empty URL and opens in the same window.
                if (category.UrlId.HasValue)
                {
                    Url url = urlService.GetUrlByUrlId(category.UrlId.Value);
                    if (url != null)
                    {
                        {
                            redirectUrl = url.UrlText;
                            newWindow = url.NewWindow;
                        }
                    }
                }
                // The hit's content type is passed both as the result type and as the module type,
                // and both are Category on this path.
                AddToSearchResults(resultCollection, searchResult.ContentId, searchResult.ContentType, category.Name,
                                   searchResult.ContentType, redirectUrl, newWindow);
            }
        }

        /// <summary>
        /// For a product or specification hit, adds each category the product belongs to that
        /// passes four checks: an enabled product-category link, an enabled category, at least one
        /// enabled branch from a parent, and a category that is not hidden.
        /// </summary>
        private static void AddCategoriesOfProductToSearchResult(FilteredSearchResultCollection resultCollection,
                                                                 ContentSearchResult searchResult)
        {
            bool isValidProductInCategory = false;
            string redirectUrl = string.Empty;
            bool newWindow = false;
            CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
            UrlService urlService = ServiceFactory.CreateService<UrlService>();
            ProductCategoryInformationCollection productCategoryInformationCollection =
                categoryService.GetProductCategoryInformationByProductId(searchResult.ContentId);

            foreach (ProductCategoryInformation productCategoryInformation in productCategoryInformationCollection)
            {
                // The flags and URL are reset for each category, so validity or a URL found for
                // one category cannot carry over to the next.
                isValidProductInCategory = false;
                redirectUrl = string.Empty;
                newWindow = false;
                CategoryCollection parentCategories = categoryService.GetParentCategories(productCategoryInformation.Category.Id);

                foreach (var parentCategory in parentCategories)
                {
                    // Same branch rule as for direct category hits: the first enabled branch from
                    // any parent is enough.
                    var categoryBranch = categoryService.GetCategoryBranch(parentCategory.Id, productCategoryInformation.Category.Id);
                    if (categoryBranch != null)
                    {
                        if (categoryBranch.Enabled)
                        {
                            isValidProductInCategory = true;
                            break;
                        }
                    }
                }

                if (productCategoryInformation.ProductCategory.Enabled &&
                    productCategoryInformation.Category.Enabled && isValidProductInCategory && !productCategoryInformation.Category.Hidden)
                {
                    if (productCategoryInformation.Category.UrlId.HasValue)
                    {
                        // A URL record that is missing leaves redirectUrl empty and newWindow
                        // false for this category.
                        Url url = urlService.GetUrlByUrlId(productCategoryInformation.Category.UrlId.Value);
                        if (url != null)
                        {
                            {
                                redirectUrl = url.UrlText;
                                newWindow = url.NewWindow;
                            }
                        }
                    }

                    // The result is keyed by the category id while ModuleContentType keeps the
                    // hit's type. When two matching products share a category, only the first one
                    // adds it, and its ModuleContentType is the one kept.
                    AddToSearchResults(resultCollection, productCategoryInformation.Category.Id,
                                       ContentType.Category,
                                       productCategoryInformation.Category.Name, searchResult.ContentType,
                                       redirectUrl, newWindow);
                }
            }
        }

        /// <summary>
        /// Adds a product hit when the product exists, is enabled, has a category reachable through
        /// an enabled branch, has an enabled manufacturer vendor, and passes the location check.
        /// </summary>
        private void AddProductToSearchResult(FilteredSearchResultCollection resultCollection,
                                              ContentSearchResult searchResult, GeoLocation location)
        {
            CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            Data.Entities.Product product = productService.GetProduct(searchResult.ContentId);
            ProductCategoryInformationCollection productCategoryInformationCollection =
                categoryService.GetProductCategoryInformationByProductId(searchResult.ContentId);
            ProductVendorInformationCollection productVendorInformationCollection = productService.GetProductVendorInformationByProductId(searchResult.ContentId);
            // Here validity is one flag for all categories, and the product-category link and the
            // category's own enabled flag are not consulted. Any category with an enabled branch
            // from some parent is enough, and later categories are still queried after one
            // qualifies.
            bool isValidProductInCategory = false;
            bool isValidVendorInProduct;

            foreach (var productCategoryInformation in productCategoryInformationCollection)
            {
                CategoryCollection parentCategories = categoryService.GetParentCategories(productCategoryInformation.Category.Id);

                foreach (var parentCategory in parentCategories)
                {
                    var categoryBranch = categoryService.GetCategoryBranch(parentCategory.Id, productCategoryInformation.Category.Id);
                    if (categoryBranch != null)
                    {
                        if (categoryBranch.Enabled)
                        {
                            isValidProductInCategory = true;
                            break;
                        }
                    }
                }
            }

            isValidVendorInProduct = false;

            // True when at least one vendor link is enabled, marks the vendor as manufacturer and
            // points to an enabled vendor. Non-manufacturer vendors never qualify a product on
            // their own.
            if (productVendorInformationCollection.FirstOrDefault(x => x.ProductVendor.Enabled && x.ProductVendor.IsManufacturer && x.Vendor.Enabled) != null)
            {
                isValidVendorInProduct = true;
            }

            // With short-circuit evaluation the null check comes first, and IsLocalizedProduct
            // runs only when every cheaper check has passed.
            if (product != null && isValidProductInCategory && isValidVendorInProduct && product.Enabled && productService.IsLocalizedProduct(product, location))
            {
                // Product results carry no external URL and never open in a new window.
                AddToSearchResults(resultCollection, product.Id, ContentType.Product, product.Name,
                                   searchResult.ContentType, string.Empty, false);
            }
        }

        /// <summary>
        /// Builds one result row and appends it unless a row with the same content type and id is
        /// already present, so the first add for an entity wins and later adds for it are dropped.
        /// </summary>
        private static void AddToSearchResults(FilteredSearchResultCollection resultCollection, int contentId,
                                               ContentType contentType, string entityName,
                                               ContentType moduleContentType, string externalUrl, bool newWindow)
        {
            FilteredSearchResult filteredSearchResult = new FilteredSearchResult();
            filteredSearchResult.ContentId = contentId;
            filteredSearchResult.ContentType = contentType;
            filteredSearchResult.EntityName = entityName;
            filteredSearchResult.ModuleContentType = moduleContentType;
            filteredSearchResult.ExternalUrl = externalUrl;
            filteredSearchResult.NewWindow = newWindow;

            if (!IsAlreadyAddedToResults(resultCollection, filteredSearchResult))
            {
                resultCollection.Add(filteredSearchResult);
            }
        }

        /// <summary>
        /// Adds an article hit when the article exists, is enabled and is localized for the given
        /// location. Only external articles can carry a redirect URL.
        /// </summary>
        private void AddArticleToSearchResult(FilteredSearchResultCollection resultCollection,
                                              ContentSearchResult searchResult, GeoLocation location)
        {
            ArticleService articleService = ServiceFactory.CreateService<ArticleService>();
            Data.Entities.Article article = articleService.GetArticle(searchResult.ContentId);

            if (article != null && article.Enabled && articleService.IsLocalizedArticle(article, location))
            {
                bool openInNewWindow = false;
                string redirectUrl = string.Empty;
                // A URL is set only when the article is external, has an external URL id and that
                // URL record is found. In that case the new-window flag comes from the article,
                // not from the URL record; otherwise it stays false.
                if (article.IsExternal)
                {
                    if (article.ExternalUrlId.HasValue)
                    {
                        UrlService urlService = ServiceFactory.CreateService<UrlService>();
                        Url url = urlService.GetUrlByUrlId(article.ExternalUrlId.Value);
                        if (url != null)
                        {
                            redirectUrl = url.UrlText;
                            openInNewWindow = article.OpenInNewWindow;
                        }
                    }
                }
                AddToSearchResults(resultCollection, article.Id, ContentType.Article, article.Title,
                                   searchResult.ContentType, redirectUrl, openInNewWindow);
            }
        }

        /// <summary>
        /// Matches on content type and id only; name, URL and module type are ignored. Each call
        /// scans the whole list, so adding n results costs about n*n/2 comparisons, which is cheap
        /// for result lists bounded by the requested limit.
        /// </summary>
        private static bool IsAlreadyAddedToResults(FilteredSearchResultCollection resultCollection,
                                                    FilteredSearchResult result)
        {
            foreach (FilteredSearchResult r in resultCollection)
            {
                if (r.ContentType == result.ContentType && r.ContentId == result.ContentId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Re-indexes products that the DAO reports as modified, one batch at a time. No offset is
        /// passed, so each call asks for the current first batch. The loop ends only when a fetch
        /// comes back empty, so the products processed in one pass have to drop out of the next
        /// fetch or they are fetched again.
        /// </summary>
        public void UpdateModifiedProductContentText(int siteId, int batchSize)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();

            ProductCollection products = productService.GetModifiedProducts(siteId, batchSize);
            while (products.Count > 0)
            {
                // For each non-generic product this saves its text and then calls
                // SaveProductAfterIndexingSearchData.
                UpdateProductContentText(products);

                products = productService.GetModifiedProducts(siteId, batchSize);
            }
        }

        /// <summary>
        /// Rebuilds the product rows for every product in the site, page by page, until a page
        /// comes back empty.
        /// </summary>
        public void RecreateProductContentText(int siteId, int batchSize)
        {
            int initialIndex = 1;
            int pageSize = batchSize;
            ProductService productService = ServiceFactory.CreateService<ProductService>();

            ProductCollection products = productService.GetProducts(siteId, initialIndex, pageSize);
            while (products.Count > 0)
            {
                UpdateProductContentText(products);

                // The two arguments move forward as a start and end position: with batchSize 100
                // the calls request 1 to 100, then 101 to 200, then 201 to 300.
                initialIndex = pageSize + 1;
                pageSize = pageSize + batchSize;
                products = productService.GetProducts(siteId, initialIndex, pageSize);
            }
        }

        /// <summary>
        /// Indexes a batch of products, skipping generic ones entirely, so they get no row and no
        /// post-index save. For the rest, vendor information is loaded for each product and handed
        /// to SaveProductContentText.
        /// </summary>
        private void UpdateProductContentText(ProductCollection products)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();

            foreach (Data.Entities.Product product in products)
            {
                if (product.ProductType != ProductType.Generic)
                {
                    ProductVendorInformationCollection productVendorInformationCollection =
                        productService.GetProductVendorInformationByProductId(product.Id);

                    SaveProductContentText(product, productVendorInformationCollection);

                    // Runs after the content row is saved, so each product is passed on only once
                    // its index text has been written.
                    productService.SaveProductAfterIndexingSearchData(product);
                }
            }
        }

        /// <summary>
        /// Re-indexes the specification rows of modified products batch by batch until a fetch
        /// returns nothing. UpdateProductSpecificationContentText makes no product save, so how the
        /// fetched set shrinks depends on GetModifiedProductSpecifications.
        /// </summary>
        public void UpdateModifiedProductSpecificationContentText(int siteId, int batchSize)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();

            ProductCollection products = productService.GetModifiedProductSpecifications(siteId, batchSize);
            while (products.Count > 0)
            {
                UpdateProductSpecificationContentText(products);

                products = productService.GetModifiedProductSpecifications(siteId, batchSize);
            }
        }

        /// <summary>
        /// Rebuilds specification rows for every product, using the same start and end paging as
        /// RecreateProductContentText.
        /// </summary>
        public void RecreateProductSpecificationContentText(int siteId, int batchSize)
        {
            int initialIndex = 1;
            int pageSize = batchSize;
            ProductService productService = ServiceFactory.CreateService<ProductService>();

            ProductCollection products = productService.GetProducts(siteId, initialIndex, pageSize);
            while (products.Count > 0)
            {
                UpdateProductSpecificationContentText(products);

                initialIndex = pageSize + 1;
                pageSize = pageSize + batchSize;
                products = productService.GetProducts(siteId, initialIndex, pageSize);
            }
        }

        /// <summary>
        /// Loads the specifications of each non-generic product under the Product content type and
        /// saves them; generic products are skipped.
        /// </summary>
        private void UpdateProductSpecificationContentText(ProductCollection products)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();

            foreach (Data.Entities.Product product in products)
            {
                if (product.ProductType != ProductType.Generic)
                {
                    SpecificationInformationCollection specificationInformationCollection =
                        productService.GetSpecificationInformation(ContentType.Product, product.Id);

                    SaveProductSpecificationContentText(product, specificationInformationCollection);
                }
            }
        }

        /// <summary>
        /// Re-indexes categories reported as modified, repeating until the DAO returns an empty
        /// batch.
        /// </summary>
        public void UpdateModifiedCategoryContentText(int siteId, int batchSize)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();

            CategoryCollection categories = categoryDao.GetModifiedCategories(siteId, batchSize);
            while (categories.Count > 0)
            {
                UpdateCategoryContentText(categories);

                categories = categoryDao.GetModifiedCategories(siteId, batchSize);
            }
        }

        /// <summary>
        /// Rebuilds category rows for leaf categories only, paging as 1 to batchSize, then
        /// batchSize+1 to 2*batchSize, and so on.
        /// </summary>
        public void RecreateCategoryContentText(int siteId, int batchSize)
        {
            int initialIndex = 1;
            int pageSize = batchSize;
            CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();

            CategoryCollection categories = categoryService.GetLeafCategories(siteId, initialIndex, pageSize);
            while (categories.Count > 0)
            {
                UpdateCategoryContentText(categories);

                initialIndex = pageSize + 1;
                pageSize = pageSize + batchSize;
                categories = categoryService.GetLeafCategories(siteId, initialIndex, pageSize);
            }
        }

        /// <summary>
        /// Saves each category's row. Unlike the product and article batches, no follow-up save is
        /// made per category.
        /// </summary>
        private void UpdateCategoryContentText(CategoryCollection categories)
        {
            foreach (Data.Entities.Category category in categories)
            {
                SaveCategoryContentText(category);
            }
        }

        /// <summary>
        /// Passes through to the DAO, which removes category rows for the site; the selection of
        /// rows is made there.
        /// </summary>
        public void DeleteContentTextForNonExistingCategoryList(int siteId)
        {
            IContentTextDao contentTextDao = DaoFactory.CreateDao<IContentTextDao>();

            contentTextDao.DeleteContentTextForNonExistingCategoryList(siteId);
        }

        /// <summary>
        /// Passes through to the DAO for product rows of the site, with the selection made by the
        /// DAO.
        /// </summary>
        public void DeleteContentTextForNonExistingProductList(int siteId)
        {
            IContentTextDao contentTextDao = DaoFactory.CreateDao<IContentTextDao>();

            contentTextDao.DeleteContentTextForNonExistingProductList(siteId);
        }

        /// <summary>
        /// Passes through to the DAO for every content-text row of the site.
        /// </summary>
        public void DeleteContentTextList(int siteId)
        {
            IContentTextDao contentTextDao = DaoFactory.CreateDao<IContentTextDao>();

            contentTextDao.DeleteContentTextList(siteId);
        }

        /// <summary>
        /// Re-indexes categories whose vendor links changed, batch by batch, until the DAO returns
        /// none; the category text includes nonpaying vendor names.
        /// </summary>
        public void UpdateModifiedCategoryVendorToCategoryContentText(int siteId, int batchSize)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();

            CategoryCollection categories = categoryDao.GetCategoryListByModifiedCategoryVendors(siteId, batchSize);
            while (categories.Count > 0)
            {
                UpdateCategoryContentText(categories);

                categories = categoryDao.GetCategoryListByModifiedCategoryVendors(siteId, batchSize);
            }
        }

        /// <summary>
        /// Re-indexes products whose vendor links changed, until the DAO returns an empty batch.
        /// Each product goes through UpdateProductContentText, which also skips generic products.
        /// </summary>
        public void UpdateModifiedProductVendorToProductContentText(int siteId, int batchSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            ProductCollection products = productDao.GetProductListByModifiedProductVendors(siteId, batchSize);
            while (products.Count > 0)
            {
                UpdateProductContentText(products);

                products = productDao.GetProductListByModifiedProductVendors(siteId, batchSize);
            }
        }

        /// <summary>
        /// Re-indexes categories whose tags changed, looping until the DAO returns an empty batch.
        /// </summary>
        public void UpdateModifiedTagToCategoryContentText(int siteId, int batchSize)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();

            CategoryCollection categories = categoryDao.GetCategoryListByModifiedTags(siteId, batchSize);
            while (categories.Count > 0)
            {
                UpdateCategoryContentText(categories);

                categories = categoryDao.GetCategoryListByModifiedTags(siteId, batchSize);
            }
        }

        /// <summary>
        /// Re-indexes products whose tags changed, looping until the DAO returns an empty batch.
        /// </summary>
        public void UpdateModifiedTagToProductContentText(int siteId, int batchSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            ProductCollection products = productDao.GetProductListByModifiedTags(siteId, batchSize);
            while (products.Count > 0)
            {
                UpdateProductContentText(products);

                products = productDao.GetProductListByModifiedTags(siteId, batchSize);
            }
        }

        /// <summary>
        /// Re-indexes modified articles batch by batch with the third DAO argument fixed at false,
        /// ending only when a fetch returns none.
        /// </summary>
        public void UpdateModifiedArticleContentText(int siteId, int batchSize)
        {
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

            ArticleCollection articles = articleDao.GetModifiedArticles(siteId, batchSize, false);
            while (articles.Count > 0)
            {
                UpdateArticleContentText(articles);

                articles = articleDao.GetModifiedArticles(siteId, batchSize, false);
            }
        }

        /// <summary>
        /// Saves each article's row and then calls SaveArticleAfterIndexingSearchData. There is no
        /// type or enabled filter here, so disabled articles are indexed too, with a disabled row.
        /// </summary>
        private void UpdateArticleContentText(ArticleCollection articles)
        {
            ArticleService articleService = ServiceFactory.CreateService<ArticleService>();
            foreach (Data.Entities.Article article in articles)
            {
                SaveArticleContentText(article);

                articleService.SaveArticleAfterIndexingSearchData(article);
            }
        }

        /// <summary>
        /// Writes or updates an article's row. Unlike products and categories there is no enabled
        /// guard: the row's flag copies article.Enabled. The text is the title and summary, section
        /// titles, custom property values, the name and keywords of each linked vendor, and the
        /// name of each linked product.
        /// </summary>
        private void SaveArticleContentText(Data.Entities.Article article)
        {
            IContentTextDao contentTextDao = DaoFactory.CreateDao<IContentTextDao>();

            ContentText contentText = contentTextDao.GetContentTextByContentTypeIdAndContentId(article.SiteId,
                                                                                               ContentType.Article,
                                                                                               article.Id);
            if (contentText == null)
            {
                contentText = new ContentText();
                contentText.SiteId = article.SiteId;
                contentText.ContentType = ContentType.Article;
                contentText.ContentId = article.Id;
            }

            StringBuilder stringBuilder = new StringBuilder();
            // With title "Setup" and summary "Basics" this starts as "Setup Basics"; each
            // following part adds a leading space.
            stringBuilder.AppendFormat("{0} {1}", article.Title, article.Summary);

            ArticleService articleService = ServiceFactory.CreateService<ArticleService>();


            ArticleSectionCollection articleSections = articleService.GetArticleSections(article.Id);
            foreach (ArticleSection articleSection in articleSections)
            {
                stringBuilder.AppendFormat(" {0}", articleSection.SectionTitle);
            }

            ArticleCustomPropertyCollection articleCustomProperty = articleService.GetArticleCustomProperties(article.Id);
            foreach (ArticleCustomProperty proprty in articleCustomProperty)
            {
                stringBuilder.AppendFormat(" {0}", proprty.CustomPropertyValue);
            }

            ContentService contentToContentService = ServiceFactory.CreateService<ContentService>();
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            // The id is formatted with the invariant culture for the link lookup.
            // AssociatedContentId of each link is the vendor id, and links to vendors that are not
            // found are skipped; the vendor's enabled flag is not checked.
            ContentToContentCollection vendorLinks = contentToContentService.GetContentToContentCollection(ContentType.Vendor, ContentType.Article, article.Id.ToString(CultureInfo.InvariantCulture));
            foreach (var vendorLink in vendorLinks)
            {
                Data.Entities.Vendor vendor = productService.GetVendor(vendorLink.AssociatedContentId);
                if (vendor != null)
                {
                    // Keywords are appended as stored, without the '|' to space replacement used
                    // in SaveProductContentText.
                    stringBuilder.AppendFormat(" {0} {1}", vendor.Name, vendor.KeyWords);
                }
            }

            
            // Product links are read the same way; linked products that are not found add nothing,
            // and enabled flags are not checked.
            ContentToContentCollection productLinks = contentToContentService.GetContentToContentCollection(ContentType.Product, ContentType.Article, article.Id.ToString(CultureInfo.InvariantCulture));

            foreach (var productLink in productLinks)
            {
                Data.Entities.Product product = productService.GetProduct(productLink.AssociatedContentId);
                if (product != null)
                {
                    stringBuilder.AppendFormat(" {0}", product.Name);
                }
            }

            contentText.Enabled = article.Enabled;
            contentText.Rank = 0;

            // we need to check here for special characters and handle them accordingly   
            // currently handling only & , -
            contentText.SearchContentText = PrepareSearchContentText(stringBuilder.ToString());

            contentTextDao.Save(contentText);
        }

        /// <summary>
        /// Re-indexes whole articles whose sections changed, since section titles are part of the
        /// article text; it loops until the DAO returns an empty batch.
        /// </summary>
        public void UpdateModifiedArticleSectionContentText(int siteId, int batchSize)
        {
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

            ArticleCollection articles = articleDao.GetArticlesWithModifiedSections(siteId, batchSize, false);
            while (articles.Count > 0)
            {
                UpdateArticleContentText(articles);

                articles = articleDao.GetArticlesWithModifiedSections(siteId, batchSize, false);
            }
        }

        /// <summary>
        /// Rebuilds rows for all articles. Paging differs from the product and category rebuilds:
        /// batchSize stays fixed as the count and the start moves by it, so batch 100 reads from 1,
        /// then 101, then 201, until an empty page.
        /// </summary>
        public void RecreateArticleContentText(int siteId, int batchSize)
        {
            int initialIndex = 1;
            ArticleService articleService = ServiceFactory.CreateService<ArticleService>();

            ArticleCollection articles = articleService.GetArticles(siteId, batchSize, initialIndex, false, false);
            while (articles.Count > 0)
            {
                UpdateArticleContentText(articles);

                initialIndex += batchSize;
                articles = articleService.GetArticles(siteId, batchSize, initialIndex, false, false);
            }
        }

        /// <summary>
        /// Passes through to the DAO for article rows of the site; the DAO decides which rows count
        /// as non-existing.
        /// </summary>
        public void DeleteContentTextForNonExistingArticleList(int siteId)
        {
            IContentTextDao contentTextDao = DaoFactory.CreateDao<IContentTextDao>();

            contentTextDao.DeleteContentTextForNonExistingArticleList(siteId);
        }

        /// <summary>
        /// Passes through to the DAO for rows of generic products, which the batch updaters never
        /// write but which may exist from earlier.
        /// </summary>
        public void DeleteContentTextForGenericProductList(int siteId)
        {
            IContentTextDao contentTextDao = DaoFactory.CreateDao<IContentTextDao>();

            contentTextDao.DeleteContentTextForGenericProductList(siteId);
        }


        /// <summary>
        /// Decides the Enabled flag of a product's row. It is true only when the product exists, is
        /// enabled and has at least one enabled product-category link to a category that exists and
        /// is enabled. The loop has no early exit, so every linked category is loaded even after a
        /// match; a product with no links gives false.
        /// </summary>
        public bool ShouldProductContentTextEnabled(int productId)
        {
            bool isEnabled = false;

            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            IProductCategoryDao productCategoryDao = DaoFactory.CreateDao<IProductCategoryDao>();
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();

            Data.Entities.Product product = productDao.GetById(productId);

            if (product != null && product.Enabled)
            {
                ProductCategoryCollection productCategories = productCategoryDao.GetProductCategoriesForProduct(productId);
                foreach (ProductCategory productCategory in productCategories)
                {
                    if (productCategory.Enabled)
                    {
                        Data.Entities.Category category = categoryDao.GetById(productCategory.CategoryId);

                        if (category != null && category.Enabled)
                        {
                            isEnabled = true;
                        }
                    }
                }
            }

            return isEnabled;
        }
        #endregion

        #region Content Relevancy Methods

        /// <summary>
        /// Pages relevancy entries of one content type for a site; paging is handled by the DAO.
        /// </summary>
        public ContentRelevancyCollection GetContentRelevancy(int siteId, ContentType contentType, int pageSize,
                                                              int pageIndex)
        {
            IContentRelevancyDao contentRelevancyDao = DaoFactory.CreateDao<IContentRelevancyDao>();
            return contentRelevancyDao.GetContentRelevancy(siteId, contentType, pageSize, pageIndex);
        }

        /// <summary>
        /// Same paging across all content types of the site.
        /// </summary>
        public ContentRelevancyCollection GetContentRelevancy(int siteId, int pageSize, int pageIndex)
        {
            IContentRelevancyDao contentRelevancyDao = DaoFactory.CreateDao<IContentRelevancyDao>();
            return contentRelevancyDao.GetContentRelevancy(siteId, pageSize, pageIndex);
        }

        /// <summary>
        /// Removes every relevancy entry for the site.
        /// </summary>
        public void DeleteContentRelevancyBySiteId(int siteId)
        {
            IContentRelevancyDao contentRelevancyDao = DaoFactory.CreateDao<IContentRelevancyDao>();
            contentRelevancyDao.DeleteContentRelevancyBySiteId(siteId);
        }

        /// <summary>
        /// Removes relevancy entries of one content type for the site.
        /// </summary>
        public void DeleteContentRelevancyBySiteIdContentTypeId(int siteId, ContentType contentType)
        {
            IContentRelevancyDao contentRelevancyDao = DaoFactory.CreateDao<IContentRelevancyDao>();
            contentRelevancyDao.DeleteContentRelevancyBySiteIdContentTypeId(siteId, contentType);
        }

        #endregion

        /// <summary>
        /// Persists a search content status record through its DAO; insert or update is decided by
        /// the DAO.
        /// </summary>
        public void SaveSearchContentStatus(SearchContentStatus searchContentStatus)
        {
            ISearchContentStatusDao searchContentDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            searchContentDao.Save(searchContentStatus);
        }

        /// <summary>
        /// Persists a search performance record through its DAO.
        /// </summary>
        public void SaveSearchPerformance(SearchPerformance searchPerformance)
        {
            ISearchPerformanceDao searchPerformanceDao = DaoFactory.CreateDao<ISearchPerformanceDao>();
            searchPerformanceDao.Save(searchPerformance);
        }

        /// <summary>
        /// Looks up the status record for one piece of content by site, type and id.
        /// </summary>
        public SearchContentStatus GetSearchContentStatus(int siteId, ContentType contentType, int contentId)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            return searchContentStatusDao.GetSearchContentStatus(siteId, contentType, contentId);
        }

        public SearchContentStatus GetSearchContentStatus(int id)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            return searchContentStatusDao.GetById(id);
        }

        /// <summary>
        /// Deletes the status record for one piece of content.
        /// </summary>
        public void DeleteSearchContentStatus(int siteId, ContentType contentType, int contentId)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            searchContentStatusDao.DeleteSearchContentStatus(siteId, contentType, contentId);
        }

        /// <summary>
        /// Deletes all status records of a site in one DAO call;
        /// DeleteSearchContentStatusesBatchWise does the same per content type in batches.
        /// </summary>
        public void DeleteSearchContentStatuses(int siteId)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            searchContentStatusDao.DeleteSearchContentStatuses(siteId);
        }

        public void DeleteById(int id)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            searchContentStatusDao.DeleteById(id);
        }

        /// <summary>
        /// These four getters pass the site and batch size straight to the DAO. Only the product
        /// variant also takes the last successful run date.
        /// </summary>
        public SearchContentStatusCollection GetDeletedOrDisabledArticleSearchContents(int siteId, int batchSize)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            return searchContentStatusDao.GetDeletedOrDisabledArticleSearchContents(siteId, batchSize);
        }

        public SearchContentStatusCollection GetDeletedOrDisabledVendorSearchContents(int siteId, int batchSize)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            return searchContentStatusDao.GetDeletedOrDisabledVendorSearchContents(siteId, batchSize);
        }

        public SearchContentStatusCollection GetDeletedOrDisabledProductSearchContents(int siteId, int batchSize, DateTime lastSuccessfulRunDate)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            return searchContentStatusDao.GetDeletedOrDisabledProductSearchContents(siteId, batchSize, lastSuccessfulRunDate);
        }

        public SearchContentStatusCollection GetDeletedOrDisabledForumThreadSearchContents(int siteId, int batchSize)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            return searchContentStatusDao.GetDeletedOrDisabledForumThreadSearchContents(siteId, batchSize);
        }

        /// <summary>
        /// Relevancy lookups, deletes and saves by id pass straight through to the DAO.
        /// </summary>
        public ContentRelevancy GetContentRelevancyById(int id)
        {
            IContentRelevancyDao contentRelevancyDao = DaoFactory.CreateDao<IContentRelevancyDao>();
            return contentRelevancyDao.GetById(id);
        }

        public void DeleteContentRelevancyById(int id)
        {
            IContentRelevancyDao contentRelevancyDao = DaoFactory.CreateDao<IContentRelevancyDao>();
            contentRelevancyDao.DeleteById(id);
        }

        public ContentRelevancyCollection GetContentRelevancy(int siteId, ContentType contentType)
        {
            IContentRelevancyDao contentRelevancyDao = DaoFactory.CreateDao<IContentRelevancyDao>();
            return contentRelevancyDao.GetContentRelevancy(siteId, contentType);
        }

        public ContentRelevancyCollection GetContentRelevancy(int siteId)
        {
            IContentRelevancyDao contentRelevancyDao = DaoFactory.CreateDao<IContentRelevancyDao>();
            return contentRelevancyDao.GetContentRelevancy(siteId);
        }

        public void SaveContentRelevancy(ContentRelevancy contentRelevancy)
        {
            IContentRelevancyDao contentRelevancyDao = DaoFactory.CreateDao<IContentRelevancyDao>();
            contentRelevancyDao.Save(contentRelevancy);
        }

        /// <summary>
        /// Searches relevancy entries by text; a null content type is passed on unchanged for the
        /// DAO to interpret. The text is not passed through PrepareSearchContentText.
        /// </summary>
        public ContentRelevancyCollection SearchContentRelevancy(int siteId, ContentType? contentType, string searchText,
                                                                 int pageSize, int pageIndex)
        {
            IContentRelevancyDao contentRelevancyDao = DaoFactory.CreateDao<IContentRelevancyDao>();
            return contentRelevancyDao.SearchContentRelevancy(siteId, contentType, searchText, pageSize, pageIndex);
        }

        /// <summary>
        /// The FixedUrl getters all take a comma-separated id string and return the DAO's id-keyed
        /// dictionary unchanged.
        /// </summary>
        public Dictionary<int, FixedUrl> GetFixedUrlsOfProducts(string productIds)
        {
            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            return fixedUrlDao.GetFixedUrlsOfProducts(productIds);
        }

        public Dictionary<int, FixedUrl> GetFixedUrlsOfVendors(string vendorIds)
        {
            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            return fixedUrlDao.GetFixedUrlsOfVendors(vendorIds);
        }

        public Dictionary<int, FixedUrl> GetFixedUrlsOfForums(string forumIds)
        {
            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            return fixedUrlDao.GetFixedUrlsOfForums(forumIds);
        }

        public Dictionary<int, FixedUrl> GetFixedUrlsOfForumThreads(string forumThreadIds)
        {
            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            return fixedUrlDao.GetFixedUrlsOfForumThreads(forumThreadIds);
        }

        /// <summary>
        /// Fetches a batch of forum threads not yet indexed for the listed forums.
        /// </summary>
        public ForumThreadCollection GetUnindexedForumThreads(string forumIds, int batchSize)
        {
            IForumThreadDao fixedUrlDao = DaoFactory.CreateDao<IForumThreadDao>();
            return fixedUrlDao.GetUnindexedForumThreads(forumIds, batchSize);
        }

        /// <summary>
        /// Returns all posts of one thread.
        /// </summary>
        public ForumThreadPostCollection GetForumPosts(int threadId)
        {
            IForumThreadPostDao fixedUrlDao = DaoFactory.CreateDao<IForumThreadPostDao>();
            return fixedUrlDao.GetForumPosts(threadId);
        }

        /// <summary>
        /// Bulk lookups keyed by product id, each made in one DAO call over a comma-separated
        /// product id list.
        /// </summary>
        public Dictionary<int, SpecificationCollection> GetSpecificationsOfProducts(string productIds)
        {
            ISpecificationDao specificationDao = DaoFactory.CreateDao<ISpecificationDao>();
            return specificationDao.GetSpecificationsOfProducts(productIds);
        }

        public Dictionary<int, SearchOptionCollection> GetSearchOptionsOfProducts(string productIds)
        {
            ISearchOptionDao searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
            return searchOptionDao.GetSearchOptionsByProductIds(productIds);
        }

        public Dictionary<int, SearchOptionCollection> GetSearchEnabledOptionsOfProducts(string productIds)
        {
            ISearchOptionDao searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
            return searchOptionDao.GetSearchEnabledOptionsByProductIds(productIds);
        }

        public Dictionary<int, VendorCollection> GetVendorsOfProducts(string productIds)
        {
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();

            return vendorDao.GetVendorsByProductIds(productIds);
        }

        /// <summary>
        /// Flattens every product's category links into one collection, builds a comma-separated
        /// list of their category ids and fetches vendors for all those categories in one DAO call.
        /// The product keys of the input are not used, so a caller maps results back through its
        /// own product-to-category links.
        /// </summary>
        public Dictionary<int, VendorCollection> GetCategoryVendors(Dictionary<int, ProductCategoryCollection> productToCategories)
        {
            ProductCategoryCollection productCategories = new ProductCategoryCollection();
            foreach (KeyValuePair<int, ProductCategoryCollection> element in productToCategories)
            {
                productCategories.AddRange(element.Value);
            }

            // Built from CategoryId, so categories shared by several products appear once per link
            // in the flattened collection before the helper joins them.
            string categoryIdList = productCategories.GetCommaSeparatedString(x => x.CategoryId);

            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();

            return vendorDao.GetCategoryVendorsByCategoryIds(categoryIdList);
        }

        /// <summary>
        /// Article bulk lookups each take a comma-separated article id string and make one DAO
        /// call.
        /// </summary>
        public Dictionary<int, FixedUrl> GetFixedUrlsOfArticles(string articleIds)
        {
            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            return fixedUrlDao.GetFixedUrlsOfArticles(articleIds);
        }

        public Dictionary<int, ArticleType> GetArticleTypesOfArticles(string articleIds)
        {
            IArticleTypeDao articleTypeDao = DaoFactory.CreateDao<IArticleTypeDao>();
            return articleTypeDao.GetArticleTypesOfArticles(articleIds);
        }

        public Dictionary<int, ArticleCustomPropertyCollection> GetCustomPropertiesOfArticles(string articleIds)
        {
            IArticleCustomPropertyDao articleCustomPropertyDao = DaoFactory.CreateDao<IArticleCustomPropertyDao>();
            return articleCustomPropertyDao.GetArticlesCustomPropertyList(articleIds);
        }

        public Dictionary<int, ArticleSectionCollection> GetArticleSectionsOfArticles(string articleIds)
        {
            IArticleSectionDao articleSectionDao = DaoFactory.CreateDao<IArticleSectionDao>();
            return articleSectionDao.GetArticleSections(articleIds);
        }

        /// <summary>
        /// Takes section ids, not article ids.
        /// </summary>
        public Dictionary<int, string> GetArticleTextByArticleSections(string articleSectionIds)
        {
            IArticleSectionDao articleSectionDao = DaoFactory.CreateDao<IArticleSectionDao>();
            return articleSectionDao.GetArticleTextByArticleSections(articleSectionIds);
        }
 

        public Dictionary<int, SearchOptionCollection> GetSearchEnabledOptionsOfArticles(string articleIds)
        {
            ISearchOptionDao searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
            return searchOptionDao.GetSearchEnabledOptionsOfArticles(articleIds);
        }

        /// <summary>
        /// Groups the categories linked to the given articles by article id. All links are read
        /// first, then every linked category is fetched in one call, and each link is attached to
        /// its article. A link whose category was not returned is skipped, so an article with no
        /// found categories has no key in the result.
        /// </summary>
        public Dictionary<int, CategoryCollection> GetCategoriesOfArticles(string articleIds)
        {
            ContentService contentService = ServiceFactory.CreateService<ContentService>();

            Dictionary<int, CategoryCollection> articleCategories = new Dictionary<int, CategoryCollection>();

            ContentToContentCollection contentToContentCollection = contentService.GetContentToContentCollection(ContentType.Category,
                                                                                                                 ContentType.Article, articleIds);

            // Ids come from AssociatedContentId, which on these links is the category id, while
            // ContentId is the article id.
            string categoryIdList = contentToContentCollection.GetCommaSeparatedString(x => x.AssociatedContentId);

            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            Dictionary<int, Data.Entities.Category> categories = categoryDao.GetCategories(categoryIdList);

            foreach (ContentToContent contentToContent in contentToContentCollection)
            {
                if (categories.ContainsKey(contentToContent.AssociatedContentId))
                {
                    // For links (article 5, category 9) and (article 5, category 12), the first
                    // creates the collection for key 5 and the second appends to it.
                    if (articleCategories.ContainsKey(contentToContent.ContentId))
                    {
                        articleCategories[contentToContent.ContentId].Add(categories[contentToContent.AssociatedContentId]);
                    }
                    else
                    {
                        articleCategories[contentToContent.ContentId] = new CategoryCollection();
                        articleCategories[contentToContent.ContentId].Add(categories[contentToContent.AssociatedContentId]);
                    }
                }
            }

            return articleCategories;
        }

        public Dictionary<int, TagCollection> GetTagsOfArticles(string articleIds)
        {
            ITagDao tagDao = DaoFactory.CreateDao<ITagDao>();
            return tagDao.GetTagsByContentIds(articleIds, ContentType.Article);

        }

        /// <summary>
        /// Returns page-view summaries of the given kind for the listed articles.
        /// </summary>
        public Dictionary<int, ContentPageViewSummary> GetArticleViews(string articleIds, ContentPageViewSummaryType summaryType)
        {
            IContentPageViewSummaryDao contentPageViewSummaryDao = DaoFactory.CreateDao<IContentPageViewSummaryDao>();
            return contentPageViewSummaryDao.GetContentViewsOfContentIds(articleIds, summaryType, ContentType.Article);
        }

        /// <summary>
        /// Returns comment counts keyed by article id, as built by the DAO.
        /// </summary>
        public Dictionary<int, int> GetCommentCounts(string articleIds)
        {
            IArticleCommentDao articleCommentDao = DaoFactory.CreateDao<IArticleCommentDao>();
            return articleCommentDao.GetCommentCountByArticleIds(articleIds);
        }

        /// <summary>
        /// Flattens all product-category links and fetches their categories in one call; the
        /// product keys of the input are dropped.
        /// </summary>
        public Dictionary<int, Data.Entities.Category> GetCategories(Dictionary<int, ProductCategoryCollection> productToCategories)
        {
            ProductCategoryCollection productCategories = new ProductCategoryCollection();
            foreach (KeyValuePair<int, ProductCategoryCollection> element in productToCategories)
            {
                productCategories.AddRange(element.Value);
            }

            string categoryIdList = productCategories.GetCommaSeparatedString(x => x.CategoryId);

            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();

            return categoryDao.GetCategories(categoryIdList);
        }

        /// <summary>
        /// Flattens all product-vendor links and fetches the vendors by VendorId in one call.
        /// </summary>
        public Dictionary<int, Data.Entities.Vendor> GetVendors(Dictionary<int, ProductVendorCollection> productToVendors)
        {
            ProductVendorCollection productVendors = new ProductVendorCollection();
            foreach (KeyValuePair<int, ProductVendorCollection> element in productToVendors)
            {
                productVendors.AddRange(element.Value);
            }

            string vendorIdList = productVendors.GetCommaSeparatedString(x => x.VendorId);

            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();

            return vendorDao.GetVendors(vendorIdList);
        }

        /// <summary>
        /// Flattens all parent-to-child product links and loads the products named by ProductId on
        /// each link in one call.
        /// </summary>
        public Dictionary<int, Data.Entities.Product> GetChildProducts(Dictionary<int, ProductToProductCollection> productToProducts)
        {
            ProductToProductCollection productToProductCol = new ProductToProductCollection();
            foreach (KeyValuePair<int, ProductToProductCollection> element in productToProducts)
            {
                productToProductCol.AddRange(element.Value);
            }

            string childProductList = productToProductCol.GetCommaSeparatedString(x => x.ProductId);

            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            return productDao.GetProductsList(childProductList);
        }
        
        /// <summary>
        /// Bulk link lookups keyed by product id for a comma-separated id list.
        /// </summary>
        public Dictionary<int, ProductCategoryCollection> GetProductCategoriesForProducts(string productIds)
        {
            IProductCategoryDao productCategoryDao = DaoFactory.CreateDao<IProductCategoryDao>();

            return productCategoryDao.GetProductCategoriesForProducts(productIds);
        }

        public Dictionary<int, ProductVendorCollection> GetProductVendorsForProducts(string productIds)
        {
            IProductVendorDao productVendorDao = DaoFactory.CreateDao<IProductVendorDao>();

            return productVendorDao.GetProductVendorsForProducts(productIds);
        }

        /// <summary>
        /// Articles of products are read through the article type DAO.
        /// </summary>
        public Dictionary<int, ProductArticleInformationCollection> GetArticlesOfProducts(string productIds)
        {
            IArticleTypeDao articleTypeDao = DaoFactory.CreateDao<IArticleTypeDao>();

            return articleTypeDao.GetArticlesOfProducts(productIds);
        }

        public Dictionary<int, ProductToProductCollection> GetProductToProducts(string parentProductIds)
        {
            IProductToProductDao productToProductDao = DaoFactory.CreateDao<IProductToProductDao>();

            return productToProductDao.GetProductToProducts(parentProductIds);
        }

        /// <summary>
        /// Prices are keyed by product-vendor link, so the id list uses each link's own Id, not
        /// VendorId.
        /// </summary>
        public Dictionary<int, ProductVendorPriceCollection> GetProductVendorPrices(Dictionary<int, ProductVendorCollection> productToVendors)
        {
            ProductVendorCollection productVendors = new ProductVendorCollection();
            foreach (KeyValuePair<int, ProductVendorCollection> element in productToVendors)
            {
                productVendors.AddRange(element.Value);
            }

            string productVendorIdList = productVendors.GetCommaSeparatedString(x => x.Id);

            IProductVendorPriceDao productVendorPriceDao = DaoFactory.CreateDao<IProductVendorPriceDao>();

            return productVendorPriceDao.GetProductVendorPrices(productVendorIdList);
        }

        /// <summary>
        /// These getters return one batch of already indexed items whose related data changed,
        /// leaving iteration to the caller.
        /// </summary>
        public ArticleCollection GetIndexedArticlesWithModifiedVendor(int siteId, int batchSize)
        {
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

            return articleDao.GetIndexedArticlesWithModifiedVendor(siteId, batchSize);

        }

        public ProductCollection GetIndexedProductsWithModifiedProduct(int siteId, int batchSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            return productDao.GetIndexedProductsWithModifiedProduct(siteId, batchSize);

        }

        public ProductCollection GetIndexedProductsWithModifiedCategory(int siteId, int batchSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            return productDao.GetIndexedProductsWithModifiedCategory(siteId, batchSize);

        }

        public ProductCollection GetIndexedProductsWithModifiedVendors(int siteId, int batchSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            return productDao.GetIndexedProductsWithModifiedVendors(siteId, batchSize);

        }

        public ProductCollection GetIndexedProductsWithModifiedCategoryVendors(int siteId, int batchSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            return productDao.GetIndexedProductsWithModifiedCategoryVendors(siteId, batchSize);

        }

        public ProductCollection GetIndexedProductsWithModifiedSpecification(int siteId, int batchSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            return productDao.GetIndexedProductsWithModifiedSpecification(siteId, batchSize);

        }

        public ProductCollection GetIndexedProductsWithModifiedSearchOption(int siteId, int batchSize)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            return productDao.GetIndexedProductsWithModifiedSearchOption(siteId, batchSize);

        }

        public Dictionary<int, FixedUrl> GetFixedUrlsOfCategories(string categoryIds)
        {
            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            return fixedUrlDao.GetFixedUrlsOfCategories(categoryIds);
        }
        #region IArticleBaseService Members

        /// <summary>
        /// Groups the author records of the given articles by article id. The first record for an
        /// article creates its collection and later ones append to it, so articles without authors
        /// have no key.
        /// </summary>
        public Dictionary<int, AuthorCollection> GetArticleAuthors(string articleIds)
        {
            ArticleService articleService = ServiceFactory.CreateService<ArticleService>();

            Dictionary<int, AuthorCollection> articleAuthors = new Dictionary<int, AuthorCollection>();

            AuthorInformationCollection authorInformations = articleService.GetAuthorInformation(articleIds);

            foreach (AuthorInformation authorInformation in authorInformations)
            {
                if (articleAuthors.ContainsKey(authorInformation.ArticleId))
                {
                    articleAuthors[authorInformation.ArticleId].Add(authorInformation.Author);
                }
                else
                {
                    articleAuthors[authorInformation.ArticleId] = new AuthorCollection();
                    articleAuthors[authorInformation.ArticleId].Add(authorInformation.Author);
                }
            }

            return articleAuthors;
        }

        /// <summary>
        /// Groups linked vendors by article id, like GetCategoriesOfArticles. A link whose vendor
        /// was not returned by the bulk fetch is skipped, so it creates no empty entry.
        /// </summary>
        public Dictionary<int, VendorCollection> GetArticleVendors(string articleIds)
        {
            ContentService contentService = ServiceFactory.CreateService<ContentService>();

            Dictionary<int, VendorCollection> articleVendors = new Dictionary<int, VendorCollection>();

            ContentToContentCollection contentToContentCollection = contentService.GetContentToContentCollection(ContentType.Vendor,
                                                                                                               ContentType.Article, articleIds);

            string vendorIdList = contentToContentCollection.GetCommaSeparatedString(x => x.AssociatedContentId);

            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            Dictionary<int, Data.Entities.Vendor> vendors = vendorDao.GetVendors(vendorIdList);

            foreach (ContentToContent contentToContent in contentToContentCollection)
            {
                if (!vendors.ContainsKey(contentToContent.AssociatedContentId))
                {
                    continue;
                }

                if (articleVendors.ContainsKey(contentToContent.ContentId))
                {
                    articleVendors[contentToContent.ContentId].Add(vendors[contentToContent.AssociatedContentId]);
                }
                else
                {
                    articleVendors[contentToContent.ContentId] = new VendorCollection();
                    articleVendors[contentToContent.ContentId].Add(vendors[contentToContent.AssociatedContentId]);
                }
            }

            return articleVendors;
        }

        /// <summary>
        /// Groups linked products by article id. TryGetValue both checks and reads the fetched
        /// product, and links to products not returned are skipped.
        /// </summary>
        public Dictionary<int, ProductCollection> GetArticleProducts(string articleIds)
        {
            ContentService contentService = ServiceFactory.CreateService<ContentService>();

            Dictionary<int, ProductCollection> articleProducts = new Dictionary<int, ProductCollection>();

            ContentToContentCollection contentToContentCollection = contentService.GetContentToContentCollection(ContentType.Product,
                                                                                                               ContentType.Article, articleIds);

            string productIdList = contentToContentCollection.GetCommaSeparatedString(x => x.AssociatedContentId);

            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            Dictionary<int, Data.Entities.Product> products = productDao.GetProductsList(productIdList);

            foreach (ContentToContent contentToContent in contentToContentCollection)
            {
                Data.Entities.Product product;

                if (products.TryGetValue(contentToContent.AssociatedContentId, out product))
                {
                    if (articleProducts.ContainsKey(contentToContent.ContentId))
                    {
                        articleProducts[contentToContent.ContentId].Add(product);
                    }
                    else
                    {
                        articleProducts[contentToContent.ContentId] = new ProductCollection();
                        articleProducts[contentToContent.ContentId].Add(product);
                    }
                }
            }

            return articleProducts;
        }

        #endregion

        /// <summary>
        /// Empties the whole status table through the DAO, for every site at once.
        /// </summary>
        public void TruncateSearchContentStatus()
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            searchContentStatusDao.TruncateSearchContentStatus();
        }

        /// <summary>
        /// Deletes a site's status records of one type in batches, calling again until the DAO
        /// reports that nothing was deleted. A first call that deletes nothing ends it at once.
        /// </summary>
        public void DeleteSearchContentStatusesBatchWise(int siteId, int batchSize, ContentType contentType)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            int deleteCount = searchContentStatusDao.DeleteSearchContentStatusesBatchWise(siteId, batchSize, contentType);

            while (deleteCount > 0)
            {
                deleteCount = searchContentStatusDao.DeleteSearchContentStatusesBatchWise(siteId, batchSize, contentType);
            }
        }

        /// <summary>
        /// Looks up review ids per product for the listed products, worldwide. The settings
        /// dictionary filters by product only, with no review type filter and no maximum.
        /// </summary>
        public Dictionary<int, List<int>> GetProductReviewsByProductIdList(string productIds, int siteId)
        {
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

            Dictionary<string, string> objSetting = new Dictionary<string, string>();
            objSetting.Add("ReviewListFilterByProduct", "True");
            objSetting.Add("ReviewListFilterByVendor", "False");
            objSetting.Add("ReviewListFilterByReviewType", string.Empty);
            objSetting.Add("ReviewListMaxNumber", string.Empty);

            ReviewListQueryParameter objParameter = new ReviewListQueryParameter();
            // Each comma-separated entry is parsed as an int: "3,7" gives [3, 7], spaces around a
            // number are accepted, and an empty or non-numeric entry such as "3,,7" makes
            // int.Parse throw FormatException.
            objParameter.ProductIdList = productIds.Split(',').Select(n => int.Parse(n)).ToList();
            objParameter.SiteId = siteId;
            objParameter.ModuleSettings = objSetting;
            objParameter.GeoLocation = GeoLocation.World;

            return articleDao.GetReviewIdProductList(objParameter);
        }


        /// <summary>
        /// Both status updates return the count reported by the DAO for one batch; callers loop on
        /// it if they want every item processed.
        /// </summary>
        public int UpdateSearchContentStatusUnIndexedDisabledProducts(int siteId, int batchSize)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            return searchContentStatusDao.UpdateSearchContentStatusUnIndexedDisabledProducts(siteId, batchSize);
        }

        public int UpdateSearchContentStatusUnIndexedDisabledArticles(int siteId, int batchSize)
        {
            ISearchContentStatusDao searchContentStatusDao = DaoFactory.CreateDao<ISearchContentStatusDao>();
            return searchContentStatusDao.UpdateSearchContentStatusUnIndexedDisabledArticles(siteId, batchSize);
        }
    }
}
