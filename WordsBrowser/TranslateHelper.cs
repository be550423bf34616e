/*
 * Attaches a translation word to one or more word links and returns the ids whose translation was
 * stored. The public AddTranslate chooses the target ids: either the id of a single existing
 * repeat, or ids returned by the period service. The private overload then builds one DictWordLink
 * per id and sends an Added Translation for each to the query provider. A failed update does not
 * stop the loop; its exception is kept in Errors until ResetErrors is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WordsBrowser.Data;
using WordsBrowser.Extensions;
using WordsBrowser.Models;

namespace WordsBrowser
{
    [Obsolete]
    class TranslateHelper
    {
        public TranslateHelper(IPeriodWordLinksService service,
            ITranslateQueryProvider translateQueryProvider)
        {
            _service = service;
            _translateQueryProvider = translateQueryProvider;
            Errors = new List<Exception>();
        }

        public IEnumerable<long> AddTranslate(DictWordLink addWl,
            IEnumerable<WordLink> wordRepeats, string translate)
        {
            List<long> idsWithTranslation = null;

            // Exactly one repeat with a nonzero Id reuses that id, while zero repeats, several
            // repeats, or one unsaved repeat (Id 0) go to the service. wordRepeats is enumerated
            // more than once, so a lazy sequence is evaluated again each time.
            if (wordRepeats.Count() == 1 && wordRepeats.FirstOrDefault().Id != 0)
            {
                var idsAdded = new List<long>() { wordRepeats.FirstOrDefault().Id };
                idsWithTranslation = AddTranslate(addWl, idsAdded, translate);
            }
            else
            {
                var idsAdded = _service.AddIdToWordLink(addWl.StartDate, addWl);
                idsWithTranslation = AddTranslate(addWl, idsAdded, translate);

                // Only this branch passes the translated ids back to the repeats through
                // SetIdsToWords.
                wordRepeats.SetIdsToWords(idsWithTranslation);
            }

            return idsWithTranslation;
        }

        private List<long> AddTranslate(DictWordLink addWL, IEnumerable<long> idsAdded, string translate)
        {
            var idsWithTranslation = new List<long>();

            var wordLinks = PrepareForTranslate(addWL, idsAdded);
            if (wordLinks.Count() != 0)
            {
                foreach (var wordLink in wordLinks)
                {
                    var translation = new Translation(wordLink, DateTime.Now)
                    {
                        TranslationWord = translate,
                        ObjectState = AK.Data.ObjectState.Added
                    };

                    // A failed Update is recorded in Errors and its id is left out of the result,
                    // so the returned list can be shorter than the links tried.
                    try
                    {
                        _translateQueryProvider.Update(translation);
                        idsWithTranslation.Add(wordLink.Id);
                    }
                    catch (Exception ex)
                    {
                        Errors.Add(ex);
                    }
                }
            }

            return idsWithTranslation;
        }

        /// <summary>
        /// When addWL.Id is 0, each id gets a copy carrying addWL's Word, Link and StartDate, so
        /// ids {5, 7} give two links. A nonzero addWL.Id makes addWL the only link, and idsAdded is
        /// ignored.
        /// </summary>
        private static IEnumerable<DictWordLink> PrepareForTranslate(DictWordLink addWL, IEnumerable<long> idsAdded)
        {
            var wordLinks = new List<DictWordLink>();
            if (addWL.Id == 0)
            {
                foreach (var id in idsAdded)
                {
                    var wordLink = new DictWordLink()
                    {
                        Id = id,
                        Word = addWL.Word,
                        Link = addWL.Link,
                        StartDate = addWL.StartDate
                    };
                    wordLinks.Add(wordLink);
                }
            }
            else
            {
                wordLinks.Add(addWL);
            }

            return wordLinks;
        }

        public void ResetErrors()
        {
            Errors.Clear();
        }

        /// <summary>
        /// Starts empty and grows across calls until ResetErrors clears it.
        /// </summary>
        public List<Exception> Errors { get; private set; }

        private IPeriodWordLinksService _service;
        private ITranslateQueryProvider _translateQueryProvider;
    }
}
