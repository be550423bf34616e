/*
 * Adds DictWordLink entries to a store, alone or with previously added ids, checks word existence
 * from a start date, and collects errors.
 */
using System;
using WordsBrowser.Models;
using System.Collections.Generic;

namespace WordsBrowser.Common
{
	public interface IStoreAdder
	{
		IEnumerable<long> AddInStore(DictWordLink addWl, IEnumerable<long> idsAdded);
		long AddInStore(DictWordLink addWl);
		bool IsWordExists(WordLink wl, DateTime startDate);
		List<Exception> Errors { get; }
	}
}
