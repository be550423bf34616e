/*
 * Context holder for PeriodWordLinks with update and delete support, plus lookup by date.
 */
using System;
using WordsBrowser.Models;
using AK.Data;

namespace WordsBrowser.Data
{
    interface IPeriodWordLinksContextHolder : IContextHolderUpdDel<PeriodWordLinks>, IContextHolder<PeriodWordLinks>
    {
		PeriodWordLinks GetByDate(DateTime dt);
    }
}
