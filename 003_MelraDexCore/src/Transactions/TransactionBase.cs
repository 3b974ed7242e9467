/*
 * Execute runs ExecuteInternal inside a TransactionScope and calls Complete only if
 * ExecuteInternal returns without throwing.
 */
using System.Transactions;

namespace MelraDex.Core.Transactions
{
    public abstract class TransactionBase
    {
        public void Execute()
        {
            using (var scope = new TransactionScope())
            {
                ExecuteInternal();
                scope.Complete();
            }
        }

        protected virtual void ExecuteInternal() { }
    }
}
