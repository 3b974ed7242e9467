/*
 * Keyed collection of control script elements, keyed on each element's Key so dot-separated query
 * keys can be looked up one by one.
 */
using System.Configuration;

namespace MelraDex.Web.ScriptOptimizer
{
    public class ControlScriptElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ControlScriptElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ControlScriptElement)element).Key;
        }

        /// <summary>
        /// Hides the base indexer with a string lookup; BaseGet yields null for an unknown key, and
        /// the combiner handler skips those.
        /// </summary>
        public new ControlScriptElement this[string key]
        {
            get { return (ControlScriptElement)BaseGet(key); }
        }
    }
}
