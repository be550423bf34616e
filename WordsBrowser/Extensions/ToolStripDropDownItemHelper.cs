/*
 * Fills a ToolStripDropDownItem with menu items through ToolStripDropDownFiller and a provider,
 * and later assigns icons to those same items by position. GetWrappedImageTask links the two
 * stages. After the icon-less fill, a continuation waits for the icon download, and
 * ContinueWithImageTask then applies the icons on the UI scheduler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using WordsBrowser.Models;
using System.Drawing;

namespace WordsBrowser.Extensions
{
    internal static class ToolStripDropDownItemHelper
    {

        public static void FillSiteLinkDropDownItems(this ToolStripDropDownItem tsdd, ToolStripMenuItemProvider<SiteLink> provider, IEnumerable<SiteLink> siteLinks)
        {
            tsdd.FillDropDownByItems(new ToolStripDropDownFiller<SiteLink>(provider), siteLinks);
        }

        public static void FillDropDownByItems<T>(this ToolStripDropDownItem tsdd, ToolStripMenuItemProvider<T> provider, IEnumerable<T> items)
        {
            tsdd.FillDropDownByItems(new ToolStripDropDownFiller<T>(provider), items);
        }

        public static void FillDropDownByItems<T>(this ToolStripDropDownItem tsdd, ToolStripDropDownFiller<T> filler, IEnumerable<T> items)
        {
            filler.FillDropDownItems(tsdd ,items);
        }

        

        /// <summary>
        /// Мы добавляем иконки к тем же элементам, тем самым нам не требуется накладных расходов по быстрой перегенерации контрола
        /// </summary>
        public static void FillChildItemsImages(this ToolStripDropDownItem tsdd, EventHandler clickEventHandler,
                                                      SiteLinkImagesHolder siteLinkImagesHolder)
        {
            // Rebuilds the items from the holder's links in the holder's order, so that the
            // positional image assignment below lines up item i with image i.
            tsdd.FillDropDownByItems(new TSMSiteLinkClickableProvider(clickEventHandler),
                                     siteLinkImagesHolder.SiteLinkImages.Select(tsi => tsi.Item1));

            if (siteLinkImagesHolder.SiteLinkImages == null)
                throw new ArgumentException("Хранитель соответствия соответствия иконок и сайтов не был инициализирован!");

            tsdd.FillChildItemsImages(siteLinkImagesHolder.SiteLinkImages);
        }

        public static void FillChildItemsImages(this ToolStripDropDownItem tsdd,  IList<Tuple<SiteLink, System.Drawing.Image>> siteLinkImages)
        {
            // Image i goes to DropDownItems[i]; the list must have no more entries than the
            // drop-down and share its order.
            for (int i = 0; i < siteLinkImages.Count(); i++)
            {
                tsdd.DropDownItems[i].Image = siteLinkImages[i].Item2;
            }
        }

        public static Task GetWrappedImageTask(this ToolStripDropDownItem tsdd, Task fillNoImageTask, Task<Tuple<SiteLink, Image>[]> imageTask, SiteLinkImagesHolder siteLinkImagesHolder, ImageList imageList, TaskScheduler uiScheduler)
        {
            // This continuation has no scheduler or options, so it runs even if fillNoImageTask
            // faulted. Its Wait rethrows a failed imageTask, faulting the returned task and
            // skipping the icon step.
            var imageTaskWaitingTask = fillNoImageTask.ContinueWith(t => {
                imageTask.Wait(); /*Ожидаем окончания загрузки иконок*/
            });

            imageTaskWaitingTask.ContinueWithImageTask(tsdd, siteLinkImagesHolder, imageTask, uiScheduler, imageList);

            return imageTaskWaitingTask;
        }
    }
}
