/*
 * Reads predefined fields, either those of one FieldType or all of them, on top of the base
 * operations inherited from IDao.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IPredefinedFieldDao : IDao<Data.Entities.PredefinedField>
	{
		Data.Collections.PredefinedFieldCollection GetPredefinedFields(MelraDex.Core.Data.Entities.FieldType fieldType);
		MelraDex.Core.Data.Collections.PredefinedFieldCollection GetAllPredefinedFields();
	}
}
