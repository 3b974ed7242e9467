/*
 * Links a country id to a currency id, with a Primary flag.
 */
namespace MelraDex.Core.Data.Entities
{
    public class CountryToCurrency : EntityBase  
    {
        public int CountryId { get; set; }
        public int CurrencyId { get; set; }
        public bool Primary { get; set; }
    }
}
