/*
 * Reads and updates the word-link XML file with LINQ to XML. Each public method ensures the file
 * exists, loads it whole and walks the Period elements under the root, parsing DateStart and
 * passing it through ResetToMidnight before any comparison. Period elements map to PeriodWordLinks
 * and their WordLink children map to WordLink, with a missing Id element read as 0. Only
 * AddIdToWordLinks writes the file back.
 */
using AK.Data;
using AK.IO;
using MonthCalendar.Extensions.DateRelated;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using WordsBrowser.Common;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
	internal class XmlWordLinkQueryProvider : XmlQueryProvider, IWordLinkQueryProvider
	{
		public XmlWordLinkQueryProvider(IFileProvider fileProvider, XmlFileCreator fileCreator) : base(fileProvider, fileCreator)
		{
		}

		public IEnumerable<PeriodWordLinks> GetAll()
		{
			// ToList runs the mapping immediately; First throws if no element carries the root
			// name.
			_fileProvider.EnsureFileExists();
			var doc = XDocument.Load(_fileProvider.GetFullFileName());
			var pers = doc.Elements(_fileCreator.RootName).First();
			var periodList = pers.Elements("Period").Select(e => GetPeriodWordLinksByPeriodElement(e));

			return periodList.ToList();
		}

		/// <summary>
		/// With dt null every period is searched; otherwise dt is compared to the reset DateStart
		/// without being reset itself, so it must already be a midnight value.
		/// </summary>
		public IEnumerable<Tuple<DateTime, WordLink, short, DateTime>> GetFilteredWordLinks(IEnumerable<Tuple<DateTime, long, short, DateTime>> filters, DateTime? dt = null)
		{
			_fileProvider.EnsureFileExists();
			var doc = XDocument.Load(_fileProvider.GetFullFileName());
			var perElems = doc.Elements(_fileCreator.RootName).First();
			// Filter Item1 is also compared as given, and a filter id of 0 matches links stored
			// without an Id. Each matching filter yields one row, so duplicate filters give
			// duplicate rows. The query is not materialized, so parsing happens when the caller
			// enumerates it.
			var wordLinks = from b in
								from e in perElems.Elements("Period")
								from wl in e.Elements("WordLink")
								select new { e, wl }
								where !dt.HasValue || DateTimeBasedExt.ResetToMidnight(DateTime.Parse(b.e.Element("DateStart").Value)) == dt.Value
							join filter in filters on new { d = DateTimeBasedExt.ResetToMidnight(DateTime.Parse(b.e.Element("DateStart").Value)), id = b.wl.Element("Id") == null ? 0 : long.Parse(b.wl.Element("Id").Value) } equals new { d = filter.Item1, id = filter.Item2 }
							select new Tuple<DateTime, WordLink, short, DateTime>(
									DateTimeBasedExt.ResetToMidnight(DateTime.Parse(b.e.Element("DateStart").Value)),
									new WordLink
									{
										Id = b.wl.Element("Id") == null ? 0 : long.Parse(b.wl.Element("Id").Value),
										Link = b.wl.Element("Link").Value,
										Word = b.wl.Element("Word").Value,
										ObjectState = ObjectState.Unchanged
									},
									filter.Item3, filter.Item4
								);

			return wordLinks;
		}

		[Obsolete]
		public IEnumerable<Tuple<DateTime, WordLink, short>> GetFilteredWordLinks(IEnumerable<Tuple<DateTime, long, short>> filters, IEnumerable<DateTime> dts)
		{
			_fileProvider.EnsureFileExists();
			var doc = XDocument.Load(_fileProvider.GetFullFileName());
			var perElems = doc.Elements(_fileCreator.RootName).First();
			var wordLinks = from b in
								from e in perElems.Elements("Period")
								from wl in e.Elements("WordLink")
								select new { e, wl }
								join dt in dts on DateTimeBasedExt.ResetToMidnight(DateTime.Parse(b.e.Element("DateStart").Value)) equals dt
							join filter in filters on new { d = DateTimeBasedExt.ResetToMidnight(DateTime.Parse(b.e.Element("DateStart").Value)), id = b.wl.Element("Id") == null ? 0 : long.Parse(b.wl.Element("Id").Value) } equals new { d = filter.Item1, id = filter.Item2 }
							select new Tuple<DateTime, WordLink, short>(
									DateTimeBasedExt.ResetToMidnight(DateTime.Parse(b.e.Element("DateStart").Value)),
									new WordLink
									{
										Id = b.wl.Element("Id") == null ? 0 : long.Parse(b.wl.Element("Id").Value),
										Link = b.wl.Element("Link").Value,
										Word = b.wl.Element("Word").Value,
										ObjectState = ObjectState.Unchanged
									},
									filter.Item3
								);

			return wordLinks;
		}

		public IEnumerable<DateTime> GetAllPeriodDates()
		{
			_fileProvider.EnsureFileExists();
			var doc = XDocument.Load(_fileProvider.GetFullFileName());
			var pers = doc.Elements(_fileCreator.RootName).First();
			// Yields one date per Period element in file order, with duplicates kept.
			var periodList = pers.Elements("Period").Select(e => DateTimeBasedExt.ResetToMidnight(DateTime.Parse(e.Element("DateStart").Value)));

			return periodList.ToList();
		}

		/// <summary>
		/// IsSite is true only when its element holds the integer 1 and false when it is absent;
		/// int.Parse throws on non-numeric text.
		/// </summary>
		private PeriodWordLinks GetPeriodWordLinksByPeriodElement(XElement perElement)
		{
			return new PeriodWordLinks
			{
				DateStart = DateTimeBasedExt.ResetToMidnight(DateTime.Parse(perElement.Element("DateStart").Value)),
				DateEnd = DateTimeBasedExt.ResetToMidnight(DateTime.Parse(perElement.Element("DateEnd").Value)),
				ObjectState = ObjectState.Unchanged,
				WordLinks =
						perElement.Elements("WordLink").Select(w => new WordLink
						{
							Id = w.Element("Id") == null ? 0 : long.Parse(w.Element("Id").Value),
							Link = w.Element("Link").Value,
							Word = w.Element("Word").Value,
							ObjectState = ObjectState.Unchanged,
							IsSite = w.Element("IsSite") == null ? false : int.Parse(w.Element("IsSite").Value) == 1 ? true : false
						}).ToList()
			};
		}

		public PeriodWordLinks GetByDate(DateTime dt)
		{
			_fileProvider.EnsureFileExists();
			var doc = XDocument.Load(_fileProvider.GetFullFileName());
			var pers = doc.Elements(_fileCreator.RootName).First();

			// Both sides are reset, so any time of day in dt finds the period; if several periods
			// share the date, the first one in the file wins.
			var periodWordLinks = from e in pers.Elements("Period")
								  where DateTimeBasedExt.ResetToMidnight(DateTime.Parse(e.Element("DateStart").Value)) == DateTimeBasedExt.ResetToMidnight(dt)
								  select GetPeriodWordLinksByPeriodElement(e);

			var pwl = periodWordLinks.FirstOrDefault();
			if (pwl == null)
			{
				// When no period is stored, an unsaved one marked Added is returned; its DateEnd
				// is the current moment rather than a reset date.
				pwl = new PeriodWordLinks
				{
					DateStart = DateTimeBasedExt.ResetToMidnight(dt),
					DateEnd = DateTime.Now,
					ObjectState = ObjectState.Added,
					WordLinks = new List<WordLink>()
				};
			}

			return pwl;
		}

		public IEnumerable<long> AddIdToWordLinks(DateTime dt, WordLink wl, Func<long> GetNewId)
		{
			var wls = new List<long>();
			_fileProvider.EnsureFileExists();
			var doc = XDocument.Load(_fileProvider.GetFullFileName());
			var perElems = doc.Elements(_fileCreator.RootName).First();
			var wordLinkSectionElement = (from e in perElems.Elements("Period")
										  where DateTimeBasedExt.ResetToMidnight(DateTime.Parse(e.Element("DateStart").Value)) == DateTimeBasedExt.ResetToMidnight(dt)
										  select e).FirstOrDefault();
			// Unlike GetByDate, a missing period here is an error rather than a new empty period.
			if (wordLinkSectionElement == null)
				throw new ApplicationException("Период с такой датой начала не найден в хранилище!");

			// Only links matching wl in both Word and Link that still lack an Id are numbered, so
			// repeating the call for the same link returns an empty list.
			var filteredWordLinkElements = from e in wordLinkSectionElement.Elements("WordLink")
										   where e.Element("Word").Value == wl.Word && e.Element("Link").Value == wl.Link && e.Element("Id") == null
										   select e;
			foreach (var wle in filteredWordLinkElements)
			{
				var id = GetNewId();
				// Id becomes the first child element, and each element gets its own GetNewId call,
				// in document order.
				wle.AddFirst(new XElement("Id", id.ToString()));
				wls.Add(id);
			}
			// The document is saved even when no element changed.
			doc.Save(_fileProvider.GetFullFileName());

			return wls;
		}

		public IEnumerable<DictWordLinkCard> GetDWLCardsWithTranslation(IEnumerable<Translation> translations)
		{
			_fileProvider.EnsureFileExists();
			var doc = XDocument.Load(_fileProvider.GetFullFileName());
			var perElems = doc.Elements(_fileCreator.RootName).First();
			// Joins stored links to translations on (reset DateStart, Id), so StartDate must be a
			// midnight value to match. Id, date, translation, sentence and source come from the
			// translation, while Word and Link come from the file; the query runs lazily.
			var wordLinks = from b in
								from e in perElems.Elements("Period")
								from wl in e.Elements("WordLink")
								select new { e, wl }
							join filter in translations on new { d = DateTimeBasedExt.ResetToMidnight(DateTime.Parse(b.e.Element("DateStart").Value)), id = b.wl.Element("Id") == null ? 0 : long.Parse(b.wl.Element("Id").Value) } equals new { d = filter.StartDate, id = filter.Id }

							select new DictWordLinkCard()
							{
								Id = filter.Id,
								StartDate = filter.StartDate,
								Translate = filter.TranslationWord,
								Word = b.wl.Element("Word").Value,
								Link = b.wl.Element("Link").Value,
								Sentence = filter.Sentence,
								SourceId = filter.SourceId
							};

			return wordLinks;
		}
	}
}
