/*
 * Helpers for editing a DictWordLink through the frmDictWordLink dialog and for keeping its repeat
 * record in step. The edit methods first build a DictWordLinkCard from the link, copying only the
 * CopyCardProps properties and filling in the repeat and translation data. They then show the
 * dialog modally. On OK they copy those properties back onto the link and save it through the
 * period service. On cancel they restore the link from the dialog's IniObj when the dialog reports
 * changes. Results are coded 1 for saved, 0 for cancelled and -1 for failed.
 * UpdateOrDeleteTraceable compares the link's SR before and after an edit to choose whether its
 * repeat record is deleted, updated or created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WordsBrowser.Cards;
using AK.Utility;
using AK.Utility.ReflectExtensions;
using WordsBrowser.Extensions;
using AK.WinForms.Messages;
using AK.Data;

namespace WordsBrowser.Common
{
    public static class FrmDictionaryHelper
    {
	#region("Старый")
         [Obsolete]
        public static EditDWLResult EditDictWordLink(this WordsBrowser.frmDictionary frmDict,
            WordsBrowser.Data.IPeriodWordLinksService service,
            WordsBrowser.Data.IRepeatQueryProvider repProvider,
            WordsBrowser.DictWordLink DWLink)
        {
            // The same property list drives both directions, card from link and link from card, so
            // only these properties survive an edit.
            string[] copyCardProps = frmDictWordLink.CopyCardProps;
            // SR is loaded into the card only when the form is showing all words
            // (RepeatWordsOrderType.All).
            DictWordLinkCard idwlCard = FrmDictionaryHelper.GetCreatedDictWordLinkCard(repProvider
                , DWLink, copyCardProps
                , (frmDict.CurRepeatType == RepeatWordsOrderType.All)
                );

            // No word-links task is passed here. The using declaration disposes the dialog when
            // the method returns, after IniObj has been read.
            using var editDWLDlg = new WordsBrowser.Cards.frmDictWordLink(idwlCard, repProvider, null);
            editDWLDlg.TopMost = true;
            if (editDWLDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // The period and the other link are looked up before the card's values are
                    // copied onto DWLink, so both lookups use the link's values from before the
                    // edit.
                    var periodLinks = service.GetByDate(DWLink.StartDate);
                    var wordLinkByOther = periodLinks.GetWordLinkByOther(DWLink);
                    ReflectHelper.CopyPropertiesWithInclude(idwlCard, DWLink, copyCardProps);
                    service.UpdateWordLink(periodLinks, DWLink, wordLinkByOther);
                    // Callers receive both the dialog's IniObj and the edited card, so they can
                    // compare the values before and after.
                    return new EditDWLResult() { Result = 1, IniObj = editDWLDlg.IniObj, CurObj = idwlCard };
                }
                catch (System.Exception ex)
                {
                    MsgBoxHelper.MsgErr(ex);
                    return new EditDWLResult() { Result = -1 };
                }
            }
            else
            {
                // On cancel the card is discarded. If the dialog reports a change, DWLink is
                // overwritten with the dialog's IniObj values.
                if (editDWLDlg.WasChanged())
                {
                    DWLink.CopyPropertiesFrom(editDWLDlg.IniObj);
                }
                return new EditDWLResult() { Result = 0 };
            }
        }
         /// <summary>
         /// Same flow as the form extension above, except the caller decides whether SR is loaded
         /// into the card.
         /// </summary>
         [Obsolete]
        public static EditDWLResult EditDictWordLink(WordsBrowser.Data.IPeriodWordLinksService service,
            WordsBrowser.Data.IRepeatQueryProvider repProvider,
            WordsBrowser.DictWordLink DWLink,bool shouldInitSR)
        {
            string[] copyCardProps = frmDictWordLink.CopyCardProps;
            DictWordLinkCard idwlCard = FrmDictionaryHelper.GetCreatedDictWordLinkCard(repProvider
                , DWLink, copyCardProps
                ,shouldInitSR);

            using var editDWLDlg = new WordsBrowser.Cards.frmDictWordLink(idwlCard, repProvider, null);
            editDWLDlg.TopMost = true;
            if (editDWLDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    var periodLinks = service.GetByDate(DWLink.StartDate);
                    var wordLinkByOther = periodLinks.GetWordLinkByOther(DWLink);
                    ReflectHelper.CopyPropertiesWithInclude(idwlCard, DWLink, copyCardProps);
                    service.UpdateWordLink(periodLinks, DWLink, wordLinkByOther);
                    return new EditDWLResult() { Result = 1, IniObj = editDWLDlg.IniObj, CurObj = idwlCard };
                }
                catch (System.Exception ex)
                {
                    MsgBoxHelper.MsgErr(ex);
                    return new EditDWLResult() { Result = -1 };
                }
            }
            else
            {
                if (editDWLDlg.WasChanged())
                {
                    DWLink.CopyPropertiesFrom(editDWLDlg.IniObj);
                }
                return new EditDWLResult() { Result = 0 };
            }
        }
         [Obsolete]
        public static DictWordLinkCard GetCreatedDictWordLinkCard(WordsBrowser.Data.IRepeatQueryProvider repProvider,
            DictWordLink DWLink,
            string[] includePropsNames,bool shouldInitSR)
        {
            var dwlCard = new DictWordLinkCard();
            ReflectHelper.CopyPropertiesWithInclude(DWLink, dwlCard, includePropsNames);
            // SR comes from the stored repeat record only when the caller asks for it and the word
            // is being traced. Otherwise the card keeps whatever SR the copied properties gave it.
            if (shouldInitSR && repProvider.IsWordInTrace(DWLink))
            {
                var rep = repProvider.Get(DWLink.StartDate, DWLink.Id);
                dwlCard.SR = rep.SR;
            }
            return dwlCard;
        }
         /// <summary>
         /// The outcome is chosen by the SR before the edit (InitObject) and after it (DWLink). If
         /// the word was traced, a cleared SR deletes the record and any other SR updates it. If
         /// the word was not traced, RepeatsTracing adds it together with the links that have the
         /// same parameters. Any tracing errors are shown and reported as State Error.
         /// </summary>
         [Obsolete]
        public static EditTraceableResult UpdateOrDeleteTraceable(IList<WordsBrowser.DictWordLink> source,
            WordsBrowser.Data.IPeriodWordLinksService service, WordsBrowser.Data.IRepeatQueryProvider repProvider,
            WordsBrowser.DictWordLink DWLink,
            WordsBrowser.DictWordLink InitObject)
        {
            
            EditTraceableResult result = null;
            if (InitObject.SR != SpacedReps.NotSet)
            {
                if (DWLink.SR == SpacedReps.NotSet)
                {
                    repProvider.Delete(DWLink);
                    result = new EditTraceableResult() { DWLink = DWLink, State = ObjectState.Deleted };
                }
                else
                {
                    repProvider.Update(DWLink);
                    result = new EditTraceableResult() { DWLink = DWLink, State = ObjectState.Updated };
                }
            }
            else
            {
                var tracing = new RepeatsTracing(service, repProvider);
                var dwlWithSameName = source.GetDictWordLinksWithSameParams(DWLink);
                tracing.AddTraceable(DWLink, dwlWithSameName);
                if (tracing.Errors.Count > 0)
                {
                    MsgBoxHelper.MsgErr(tracing.Errors, "При редактирования слова");
                    result = new EditTraceableResult() { DWLink = DWLink, State = ObjectState.Error };
                }
                else
                {
                    result = new EditTraceableResult() { DWLink = DWLink, State = ObjectState.Created };
                }
            }
            return result;
        }
         /// <summary>
         /// This is the form-bound variant of the method above. It acts directly on the form and
         /// always refreshes the main grid at the end.
         /// </summary>
         [Obsolete]
        public static void UpdateOrDeleteTraceable( this WordsBrowser.frmDictionary frmDict,
            WordsBrowser.Data.IPeriodWordLinksService service, WordsBrowser.Data.IRepeatQueryProvider repProvider,
           WordsBrowser.DictWordLink DWLink, 
           WordsBrowser.DictWordLink InitObject)
        {
            // In the Traceable view, a link whose SR was cleared no longer belongs in the list. It
            // is removed from the form's source and the grid is redrawn.
            if (frmDict.CurRepeatType == RepeatWordsOrderType.Traceable)
            {
                if (DWLink.SR == SpacedReps.NotSet)
                {
                    repProvider.Delete(DWLink);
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
                // Outside the Traceable view, the SR from before the edit decides the case: if it
                // was not set, tracing starts; otherwise the record is deleted or updated.
                if (InitObject.SR == SpacedReps.NotSet)
                {
                    var tracing = new RepeatsTracing(service
                        , repProvider);

                    var dwlWithSameName = frmDict.Source.GetDictWordLinksWithSameParams(DWLink);
                    tracing.AddTraceable(DWLink, dwlWithSameName);
                    if (tracing.Errors.Count > 0)
                    {
                        MsgBoxHelper.MsgErr(tracing.Errors, "При редактирования слова");
                    }
                }
                else
                {
                    if (DWLink.SR == SpacedReps.NotSet)
                    {
                        repProvider.Delete(DWLink);
                    }
                    else
                    {
                        repProvider.Update(DWLink);
                    }
                }
            }
            frmDict.UpdateMainGrid();
        }
	#endregion

	#region("новый")
        /// <summary>
        /// Unlike the obsolete overload, a traced word always gets DateRepeat from its repeat
        /// record, and SR only when shouldInitSR is true. The translation fields are filled when a
        /// translation exists for the word. The translation provider takes (Id, StartDate) for the
        /// existence check and (StartDate, Id) for Get.
        /// </summary>
        public static DictWordLinkCard GetCreatedDictWordLinkCard(WordsBrowser.Data.IRepeatQueryProvider repProvider,
            WordsBrowser.Data.ITranslateQueryProvider translateProvider,
            DictWordLink DWLink,
            string[] includePropsNames, bool shouldInitSR)
        {
            var dwlCard = new DictWordLinkCard();
            ReflectHelper.CopyPropertiesWithInclude(DWLink, dwlCard, includePropsNames);
            if (repProvider.IsWordInTrace(DWLink))
            {
                var rep = repProvider.Get(DWLink.StartDate, DWLink.Id);
                if (shouldInitSR)
                {
                    dwlCard.SR = rep.SR;
                }
                dwlCard.DateRepeat = rep.Date;
            }
            if (translateProvider.IsWordExists(DWLink.Id, DWLink.StartDate))
            {
                var translation = translateProvider.Get(DWLink.StartDate, DWLink.Id);
                dwlCard.Translate = translation.TranslationWord;
                dwlCard.Sentence = translation.Sentence;
                dwlCard.SourceId = translation.SourceId;
            }
            return dwlCard;
        }

        public static EditDWLResult EditDictWordLink(WordsBrowser.Data.IPeriodWordLinksService service,
            WordsBrowser.Data.IRepeatQueryProvider repProvider, WordsBrowser.Data.ITranslateQueryProvider translateProvider,
            WordsBrowser.DictWordLink DWLink, bool shouldInitSR)
        {
            string[] copyCardProps = frmDictWordLink.CopyCardProps;
            DictWordLinkCard idwlCard = FrmDictionaryHelper.GetCreatedDictWordLinkCard(repProvider, translateProvider
                        , DWLink, copyCardProps, shouldInitSR);

            // All periods are loaded and flattened into one list on a thread-pool task. The dialog
            // receives the task itself, so the dialog opens without waiting for the load to
            // finish.
            var tf = new TaskFactory(TaskScheduler.Default);
            var wordLinksTask = tf.StartNew(() =>
                service.FlattenPeriodsToWordLinks(service.GetAllPeriodDates().Select(dt => service.GetByDate(dt)), true)
                .ToList());
            using var editDWLDlg = new WordsBrowser.Cards.frmDictWordLink(idwlCard, repProvider, wordLinksTask);
            editDWLDlg.TopMost = true;
            if (editDWLDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    var periodLinks = service.GetByDate(DWLink.StartDate);
                    var wordLinkByOther = periodLinks.GetWordLinkByOther(DWLink);
                    ReflectHelper.CopyPropertiesWithInclude(idwlCard, DWLink, copyCardProps);

                    // A site link whose Id is still 0 gets a new id from the service before it is
                    // written.
                    if (idwlCard.IsSite && DWLink.Id == 0)
                    {
                        DWLink.Id = service.GetNewId();
                    }

                    service.UpdateWordLink(periodLinks, DWLink, wordLinkByOther);
                    // Once a link is marked as a site, its repeat record and its translation
                    // record are both deleted after the save.
                    if (idwlCard.IsSite)
                    {
                        repProvider.Delete(DWLink);
                        translateProvider.Delete(DWLink);
                    }
                    return new EditDWLResult() { Result = 1, IniObj = editDWLDlg.IniObj, CurObj = idwlCard };
                }
                catch (System.Exception ex)
                {
                    MsgBoxHelper.MsgErr(ex);
                    return new EditDWLResult() { Result = -1 };
                }
            }
            else
            {
                if (editDWLDlg.WasChanged())
                {
                    DWLink.CopyPropertiesFrom(editDWLDlg.IniObj);
                }
                return new EditDWLResult() { Result = 0 };
            }
        }
	#endregion
    } 
}
