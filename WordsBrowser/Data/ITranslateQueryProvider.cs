/*
 * Reads, updates and deletes Translation records keyed by start date and id, querying all of them
 * or those for given dates.
 */
using System;
using System.Collections.Generic;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
	public interface ITranslateQueryProvider
	{
		void Update(Translation dwl);
		Translation Get(DateTime DateStart, long id);
		IEnumerable<Translation> GetTranslatedAll();
		IEnumerable<Translation> GetTranslated(IEnumerable<DateTime> dts);
		void Delete(IEnumerable<DictWordLink> dwls);
		bool Delete(DictWordLink dwl);
		void Delete(DateTime DateStart);
		bool IsWordExists(long Id, DateTime startDate);
	}
}
