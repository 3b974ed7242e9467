/*
 * Maps Email entities to stored procedures: the four procedure-name overrides and the two populate
 * overrides serve the operations inherited from BaseDao<Email>, while the public methods run list
 * and bulk-delete procedures directly. Each list method creates the default database from the
 * Enterprise Library configuration, binds one input parameter, reads the result rows through a
 * NullableDataReader and fills a new Email per row with PopulateEntityFromReader. Every row a list
 * procedure returns therefore needs the contact_type_id and email columns as well as whatever the
 * base mapping reads. The class has no fields, so calls share no state.
 */
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public sealed class EmailDao : BaseDao<Email>, IEmailDao
	{
		#region Overrides of BaseDao<Email>
		protected override string InsertStoredProcedureName
		{
			get { return "adminContact_AddEmail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminContact_UpdateEmail"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicContact_GetEmailDetail"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminContact_DeleteEmail"; }
		}

		/// <summary>
		/// The base parameters are bound first, then contactTypeId and emailAddress; the
		/// ContactType enum value is handed over as the value for an Int32 parameter.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, Email entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			db.AddInParameter(command, "contactTypeId", System.Data.DbType.Int32, entity.ContactType);
			db.AddInParameter(command, "emailAddress", System.Data.DbType.String, entity.EmailAddress);
		}

		protected override void PopulateEntityFromReader(NullableDataReader reader, Email entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			// The cast is unchecked: a contact_type_id of 7 becomes (ContactType)7 even when no
			// member has that value.
			entity.ContactType = (ContactType)reader.GetInt32("contact_type_id");
			entity.EmailAddress = reader.GetString("email");
		}
		#endregion

		#region Public Methods
		public EmailCollection GetEmailCollection(int contactId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("publicContact_GetEmailByContactIdList");

			db.AddInParameter(dbCommand, "contactId", System.Data.DbType.Int32, contactId);

			EmailCollection collection = new EmailCollection();

			// The using block disposes the reader and its result set even if mapping a row throws;
			// in that case the rows already collected are discarded with the exception.
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Email entity = new Email();

					PopulateEntityFromReader(reader, entity);

					collection.Add(entity);
				}
			}

			return collection;
		}

		public EmailCollection GetSiteAdminEmails(int siteId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("publicContact_GetSiteAdminEmailBySiteIdList");

			db.AddInParameter(dbCommand, "siteId", System.Data.DbType.Int32, siteId);

			EmailCollection collection = new EmailCollection();

			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Email entity = new Email();

					PopulateEntityFromReader(reader, entity);

					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// userIdList reaches the procedure as one string parameter, so how it is split into ids is
		/// decided by the procedure, not here.
		/// </summary>
		public EmailCollection GetUserEmails(string userIdList)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("publicContact_GetUserEmailByUserIdList");

			db.AddInParameter(dbCommand, "userIdList", System.Data.DbType.String, userIdList);

			EmailCollection collection = new EmailCollection();

			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Email entity = new Email();

					PopulateEntityFromReader(reader, entity);

					collection.Add(entity);
				}
			}

			return collection;
		}
		#endregion

		#region Delete

		/// <summary>
		/// No parameters are sent, so which rows are removed depends only on
		/// adminContact_DeleteEmailList.
		/// </summary>
		public void DeleteEmails()
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminContact_DeleteEmailList");

			db.ExecuteNonQuery(dbCommand);
		}

		#endregion
	}
}
