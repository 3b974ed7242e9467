using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Used to access, create, update, and delete addresses.
	/// </summary>
	public sealed class AddressDao : BaseDao<Address>, IAddressDao
	{
		#region Constants
		/* No constants */
		#endregion

		#region Protected Properties
		/// <summary>
		/// Gets the name of delete stored procedure.
		/// </summary>
		/// <value>The name of delete stored procedure.</value>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminContact_DeleteAddress"; }
		}

		/// <summary>
		/// Gets the name of insert stored procedure.
		/// </summary>
		/// <value>The name of insert stored procedure.</value>
		protected override string InsertStoredProcedureName
		{
			get { return "adminContact_AddAddress"; }
		}

		/// <summary>
		/// Gets the name of update stored procedure.
		/// </summary>
		/// <value>The name of update stored procedure.</value>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminContact_UpdateAddress"; }
		}

		/// <summary>
		/// Gets the name of select stored procedure.
		/// </summary>
		/// <value>The name of select stored procedure.</value>
		protected override string SelectStoredProcedureName
		{
			get { return "publicContact_GetAddressDetail"; }
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Populates the entity from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="entity">The entity.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, Address entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			// The stored integer is cast to the enum without a range check. An id with no matching
			// member still produces a ContactType value.
			entity.ContactType = (ContactType) reader.GetInt32("contact_type_id");
			entity.Company = reader.GetString("company");
			entity.Attention = reader.GetString("attention");
			entity.Address1 = reader.GetString("address1");
			entity.Address2 = reader.GetString("address2");
			entity.City = reader.GetString("city");
			entity.State = reader.GetString("state");
			entity.PostalCode = reader.GetString("postal_code");
			entity.Country = reader.GetInt32("country_id");
		}

		/// <summary>
		/// Populates the parameters from entity.
		/// </summary>
		/// <param name="db">The database.</param>
		/// <param name="command">The command.</param>
		/// <param name="entity">The entity.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, Address entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			// The enum is passed as an Int32 parameter, mirroring the cast on read.
			db.AddInParameter(command, "contactTypeId", DbType.Int32, entity.ContactType);
			db.AddInParameter(command, "company", DbType.String, entity.Company);
			db.AddInParameter(command, "attention", DbType.String, entity.Attention);
			db.AddInParameter(command, "address1", DbType.String, entity.Address1);
			db.AddInParameter(command, "address2", DbType.String, entity.Address2);
			db.AddInParameter(command, "city", DbType.String, entity.City);
			db.AddInParameter(command, "state", DbType.String, entity.State);
			db.AddInParameter(command, "postalCode", DbType.String, entity.PostalCode);
			db.AddInParameter(command, "countryId", DbType.Int32, entity.Country);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Retrieves an address with the specified id.
		/// </summary>
		/// <param name="contactId">The id of contact to retrieve the address.</param>
		/// <returns>
		/// Returns the <see cref="Address"/> with the specified id.
		/// </returns>
		public AddressCollection GetAddressCollection(int contactId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("publicContact_GetAddressByContactIdList");

			db.AddInParameter(command, "contactId", DbType.Int32, contactId);

			// When the contact has no addresses, an empty collection is returned, never null.
			AddressCollection entityList = new AddressCollection();

			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var address = new Address();
					PopulateEntityFromReader(reader, address);
					entityList.Add(address);
				}
			}

			return entityList;
		}

		/// <summary>
		/// Deletes the addresses.
		/// </summary>
		public void DeleteAddresses()
		{
			// Takes no parameters, so it runs the list delete with no site or contact filter
			// applied in this code.
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("adminContact_DeleteAddressList");
			db.ExecuteNonQuery(command);
		}
		#endregion
	}
}
