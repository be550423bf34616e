/*
 * Repository for PeriodWordLinks: single create and update, bulk delete, date lookup and new ids.
 */
using System;
using AK.Data;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
    public interface IPeriodWordLinksRepository : IRepositoryCrOneUpdOneDelMany<PeriodWordLinks>
    {
        PeriodWordLinks GetByDate(DateTime dt);
        long GetNewId();
    }
}
