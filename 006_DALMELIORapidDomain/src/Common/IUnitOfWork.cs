namespace DALMELIO.Rapid.Domain.Common
{
    /// <summary>
    /// Ends a batch of repository changes by committing or rolling it back.
    /// </summary>
    public interface IUnitOfWork
    {
        void Commit();
        void Rollback();
    }
}
