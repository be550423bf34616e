/*
 * Repository of period word links that adds two things to the shared base. Lookup by date is
 * passed to the holder, and new ids come from a TicksGuidGenerator owned by this instance.
 */
using System;
using AK.Data;
using WordsBrowser.Common;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
    internal class PeriodWordLinksRepository : RepositoryCrOneUpdOneDelMany<PeriodWordLinks>, IPeriodWordLinksRepository
    {
        private readonly PeriodWordLinksContextHolder _periodHolder;
        private readonly IIdGenerator<long> _idGenerator = new TicksGuidGenerator();

        public PeriodWordLinksRepository(PeriodWordLinksContextHolder holder)
            : base(holder)
        {
            // The holder is kept under its own type so GetByDate can reach the holder's date
            // lookup.
            _periodHolder = holder;
        }

        public PeriodWordLinks GetByDate(DateTime dt)
        {
            return _periodHolder.GetByDate(dt);
        }

        public long GetNewId()
        {
            return _idGenerator.Next();
        }
    }
}
