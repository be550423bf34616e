using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace FaviconUriService
{
    /// <summary>
    /// Fetches the /favicon.ico of a site; a site that gives none gets the image that the image list
    /// holds under the default key.
    /// </summary>
    public class FaviconProvider
    {
        private readonly ImageList _defaultImages;

        public FaviconProvider(ImageList defaultImages)
        {
            _defaultImages = defaultImages;
        }

        public Image GetFavicon(string uriString, string defImageKey)
        {
            try
            {
                var request = WebRequest.Create(new Uri(new Uri(uriString), "/favicon.ico"));
                request.Timeout = 5000;
                using (var response = request.GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    var bytes = new MemoryStream();
                    stream.CopyTo(bytes);
                    using (var image = Image.FromStream(bytes))
                        return new Bitmap(image);
                }
            }
            catch (Exception)
            {
                return _defaultImages.Images[defImageKey];
            }
        }
    }
}
