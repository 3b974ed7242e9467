using System;
using System.Transactions;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Thin service layer over the field, option, predefined field and mapping DAOs. Every call
    /// gets its own DAO from DaoFactory, and only DeleteFieldInformation groups several writes into
    /// one transaction.
    /// </summary>
    public class FieldService : ServiceBase, IFieldService
    {
        /// <summary>
        /// Marketing Url String.
        /// </summary>
        public const string MarketingFieldName = "Marketing Url String";

        /// <summary>
        /// Saves the field.
        /// </summary>
        /// <param name="field">The field.</param>
        public void SaveField(Field field)
        {
            DaoFactory.CreateDao<IFieldDao>().Save(field);
        }

        /// <summary>
        /// Gets the field by id.
        /// </summary>
        /// <param name="fieldId">The field id.</param>
        /// <returns></returns>
        public Field GetFieldById(int fieldId)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetById(fieldId);
        }

        /// <summary>
        /// Saves the field option.
        /// </summary>
        /// <param name="fieldOption">The field option.</param>
        public void SaveFieldOption(FieldOption fieldOption)
        {
            DaoFactory.CreateDao<IFieldOptionDao>().Save(fieldOption);
        }

        /// <summary>
        /// Gets the field.
        /// </summary>
        /// <param name="savingField">The saving field.</param>
        /// <returns></returns>
        public Field GetField(Field savingField)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetField(savingField);
        }

        /// <summary>
        /// Saves the predefined field.
        /// </summary>
        /// <param name="predefinedField">The predefined field.</param>
        public void SavePredefinedField(PredefinedField predefinedField)
        {
            DaoFactory.CreateDao<IPredefinedFieldDao>().Save(predefinedField);
        }

        /// <summary>
        /// Gets the field.
        /// </summary>
        /// <param name="fieldId">The field id.</param>
        /// <returns></returns>
        public Field GetField(int fieldId)
        {
            // Same lookup as GetFieldById, going through IFieldDao.GetById.
            return DaoFactory.CreateDao<IFieldDao>().GetById(fieldId);
        }

        /// <summary>
        /// Gets the field option.
        /// </summary>
        /// <param name="fieldOptionId">The field option id.</param>
        /// <returns></returns>
        public FieldOption GetFieldOption(int fieldOptionId)
        {
            return DaoFactory.CreateDao<IFieldOptionDao>().GetById(fieldOptionId);
        }

        /// <summary>
        /// Gets the predefined field.
        /// </summary>
        /// <param name="predefinedFieldId">The predefined field id.</param>
        /// <returns></returns>
        public PredefinedField GetPredefinedField(int predefinedFieldId)
        {
            return DaoFactory.CreateDao<IPredefinedFieldDao>().GetById(predefinedFieldId);
        }

        /// <summary>
        /// Deletes the field by field id.
        /// </summary>
        /// <param name="fieldId">The field id.</param>
        public void DeleteField(int fieldId)
        {
            DaoFactory.CreateDao<IFieldDao>().DeleteById(fieldId);
        }

        /// <summary>
        /// Deletes the field option by field option id.
        /// </summary>
        /// <param name="fieldOptionId">The field option id.</param>
        public void DeleteFieldOption(int fieldOptionId)
        {
            DaoFactory.CreateDao<IFieldOptionDao>().DeleteById(fieldOptionId);
        }

        /// <summary>
        /// Gets the application field list.
        /// </summary>
        /// <param name="fieldType">Type of the field.</param>
        /// <returns></returns>
        public FieldCollection GetApplicationFields(FieldType fieldType)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetApplicationFields(fieldType);
        }

        /// <summary>
        /// Gets the user field list.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="fieldType">Type of the field.</param>
        /// <returns></returns>
        public FieldCollection GetUserFields(int siteId, FieldType fieldType)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetUserFields(siteId, fieldType);
        }

        /// <summary>
        /// Gets the site lead type fields.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="leadTypeId">The lead type id.</param>
        /// <param name="fieldType">Type of the field.</param>
        /// <returns></returns>
        public FieldCollection GetSiteLeadTypeFields(int siteId, int leadTypeId, FieldType fieldType)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetSiteLeadTypeFields(siteId, leadTypeId, fieldType);
        }

        /// <summary>
        /// Gets the content lead type fields.
        /// </summary>
        /// <param name="contentTypeId">The content type id.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="leadTypeId">The lead type id.</param>
        /// <param name="fieldType">Type of the field.</param>
        /// <returns></returns>
        public FieldCollection GetContentLeadTypeFields(int contentTypeId, int contentId, int leadTypeId, FieldType fieldType)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetContentLeadTypeFields(contentTypeId, contentId, leadTypeId, fieldType);
        }

        /// <summary>
        /// Gets the field options.
        /// </summary>
        /// <param name="fieldId">The field id.</param>
        /// <returns></returns>
        public FieldOptionCollection GetFieldOptions(int fieldId)
        {
            // Calls a different DAO method from GetAllFieldOptions; what separates the two result
            // sets is decided inside IFieldOptionDao.
            return DaoFactory.CreateDao<IFieldOptionDao>().GetFieldOptions(fieldId);
        }

        /// <summary>
        /// Gets all field options.
        /// </summary>
        /// <param name="fieldId">The field id.</param>
        /// <returns></returns>
        public FieldOptionCollection GetAllFieldOptions(int fieldId)
        {
            return DaoFactory.CreateDao<IFieldOptionDao>().GetAllFieldOptions(fieldId);
        }

        /// <summary>
        /// Gets the predefined field list.
        /// </summary>
        /// <param name="fieldType">Type of the field.</param>
        /// <returns></returns>
        public PredefinedFieldCollection GetPredefinedFields(FieldType fieldType)
        {
            return DaoFactory.CreateDao<IPredefinedFieldDao>().GetPredefinedFields(fieldType);
        }

        /// <summary>
        /// Gets all predefined fields.
        /// </summary>
        /// <returns></returns>
        public PredefinedFieldCollection GetAllPredefinedFields()
        {
            return DaoFactory.CreateDao<IPredefinedFieldDao>().GetAllPredefinedFields();
        }

        /// <summary>
        /// Gets the lead field option information collection.
        /// </summary>
        /// <param name="leadFieldId">The lead field id.</param>
        /// <returns></returns>
        public LeadFieldOptionInformationCollection GetLeadFieldOptionInformationCollection(int leadFieldId)
        {
            // Each entry in the result pairs a lead field option with the field option it refers
            // to, in the same order as GetLeadFieldOptions returns them.
            LeadFieldOptionInformationCollection leadInfoColl = new LeadFieldOptionInformationCollection();

            LeadFieldOptionCollection leadFieldOptions = DaoFactory.CreateDao<ILeadFieldOptionDao>().GetLeadFieldOptions(leadFieldId);

            IFieldOptionDao fieldOptionDao = DaoFactory.CreateDao<IFieldOptionDao>();

            // Declared outside the loop but assigned afresh on every pass, so no value from an
            // earlier iteration is carried into a later entry.
            FieldOption fieldOption = null;
            LeadFieldOptionInformation leadInfo;

            // Makes one GetById round trip per lead field option, so the number of queries grows
            // with the number of options on the lead field. An empty result from
            // GetLeadFieldOptions gives back an empty collection rather than null.
            foreach (LeadFieldOption leadFieldOption in leadFieldOptions)
            {
                leadInfo = new LeadFieldOptionInformation();
                // The FieldOption fetched here is stored exactly as GetById returns it, with no
                // check, so a missing option ends up in the result however that DAO reports it.
                fieldOption = fieldOptionDao.GetById(leadFieldOption.FieldOptionId);

                leadInfo.LeadFieldOption = leadFieldOption;
                leadInfo.FieldOption = fieldOption;

                leadInfoColl.Add(leadInfo);
            }

            return leadInfoColl;
        }

        /// <summary>
        /// Deletes the field options.
        /// </summary>
        /// <param name="fieldId">The field id.</param>
        public void DeleteFieldOptions(int fieldId)
        {
            DaoFactory.CreateDao<IFieldOptionDao>().DeleteFieldOptions(fieldId);
        }

        /// <summary>
        /// Deletes the field information.
        /// </summary>
        /// <param name="fieldId">The field id.</param>
        public void DeleteFieldInformation(int fieldId)
        {
            // Deleting a field takes two separate DAO calls, one for its options and one for the
            // field row, so a shared ambient transaction keeps them atomic: if either call throws,
            // Complete is never reached and both deletes roll back, so the options are never
            // removed while the field stays behind.
            using (var ts = new TransactionScope())
            {
                // Options go first so that no option row is left pointing at a field that has
                // already been deleted; swapping these two calls would delete the parent before
                // its children.
                DeleteFieldOptions(fieldId);
                DeleteField(fieldId);
                // Complete must stay the last statement inside the scope. Any exception thrown
                // earlier skips it, and disposing the scope without it rolls back every delete
                // issued under this transaction.
                ts.Complete();
            }
        }

        /// <summary>
        /// Deletes the field list by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteFieldListBySiteId(int siteId)
        {
            // This runs as a single DAO call with no transaction of its own, so it is not atomic
            // together with DeleteFieldOptionListBySiteId or the mapping deletes; whoever calls
            // these together decides their order and any transaction around them.
            DaoFactory.CreateDao<IFieldDao>().DeleteFieldListBySiteId(siteId);
        }

        /// <summary>
        /// Deletes the field option list by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteFieldOptionListBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IFieldOptionDao>().DeleteFieldOptionListBySiteId(siteId);
        }

        /// <summary>
        /// Gets the custom user fields.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        public FieldCollection GetCustomUserFields(int siteId)
        {
            // Fixes the content type to ContentType.User; otherwise this does what GetCustomFields
            // does.
            return DaoFactory.CreateDao<IFieldDao>().GetCustomFields(siteId, ContentType.User);
        }

        /// <summary>
        /// Gets the custom fields.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="contentType">contentType.</param>
        /// <returns></returns>
        public FieldCollection GetCustomFields(int siteId, ContentType contentType)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetCustomFields(siteId, contentType);
        }

        /// <summary>
        /// Deletes the field to field.
        /// </summary>
        /// <param name="fieldToFieldId">The field to field id.</param>
        public void DeleteFieldToField(int fieldToFieldId)
        {
            DaoFactory.CreateDao<IFieldToFieldDao>().DeleteById(fieldToFieldId);
        }

        /// <summary>
        /// Gets the field to field.
        /// </summary>
        /// <param name="fieldToFieldId">The field to field id.</param>
        /// <returns></returns>
        public FieldToField GetFieldToField(int fieldToFieldId)
        {
            return DaoFactory.CreateDao<IFieldToFieldDao>().GetById(fieldToFieldId);
        }

        /// <summary>
        /// Gets the field to field.
        /// </summary>
        /// <param name="sourceFieldId">The source field id.</param>
        /// <param name="destinationFieldId">The destination field id.</param>
        /// <returns></returns>
        public FieldToField GetFieldToField(int sourceFieldId, int destinationFieldId)
        {
            return DaoFactory.CreateDao<IFieldToFieldDao>().GetFieldToFieldBySourceAndDestination(sourceFieldId, destinationFieldId);
        }

        /// <summary>
        /// Saves the field to field.
        /// </summary>
        /// <param name="fieldToField">The field to field.</param>
        public void SaveFieldToField(FieldToField fieldToField)
        {
            DaoFactory.CreateDao<IFieldToFieldDao>().Save(fieldToField);
        }

        /// <summary>
        /// Gets the fields by site and type.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="fieldType">Type of the field.</param>
        /// <returns></returns>
        public FieldCollection GetFieldsBySiteAndType(int siteId, FieldType fieldType)
        {
            // Calls the same DAO method as GetUserFields, so for the same arguments both methods
            // return the same result.
            return DaoFactory.CreateDao<IFieldDao>().GetUserFields(siteId, fieldType);
        }

        /// <summary>
        /// Gets the field to field mappings of the site's check box list fields.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        public FieldToFieldCollection GetAllFieldToFieldMappings(int siteId)
        {
            // One DAO instance is created and reused for every source field in the loop below,
            // instead of one per field.
            var fieldToFieldDao = DaoFactory.CreateDao<IFieldToFieldDao>();
            var collection = new FieldToFieldCollection();
            // Only CheckBoxList fields of the site are looked at, so a mapping whose source field
            // has any other type is never part of this result.
            var coll = GetFieldsBySiteAndType(siteId, FieldType.CheckBoxList);
            foreach (Field field in coll)
            {
                // The mappings of each source field are appended in the order the fields are
                // enumerated, and nothing here removes duplicates. A site with no CheckBoxList
                // fields gives an empty collection.
                collection.AddRange(fieldToFieldDao.GetFieldToFieldsBySource(field.Id));
            }
            return collection;
        }

        /// <summary>
        /// Gets the field option mapping.
        /// </summary>
        /// <param name="sourceField">The source field.</param>
        /// <param name="destinationField">The destination field.</param>
        /// <returns></returns>
        public FieldOptionToFieldOptionCollection GetFieldOptionMappings(int sourceField, int destinationField)
        {
            // The arguments are field ids, used as the source and the destination of the option
            // mapping.
            return DaoFactory.CreateDao<IFieldOptionToFieldOptionDao>().GetFieldOptionToFieldOptions(sourceField, destinationField);
        }

        /// <summary>
        /// Deletes the field option mapping.
        /// </summary>
        /// <param name="fieldOptionToFieldOptionId">The field option to field option id.</param>
        public void DeleteFieldOptionMapping(int fieldOptionToFieldOptionId)
        {
            DaoFactory.CreateDao<IFieldOptionToFieldOptionDao>().DeleteById(fieldOptionToFieldOptionId);
        }

        /// <summary>
        /// Saves the field option mapping.
        /// </summary>
        /// <param name="fieldOptionToFieldOption">The field option to field option.</param>
        public void SaveFieldOptionMapping(FieldOptionToFieldOption fieldOptionToFieldOption)
        {
            DaoFactory.CreateDao<IFieldOptionToFieldOptionDao>().Save(fieldOptionToFieldOption);
        }

        /// <summary>
        /// Deletes the field option mappings.
        /// </summary>
        /// <param name="sourceField">The source field.</param>
        /// <param name="destinationField">The destination field.</param>
        public void DeleteFieldOptionMappings(int sourceField, int destinationField)
        {
            // Removes every option mapping between this pair of fields in a single DAO call.
            DaoFactory.CreateDao<IFieldOptionToFieldOptionDao>().DeleteFieldOptionToFieldOptions(sourceField, destinationField);
        }

        /// <summary>
        /// Gets the field to field mapping.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public FieldToFieldCollection GetFieldToFieldMapping(int source)
        {
            return DaoFactory.CreateDao<IFieldToFieldDao>().GetFieldToFieldsBySource(source);
        }

        /// <summary>
        /// Gets the field to field mapping by prerequisite field
        /// </summary>
        /// <param name="prerequisite"></param>
        /// <returns></returns>
        public FieldToFieldCollection GetFieldToFieldMappingByPrerequisiteField(int prerequisite)
        {
            return DaoFactory.CreateDao<IFieldToFieldDao>().GetFieldToFieldsByPrerequisite(prerequisite);
        }

        /// <summary>
        /// Gets the field to field mapping by destination field.
        /// </summary>
        /// <param name="destination">The destination.</param>
        /// <returns></returns>
        public FieldToFieldCollection GetFieldToFieldMappingByDestinationField(int destination)
        {
            return DaoFactory.CreateDao<IFieldToFieldDao>().GetFieldToFieldsByDestination(destination);
        }

        /// <summary>
        /// Deletes the field to field by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteFieldMappingsBySiteId(int siteId)
        {
            // Runs on its own with no transaction, in the same way as the other by-site deletes;
            // any ordering against the field and option deletes for the same site is up to the
            // caller.
            DaoFactory.CreateDao<IFieldToFieldDao>().DeleteFieldMappingsBySite(siteId);
        }

        /// <summary>
        /// Deletes the field option mappings by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteFieldOptionsMappingsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IFieldOptionToFieldOptionDao>().DeleteFieldOptionMappingsBySite(siteId);
        }

        /// <summary>
        /// Gets the fields by segment field type id.
        /// </summary>
        /// <param name="segmentFieldTypeId">Segment Field Type Id.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        public FieldCollection GetFieldsBySegmentFieldTypeId(int segmentFieldTypeId, int siteId)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetFieldsBySegmentFieldTypeId(segmentFieldTypeId, siteId);
        }

        /// <summary>
        /// Looks a field up by name within one site, so the same name can be used on different
        /// sites.
        /// </summary>
        public Field GetFieldByName(string fieldName, int siteId)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetFieldByName(fieldName, siteId);
        }

        /// <summary>
        /// The field type is given here as its raw int id, whereas the other lookups take the
        /// FieldType enum.
        /// </summary>
        public Field GetFieldByNameSiteIdFieldType(string fieldName, int siteId, int fieldTypeId)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetFieldByNameSiteIdFieldType(fieldName, siteId, fieldTypeId);
        }

        public FieldOptionCollection GetFieldOptionsBySiteIdFieldType(int siteId, ContentType fieldContentType)
        {
            return DaoFactory.CreateDao<IFieldOptionDao>().GetFieldOptionsBySiteIdFieldType(siteId, fieldContentType);
        }

        public FieldCollection GetAllCustomFields(ContentType fieldContentType)
        {
            return DaoFactory.CreateDao<IFieldDao>().GetAllCustomFields(fieldContentType);
        }

        public FieldCollection RetrieveFields(int siteId, ContentType fieldContentType)
        {
            return DaoFactory.CreateDao<IFieldDao>().RetrieveFields(siteId, fieldContentType);
        }

        public FieldCollection RetrieveFields(int siteId, ContentType fieldContentType, FieldType fieldType)
        {
            return DaoFactory.CreateDao<IFieldDao>().RetrieveFields(siteId, fieldContentType, fieldType);
        }
    }
}
