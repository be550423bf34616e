/*
 * A site link with a sort position and the plugin name that keys it.
 */
using WordsBrowser.Models;

namespace WordsBrowser
{
    public class SiteLinkOrdered : SiteLink
    {
        public int SortNumber { get; set; }

        public string PluginName { get; set; }
    }
}
