/*
 * Holds display settings for a product: an optional date window, an optional new rank, a search
 * rank and an Include flag, several of them printed in ToString.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ProductDisplayStatus : EntityBase
    {
        /// <summary>
        /// As a const, the text is copied into every assembly that uses it, so changing it needs
        /// those callers rebuilt.
        /// </summary>
        public const string CustomizedDisplayStatus = "Customized";
      
        public int ProductId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public Rank? NewRank { get; set; }
        public double SearchRank { get; set; }
        public bool Include { get; set; }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nProductId = {0}", ProductId);
            str.AppendFormat("\nStartDate = {0}", StartDate);
            str.AppendFormat("\nEndDate = {0}", EndDate);
            str.AppendFormat("\nSearchRank = {0}", SearchRank);
            str.AppendFormat("\nNewRank = {0}", NewRank);
            return str.ToString();
        }
    }
}
