using System;
using System.Collections.Generic;
using System.Linq;

namespace WordsBrowser.Extensions
{
  public static class DictWordLinkHelper
  {
    /// <summary>
    /// Determines wheter this dwl has same id and date as sep params.
    /// </summary>
    /// <param name="dwl"></param>
    /// <param name="id"></param>
    /// <param name="startDate"></param>
    /// <returns></returns>
    public static Boolean SameIdParams(this DictWordLink dwl, Int64 id, DateTime startDate)
    {
      // Dates are compared exactly, time of day included.
      return dwl.Id == id && dwl.StartDate == startDate;
    }

    /// <summary>
    /// Returns dwl with same date, link, word.
    /// </summary>
    /// <param name="source"></param>
    /// <param name="filterWord"></param>
    /// <returns></returns>
    public static IEnumerable<DictWordLink> GetDictWordLinksWithSameParams(this IEnumerable<DictWordLink> source, DictWordLink filterWord)
    {
      // Groups entries that share the period, word and link, so one translation can go to every
      // copy of the word.
      return source.Where(dwl =>
        dwl.StartDate == filterWord.StartDate &&
        dwl.Word == filterWord.Word &&
        dwl.Link == filterWord.Link);
    }
  }
}
