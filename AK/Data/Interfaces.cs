using System.Collections.Generic;

namespace AK.Data
{
    /// <summary>
    /// Reads every stored item.
    /// </summary>
    public interface IQueryProvider<T>
    {
        IEnumerable<T> GetAll();
    }

    /// <summary>
    /// Holds the loaded items together with their pending states.
    /// </summary>
    public interface IContextHolder<T>
    {
        IEnumerable<T> Store { get; }

        /// <summary>
        /// Forgets the pending states after a successful save.
        /// </summary>
        void ResetStore();
    }

    public interface IContextHolderUpdDel<T> : IContextHolder<T>
    {
        void Add(T item);
        void Update(T item);
        void Delete(IEnumerable<T> items);
    }

    /// <summary>
    /// Writes the pending states of a holder to the store.
    /// </summary>
    public interface IContextSaver<T>
    {
        bool SaveChanges(IContextHolder<T> contextHolder);
    }

    public interface IUnitOfWork
    {
        void Commit();
    }

    public interface IUnitOfWorkFactory
    {
        IUnitOfWork Create();
    }

    /// <summary>
    /// Creates one item, updates one item and deletes many.
    /// </summary>
    public interface IRepositoryCrOneUpdOneDelMany<T>
    {
        IEnumerable<T> GetAll();
        void Add(T item);
        void Update(T item);
        void Delete(IEnumerable<T> items);
    }

    public interface IServiceCrOneUpdOneDelMany<T>
    {
        void Update(T item);
        void SaveChanges();
    }
}
