/*
 * Wraps the generic create/update/delete service for PeriodWordLinks with period-specific
 * operations. Date lookup and new ids go through the repository, while date listing, id assignment
 * on stored links and the filtered or translated link queries go through the query provider.
 * Either constructor sets both collaborators, and nothing reassigns them afterwards.
 */
using AK.Data;
using System;
using System.Collections.Generic;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
	public class PeriodWordLinksService : ServiceCrOneUpdOneDelMany<PeriodWordLinks>, IPeriodWordLinksService
	{
		private readonly IPeriodWordLinksRepository _periodrepository;
		private readonly IWordLinkQueryProvider _provider;

		public PeriodWordLinksService(IDataAccessCrOneUpdOneDelManyFactory<PeriodWordLinks> factory) : base(factory.GetRepository(), factory.GetUnitOfWorkFactory())
		{
			// Relies on the repository held by the base class also implementing
			// IPeriodWordLinksRepository; if it does not, this cast throws InvalidCastException.
			_periodrepository = (IPeriodWordLinksRepository)_updRep;
			_provider = (IWordLinkQueryProvider)factory.GetQueryProvider();
		}

		public PeriodWordLinksService(IPeriodWordLinksRepository repository, IUnitOfWorkFactory uowFactory, 
			IWordLinkQueryProvider provider) : base(repository, uowFactory)
		{
			_periodrepository = repository;
			_provider = provider;
		}

		public PeriodWordLinks GetByDate(DateTime dt)
		{
			return _periodrepository.GetByDate(dt);
		}

		public IEnumerable<DateTime> GetAllPeriodDates()
		{
			return _provider.GetAllPeriodDates();
		}

		public long GetNewId()
		{
			return _periodrepository.GetNewId();
		}

		public IEnumerable<long> AddIdToWordLink(DateTime startDate, WordLink wl)
		{
			// GetNewId is passed as a delegate, so the provider asks the repository for a fresh id
			// once per link element it numbers.
			return _provider.AddIdToWordLinks(startDate, wl, GetNewId);
		}

		public IEnumerable<Tuple<DateTime, WordLink, short, DateTime>> GetFilteredWordLinks(IEnumerable<Tuple<DateTime, long, short, DateTime>> filters)
		{
			return _provider.GetFilteredWordLinks(filters);
		}

		public IEnumerable<Tuple<DateTime, WordLink, short, DateTime>> GetFilteredWordLinks(IEnumerable<Tuple<DateTime, long, short, DateTime>> filters, DateTime dt)
		{
			return _provider.GetFilteredWordLinks(filters, dt);
		}

		public IEnumerable<DictWordLinkCard> GetDWLCardsWithTranslation(IEnumerable<Translation> translations)
		{
			return _provider.GetDWLCardsWithTranslation(translations);
		}
	}
}
