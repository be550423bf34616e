/*
 * Extension methods on a WinForms ImageList whose keys are URI host names, so one image, such as a
 * favicon, serves every link of a site. GetFavicon and GetFaviconIndex first ensure an image
 * exists under the host key, then read it back by key or by index. Other helpers check coverage of
 * a set of links, add an image under a key only if it is absent, and copy the list into a
 * dictionary.
 */
using System;
using System.Collections.Generic; 
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using WordsBrowser.Common;
using WordsBrowser.Common.FavIco;
using AK.WinForms.Utility.Extensions;
using System.Xml.Linq;

namespace WordsBrowser.Extensions
{
    public static class ImgListHelper
    {
        /// <summary> Уникальные имена для ключей изображений хостов</summary>
        public static bool IsAlmostAllImagesForLinksExists(this ImageList imgList, IEnumerable<string> links) 
        { 
            // One missing host is tolerated and a second returns false. Example: hosts a, b and c
            // with b and c missing gives false at c. A repeated missing host counts once per link,
            // and an empty sequence gives true.
            var errs = 0;
            foreach (var link in links)
            {
                // new Uri throws for relative or malformed strings, so every link must be
                // absolute.
                var host = new Uri(link).Host;
                if (!imgList.Images.ContainsKey(host))
                {
                    if (errs == 1) return false;

                    errs++;
                }
            }

            return true; 
        
        }

        /// <summary> Словарь по изображениям в ImageList'e</summary>
        public static Dictionary<string, Image> ToDictionary(this ImageList imgList)
        {
            // Each key is paired with its image. ToDictionary throws if the same key appears
            // twice.
            return imgList.Images.Keys
                .Cast<string>()
                .Select(k => new Tuple<string, Image>(k, imgList.Images[k]))
                .ToDictionary(tpl => tpl.Item1, tpl => tpl.Item2);
        }

        public static Image GetFavicon(this ImageList imgList, string uriString, Func<string, string, Image> valueFactory, string defImageKey)
        {
            var key = new Uri(uriString).Host;

            // Adding before reading makes sure the key is present when it is looked up on the next
            // line.
            imgList.AddImageIfNotExists(key, valueFactory, uriString, defImageKey);
            return imgList.Images[key];          
        }

        public static int GetFaviconIndex(this ImageList imgList, string uriString, Func<string, string, Image> valueFactory, string defImageKey)
        {
            var key = new Uri(uriString).Host;

            imgList.AddImageIfNotExists(key, valueFactory, uriString, defImageKey);
            // IndexOfKey gives -1 if the key is still absent after the add attempt.
            return imgList.Images.IndexOfKey(key);
        }

        public static Image GetMayBeAddImage(this ImageList imgList, string key, Image img) 
        {
            // The first image stored under a key wins, and a later img for the same key is
            // ignored.
            if (!imgList.Images.ContainsKey(key))
                imgList.Images.Add(key, img);

            return imgList.Images[key];

        
        }

    }
}
