/*
 * Maps the links between campaign types and email templates between CampaignTypeEmailTemplate
 * entities and stored procedures. BaseDao gets the four procedure names plus the parameter and
 * column mappings, and this class adds a list read and two bulk deletes of its own. Each public
 * method opens a Database from DatabaseFactory, builds a stored procedure command, binds one
 * integer and runs it. The list read reuses PopulateEntityFromReader, so its rows are mapped the
 * same way as in single-entity reads.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
  public sealed class CampaignTypeEmailTemplateDao : BaseDao<CampaignTypeEmailTemplate>, ICampaignTypeEmailTemplateDao
  {

    #region Name of Sp

    /// <summary>
    /// These four names override BaseDao's properties, and each must match the name of a procedure
    /// that exists in the database.
    /// </summary>
    protected override string InsertStoredProcedureName
    {
      get
      {
        return "adminBulkEmail_AddCampaignTypeEmailTemplate";
      }
    }

    protected override string SelectStoredProcedureName
    {
      get
      {
        return "adminBulkEmail_GetCampaignTypeEmailTemplateDetail";
      }
    }

    protected override string UpdateStoredProcedureName
    {
      get
      {
        return "adminBulkEmail_UpdateCampaignTypeEmailTemplate";
      }
    }

    protected override string DeleteStoredProcedureName
    {
      get
      {
        return "adminBulkEmail_DeleteCampaignTypeEmailTemplate";
      }
    }

    #endregion Name of Sp

    /// <summary>
    /// The base parameters are added first, then the four link fields; these camelCase names must
    /// match the parameters declared by the insert and update procedures.
    /// </summary>
    protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, CampaignTypeEmailTemplate entity)
    {
      base.PopulateParametersFromEntity(db, command, entity);

      db.AddInParameter(command, "campaignTypeId", DbType.Int32, entity.CampaignTypeId);
      db.AddInParameter(command, "emailTemplateId", DbType.Int32, entity.EmailTemplateId);
      db.AddInParameter(command, "defaultHtmlTemplate", DbType.Boolean, entity.DefaultHtmlTemplate);
      db.AddInParameter(command, "defaultTextTemplate", DbType.Boolean, entity.DefaultTextTemplate);
    }

    /// <summary>
    /// The reader uses snake_case result column names, not the camelCase parameter names above.
    /// GetCampaignTypeEmailTemplates uses this same mapping, so a new column added here shows up in
    /// both the single and the list reads.
    /// </summary>
    protected override void PopulateEntityFromReader(NullableDataReader reader, CampaignTypeEmailTemplate entity)
    {
      base.PopulateEntityFromReader(reader, entity);

      entity.CampaignTypeId = reader.GetInt32("campaign_type_id");
      entity.EmailTemplateId = reader.GetInt32("email_template_id");
      entity.DefaultHtmlTemplate = reader.GetBoolean("default_html_template");
      entity.DefaultTextTemplate = reader.GetBoolean("default_text_template");
    }

    #region ICampaignTypeEmailTemplateDao Members

    /// <summary>
    /// Maps each row the list procedure returns through PopulateEntityFromReader. When there are no
    /// rows the result is an empty collection, not null. The using block disposes the reader even
    /// if mapping a row throws.
    /// </summary>
    public CampaignTypeEmailTemplateCollection GetCampaignTypeEmailTemplates(int campaignTypeId)
    {
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand command = db.GetStoredProcCommand("adminBulkEmail_GetCampaignTypeEmailTemplateByCampaignIdList");

      db.AddInParameter(command, "campaignTypeId", DbType.Int32, campaignTypeId);

      CampaignTypeEmailTemplateCollection collection = new CampaignTypeEmailTemplateCollection();

      using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
      {
        while (reader.Read())
        {
          CampaignTypeEmailTemplate entity = new CampaignTypeEmailTemplate();
          PopulateEntityFromReader(reader, entity);

          collection.Add(entity);
        }
      }

      return collection;
    }


    /// <summary>
    /// Removes every link for one campaign type in one call. It returns nothing, so the caller
    /// cannot see how many rows were deleted.
    /// </summary>
    public void DeleteCampaignTypeEmailTemplatesByCampaignTypeId(int campaignTypeId)
    {
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand command = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignTypeEmailTemplateByCampaignTypeIdList");

      db.AddInParameter(command, "campaignTypeId", DbType.Int32, campaignTypeId);

      db.ExecuteNonQuery(command);
    }

    /// <summary>
    /// The delete is scoped by a site id, not a campaign type id, and runs through the site-scoped
    /// procedure.
    /// </summary>
    public void DeleteCampaignTypeEmailTemplateList(int siteId)
    {
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand command = db.GetStoredProcCommand("adminBulkEmail_DeleteCampaignTypeEmailTemplateBySiteIdList");

      db.AddInParameter(command, "siteId", DbType.Int32, siteId);

      db.ExecuteNonQuery(command);
    }

    #endregion
  }


}
