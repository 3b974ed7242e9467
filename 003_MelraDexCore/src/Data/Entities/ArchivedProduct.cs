/*
 * Keeps an archived product's id, site, vendor, catalog number and name, with flags for restore
 * state, disabling and hiding.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class ArchivedProduct : EntityBase
    {
        public int ProductId { get; set; }
        public int SiteId { get; set; }
        public int VendorId { get; set; }
        public string CatalogNumber { get; set; }
        public string ProductName { get; set; }
        public bool IsRestore { get; set; }
        public bool IsRestoreError { get; set; }
        public bool RestoreDisabled { get; set; }
        public bool RestoreHidden { get; set; }
        /// <summary>
        /// Quantity is held as a string, not a number.
        /// </summary>
        public string Quantity { get; set; }

    }
}
