/*
 * Declares Model access over IDao: the models of a product, their count and highest display order,
 * and an update taking a nullable date.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IModelDao : IDao<Model>
    {
        ModelCollection GetModelsByProductId(int productId);

        int GetModelCountByProductId(int productId);

        int GetModelMaxDisplayOrderByProductId(int productId);

        void UpdateProductContentModified(DateTime? taskLastRunDate);
    }
}
