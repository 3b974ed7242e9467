/*
 * Holds five lists of integer ids for filtering articles by vendor, category, product, author and
 * article. Each list is created empty along with the object and exposed only through a getter.
 * Callers therefore fill or clear the existing list in place rather than replacing it.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Web.UI.Articles
{
    public class ArticleFilterParameters
    {
        public List<int> VendorIdList
        {
            get
            {
                return _vendroId;
            }
        }

        public List<int> CategoryIdList
        {
            get
            {
                return _categoryId;
            }
        }

        public List<int> ProductIdList
        {
            get
            {
                return _productId;
            }
        }

        public List<int> AuthorIdList
        {
            get
            {
                return _authorId;
            }
        }

        public List<int> ArticleIdList
        {
            get
            {
                return _articleId;
            }
        }

        /// <summary>
        /// Each field is initialized inline, so none of the getters can return null.
        /// </summary>
        private List<int> _vendroId = new List<int>();
        private List<int> _categoryId = new List<int>();
        private List<int> _productId = new List<int>();
        private List<int> _authorId = new List<int>();
        private List<int> _articleId = new List<int>();
    }
}
