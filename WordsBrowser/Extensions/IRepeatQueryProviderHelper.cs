/*
 * Extension methods over IRepeatQueryProvider check whether a word link is tracked for repetition,
 * write a link back as a Repeat, and choose between deleting, updating or adding tracking when a
 * link's SR setting is edited. UpdateOrDeleteTraceable compares the edited link with its state
 * before editing and routes to Delete, to Update (which builds a changed Repeat), or to
 * AddWordsHelper with a RepeatsTracingAdder. One RepeatsAsyncUpdater is kept in a static field and
 * handed out to every caller of GetRepUpdater.
 */
using System;
using System.Collections.Generic;
using WordsBrowser.Data;
using WordsBrowser.Models;
using AK.Data;
using System.Diagnostics.CodeAnalysis;
using AK.WinForms.Messages; 
using WordsBrowser.Common;
using WordsBrowser.Logic;

namespace WordsBrowser.Extensions
{
    public static class IRepeatQueryProviderHelper
    {
        /// <summary> Для обновления записи используется RepeatsAsyncUpdater </summary>
        private static RepeatsAsyncUpdater _repUpdater;

        public static bool IsWordInTrace(this IRepeatQueryProvider repeatQueryProvider, DictWordLink dwl)
        {
            // An Id of 0 marks a link that has not been stored, so it cannot have a repeat record
            // and the provider is not queried.
            if (dwl.Id == 0)
                return false;
            
            return repeatQueryProvider.IsWordExists(dwl.Id, dwl.StartDate);
        }

        
        /// <summary>
        /// Same check as the DictWordLink overload, but the start date is passed in separately
        /// instead of being read from the link.
        /// </summary>
        public static bool IsWordInTrace(this IRepeatQueryProvider repeatQueryProvider, WordLink wl, DateTime startDate)
        {
            if (wl.Id == 0)
                return false;

            return repeatQueryProvider.IsWordExists(wl.Id, startDate);
            

        }

        #region ...

        public static void Update(this IRepeatQueryProvider repProvider, DictWordLink DWLink)
        {
            // The whole Repeat built from the link is sent as changed, overwriting stored values.
            var repeat = new Models.Repeat(DWLink)
            {
                ObjectState = ObjectState.Changed
            };
            repProvider.Update(repeat);
        } 

        #endregion

        /// <summary> Получить исполнителя асинхронного обновления записей Repeat </summary>
        /// <returns> _repUpdater </returns>
        public static RepeatsAsyncUpdater GetRepUpdater( 
            this IRepeatQueryProvider repeatQueryProvider)
        {
            // The updater is built from the provider given on the first call. Later calls return
            // that same instance even when they pass a different provider.
            if (_repUpdater == null)
                _repUpdater = new RepeatsAsyncUpdater(repeatQueryProvider);

            return _repUpdater;
        }

        public static EditTraceableResult UpdateOrDeleteTraceable(
            this IRepeatQueryProvider repProvider
            , IList<DictWordLink> source
            , IPeriodWordLinksService service
            , DictWordLink DWLink
            , DictWordLink InitObject)
        {
            EditTraceableResult result = null;
            // InitObject holds the SR before editing. Example: initial SR set and new SR NotSet
            // gives Deleted. Both set gives Modified. Initial NotSet goes to the add branch
            // whatever the new SR is.
            if (InitObject.SR != SpacedReps.NotSet)
            {
                if (DWLink.SR == SpacedReps.NotSet)
                {
                    // Clearing SR on a tracked link removes it from tracking.
                    repProvider.Delete(DWLink);
                    result = new EditTraceableResult { DWLink = DWLink, State = ObjectState.Deleted };
                }
                else
                {
                    Update(repProvider, DWLink);
                    result = new EditTraceableResult { DWLink = DWLink, State = ObjectState.Modified };
                }
            }
            else
            {
                // An untracked link is added together with the source links that
                // GetDictWordLinksWithSameParams selects for it. The ids returned by AddWord are
                // kept only when no errors occur.
                var adder = new AddWordsHelper(service, new RepeatsTracingAdder(repProvider));
                IEnumerable<DictWordLink> sameParams = DictWordLinkHelper.GetDictWordLinksWithSameParams(source, DWLink);
                IEnumerable<long> ids = adder.AddWord(DWLink, sameParams);
                // On any adder error the user sees a message box, the ids are dropped and the
                // result reports Unchanged.
                if (adder.Errors.Count > 0)
                {
                    MsgBoxHelper.MsgErr(adder.Errors, "При добавлении слова в отслеживаемые");
                    result = new EditTraceableResult { DWLink = DWLink, State = ObjectState.Unchanged };
                }
                else
                {
                    result = new EditTraceableResult { DWLink = DWLink, State = ObjectState.Added, IDs = ids };
                }
            }
            return result;
        }
    }
}
