/*
 * Extension methods on IPeriodWordLinksService flatten periods into DictWordLink sequences sorted
 * by Word, and write edits or deletions of WordLinks back through the service. Each write marks
 * the affected WordLinks with an ObjectState, passes the whole period to service.Update, then
 * calls SaveChanges, so the state must be set before Update. The two-argument UpdateWordLink
 * compares only Word and IsSite and delegates to the full overload with
 * ReflectHelper.CopyPropertiesWithInclude as the copy step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WordsBrowser.Data;
using WordsBrowser.Models;
using AK.Utility.PropertyNameExtensions;
using System.Linq.Expressions;
using AK.Data;
using AK.Utility;
using WordsBrowser.Common;

namespace WordsBrowser.Extensions
{
    public static class PeriodWordLinksServiceHelper
    {
        /// <summary> Получить коллекцию ссылок из итератора периодов ссылок </summary>
        public static IEnumerable<DictWordLink> FlattenPeriodsToWordLinks(
            this IPeriodWordLinksService service
            , IEnumerable<PeriodWordLinks> periods
            , bool isSite)
        {
            // Each link carries the DateStart of its own period. The same word in two periods
            // yields two entries, ordered together by Word across all periods.
            return periods.SelectMany(pwl => pwl.WordLinks
                        .Select(wl => new
                        {
                            DateStart = pwl.DateStart
                            , WordLink = wl
                        })
                        .Where(wl => wl.WordLink.IsSite == isSite))
                    .Select(wl => new DictWordLink
                        {
                            Id = wl.WordLink.Id
                            , Link = wl.WordLink.Link
                            , Word = wl.WordLink.Word
                            , StartDate = wl.DateStart
                        })
                    .OrderBy(wl => wl.Word);
        }

        
        /// <summary>
        /// Behaves like the overload above with isSite false: only links whose IsSite is false are
        /// returned.
        /// </summary>
        public static IEnumerable<DictWordLink> FlattenPeriodsToWordLinks(
            this IPeriodWordLinksService service
            , IEnumerable<PeriodWordLinks> periods)
        {
            return periods
                .SelectMany(pwl => pwl.WordLinks
                                    .Select(wl => new 
                                        {
                                            DateStart = pwl.DateStart
                                            , WordLink = wl
                                        })
                                    .Where(wl => !wl.WordLink.IsSite))
                .Select(wl => new DictWordLink
                                    {
                                        Id = wl.WordLink.Id
                                        , Link = wl.WordLink.Link
                                        , Word = wl.WordLink.Word
                                        , StartDate = wl.DateStart
                                    })
                .OrderBy(wl => wl.Word);
        }

        public static void UpdateWordLink(
            this IPeriodWordLinksService service
            , PeriodWordLinks targetPerWordLink
            , WordLink wlSource
            , WordLink wlTarget
            , IEnumerable<string> includePropsNames
            , Action<WordLink, WordLink, IEnumerable<string>> UpdateWordLink)
        {
            // A target with Id 0 is not updated in place. It is saved as Deleted first, then gets
            // the copied properties and the source Id if that is nonzero, and is saved again as
            // Added.
            if (wlTarget.Id == 0)
            {
                wlTarget.ObjectState = ObjectState.Deleted;
                service.Update(targetPerWordLink);
                service.SaveChanges();

                UpdateWordLink(wlSource, wlTarget, includePropsNames);
                // If the source Id is also 0, the target keeps Id 0.
                if (wlSource.Id != 0)
                    wlTarget.Id = wlSource.Id; // Наследуем Id

                wlTarget.ObjectState = ObjectState.Added;
                service.Update(targetPerWordLink);
                service.SaveChanges();

                return;
            }

            // Совместим изменения 2-х объектов
            UpdateWordLink(wlSource, wlTarget, includePropsNames);
            // A stored target gets the source values copied into it and is saved once as Updated.
            wlTarget.ObjectState = ObjectState.Updated;

            service.Update(targetPerWordLink);
            service.SaveChanges();
        }

        public static void UpdateWordLink(
            this IPeriodWordLinksService service
            , PeriodWordLinks targetPerWordLink
            , WordLink wlSource
            , WordLink wlTarget
            )
        {
            // PropertyName turns the lambdas into the names of Word and IsSite. These two
            // properties are the only ones compared and copied.
            var includePropsNames = new string[] { wlTarget.PropertyName(() => wlTarget.Word), wlTarget.PropertyName(() => wlTarget.IsSite) };
            // When both links already agree on these properties, nothing is written or saved.
            if (ReflectHelper.IsPropertiesValuesEquals(wlTarget, wlSource, includePropsNames))
                return; // wlTarget и wlSource совпадают в подмножестве includePropsNames

            UpdateWordLink(service, targetPerWordLink, wlSource, wlTarget, includePropsNames, ReflectHelper.CopyPropertiesWithInclude);
        }


        public static void DeleteWordLinksInPeriod(
            this IPeriodWordLinksService service
            , PeriodWordLinks pWL
            , IEnumerable<DictWordLink> DeletedDictWordLinks)
        {
            // Only Link, Word and Id of each deleted item are carried over. Only the entries
            // FilterWordLinks returns for them are marked Deleted, so unmatched items change
            // nothing.
            var deletedWL = DeletedDictWordLinks
                .Select(dwl => new WordLink { Link = dwl.Link, Word = dwl.Word, Id = dwl.Id });
            var filtered = pWL.FilterWordLinks(deletedWL);

            foreach (var wl in filtered)
                wl.ObjectState = ObjectState.Deleted;

            service.Update(pWL);
            service.SaveChanges();
        }

        
        /// <summary>Получить коллекцию ссылок из итератора фильтрованных по периоду ссылок</summary>
        public static IList<DictWordLink> GetFilteredDictWordLinks(
            this IPeriodWordLinksService service
            , IEnumerable<Tuple<DateTime, long, short, DateTime>> filtered)
        {
            // From the mapping: Item1 becomes StartDate, Item2 supplies the link fields, Item3 is
            // cast from short to SpacedReps, and Item4 becomes RepeatDate. ToList materializes the
            // sorted result.
            return service.GetFilteredWordLinks(filtered)
                          .Select(wl => new DictWordLink
                          {
                              Id = wl.Item2.Id
                              , Link = wl.Item2.Link
                              , Word = wl.Item2.Word
                              , StartDate = wl.Item1
                              , SR = (SpacedReps)wl.Item3
                              , RepeatDate = wl.Item4
                          })
                          .OrderBy(wl => wl.Word).ToList();
        }

    }
}
