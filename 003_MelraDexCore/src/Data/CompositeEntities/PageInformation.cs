using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// PageInformation will bring back all the information needed by the main route controller about a page.  This includes
	/// the  modules that are printing the left column and the center column and the content that the left and center
	/// module are printing. The parameters that are associated with the page are included.
	/// </summary>
	[Serializable]
	public class PageInformation
	{
		/// <summary>
		/// All four collections are readonly and created with the instance; they are filled in
		/// place and always non-null.
		/// </summary>
		private readonly PageParameterCollection _pageParameterCollection = new PageParameterCollection();
		/// <summary>
		/// The general module list; PageSpecificModuleInformationCollection is a separate list of
		/// the same type.
		/// </summary>
		private readonly ModuleInformationCollection _moduleInformationCollection = new ModuleInformationCollection();
		private readonly PageCommonModuleInstanceCollection _pageCommonModuleInstanceCollection = new PageCommonModuleInstanceCollection();
		/// <summary>
		/// Kept apart from ModuleInformationCollection even though both hold ModuleInformation
		/// items.
		/// </summary>
		private readonly ModuleInformationCollection _pageSpecificModuleInformationCollection = new ModuleInformationCollection();

		/// <summary>
		/// Page
		/// </summary>
		public Page Page
		{
			get; set; }

		/// <summary>
		/// PageParameterCollection
		/// </summary>
		public PageParameterCollection PageParameterCollection
		{
			get { return _pageParameterCollection; }
		}

		/// <summary>
		/// ModuleInformationCollection
		/// </summary>
		public ModuleInformationCollection ModuleInformationCollection
		{
			get { return _moduleInformationCollection; }
		}

		/// <summary>
		/// PageCommonModuleInstanceCollection
		/// </summary>
		public PageCommonModuleInstanceCollection PageCommonModuleInstanceCollection
		{
			get { return _pageCommonModuleInstanceCollection; }
		}

		/// <summary>
		/// FixedUrl
		/// </summary>
		public FixedUrl FixedUrl
		{
			get; set; }


		/// <summary>
		/// PageSpecificModuleInformationCollection
		/// </summary>
		public ModuleInformationCollection PageSpecificModuleInformationCollection
		{
			get { return _pageSpecificModuleInformationCollection; }
		}
	}
}
