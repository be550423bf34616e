/*
 * Turns the site links known to a SupportSiteLinksHelper into SiteLinkImageView rows that carry a
 * placeholder icon. It then hands those rows to ToolStripButtonSLIVProvider to add clickable
 * buttons to a ToolStrip, so the strip can appear before real icons arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WordsBrowser.Models;

namespace WordsBrowser.Extensions
{
    internal static class SupportSiteLinksHelperExt
    {
        /// <summary>
        /// Inner join of PluginSitelinkDictionary with siteLinks, matching each value's Item1 to a
        /// SiteLink by default equality. Links on either side without a partner are dropped, and
        /// the output follows the Item2 ordering of the dictionary. The query is deferred, so it
        /// runs only when enumerated.
        /// </summary>
        public static IEnumerable<SiteLinkImageView> GetSiteLinkImageViewsWithoutImages(this SupportSiteLinksHelper supSiteLinksHelper, IEnumerable<SiteLink> siteLinks)
        {
            var orderedPluginSiteLinks =
                supSiteLinksHelper.PluginSitelinkDictionary.OrderBy(kvp => kvp.Value.Item2);
            
            return
                orderedPluginSiteLinks.Join(
                    siteLinks,
                    pl => pl.Value.Item1,
                    sli => sli,
                    (pl, sli) =>
                        new SiteLinkImageView
                            {
                                Checked = false,
                                Name = sli.Name,
                                Link = sli.Link,
                                Icon = WordsBrowser.Properties.Resources.aboutBlankIcon,
                                Parser = pl.Key
                            });
        }

        public static void FillButtonsWithoutImages(this SupportSiteLinksHelper supSiteLinksHelper, System.Windows.Forms.ToolStrip ts,
                                                    EventHandler clickEventHandler)
        {
             var siteLinks = supSiteLinksHelper.GetSupportSiteLinkTuplesOrdered().Select(tsl => tsl.Item1);
             var siteLinkImageViewWithoutImages = supSiteLinksHelper.GetSiteLinkImageViewsWithoutImages(siteLinks);
             ts.FillByButtons<SiteLinkImageView>(new ToolStripButtonSLIVProvider(clickEventHandler), siteLinkImageViewWithoutImages);
        }
    }
}
