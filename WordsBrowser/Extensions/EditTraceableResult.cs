/*
 * Holds an edited word link, the state its edit produced, and related ids.
 */
using System.Collections.Generic;
using AK.Data;

namespace WordsBrowser.Extensions
{
    public class EditTraceableResult
    {
        public DictWordLink DWLink { get; set; }

        public AK.Data.ObjectState State { get; set; }

        public IEnumerable<long> IDs { get; set; }
    }
}
