using System;

using MelraDex.Core.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	///<summary>
	/// Represents a collection of AdminOperation objects.
	///</summary>
	[Serializable]
	public class AdminOperationCollection : Collection<AdminOperation>
	{
	}
}
