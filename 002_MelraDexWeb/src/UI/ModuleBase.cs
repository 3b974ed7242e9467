using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Web.UI
{
    /// <summary>
    /// Base of the modules a container loads: the module instance it shows, its title and its
    /// container, and the instance settings.
    /// </summary>
    public abstract class ModuleBase : UserControlBase
    {
        public string Title { get; set; }

        public string TitleLinkUrl { get; set; }

        /// <summary>
        /// The module instance, its definition and settings.
        /// </summary>
        public ModuleInformation ModuleInstanceInformation { get; set; }

        public ContainerBase ParentContainer { get; set; }

        public int ModuleInstanceId
        {
            get { return this.ModuleInstanceInformation.Instance.Id; }
        }

        /// <summary>
        /// A module has content unless it says otherwise; dependent modules render by this.
        /// </summary>
        public virtual bool IsEmpty
        {
            get { return false; }
        }

        /// <summary>
        /// The value of this module's setting, or null when it has none.
        /// </summary>
        protected string GetSetting(string settingName)
        {
            return GetSetting(this.ModuleInstanceInformation, settingName);
        }

        /// <summary>
        /// The value of this module's setting, or the default when it has none.
        /// </summary>
        protected string GetSetting(string settingName, string defaultValue)
        {
            return GetSetting(this.ModuleInstanceInformation, settingName) ?? defaultValue;
        }

        /// <summary>
        /// The value of the named setting of a module instance, or null when it has none.
        /// </summary>
        protected static string GetSetting(ModuleInformation moduleInformation, string settingName)
        {
            if (moduleInformation != null && moduleInformation.ModuleInstanceSettings.Contains(settingName))
            {
                return moduleInformation.ModuleInstanceSettings[settingName].Value;
            }

            return null;
        }
    }

    public class ModuleBaseCollection : MelraDex.Core.Collections.Collection<ModuleBase>
    {
    }
}
