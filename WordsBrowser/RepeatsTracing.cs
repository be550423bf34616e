using System;
using System.Collections.Generic;
using WordsBrowser.Common;
using WordsBrowser.Data;

namespace WordsBrowser
{
    /// <summary>
    /// Puts a word and the links that share its parameters into the traceable words, as
    /// AddWordsHelper with a RepeatsTracingAdder does; Errors holds what failed in the last add.
    /// </summary>
    internal class RepeatsTracing
    {
        private readonly AddWordsHelper _helper;

        public RepeatsTracing(IPeriodWordLinksService service, IRepeatQueryProvider repProvider)
        {
            _helper = new AddWordsHelper(service, new RepeatsTracingAdder(repProvider));
            Errors = new List<Exception>();
        }

        public List<Exception> Errors { get; private set; }

        public IEnumerable<long> AddTraceable(DictWordLink dwl, IEnumerable<DictWordLink> sameParamsLinks)
        {
            var ids = _helper.AddWord(dwl, sameParamsLinks);
            Errors = _helper.Errors;
            return ids;
        }
    }
}
