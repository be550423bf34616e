/*
 * Container that passes site-image loading objects around together: the image holder, the links
 * helper, the image list and a task that yields site links paired with their images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;
using WordsBrowser.Models;

namespace WordsBrowser.Common
{
    public class InitSiteImagesDTO
    {
        public SiteLinkImagesHolder SiteLinkImagesHolder { get; set; }

        public SupportSiteLinksHelper SiteLinksHelper { get; set; }

        [Obsolete]
        public ManualResetEvent imagesWaitHandle { get; set; }
        
        public Task<Tuple<SiteLink, Image>[]> ImageTask { get; set; }

        public ImageList imageList { get; set; }
    }
}
