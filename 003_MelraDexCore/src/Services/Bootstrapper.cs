using StructureMap;

using DALMELIO.Rapid.Application.Products;
using DALMELIO.Rapid.Application.Tasks;
using DALMELIO.Rapid.Domain.Products;
using DALMELIO.Rapid.Domain.Tasks;
using DALMELIO.Rapid.Persistence.Common;
using DALMELIO.Rapid.Persistence.Products;
using DALMELIO.Rapid.Persistence.Tasks;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Registers each repository and service interface against its implementation in the
    /// StructureMap object factory; this must run once at startup before any of these types are
    /// resolved.
    /// </summary>
    public static class Bootstrapper
    {
        public static void BootstrapStructureMap()
        {
            ObjectFactory.Initialize(x =>
            {
                x.For<IProductRepository>().Use<ProductRepository>();
                x.For<IProductService>().Use<ProductService>();

                x.For<ITaskRepository>().Use<TaskRepository>();
                x.For<ITaskService>().Use<TaskService>();

                x.For<IModelRepository>().Use<ModelRepository>();
                x.For<IModelService>().Use<ModelService>();

                x.For<ISpecificationRepository>().Use<SpecificationRepository>();
                x.For<ISpecificationService>().Use<SpecificationService>();

                // The data context is scoped per HTTP request, or per thread outside a web
                // request, so repositories resolved within one request share a single context.
                x.For<RapidContext>().HybridHttpOrThreadLocalScoped().Use<RapidContext>();
            });
        }
    }
}
