/*
 * Configuration element for one control script, with two required attributes: key names the entry
 * and path gives the virtual path that ControlScriptCombinerHandler maps to a server file and
 * minifies.
 */
using System.Configuration;

namespace MelraDex.Web.ScriptOptimizer
{
    public class ControlScriptElement : ConfigurationElement
    {
        private const string ModuleScriptElementKey = "key";
        private const string ModuleScriptElementPath = "path";

        [ConfigurationProperty(ModuleScriptElementKey, IsRequired = true)]
        public string Key
        {
            get { return (string)base[ModuleScriptElementKey]; }
            set { base[ModuleScriptElementKey] = value; }
        }

        [ConfigurationProperty(ModuleScriptElementPath, IsRequired = true)]
        public string Path
        {
            get { return (string)base[ModuleScriptElementPath]; }
            set { base[ModuleScriptElementPath] = value; }
        }
    }
}
