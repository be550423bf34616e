using System;
using System.Collections.Generic;
using System.Linq;

namespace AK.Data
{
    /// <summary>
    /// Keeps the items of a query provider in a list, loaded on first use, and marks the ones that
    /// are added, updated or deleted. After a save the list is dropped, so the next use reads the
    /// store again.
    /// </summary>
    public abstract class ListContextHolderUpdDel<T> : IContextHolderUpdDel<T> where T : Entity
    {
        private readonly IQueryProvider<T> _provider;
        private List<T> _store;

        protected ListContextHolderUpdDel(IQueryProvider<T> provider)
        {
            _provider = provider;
        }

        public IEnumerable<T> Store
        {
            get { return List; }
        }

        protected List<T> List
        {
            get { return _store ?? (_store = _provider.GetAll().ToList()); }
        }

        /// <summary>
        /// The items loaded so far, without loading them: changes wait only in a loaded list.
        /// </summary>
        protected IEnumerable<T> Loaded
        {
            get { return _store ?? Enumerable.Empty<T>(); }
        }

        public virtual void Add(T item)
        {
            item.ObjectState = ObjectState.Added;
            List.Add(item);
        }

        public abstract void Update(T item);

        public abstract void Delete(IEnumerable<T> items);

        /// <summary>
        /// Puts item in the place of the stored item that match finds and returns it; without a
        /// match it returns null and the list stays as it was.
        /// </summary>
        protected T Update(T item, Func<T, T, bool> match)
        {
            var index = List.FindIndex(stored => match(stored, item));
            if (index < 0)
                return null;

            List[index] = item;
            return item;
        }

        /// <summary>
        /// The stored items that match any of items.
        /// </summary>
        protected IEnumerable<T> Delete(IEnumerable<T> items, Func<T, T, bool> match)
        {
            return List.Where(stored => items.Any(item => match(stored, item)));
        }

        public virtual void ResetStore()
        {
            _store = null;
        }
    }
}
