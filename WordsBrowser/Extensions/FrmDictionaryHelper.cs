/*
 * Helpers that let a user edit a dictionary word link through a modal card and then keep its
 * spaced-repetition record in step. EditDictWordLink builds a detached card with
 * GetCreatedDictWordLinkCard and shows frmDictWordLink on it. Only on OK does it copy the card's
 * CopyCardProps back onto the link and save it through the period service. UpdateOrDeleteTraceable
 * compares the link's SR before and after an edit, then deletes or updates its repeat record or
 * passes it to RepeatsTracing. The overloads marked Obsolete repeat this logic against a
 * frmDictionary instance.
 */
using AK.Utility;
using AK.Utility.ReflectExtensions;
using AK.WinForms.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WordsBrowser.Cards;
using WordsBrowser.Data;
using WordsBrowser.Models;

namespace WordsBrowser.Extensions
{
    public static class FrmDictionaryHelper
    {
        /// <summary>
        /// The action depends on InitObject.SR, the value before the edit. If it was not On, the
        /// record is deleted when DWLink.SR is now On (state Deleted) and updated otherwise (state
        /// Modified). If it was On, RepeatsTracing receives DWLink plus the entries of source that
        /// GetDictWordLinksWithSameParams returns for it. A tracing error is shown and reported as
        /// Unchanged, and a clean run as New. Every branch assigns result, so null is never
        /// returned.
        /// </summary>
        public static EditTraceableResult UpdateOrDeleteTraceable(IList<DictWordLink> source, IPeriodWordLinksService service,
                                                                  IRepeatQueryProvider repProvider, DictWordLink DWLink,
                                                                  DictWordLink InitObject)
        {
            EditTraceableResult result = null;
            if (InitObject.SR != SpacedReps.On)
            {
                if (DWLink.SR == SpacedReps.On)
                {
                    repProvider.Delete(DWLink);
                    result = new EditTraceableResult { DWLink = DWLink, State = AK.Data.ObjectState.Deleted };
                }
                else
                {
                    repProvider.Update(DWLink);
                    result = new EditTraceableResult { DWLink = DWLink, State = AK.Data.ObjectState.Modified };
                }
            }
            else
            {
                var repTracer = new RepeatsTracing(service, repProvider);

                var objs = source.GetDictWordLinksWithSameParams(DWLink);
                repTracer.AddTraceable(DWLink, objs);

                // Errors is read only after AddTraceable has run, and a non-empty list turns the
                // result into Unchanged instead of New.
                if (repTracer.Errors.Count > 0)
                {
                    MsgBoxHelper.MsgErr(repTracer.Errors, "При редактирования слова");
                    result = new EditTraceableResult { DWLink = DWLink, State = AK.Data.ObjectState.Unchanged };
                }
                else
                    result = new EditTraceableResult { DWLink = DWLink, State = AK.Data.ObjectState.New };
            }
            return result;
        }

        /// <summary>
        /// Form-bound variant with no return value. In Traceable repeat mode, SR On deletes the
        /// record and also drops DWLink from the form's Source. In any other mode it follows the
        /// same before/after SR rules as the overload above.
        /// </summary>
        [Obsolete]
        public static void UpdateOrDeleteTraceable(this frmDictionary frmDict, IPeriodWordLinksService service,
                                                   IRepeatQueryProvider repProvider, DictWordLink DWLink,
                                                   DictWordLink InitObject)
        {
            if (frmDict.CurRepeatType == RepeatWordsOrderType.Traceable)
            {
                if (DWLink.SR == SpacedReps.On)
                {
                    repProvider.Delete(DWLink);
                    // Removing from Source before RefreshGrid keeps the shown rows matching the
                    // deleted record.
                    frmDict.Source.Remove(DWLink);
                    frmDict.RefreshGrid();
                }
                else
                {
                    repProvider.Update(DWLink);
                }
            }
            else
            {
                if (InitObject.SR != SpacedReps.On)
                {
                    if (DWLink.SR == SpacedReps.On)
                    {
                        repProvider.Delete(DWLink);
                    }
                    else
                    {
                        repProvider.Update(DWLink);
                    }
                }
                else
                {
                    var repTracer = new RepeatsTracing(service, repProvider);

                    var objs = frmDict.Source.GetDictWordLinksWithSameParams(DWLink);
                    repTracer.AddTraceable(DWLink, objs);

                    if (repTracer.Errors.Count > 0)
                        MsgBoxHelper.MsgErr(repTracer.Errors, "При редактирования слова");
                }
            }
            // Reached on every branch, including after a tracing error.
            frmDict.UpdateMainGrid();
        }

