/*
 * Adds a dictionary word link through an IStoreAdder and decides which word ids it is stored
 * under. The list overload reuses the id of a single existing repeat that already has an id.
 * Otherwise it gets ids from the period service and writes them back onto the repeats. The
 * single-link overload stores a link that already carries an id. After either call, Errors refers
 * to the adder's own error list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WordsBrowser.Data;
using WordsBrowser.Extensions;
using WordsBrowser.Models;

namespace WordsBrowser.Common
{
    public class AddWordsHelper
    {
        IPeriodWordLinksService _service;
        IStoreAdder _storeAdder;

        public AddWordsHelper(IPeriodWordLinksService service, IStoreAdder storeAdder)
        {
            _service = service;
            _storeAdder = storeAdder;
        }

        public IEnumerable<long> AddWord(DictWordLink addWl, IEnumerable<WordLink> wordRepeats)
        {
            List<long> idsAdded = null;

            // если в базе обнаружены повторения, но их только одно в таблице WORD и это слово соответствует
            // добавляемому, то сначала создаём dictWordLink этого слова (с ID, взятому от найденного), после
            // добавляем это слово в отслеживаемые
            if (wordRepeats.Count() == 1 && wordRepeats.FirstOrDefault().Id != 0)
            {
                IEnumerable<long> listId = new List<long> { wordRepeats.FirstOrDefault().Id };
                idsAdded = _storeAdder.AddInStore(addWl, listId).ToList();
            }
            else
            {
                // This branch is taken for no repeats, for several repeats, and for a single
                // repeat whose Id is still 0. The service supplies ids for the start date, and
                // SetIdsToWords gives the stored ids back to the repeats.
                IEnumerable<long> listId = _service.AddIdToWordLink(addWl.StartDate, addWl);
                idsAdded = _storeAdder.AddInStore(addWl, listId).ToList();               
 
                WordLinkEnumerableHelper.SetIdsToWords(wordRepeats, idsAdded);
            }           
                     
            // Errors and the adder share one list object, so ResetErrors also clears the adder's
            // errors.
            Errors = _storeAdder.Errors;
            return idsAdded;
        }

        public long AddWord(DictWordLink addWl)
        {
            // компактное добавление

            if (addWl.Id == 0)
            {
                throw new ArgumentException("ID слова, к которму добавляется перевод, должен существовать.");                              
            }

            // Both adders in this document return addWl.Id even when the store update failed, so
            // callers must check Errors to detect a failure.
            long success = _storeAdder.AddInStore(addWl);

            Errors = _storeAdder.Errors;
            return success;
        }

        public bool IsWordExists(WordLink wl, DateTime startDate)
        {
            return _storeAdder.IsWordExists(wl, startDate);
        }

        public void ResetErrors()
        {
            Errors.Clear();
        }

        public List<Exception> Errors { get; protected set; }
    }       
}
