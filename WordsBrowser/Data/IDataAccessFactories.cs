/*
 * Factory contracts for one reference type T: each supplies a query provider and a unit-of-work
 * factory, and the derived one also supplies a repository.
 */
using AK.Data;

namespace WordsBrowser.Data
{
    public interface IDataAccessFactoryBase<T> where T : class
    {
        #region Methods
        IQueryProvider<T> GetQueryProvider();
        IUnitOfWorkFactory GetUnitOfWorkFactory();
        #endregion
    }

    public interface IDataAccessCrOneUpdOneDelManyFactory<T> : IDataAccessFactoryBase<T> where T : class
    {
        #region Methods
        IRepositoryCrOneUpdOneDelMany<T> GetRepository();
        #endregion
    }
}