        /// <summary>
        /// Builds the detached copy the dialog edits, copying only the named properties from
        /// DWLink. SR is replaced from the stored repeat record only when shouldInitSR is true and
        /// IsWordInTrace reports the word. Otherwise SR keeps whatever the copy gave it.
        /// </summary>
        public static DictWordLinkCard GetCreatedDictWordLinkCard(IRepeatQueryProvider repProvider, DictWordLink DWLink,
                                                                  string[] includePropsNames, bool shouldInitSR)
        {
            var eDWLink = new DictWordLinkCard();
            ReflectHelper.CopyPropertiesWithInclude(DWLink, eDWLink, includePropsNames);
            if (shouldInitSR && repProvider.IsWordInTrace(DWLink))
            {
                // The repeat record is looked up by the link's StartDate and Id.
                var res = repProvider.Get(DWLink.StartDate, DWLink.Id);
                eDWLink.SR = res.SR;
            }
            return eDWLink;
        }

        /// <summary>
        /// Result follows the codes on EditDWLResult. It is 1 with the dialog's IniObj and the
        /// edited card after OK and a successful save, -1 after an exception, and 0 for any other
        /// dialog result.
        /// </summary>
        public static EditDWLResult EditDictWordLink(IPeriodWordLinksService service, IRepeatQueryProvider repProvider,
                                                     DictWordLink DWLink, bool shouldInitSR)
        {
            // The same property list fills the card and copies it back, so the round trip touches
            // only those properties.
            var includeProps = frmDictWordLink.CopyCardProps;
            var eDWLink = GetCreatedDictWordLinkCard(repProvider, DWLink, includeProps, shouldInitSR);
            var frmDWLink = new frmDictWordLink(eDWLink);
            frmDWLink.TopMost = true;
            if (frmDWLink.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The period and its other word link are fetched before the card is copied
                    // onto DWLink, so both lookups run against the link as it stood before the
                    // edit.
                    var pwl = service.GetByDate(DWLink.StartDate);
                    var wordLinkByOther = pwl.GetWordLinkByOther(DWLink);

                    ReflectHelper.CopyPropertiesWithInclude(eDWLink, DWLink, includeProps);

                    service.UpdateWordLink(pwl, DWLink, wordLinkByOther);
                    return new EditDWLResult { Result = 1, IniObj = frmDWLink.IniObj, CurObj = eDWLink };
                }
                catch (Exception exc)
                {
                    // If UpdateWordLink is what throws, DWLink already holds the edited values,
                    // and the -1 result carries no IniObj or CurObj.
                    MsgBoxHelper.MsgErr(exc);
                    return new EditDWLResult { Result = -1 };
                }
            }
            else
            {
                // When WasChanged reports true, DWLink is overwritten from the dialog's IniObj,
                // and the result is still 0.
                if (frmDWLink.WasChanged())
                    DWLink.CopyPropertiesFrom(frmDWLink.IniObj);
                return new EditDWLResult { Result = 0 };
            }
        }

        /// <summary>
        /// Same flow as the overload above, with shouldInitSR true only when the form's
        /// CurRepeatType is All.
        /// </summary>
        [Obsolete] // Использовать метод EditDictWordLink. Создает жесткую зависимость от виндоус форм
        public static EditDWLResult EditDictWordLink(this frmDictionary frmDict, IPeriodWordLinksService service,
                                                     IRepeatQueryProvider repProvider, DictWordLink DWLink)
        {
            var includeProps = frmDictWordLink.CopyCardProps;
            var eDWLink = GetCreatedDictWordLinkCard(repProvider, DWLink, includeProps,
                                                     frmDict.CurRepeatType == RepeatWordsOrderType.All);

            var frmDWLink = new frmDictWordLink(eDWLink);
            frmDWLink.TopMost = true;
            if (frmDWLink.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var pwl = service.GetByDate(DWLink.StartDate);
                    var wordLinkByOther = pwl.GetWordLinkByOther(DWLink);

                    ReflectHelper.CopyPropertiesWithInclude(eDWLink, DWLink, includeProps);

                    service.UpdateWordLink(pwl, DWLink, wordLinkByOther);
                    return new EditDWLResult { Result = 1, IniObj = frmDWLink.IniObj, CurObj = eDWLink };
                }
                catch (Exception exc)
                {
                    MsgBoxHelper.MsgErr(exc);
                    return new EditDWLResult { Result = -1 };
                }
            }
            else
            {
                if (frmDWLink.WasChanged())
                    DWLink.CopyPropertiesFrom(frmDWLink.IniObj);
                return new EditDWLResult { Result = 0 };
            }
        }
    }
}
