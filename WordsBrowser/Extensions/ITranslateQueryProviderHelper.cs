/*
 * Helpers that save an edited card's translation through a translate provider, either adding new
 * word entries via AddWordsHelper and TranslateStoreAdder or updating an existing entry in place.
 */
using System.Collections.Generic;
using AK.Data;
using AK.WinForms.Messages;
using WordsBrowser.Common;
using WordsBrowser.Data;
using WordsBrowser.Models;
namespace WordsBrowser.Extensions
{
  public static class ITranslateQueryProviderHelper
  {
    /// <summary>
    /// The branch follows the initial card. An Id of 0 means a new word, and it is added along with
    /// the other source links sharing its StartDate, Word and Link. An Id already stored for its
    /// StartDate means an in-place update, with Changed state, no errors and no IDs. Any other Id
    /// means the word is added singly.
    /// </summary>
    public static EditTranslateResult UpdateTranslate2(this ITranslateQueryProvider translateQueryProvider,
            IList<DictWordLink> source, IPeriodWordLinksService service, DictWordLinkCard DWLink, DictWordLinkCard InitObject)
    {
      EditTranslateResult resultUnit = null;
      ObjectState state = ObjectState.Unchanged;

      if (InitObject.Id == 0)
      { 
        var helper = new AddWordsHelper(service, new TranslateStoreAdder(translateQueryProvider,
          DWLink.Translate, DWLink.Sentence, DWLink.SourceId));

        var dwlrGroup = source.GetDictWordLinksWithSameParams(DWLink);
        var ids = helper.AddWord(DWLink, dwlrGroup);

        // Any error collected by the helper reports the state as Unchanged, though the errors are
        // still passed back to the caller.
        state = helper.Errors.Count > 0 ? ObjectState.Unchanged : ObjectState.Added;
        resultUnit = new EditTranslateResult { State = state, DWLink = DWLink, Errors = helper.Errors, IDs = ids };
      }
      else if (translateQueryProvider.IsWordExists(InitObject.Id, InitObject.StartDate))
      {
        translateQueryProvider.Update(DWLink, DWLink.Translate, DWLink.Sentence, DWLink.SourceId);
        state = ObjectState.Changed;
        resultUnit = new EditTranslateResult { DWLink = DWLink, State = ObjectState.Changed, Errors = new List<System.Exception>() };
      }
      else // add new word to analysis but setting all other params same as org
      {
        var helper = new AddWordsHelper(service, new TranslateStoreAdder(translateQueryProvider,
         DWLink.Translate, DWLink.Sentence, DWLink.SourceId));
        
        var id = helper.AddWord(DWLink);

        state = helper.Errors.Count > 0 ? ObjectState.Unchanged : ObjectState.Added;
        resultUnit = new EditTranslateResult { State = state, DWLink = DWLink, Errors = helper.Errors, IDs = new List<long> { id }};
      }

      return resultUnit;
    }

    /// <summary>
    /// Chooses add or update by whether the initial Translate is null, not by Id, and shows add
    /// errors in a message box instead of returning them.
    /// </summary>
    [System.Obsolete]
    public static ObjectState UpdateTranslate(this ITranslateQueryProvider translateQueryProvider,
        IList<DictWordLink> source, IPeriodWordLinksService service, DictWordLinkCard DWLink, DictWordLinkCard InitObject)
    {
      ObjectState state = ObjectState.Unchanged;

      if (InitObject.Translate == null)
      {
        var helper = new AddWordsHelper(service, new TranslateStoreAdder(translateQueryProvider,
          DWLink.Translate, DWLink.Sentence, DWLink.SourceId));

        var dwlrGroup = source.GetDictWordLinksWithSameParams(DWLink);
        helper.AddWord(DWLink, dwlrGroup);
        if (helper.Errors.Count > 0)
        {
          MsgBoxHelper.MsgErr(helper.Errors, "При добавлении перевода слова");
          state = ObjectState.Unchanged;
        }
        else
        {
          state = ObjectState.Added;
        }
      }
      else
      {
        translateQueryProvider.Update(DWLink, DWLink.Translate, DWLink.Sentence, DWLink.SourceId);
        state = ObjectState.Changed;
      }

      return state;
    }

    public static void Update(this ITranslateQueryProvider translateProvider, DictWordLink DWLink, string translation, string sentence, long sourceId)
    {
      // The translation is marked Changed, so the provider's Update treats it as an edit of an
      // existing entry rather than an addition.
      Translation dwlr = new Translation(DWLink, System.DateTime.Now)
      {
        ObjectState = ObjectState.Changed,
        TranslationWord = translation,
        Sentence = sentence,
        SourceId = sourceId
      };
      translateProvider.Update(dwlr);
    }
  }
}
