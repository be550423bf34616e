/*
 * A SiteLink that also carries an icon image.
 */
using System; using System.Drawing;
using WordsBrowser.Models;

namespace WordsBrowser
{
    public class SiteLinkImage : SiteLink
    {
        public Image Icon { get; set; }
    }
}
