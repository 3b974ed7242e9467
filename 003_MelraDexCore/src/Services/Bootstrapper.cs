/*
 * Builds one StructureMap container that maps the repository and service interfaces to their
 * concrete classes, and exposes it through the static ObjectFactory property.
 * BootstrapStructureMap must run before ObjectFactory is used, or the property is still null.
 * RapidContext is the only registration with a custom lifecycle: the nested lifecycle class keeps
 * one instance per HTTP request, or per thread when there is no request.
 */
using System.Web;
using StructureMap;
using StructureMap.Pipeline;

using DALMELIO.Rapid.Application.Products;
using DALMELIO.Rapid.Application.Tasks;
using DALMELIO.Rapid.Domain.Products;
using DALMELIO.Rapid.Domain.Tasks;
using DALMELIO.Rapid.Persistence.Common;
using DALMELIO.Rapid.Persistence.Products;
using DALMELIO.Rapid.Persistence.Tasks;

namespace MelraDex.Core.Services
{
    public static class Bootstrapper
    {
        /// <summary>
        /// The container built by <see cref="BootstrapStructureMap"/> (StructureMap 4 has no static ObjectFactory).
        /// </summary>
        public static IContainer ObjectFactory { get; private set; }

        public static void BootstrapStructureMap()
        {
            // Each call builds a new container and replaces the one held in ObjectFactory.
            ObjectFactory = new Container(x =>
            {
                x.For<IProductRepository>().Use<ProductRepository>();
                x.For<DALMELIO.Rapid.Application.Products.IProductService>().Use<DALMELIO.Rapid.Application.Products.ProductService>();

                x.For<ITaskRepository>().Use<TaskRepository>();
                x.For<DALMELIO.Rapid.Application.Tasks.ITaskService>().Use<DALMELIO.Rapid.Application.Tasks.TaskService>();

                x.For<IModelRepository>().Use<ModelRepository>();
                x.For<IModelService>().Use<ModelService>();

                x.For<ISpecificationRepository>().Use<SpecificationRepository>();
                x.For<ISpecificationService>().Use<SpecificationService>();

                // Everything resolved during one request or thread shares the same RapidContext.
                // The other mappings keep StructureMap's default lifecycle.
                x.For<RapidContext>().LifecycleIs<HybridHttpOrThreadLocalLifecycle>().Use<RapidContext>();
            });
        }

        /// <summary>
        /// One object cache per HTTP request (kept in HttpContext.Items), or per thread outside a web request.
        /// </summary>
        private class HybridHttpOrThreadLocalLifecycle : LifecycleBase
        {
            /// <summary>
            /// A private object reference is used as the Items key, so no string key used elsewhere
            /// can collide with this entry.
            /// </summary>
            private static readonly object CacheKey = new object();

            public override void EjectAll(ILifecycleContext context)
            {
                // Disposes and clears only the cache for the current request or thread, as chosen
                // by FindCache.
                FindCache(context).DisposeAndClear();
            }

            public override IObjectCache FindCache(ILifecycleContext context)
            {
                HttpContext httpContext = HttpContext.Current;
                // With no current request, such as on a background thread, StructureMap's
                // thread-local cache is used instead.
                if (httpContext == null)
                {
                    return Lifecycles.ThreadLocal.FindCache(context);
                }

                IObjectCache cache = httpContext.Items[CacheKey] as IObjectCache;
                // The first resolution in a request creates the cache and stores it in Items.
                // Later resolutions in the same request reuse it.
                if (cache == null)
                {
                    cache = new LifecycleObjectCache();
                    httpContext.Items[CacheKey] = cache;
                }
                return cache;
            }
        }
    }
}
