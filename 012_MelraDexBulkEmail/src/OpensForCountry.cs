/*
 * Open count for one country, identified by its code and name.
 */
namespace MelraDex.BulkEmail
{
    public class OpensForCountry
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int Opens { get; set; }
    }
}
