/*
 * Holds a currency's description with its local and international symbols as strings.
 */
namespace MelraDex.Core.Data.Entities
{
    public class Currency : EntityBase   
    {
        public string Description { get; set; }
        public string LocalSymbol { get; set; }
        public string InternationalSymbol { get; set; }
    }
}
