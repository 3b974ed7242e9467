/*
 * Stores and reads Phone rows through contact stored procedures, with the overrides giving BaseDao
 * the procedure names and the column and parameter mappings. GetPhoneCollection lists a contact's
 * phones through the same row mapping, returning an empty collection when there are none.
 * DeletePhones runs a delete procedure that takes no arguments.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
	using System.Data;
	using System.Data.Common;

	using Microsoft.Practices.EnterpriseLibrary.Data;

	using MelraDex.Core.Data.Collections;
	using MelraDex.Core.Data.Dao.Interfaces;
	using MelraDex.Core.Data.Entities;
	using NullableDataReader = MelraDex.Core.Data.NullableDataReader;

	public sealed class PhoneDao : BaseDao<Phone>, IPhoneDao
	{
		protected override string InsertStoredProcedureName
		{
			get { return "adminContact_AddPhone"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicContact_GetPhoneDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminContact_UpdatePhone"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminContact_DeletePhone"; }
		}

		/// <summary>
		/// country_id may be null, so Country is read as a nullable int. contact_type_id is cast to
		/// ContactType, and any integer converts whether or not a member has that value.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, Phone entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.Number = reader.GetString("phone_number");
			entity.Country = reader.GetNullableInt32("country_id");
			entity.ContactType = (ContactType) reader.GetInt32("contact_type_id");

		}

		/// <summary>
		/// The base parameters are added first. The three names here must match the procedures'
		/// parameter names and correspond to the three columns read above.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, Phone entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			db.AddInParameter(command, "phoneNumber", DbType.String,entity.Number);
			db.AddInParameter(command, "countryId", DbType.Int32, entity.Country);
			db.AddInParameter(command, "contactTypeId", DbType.Int32, entity.ContactType);
		}

		public PhoneCollection GetPhoneCollection(int contactId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("publicContact_GetPhoneByContactIdList");
			database.AddInParameter(dbCommand, "contactId", DbType.Int32, contactId);

			PhoneCollection phoneCollection = new PhoneCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Phone phone = new Phone();
					PopulateEntityFromReader(reader, phone);
					phoneCollection.Add(phone);
				}
			}
			return phoneCollection;
		}

		/// <summary>
		/// No argument is passed, so the procedure alone decides which rows are removed. Nothing is
		/// returned, and the affected count is discarded.
		/// </summary>
		public void DeletePhones()
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminContact_DeletePhonesList");
			database.ExecuteNonQuery(dbCommand);
		}
	}
}
