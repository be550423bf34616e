/*
 * Query provider over PeriodWordLinks offering date lookup, period dates, id assignment, filtering
 * and card building.
 */
using System;
using System.Collections.Generic;
using AK.Data;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
	public interface IWordLinkQueryProvider : IQueryProvider<PeriodWordLinks>
	{
		PeriodWordLinks GetByDate(DateTime dt);
		IEnumerable<DateTime> GetAllPeriodDates();
		/// <summary>
		/// New ids come from the GetNewId delegate the caller supplies, not from the provider
		/// itself.
		/// </summary>
		IEnumerable<long> AddIdToWordLinks(DateTime dt, WordLink wl, Func<long> GetNewId);
		IEnumerable<Tuple<DateTime, WordLink, short, DateTime>> GetFilteredWordLinks(IEnumerable<Tuple<DateTime, long, short, DateTime>> filters, DateTime? dt = null);
		IEnumerable<DictWordLinkCard> GetDWLCardsWithTranslation(IEnumerable<Translation> translations);
	}
}
