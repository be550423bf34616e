using System;
using System.Collections.Generic;
using System.Linq;
using AK.Data;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
    /// <summary>
    /// Tracks the periods that are changed until they are saved; periods are matched by their start
    /// day, and reads give the period as it is stored unless it waits to be saved.
    /// </summary>
    internal class PeriodWordLinksContextHolder : ListContextHolderUpdDel<PeriodWordLinks>, IPeriodWordLinksContextHolder
    {
        private readonly IWordLinkQueryProvider _provider;

        public PeriodWordLinksContextHolder(IWordLinkQueryProvider provider)
            : base(provider)
        {
            _provider = provider;
        }

        public PeriodWordLinks GetByDate(DateTime dt)
        {
            return Loaded.FirstOrDefault(p => p.ObjectState != ObjectState.Unchanged && p.DateStart == dt.Date)
                ?? _provider.GetByDate(dt);
        }

        /// <summary>
        /// A period that is not stored yet is added as it is; a stored one is marked updated, so its
        /// word links are saved by their own states.
        /// </summary>
        public override void Update(PeriodWordLinks item)
        {
            if (base.Update(item, (stored, it) => stored.DateStart == it.DateStart) == null)
                List.Add(item);
            if (item.ObjectState != ObjectState.Added)
                item.ObjectState = ObjectState.Updated;
        }

        public override void Delete(IEnumerable<PeriodWordLinks> items)
        {
            base.Delete(items, (stored, it) => stored.DateStart == it.DateStart.Date).ToList()
                .ForEach(p => p.ObjectState = ObjectState.Deleted);
        }
    }
}
