using DALMELIO.Rapid.Domain.Common;

namespace DALMELIO.Rapid.Domain.Products
{
    /// <summary>
    /// Storage contract of specification rows; all members come from the generic repository.
    /// </summary>
    public interface ISpecificationRepository : IRepository<Specification>
    {
    }
}
