/*
 * Records a master-data item of a given sync content type, by its id, for deletion handling. The
 * two-argument constructor marks it enabled.
 */
namespace MelraDex.Core.Data.Entities
{
    public class RapidDeletedMasterData : EntityBase
    {
        public MasterDataSyncContentType ContentType { get; set; }
        public int MasterDataContentId { get; set; }

        /// <summary>
        /// Declaring the two-argument constructor removes the implicit parameterless one, so this
        /// explicit one keeps plain construction available.
        /// </summary>
        public RapidDeletedMasterData() { }

        public RapidDeletedMasterData(int masterDataContentId, MasterDataSyncContentType masterDataSyncContentType)
        {
            MasterDataContentId = masterDataContentId;
            ContentType = masterDataSyncContentType;
            // Enabled is inherited from EntityBase and is set to true only on this path.
            Enabled = true;
        }
    }
}
