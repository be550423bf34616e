/*
 * A site link with a Checked flag for ISelectable selection.
 */
using WordsBrowser.Models;
using AK.Utility;

namespace WordsBrowser
{
    public class SiteLinkView : SiteLink, ISelectable
    {
        public bool Checked { get; set; }
    }
}
