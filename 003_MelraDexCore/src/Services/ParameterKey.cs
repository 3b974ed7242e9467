#region

using System.Collections;
using System.Text;

#endregion

namespace MelraDex.Core.Services
{
	/// <summary>
	/// ParameterKey is used to construct cache keys for an entity.
	/// </summary>
	public class ParameterKey : BaseParameterKey, IParameterKey
	{
		/// <summary>
		/// The prefixes keep keys for different entity types apart even when they share the same
		/// numeric id.
		/// </summary>
		private const string ProductParameterKeyPrefix = "ProductParameterKey-";
		private const string CategoryParameterKeyPrefix = "CategoryParameterKey-";
		private const string VendorParameterKeyPrefix = "VendorParameterKey-";
		private const string SiteParameterKeyPrefix = "SiteParameterKey-";

		private const string SiteIdKey = "sid";
		private const string CategoryIdKey = "cid";
		private const string ProductIdKey = "pid";
		private const string VendorIdKey = "vid";

		/// <summary>
		/// An entity value outside the switch leaves ParameterKeyPrefix and EntityIdKey null.
		/// </summary>
		internal ParameterKey(ParameterEntity entity, int entityId)
		{
			// Initialize EntityId value
			EntityId = entityId;

			// Initialize EntityIdKey and ParameterKeyPrefix for key construct
			switch (entity)
			{
				case ParameterEntity.Product:
					ParameterKeyPrefix = ProductParameterKeyPrefix;
					EntityIdKey = ProductIdKey;
					break;

				case ParameterEntity.Category:
					ParameterKeyPrefix = CategoryParameterKeyPrefix;
					EntityIdKey = CategoryIdKey;
					break;

				case ParameterEntity.Vendor:
					ParameterKeyPrefix = VendorParameterKeyPrefix;
					EntityIdKey = VendorIdKey;
					break;

				case ParameterEntity.Site:
					ParameterKeyPrefix = SiteParameterKeyPrefix;
					EntityIdKey = SiteIdKey;
					break;
			}
		}

		internal enum ParameterEntity
		{
			Product,
			Category,
			Vendor,
			Site
		} ;

		/// <summary>
		/// Get full cache key for the entity
		/// </summary>
		/// <returns></returns>
		public string Key
		{
			get { return GetFullKey(); }
		}

		private int EntityId { get; set; }

		private string EntityIdKey { get; set; }

		private string ParameterKeyPrefix { get; set; }

		/// <summary>
		/// Get Prefix to construct key string
		/// </summary>
		/// <returns></returns>
		public string Prefix
		{
			get { return (ParameterKeyPrefix); }
		}

		/// <summary>
		/// Get key components name/value
		/// </summary>
		/// <returns></returns>
		public ArrayList Components
		{
			get { return (GetKeyComponents()); }
		}

		/// <summary>
		/// Builds the key components based on the Entity for comparision
		/// </summary>
		/// <returns></returns>
		private ArrayList GetKeyComponents()
		{
			var keys = new ArrayList();

			// An EntityId of zero produces an empty component list, while the full key built by
			// GetFullKey still includes that zero id.
			if (EntityId != 0)
			{
				// Append Entity & Entity Id                
				AddToComponentList(keys, EntityIdKey, EntityId);
			}

			return keys;
		}

		/// <summary>
		/// The full key is the prefix followed by the id subkey, in the format produced by
		/// AppendSubkey.
		/// </summary>
		private string GetFullKey()
		{
			var key = new StringBuilder();

			key.Append(Prefix);

			AppendSubkey(key, EntityIdKey, EntityId);

			return (key.ToString());
		}
	}
}
