using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ModelInformation will bring back the model and Specifications of a model.
	/// </summary>
	[Serializable]
	public class ModelInformation
	{
	    /// <summary>
	    /// Created with the instance, so it is never null.
	    /// </summary>
	    private SpecificationInformationCollection _specificationsInformation = new SpecificationInformationCollection();

		/// <summary>
		/// Starts as a new Model so Model is non-null by default, but the setter can still put null
		/// here.
		/// </summary>
		private Model _model = new Model();

		/// <summary>
		/// Model
		/// </summary>
		public Model Model
		{
			get { return _model; }
			set { _model = value; }
		}

		/// <summary>
		/// SpecificationsInformation
		/// </summary>
		public SpecificationInformationCollection SpecificationsInformation
		{
			get { return _specificationsInformation; }
		}
	}
}
