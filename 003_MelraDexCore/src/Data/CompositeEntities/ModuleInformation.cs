/*
 * Holds one module instance with its definition and settings, plus nested child modules that form
 * a tree through Children. EmptyContainer walks that tree recursively and caches whether it holds
 * only container modules.
 */
using System;
using System.Linq;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    /// <summary>
    /// Composite object associating the core.ModuleDefinition entity with
    /// one associated core.ModuleInstanceSetting entity.
    ///</summary>
    [Serializable]
    public class ModuleInformation
    {
        private ModuleInstanceSettingsCollection _moduleInstanceSettingsCollection = new ModuleInstanceSettingsCollection();
        private ModuleInformationCollection _children = new ModuleInformationCollection();
        /// <summary>
        /// Null until EmptyContainer first runs, then keeps its answer, so later changes to
        /// Children are not reflected.
        /// </summary>
        private bool? _isEmptyContainer;

        #region Properties

        public ModuleInstance Instance { get; set; }

        public ModuleInstanceSettingsCollection ModuleInstanceSettings
        {
            get { return _moduleInstanceSettingsCollection; }
        }

        public Module Definition { get; set; }

        public ModuleInformationCollection Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Returns true for a null or empty list and false as soon as any child is not a container
        /// or any child's subtree is not empty. Example: container, then container, then a text
        /// module gives false.
        /// </summary>
        private bool IsEmptyContainer(ModuleInformationCollection children)
        {
            if(children != null)
            {
                if( children.Where(m=> !m.Definition.IsContainer).Count() > 0)
                {
                    return false;
                }

                foreach(var child in children)
                {
                     if(!IsEmptyContainer(child.Children))
                     {
                         return false;
                     }
                }
            }
            return true;
        }

        public bool EmptyContainer()
        {
            if(!_isEmptyContainer.HasValue)
            {
                _isEmptyContainer = IsEmptyContainer(Children);
            }
            return _isEmptyContainer.Value;
        }

		#endregion

		#region Constructors

		public ModuleInformation()
		{
		}

		#endregion
	}
}
