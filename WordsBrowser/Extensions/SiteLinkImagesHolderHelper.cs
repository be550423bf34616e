/*
 * Distributes the images held by a SiteLinkImagesHolder: into an ImageList keyed by host name, or
 * into an already completed task whose dictionary is keyed by full link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using WordsBrowser.Models;
using System.Windows.Forms;
using System.Threading.Tasks;
using AK.WinForms.Utility.Extensions;

namespace WordsBrowser.Extensions
{
    public static class SiteLinkImagesHolderHelper
    {
        #region public static void AddImagesInImageList(...)

        public static void AddImagesInImageList(this SiteLinkImagesHolder siteLinkImagesHolder, ImageList imgList)
        {
            foreach (var tpl in siteLinkImagesHolder.SiteLinkImages)
            {
                // Keying by host maps all links of one site to a single ImageList key.
                var url = new Uri(tpl.Item1.Link);
                imgList.AddImageIfNotExists(url.Host, tpl.Item2);
            }
        } 

        #endregion

        #region public static Task<Dictionary<string, Image>> GetTrivialSiteLinkImagesTask(...)

        public static Task<Dictionary<string, Image>> GetTrivialSiteLinkImagesTask(
            this SiteLinkImagesHolder siteLinkImagesHolder)
        { 
            // SetResult completes the task before it is returned, so no thread is started and
            // awaiting it does not wait. ToDictionary throws on duplicate links before the task
            // exists.
            var tcs = new TaskCompletionSource<Dictionary<string, Image>>();
            var dict = siteLinkImagesHolder.SiteLinkImages.ToDictionary(tpl => tpl.Item1.Link, tpl => tpl.Item2);
            tcs.SetResult(dict);
            return tcs.Task; 
        } 

        #endregion


    }
}
