using System;

using MelraDex.Core.Collections;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentActionUrlInformation objects.
	///</summary>
	[Serializable]
	public class ContentActionUrlInformationCollection : Collection<ContentActionUrlInformation>
	{
	}
}
