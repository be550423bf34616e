/*
 * Helpers over a single PeriodWordLinks: find the entry in its WordLinks that corresponds to
 * another WordLink, and project its links into DictWordLink items stamped with the period's
 * DateStart and sorted by Word.
 */
using System.Collections.Generic;
using System.Linq;
using WordsBrowser.Models;
using System.Linq.Expressions;
using WordsBrowser.Common;

namespace WordsBrowser.Extensions
{
    public static class PeriodWordLinksHelper
    {
        public static WordLink GetWordLinkByOther(this PeriodWordLinks targetPerWordLink, WordLink otherWL)
        {
            WordLink tWL = null;
            // Unsaved links (Id 0) have no identity yet, so they are matched by Link and Word
            // among other unsaved entries. Saved links are matched by Id alone. Find returns null
            // when nothing matches.
            if (otherWL.Id == 0)
                tWL = targetPerWordLink.WordLinks.ToList().Find(wl => wl.Link == otherWL.Link && wl.Word == otherWL.Word && wl.Id == 0);
            else
                tWL = targetPerWordLink.WordLinks.ToList().Find(wl => wl.Id == otherWL.Id);
            return tWL;
        }

        public static IEnumerable<DictWordLink> GetDictWordLinks(this PeriodWordLinks pWL, bool isSite)
        {
            // The query is deferred, so it reads WordLinks at enumeration time, not when this
            // method returns.
            return pWL.WordLinks
                        .Where(wl => wl.IsSite == isSite)
                        .Select(wl => new DictWordLink
                            {
                            Id = wl.Id
                            , StartDate = pWL.DateStart
                            , Link = wl.Link
                            , Word = wl.Word
                            })
                        .OrderBy(wl => wl.Word)
                        ;
        }

    }
}
