using System;

using MelraDex.Core.Collections;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	///<summary>
	/// Represents a collection of CompressionGroupInformation objects.
	///</summary>
	[Serializable]
	public class CompressionGroupInformationCollection : Collection<CompressionGroupInformation>
	{
	}
}
