/*
 * Builds a ToolStrip of site-link buttons and fills in their icons by position. Without an image
 * task it works synchronously, relying on icons already in SiteLinkImagesHolder. Otherwise it
 * chains tasks: the link list is computed in a started task, placeholder buttons are added on the
 * UI scheduler, a continuation waits for the image task, and a final UI step stores the icons,
 * adds them to an ImageList and sets them on the buttons. The obsolete overload instead waits on a
 * ManualResetEvent signaled by whatever fills the holder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using WordsBrowser.Models;
using WordsBrowser.Extensions;
using AK.WinForms.Messages;

namespace WordsBrowser.Extensions
{
    internal static class ToolStripHelper
    {
        public static void FillByButtons<T>(this ToolStrip tsdd, ToolStripFiller<T, ToolStripButton> filler, IEnumerable<T> items)
        {
            filler.AddItems(tsdd, items);
        }


        public static void FillByButtons<T>(this ToolStrip tsdd, ToolStripItemProvider<T, ToolStripButton>  provider, IEnumerable<T> items)
        {
            var filler = new ToolStripFiller<T, ToolStripButton>(provider);
            tsdd.FillByButtons(filler, items);
        }

        public static void FillChildItemsImages(this ToolStrip tsdd, IList<Tuple<SiteLink, Image>> siteLinkImages)
        {
            // A null list means no icons yet; the buttons keep their placeholder.
            if (siteLinkImages == null)
                return;

            for (int i = 0; i < siteLinkImages.Count(); i++)
            {
                // Images are matched by index, so Items must start with the site-link buttons in
                // the same order as the list and contain at least as many items.
                tsdd.Items[i].Image = siteLinkImages[i].Item2;
            }
        }

        public static void FillSiteLinkToolStripAll(this ToolStrip ts,
            EventHandler clickEventHandler,
            SiteLinkImagesHolder SiteLinkImagesHolder,
            SupportSiteLinksHelper SiteLinksHelper,
            Task<Tuple<SiteLink, Image>[]> imageTask,
            TaskScheduler uiScheduler, ImageList imageList = null)
        {
            if (imageTask == null)
            {
                //Если нет загрузчика файлов внешнего, формируем событие внутри
                try
                {
                    // A failure here is only shown to the user; the method then still requires
                    // icons in the holder.
                    SiteLinksHelper.FillButtonsWithoutImages(ts, clickEventHandler);
                }
                catch (Exception e)
                {
                    MsgBoxHelper.MsgErr(e);
                }

                // Without an image task the holder must already hold icons, otherwise an
                // ArgumentException is thrown.
                if (SiteLinkImagesHolder.SiteLinkImages == null)
                    throw new ArgumentException("Иконки сайтов не были инициализированы!");

                ts.FillChildItemsImages(SiteLinkImagesHolder.SiteLinkImages);
                return;
            }

            // The Select is deferred, so the Item1 projection is evaluated later, when the buttons
            // are built on the UI scheduler.
            var siteLinksTask = Task.Factory.StartNew(() => SiteLinksHelper.GetSupportSiteLinkTuplesOrdered().Select(tsl => tsl.Item1));

        Task fillNoImageTask =
            siteLinksTask.ContinueWith(t =>
            {
                try
                {
                    var siteLinkImageViewWithoutImages = SiteLinksHelper.GetSiteLinkImageViewsWithoutImages(t.Result);
                    // Buttons are created on uiScheduler because ToolStrip items must be touched
                    // on the thread that owns the control.
                    ts.FillByButtons(new ToolStripButtonSLIVProvider(clickEventHandler), siteLinkImageViewWithoutImages);
                }
                catch (Exception)
                {
                    throw;
                }
            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, uiScheduler);
            
            // The blocking Wait is not scheduled on uiScheduler. A failed imageTask makes Wait
            // throw and faults this task, so the icon step below is skipped.
            var imageTaskWaitingTask = fillNoImageTask.ContinueWith(t =>
            {
                imageTask.Wait();
            }, TaskContinuationOptions.OnlyOnRanToCompletion);

                imageTaskWaitingTask.ContinueWith(t =>
                {
                    //Добаление иконок
                    SiteLinkImagesHolder.SiteLinkImages = imageTask.Result; //иконки из метода
                    SiteLinkImagesHolderHelper.AddImagesInImageList(SiteLinkImagesHolder, imageList);
                    ts.FillChildItemsImages(SiteLinkImagesHolder.SiteLinkImages); //укзаываем иконки на контрол

                }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, uiScheduler);
          
           
        }

        [Obsolete]
        public static void FillSiteLinkToolStripAll(this ToolStrip ts,
          EventHandler clickEventHandler,
          SiteLinkImagesHolder SiteLinkImagesHolder,
          SupportSiteLinksHelper SiteLinksHelper,
          ManualResetEvent imagesWaitHandle,
          TaskScheduler uiScheduler)
        {
            if (imagesWaitHandle == null)
            {
                //Если нет загрузчика файлов внешнего, формируем событие внутри
                try
                {
                    SiteLinksHelper.FillButtonsWithoutImages(ts, clickEventHandler);
                }
                catch (Exception e)
                {
                    MsgBoxHelper.MsgErr(e);
                }

                if (SiteLinkImagesHolder.SiteLinkImages == null)
                    throw new ArgumentException("Иконки сайтов не были инициализированы!");

                ts.FillChildItemsImages(SiteLinkImagesHolder.SiteLinkImages);
                return;
            }

            var siteLinksTask = Task.Factory.StartNew(() => SiteLinksHelper.GetSupportSiteLinkTuplesOrdered().Select(tsl => tsl.Item1));

            Task fillNoImageTask =
                siteLinksTask.ContinueWith(t =>
                {
                    try
                    {

                        var siteLinkImageViewWithoutImages = SiteLinksHelper.GetSiteLinkImageViewsWithoutImages(t.Result);
                        ts.FillByButtons(new ToolStripButtonSLIVProvider(clickEventHandler), siteLinkImageViewWithoutImages);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }, System.Threading.CancellationToken.None,
              TaskContinuationOptions.OnlyOnRanToCompletion, uiScheduler);


            fillNoImageTask.ContinueWith(t =>
            {
                // Runs on TaskScheduler.Default so blocking on the handle does not stall the UI
                // thread; the handle is disposed once signaled.
                imagesWaitHandle.WaitOne();
                imagesWaitHandle.Dispose();

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default).ContinueWith(
                      t => {

                          // If the handle was signaled without the holder being filled, the
                          // buttons keep their placeholder icons.
                          if (SiteLinkImagesHolder.SiteLinkImages == null)
                              return;


                          //Добаление иконок
                          ts.FillChildItemsImages(SiteLinkImagesHolder.SiteLinkImages); //иконки на контрол
                      }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, uiScheduler);


            // If building the link list faults, the wait above never runs, so the handle is
            // disposed here and the error is shown.
            siteLinksTask.ContinueWithWhenError(() => imagesWaitHandle.Dispose(), () => { }, uiScheduler);
        }
    }
}
