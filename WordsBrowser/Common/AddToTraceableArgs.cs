/*
 * Event data pairing one dictionary word link with the words found identical to it. Only
 * IdenticalWords can be reassigned after construction.
 */
using System;
using System.Collections.Generic;

namespace WordsBrowser.Common
{
    public class AddToTraceableArgs : EventArgs
    {
        public AddToTraceableArgs(DictWordLink dWL, IEnumerable<DictWordLink> identicalWords)
        {
            DWL = dWL;
            IdenticalWords = identicalWords;
        }

        public IEnumerable<DictWordLink> IdenticalWords { get; set; }
        public DictWordLink DWL { get; private set; }
    }
}
