namespace WordsBrowser.Extensions {
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using WordsBrowser.Models;

    public static class TupleSiteLinkEnumerableHelper {

        private static Func<Tuple<SiteLink, int, Image>, Tuple<SiteLink, Image>> linkImageSelector;
        private static Func<Tuple<SiteLink, int, Image>, Tuple<SiteLink, Image>> alternateLinkImageSelector;

        /// <summary>
        /// Creates and Sorts an array of tuples of sitelinks and images ordered by their rank in ascending order.
        /// </summary>
        public static Tuple<SiteLink, Image>[] GetSortedImages(
            this IEnumerable<Tuple<SiteLink, int>> siteLinks, Dictionary<string, Image> dict, Func< IEnumerable<Tuple<SiteLink, int>>, Dictionary<string, Image>, IEnumerable<Tuple<SiteLink, int, Image>>> func
        ) {
            // The count sets the array size, so func must yield exactly this many items. Extra
            // items overrun the array, and missing ones leave null slots that fail in the final
            // Select.
            var length =siteLinks.Count();

            var siteLinkImages = func(siteLinks, dict);

            var sortedLinkImages = new Tuple<SiteLink, int, Image>[length];

            int i = 0;
            foreach (var linkImage in siteLinkImages) {
                InsertInSortedSiteLinkImageList(sortedLinkImages, i++, linkImage);
            }

            return sortedLinkImages.Select(sli => new Tuple<SiteLink, Image>(sli.Item1, sli.Item3)).ToArray();

        }

        /// <summary>
        /// Creates and Sorts an array of tuples of sitelinks and images ordered by their rank in ascending order.
        /// </summary>
        public static Tuple<SiteLink, Image>[] GetSortedImages(
            this IEnumerable<Tuple<SiteLink, int>> siteLinks, Func<IEnumerable<Tuple<SiteLink, int>>, IEnumerable<Tuple<SiteLink, int, Image>>> func
        ) {
            var length = siteLinks.Count();

            var siteLinkImages = func(siteLinks);

            var sortedLinkImages = new Tuple<SiteLink, int, Image>[length];

            int i = 0;
            // Each item is inserted into the first i filled slots, so the array stays sorted by
            // rank after every step.
            foreach (var linkImage in siteLinkImages) {
                InsertInSortedSiteLinkImageList(sortedLinkImages, i++, linkImage);
            }

            return sortedLinkImages.Select(sli => new Tuple<SiteLink, Image>(sli.Item1, sli.Item3)).ToArray();
        }

        /// <summary>
        /// The result starts with every entry of keyedImages, not only the hosts found in
        /// siteLinks.
        /// </summary>
        public static ConcurrentDictionary<string, Image>
            GetImageHostConcurrentDictionary(this IEnumerable<Tuple<SiteLink, int>> siteLinks, Dictionary<string, Image> keyedImages) {

            var siteLinkImages = new ConcurrentDictionary<string, Image>(keyedImages);

            foreach (var siteLink in siteLinks) {
                // Only the host is used as the key, so all links on one host share one image. A
                // relative or malformed link throws UriFormatException.
                string key = new Uri(siteLink.Item1.Link).Host;
                if (keyedImages.ContainsKey(key)) {
                    // TryAdd keeps the first image stored for a host and ignores later ones.
                    siteLinkImages.TryAdd(key, keyedImages[key]);
                }
            }

            return siteLinkImages;
        }

        public static ConcurrentDictionary<string, Image> 
            GetImageHostConcurrentDictionary(this IEnumerable<Tuple<SiteLink, int>> siteLinks, ImageList imgList) {

            var siteLinkImages = new ConcurrentDictionary<string, Image>();
            
            foreach (var siteLink in siteLinks) {
                string key = new Uri(siteLink.Item1.Link).Host;
                // ImageList key lookups ignore case, so "Example.com" matches an image keyed
                // "example.com".
                if (imgList.Images.ContainsKey(key)) {
                    siteLinkImages.TryAdd(key, imgList.Images[key]);
                }
            }

            return siteLinkImages;
        }

        /// <summary>
        /// Insert a tuple item in siteLinkImages array in sorted position.
        /// The array siteLinkImages is a partially filled sorted list array (there are occupied and unoccupied)
        /// The first which entries are occupied; the tuple item to be inserted is value.
        /// siteLinkImages is modified.
        /// </summary>
        private static void InsertInSortedSiteLinkImageList(Tuple<SiteLink, int, Image>[] siteLinkImages, int which, Tuple<SiteLink, int, Image> value) {

            if (which == 0) {
                siteLinkImages[which] = value;
                return;
            }

            bool inserted = false;
            for (int i = 0; i < which; i++) {
                // The strict less-than keeps items of equal rank in arrival order. For ranks 3, 1,
                // 3 the result is 1, then the first 3, then the second 3.
                if (value.Item2 < siteLinkImages[i].Item2) {
                    // This shifts slots i to which-1 right by one. Slot which is always free,
                    // because only the first which slots are filled. Array.Copy handles the
                    // overlapping range.
                    Array.Copy(siteLinkImages, i, siteLinkImages, i + 1, which - i);
                    siteLinkImages[i] = value;
                    inserted = true;
                    break;
                }
            }

            if (!inserted) {
                siteLinkImages[which] = value;
            }

        }

    }
}
