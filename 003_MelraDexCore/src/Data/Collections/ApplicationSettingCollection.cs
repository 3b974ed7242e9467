using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ApplicationSetting objects.
	///</summary>
	[Serializable]
	public class ApplicationSettingCollection : EntityCollection<MelraDex.Core.Data.Entities.ApplicationSetting>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ApplicationSettingCollection() {}
	}
}
