/*
 * Service for PeriodWordLinks that adds period dates, id issuing, id assignment to a WordLink and
 * card building to create, update and bulk delete.
 */
using System;
using System.Collections.Generic;
using WordsBrowser.Models;
using AK.Data;

namespace WordsBrowser.Data
{
	public interface IPeriodWordLinksService : IServiceCrOneUpdOneDelMany<PeriodWordLinks>
	{
		PeriodWordLinks GetByDate(DateTime dt);
		IEnumerable<DateTime> GetAllPeriodDates();
		long GetNewId();
		IEnumerable<long> AddIdToWordLink(DateTime startDate, WordLink wl);

		/// <summary>
		/// Filter tuples hold a long where result tuples hold a WordLink; the second overload also
		/// takes a DateTime.
		/// </summary>
		IEnumerable<Tuple<DateTime, WordLink, short, DateTime>> GetFilteredWordLinks(IEnumerable<Tuple<DateTime, long, short, DateTime>> filters);
		IEnumerable<Tuple<DateTime, WordLink, short, DateTime>> GetFilteredWordLinks(IEnumerable<Tuple<DateTime, long, short, DateTime>> filters, DateTime dt);

		IEnumerable<DictWordLinkCard> GetDWLCardsWithTranslation(IEnumerable<Translation> translations);
	}
}
