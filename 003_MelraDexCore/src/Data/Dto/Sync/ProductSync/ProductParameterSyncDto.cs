/*
 * Holds one parameter value for a product, keyed by its parameter type and filled from the current
 * reader row.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductParameterSyncDto : ISyncDto
    {
        public int ProductId { get; set; }
        public ParameterType ParameterTypeId { get; set; }
        public string ProductParameterValue { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }

        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            ProductId = reader.GetInt32("product_id");
            // Cast from int to ParameterType without a range check, so an unknown id keeps its
            // numeric value.
            ParameterTypeId = (ParameterType)reader.GetInt32("parameter_type_id");
            ProductParameterValue = reader.GetString("product_parameter_value");
            Enabled = reader.GetBoolean("enabled");
            Created = reader.GetDateTime("created");
        }
    }
}
