/*
 * Builds, once, an array pairing each supported site link with its icon, in sort-number order.
 * WasInit takes the ordered links from a SupportSiteLinksHelper and stores the array only when the
 * ImageList check on their links passes. Until then each call retries; afterwards it returns true
 * at once and SiteLinkImages exposes the cached array.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using WordsBrowser.Extensions;
using WordsBrowser.Models;

namespace WordsBrowser
{
    public class SiteLinkImagesHolder
    {
        /// <summary>
        /// Null means not built yet; WasInit fills it, and setting null through SiteLinkImages
        /// makes the next WasInit rebuild it.
        /// </summary>
        private Tuple<SiteLink, Image>[] _siteLinkImages = null;
        /// <summary>
        /// Kept between calls, so a retried parameterless WasInit reuses the helper instead of
        /// calling the factory again.
        /// </summary>
        private SupportSiteLinksHelper _supSiteLinksHelper = null;

        private readonly ImageList _imgList;
        private readonly Func<string, string, Image> _faviconProvider;

        private readonly Func<SupportSiteLinksHelper> _supSiteLinksHelperFactory;
        private readonly Func<Task<SupportSiteLinksHelper>> _supSiteLinksHelperFactoryAsync;

        public SiteLinkImagesHolder(Func<SupportSiteLinksHelper> supSiteLinksHelperFactory,
            ImageList imgList,
            Func<string, string, Image> faviconProvider)
        {
            _supSiteLinksHelperFactory = supSiteLinksHelperFactory;
            _imgList = imgList;
            _faviconProvider = faviconProvider;
        }

        public SiteLinkImagesHolder(Func<Task<SupportSiteLinksHelper>> supSiteLinksHelperFactoryAsync,
            ImageList imgList,
            Func<string, string, Image> faviconProvider)
        {
            _supSiteLinksHelperFactoryAsync = supSiteLinksHelperFactoryAsync;
            _imgList = imgList;
            _faviconProvider = faviconProvider;
        }

        public bool WasInit()
        {
            if (_siteLinkImages == null)
            {
                if (_supSiteLinksHelper == null)
                {
                    _supSiteLinksHelper = _supSiteLinksHelperFactory();
                }

                // The ordered sequence is enumerated twice, once for the image check and once for
                // building the array.
                var siteLinkOrderedPairs =
                    _supSiteLinksHelper.GetSupportSiteLinkTuplesOrdered();

                if (_imgList.IsAlmostAllImagesForLinksExists(siteLinkOrderedPairs
                    .Select(tpl => tpl.Item1.Link)))
                {
                    // The sort number is dropped here and the array order carries it instead, e.g.
                    // links with sort numbers 2 and 1 are stored with the second one first.
                    _siteLinkImages = GetSupportedSiteLinkImages(siteLinkOrderedPairs)
                        .Select(tpl => new Tuple<SiteLink, Image>(tpl.Item1, tpl.Item3)).ToArray();

                    return true;
                }
                
                return false;
            }

            return true;
        }

        public bool WasInit(SupportSiteLinksHelper supSiteLinksHelper)
        {
            if (_siteLinkImages == null)
            {
                // The given helper replaces any stored one on every call until initialization
                // succeeds; once the array exists the argument is ignored.
                _supSiteLinksHelper = supSiteLinksHelper;

                var siteLinkOrderedPairs =
                    _supSiteLinksHelper.GetSupportSiteLinkTuplesOrdered();

                if (_imgList.IsAlmostAllImagesForLinksExists(siteLinkOrderedPairs
                    .Select(tpl => tpl.Item1.Link)))
                {
                    _siteLinkImages = GetSupportedSiteLinkImages(siteLinkOrderedPairs)
                        .Select(tpl => new Tuple<SiteLink, Image>(tpl.Item1, tpl.Item3)).ToArray();

                    return true;
                }
                
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pairs each link and its sort number with an image from the ImageList extension, passing
        /// the favicon provider and an image file name; nothing is fetched until the result is
        /// enumerated.
        /// </summary>
        private IEnumerable<Tuple<SiteLink, int, Image>> GetSupportedSiteLinkImages(
            IEnumerable<Tuple<SiteLink, int>> siteLinks)
        {
            return siteLinks.Select(tsl => new Tuple<SiteLink, int, Image>(
                tsl.Item1,
                tsl.Item2,
                _imgList.GetFavicon(tsl.Item1.Link, _faviconProvider, "aboutBlankIcon.png")));
        }

        public Tuple<SiteLink, Image>[] SiteLinkImages
        {
            get { return _siteLinkImages; }
            set { _siteLinkImages = value; }
        }
    }
}
