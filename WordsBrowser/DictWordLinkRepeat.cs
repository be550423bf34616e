/*
 * Wraps a copy of a DictWordLink by reading each property descriptor of the source and writing its
 * value onto the new instance.
 */
using System.ComponentModel;

namespace WordsBrowser
{
    public class DictWordLinkRepeat : DictWordLink
    {
        public DictWordLinkRepeat(DictWordLink dwl)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(dwl);
            foreach (PropertyDescriptor pd in pdc)
            {
                pd.SetValue(this, pd.GetValue(dwl));
            }
        }

        public DictWordLinkRepeat(DictWordLink dwl, bool needSetCurDate)
            : this(dwl)
        {
            // Assigned after the chained copy, so it overrides any value copied when the source is
            // itself a DictWordLinkRepeat.
            NeedSetCurDate = needSetCurDate;
        }

        public bool NeedSetCurDate { get; set; }
    }
}
