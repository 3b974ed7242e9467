/*
 * Provider choice: None 0, or AmazonS3 1 as the only named provider.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum StorageProvider
    {
        None = 0,
        AmazonS3 = 1
    }
}
