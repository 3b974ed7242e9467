/*
 * Describes a dependency between a provider module instance and a dependent one, and decides from
 * the provider's emptiness whether the dependent should render.
 */
using MelraDex.Core.Data.Entities;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ModuleDependencyInformation
    {
        public Control Module { get; set; }
        public int ProviderModuleInstanceId { get; set; }
        public int DependentModuleInstanceId { get; set; }
        public ModuleDependencyType DependencyType { get; set; }
        public bool IsProviderEmpty { get; set; }
        public PlaceHolder DependentModuleHolder { get; set; }
        public Control ParentContainer { get; set; }
        public bool RenderDependent()
        {
            bool render = false;
            // The dependent renders when the provider's state matches the dependency type. For
            // example, an empty provider with Empty gives true, and an empty provider with
            // NotEmpty gives false; any other type gives false.
            if ((IsProviderEmpty && ModuleDependencyType.Empty == DependencyType) ||
                (!IsProviderEmpty && ModuleDependencyType.NotEmpty == DependencyType))
            {
                render = true;
            }
            return render;
        }    
    }
}
