#region Using Directives

using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Manage all interactions to the metadata table.
	/// </summary>
	public sealed class MetadataDao : BaseDao<Metadata>, IMetadataDao
	{
		#region BaseDao Abstract Members

		/// <summary>
		/// Populates the Metadata object passed from the <see cref="NullableDataReader"/> object passed.
		/// </summary>
		/// <param name="reader">NullableDataReader for the Metadata object.</param>
		/// <param name="entity">Metadata object to be populated from Database.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, Metadata entity)
		{
			// Only name and value are mapped beyond the shared base columns.
			base.PopulateEntityFromReader(reader, entity);
			entity.Name = reader.GetString("name");
			entity.Value = reader.GetString("value");
		}

		/// <summary>
		/// The base CRUD procedure names throw, so only the read through GetMetadata is usable for
		/// this type.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { throw new NotImplementedException(); }
		}

		protected override string SelectStoredProcedureName
		{
			get { throw new NotImplementedException(); }
		}

		protected override string UpdateStoredProcedureName
		{
			get { throw new NotImplementedException(); }
		}

		protected override string DeleteStoredProcedureName
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Populates all the stored procedure parameters for Insert and Update operations.
		/// </summary>
		/// <param name="db">Database object for the operation.</param>
		/// <param name="command">DbCommand for the operation.</param>
		/// <param name="entity">Metadata object containing the information to be inserted into or to update the database.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, Metadata entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "name", DbType.String, entity.Name);
			db.AddInParameter(command, "value", DbType.String, entity.Value);
		}

		#endregion

		#region IMetadataDao Members

		/// <summary>
		/// Get MetaData by Name.
		/// </summary>
		/// <param name="name">Name of the MetaData to fetch.</param>
		/// <returns>MetaData for Name asked.</returns>
		public Metadata GetMetadata(string name)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminMetaData_GetMetaDataByNameDetail");
			database.AddInParameter(dbCommand, "name", DbType.String, name);

			Metadata metadata = null;

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				// The loop overwrites the entity on each row, so with several rows for one name
				// the last row wins; with none, null is returned.
				while (reader.Read())
				{
					metadata = new Metadata();
					PopulateEntityFromReader(reader, metadata);
				}
			}

			return metadata;
		}

		#endregion
	}
}
