/*
 * Reads, updates and deletes Repeat records keyed by start date and id, and queries them as
 * tuples.
 */
using System;
using System.Collections.Generic;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
	public interface IRepeatQueryProvider
	{
		void Update(Models.Repeat dwl);
		bool IsWordExists(long Id, DateTime startDate);
		IEnumerable<Tuple<DateTime, long, short, DateTime>> GetTraceableAll();
		/// <summary>
		/// Takes a filter date and interval array; its tuples match the filter shape
		/// GetFilteredWordLinks accepts.
		/// </summary>
		IEnumerable<Tuple<DateTime, long, short, DateTime>> GetAllNeedRepeatDateStartIds(DateTime filterDate, short[] intervals);
		IEnumerable<Tuple<DateTime, long, short, DateTime>> GetTraceableByDate(DateTime dateStart);
		void Delete(IEnumerable<DictWordLink> dwls);
		bool Delete(DictWordLink dwl);
		void Delete(DateTime DateStart);
		Models.Repeat Get(DateTime DateStart, long id);
	}
}
