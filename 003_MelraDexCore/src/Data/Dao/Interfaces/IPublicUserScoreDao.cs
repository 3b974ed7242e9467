/*
 * Declares PublicUserScore lookup and deletion by public user id, and two batch operations over
 * scores, each limited by a batchSize.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IPublicUserScoreDao : IDao<PublicUserScore>
    {
        PublicUserScore GetPublicUserScoreByPublicUserId(int publicUserid);

        void DepreciatePublicUserScore(float optOutPercentage, int window, int batchSize);

        void OptOutPublicUserByScore(int optOutScore, int batchSize);
        void DeletePublicUserScoreByPublicUserId(int publicUserId);
    }
}
