/*
 * Extends an article comment with a nesting level and a sort string, and adds both to the base
 * text when printed.
 */
using System.Text;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ArticleCommentNode : ArticleComment
    {
        public int Level { get; set; }
        public string SortString { get; set; }

        public override string ToString()
        {
            // Starts from the base comment text so the two extra lines follow it, each on its own
            // line.
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nLevel = {0}", Level);
            str.AppendFormat("\nSortOrder = {0}", SortString);
            return str.ToString();
        }
    }
}
