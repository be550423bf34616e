using System.Collections.Generic;
using System.Linq;

namespace AK.Data
{
    /// <summary>
    /// Passes every change to the context holder; nothing is written before the unit of work is
    /// committed.
    /// </summary>
    public class RepositoryCrOneUpdOneDelMany<T> : IRepositoryCrOneUpdOneDelMany<T> where T : Entity
    {
        protected readonly IContextHolderUpdDel<T> _holder;

        public RepositoryCrOneUpdOneDelMany(IContextHolderUpdDel<T> holder)
        {
            _holder = holder;
        }

        /// <summary>
        /// The stored items without the ones marked deleted.
        /// </summary>
        public IEnumerable<T> GetAll()
        {
            return _holder.Store.Where(item => item.ObjectState != ObjectState.Deleted).ToList();
        }

        public void Add(T item)
        {
            _holder.Add(item);
        }

        public void Update(T item)
        {
            _holder.Update(item);
        }

        public void Delete(IEnumerable<T> items)
        {
            _holder.Delete(items);
        }
    }

    public class ServiceCrOneUpdOneDelMany<T> : IServiceCrOneUpdOneDelMany<T>
    {
        protected readonly IRepositoryCrOneUpdOneDelMany<T> _updRep;
        private readonly IUnitOfWorkFactory _uowFactory;

        public ServiceCrOneUpdOneDelMany(IRepositoryCrOneUpdOneDelMany<T> repository, IUnitOfWorkFactory uowFactory)
        {
            _updRep = repository;
            _uowFactory = uowFactory;
        }

        public IEnumerable<T> GetAll()
        {
            return _updRep.GetAll();
        }

        public void Add(T item)
        {
            _updRep.Add(item);
        }

        public void Update(T item)
        {
            _updRep.Update(item);
        }

        public void Delete(IEnumerable<T> items)
        {
            _updRep.Delete(items);
        }

        /// <summary>
        /// Writes every pending change of the shared holder.
        /// </summary>
        public void SaveChanges()
        {
            _uowFactory.Create().Commit();
        }
    }
}
