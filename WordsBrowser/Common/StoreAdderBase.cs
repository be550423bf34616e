/*
 * Provides two IStoreAdder implementations that share a base class. The base expands a word link
 * into one copy per id and collects exceptions. RepeatsTracingAdder writes Repeat records.
 * TranslateStoreAdder writes Translation records whose translation text, sentence and source id
 * are fixed at construction. Each write is wrapped in try/catch, so a failed write is added to
 * Errors and the remaining ids are still processed. The returned list holds only the ids whose
 * write succeeded. Errors keeps growing across calls until a caller clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WordsBrowser.Data;
using WordsBrowser.Extensions;
using WordsBrowser.Models;

namespace WordsBrowser.Common
{
    /// <summary>
    /// Creates Errors once in the constructor, so the same list collects failures from every call
    /// on an instance.
    /// </summary>
    internal class StoreAdderBase
    {
        public StoreAdderBase()
        {
            Errors = new List<Exception>();
        }

        /// <summary>
        /// When addWL has Id 0, this returns one copy per id with Word, Link, StartDate and SR
        /// copied over. Otherwise it returns addWL alone and ignores idsAdded. For example, Id 0
        /// with ids {5, 7} yields links with Id 5 and Id 7, while Id 3 yields just the original
        /// link.
        /// </summary>
        protected IEnumerable<DictWordLink> PrepareForAdd(DictWordLink addWL, IEnumerable<long> idsAdded)
        {
            List<DictWordLink> listDwl = new List<DictWordLink>();
            if (addWL.Id == 0)
            {
                foreach (long id in idsAdded)
                {
                    DictWordLink dwl = new DictWordLink()
                    {
                        Id = id,
                        Word = addWL.Word,
                        Link = addWL.Link,
                        StartDate = addWL.StartDate,
                        SR = addWL.SR
                    };
                    listDwl.Add(dwl);
                }
            }
            else
            {
                listDwl.Add(addWL);
            }

            return listDwl;
        }

        public List<Exception> Errors { get; protected set; }
    }       

    internal class RepeatsTracingAdder : StoreAdderBase, IStoreAdder
    {
        IRepeatQueryProvider _repeatQueryProvider;

        public RepeatsTracingAdder(IRepeatQueryProvider repeatQueryProvider)
        {
            _repeatQueryProvider = repeatQueryProvider;
        }

        public IEnumerable<long> AddInStore(DictWordLink addWl, IEnumerable<long> idsAdded)
        {
            List<long> successAdded = new List<long>();

            IEnumerable<DictWordLink> linkedWords = PrepareForAdd(addWl, idsAdded);

            // An empty id list with an Id of 0 produces no links, so an empty list is returned and
            // nothing is written.
            if (linkedWords.Count() != 0)
            {
                foreach (DictWordLink dwl in linkedWords)
                {
                    // The record is stamped with the current time and marked Added so the
                    // provider's Update treats it as a new row.
                    Models.Repeat repeat = new Models.Repeat(dwl, DateTime.Now) { ObjectState = AK.Data.ObjectState.Added };
                    try
                    {
                        _repeatQueryProvider.Update(repeat);
                        // The id is recorded only after Update returns without throwing.
                        successAdded.Add(dwl.Id);
                    }
                    catch (Exception ex)
                    {
                        // The exception is swallowed here, so the caller learns of the failure
                        // only through Errors.
                        Errors.Add(ex);
                    }
                }
            }

            return successAdded;
        }

        public bool IsWordExists(WordLink wl, DateTime startDate)
        {
            return _repeatQueryProvider.IsWordInTrace(wl, startDate);
        }

        public long AddInStore(DictWordLink addWl)
        {
            // This throws before any write is attempted, so the exception is not added to Errors.
            if (addWl.Id == 0)
            {
                throw new ArgumentException("ID слова, которое добавляется в отслеживаемые, должен существовать.");
            }

            Models.Repeat repeat = new Models.Repeat(addWl, DateTime.Now) { ObjectState = AK.Data.ObjectState.Added };
            try
            {
                _repeatQueryProvider.Update(repeat);
            }
            catch (Exception ex)
            {
                Errors.Add(ex);
            }

            // Returns the input id whether or not the update succeeded.
            return addWl.Id;
        }
    }

    internal class TranslateStoreAdder : StoreAdderBase, IStoreAdder
    {
        /// <summary>
        /// These values are fixed for the instance, so every Translation this adder writes gets the
        /// same text, sentence and source id.
        /// </summary>
        string _translate;
        string _sentence;
        long _srcId;        
        ITranslateQueryProvider _translateQueryProvider;

        public TranslateStoreAdder(ITranslateQueryProvider translateQueryProvider, 
            string translate, string sentence, long srcId)
        {            
            _translate = translate;
            _sentence = sentence;
            _srcId = srcId;
            _translateQueryProvider = translateQueryProvider;
        }

        public IEnumerable<long> AddInStore(DictWordLink addWl, IEnumerable<long> idsAdded)
        {
            List<long> successAdded = new List<long>();
            IEnumerable<DictWordLink> linkedWords = PrepareForAdd(addWl, idsAdded);

            if (linkedWords.Count() != 0)
            {
                foreach (DictWordLink dwl in linkedWords)
                {
                    // The record is built the same way as in the single overload below but with
                    // each expanded link's id.
                    Translation translation = new Translation(dwl, DateTime.Now)
                    {
                        TranslationWord = _translate,
                        Sentence = _sentence,
                        SourceId = _srcId,
                        ObjectState = AK.Data.ObjectState.Added
                    };
                    try
                    {
                        _translateQueryProvider.Update(translation);
                        successAdded.Add(dwl.Id);
                    }
                    catch (Exception ex)
                    {
                        Errors.Add(ex);
                    }
                }
            }

            return successAdded;
        }
               
        public long AddInStore(DictWordLink addWl)
        {
            if (addWl.Id == 0)
            {
                throw new ArgumentException("ID слова, к которому добавляется перевод, должен существовать.");
            }

            Translation translation = new Translation(addWl, DateTime.Now)
            {
                TranslationWord = _translate,
                Sentence = _sentence,
                SourceId = _srcId,
                ObjectState = AK.Data.ObjectState.Added
            };
            try
            {
                _translateQueryProvider.Update(translation);
            }
            catch (Exception ex)
            {
                Errors.Add(ex);
            }
            
            return addWl.Id;
        }


        public bool IsWordExists(WordLink wl, DateTime startDate)
        {
            // Always throws, so this adder cannot answer existence checks.
            throw new NotSupportedException();
        }
    }
}
