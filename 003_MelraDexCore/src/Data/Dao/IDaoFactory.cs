namespace MelraDex.Core.Data.Dao
{
    /// <summary>
    /// Represents a class that create an instance of an object that implements
    /// the IDao interface.
    /// </summary>
    public interface IDaoFactory
    {
        /// <summary>
        /// Returns an implementation of the requested contract type T; callers pass an interface
        /// such as IActionDao.
        /// </summary>
        T CreateDao<T>();
    }
}
