using System;
using System.Drawing;
using System.Windows.Forms;

namespace WordsBrowser.Common.FavIco
{
    public static class ImageListFavIcoHelper
    {
        /// <summary>
        /// When key has no image yet, adds the one that valueFactory makes for the address and the
        /// default image key.
        /// </summary>
        public static void AddImageIfNotExists(this ImageList imgList, string key, Func<string, string, Image> valueFactory,
            string uriString, string defImageKey)
        {
            if (!imgList.Images.ContainsKey(key))
                imgList.Images.Add(key, valueFactory(uriString, defImageKey));
        }
    }
}
