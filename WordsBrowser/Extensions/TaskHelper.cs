/*
 * Attaches error handling to tasks: each ContinueWithWhenError overload queues an OnlyOnFaulted
 * continuation on the given scheduler that runs an optional cleanup action and shows every
 * flattened exception message in an error box. Overloads that take alwaysRunAction chain a second
 * continuation with no options after the fault handler. That one runs whether the handler ran or
 * was canceled because the task did not fault. ContinueWithImageTask stores loaded icons in a
 * SiteLinkImagesHolder and pushes them to a drop-down and an ImageList.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AK.WinForms.Messages;
using WordsBrowser.Models;

namespace WordsBrowser.Extensions
{
    internal static class TaskHelper
    {
        public static void ContinueWithWhenError<T>(this Task<T> task, Action errRunAction, Action alwaysRunAction,
                                                    TaskScheduler uiScheduler)
        {

            task.ContinueWith(t =>
            {
                errRunAction();
                // Flatten unwraps nested AggregateExceptions so each inner message appears; two
                // failures with messages A and B produce "A", a newline, then "B".
                var errMsg = string.Join(Environment.NewLine, t.Exception.Flatten().InnerExceptions.Select(e2 => e2.Message).ToArray());

                MsgBoxHelper.MsgErr(errMsg);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, uiScheduler).ContinueWith(t =>
                                             {
                                                 alwaysRunAction();
                                             }, uiScheduler);
        }

        public static void ContinueWithWhenError<T>(this Task<T> task, Action errRunAction, TaskScheduler uiScheduler)
        {

            task.ContinueWith(t =>
            {
                errRunAction();
                var errMsg = string.Join(Environment.NewLine, t.Exception.Flatten().InnerExceptions.Select(e2 => e2.Message).ToArray());

                MsgBoxHelper.MsgErr(errMsg);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, uiScheduler);
        }

        public static void ContinueWithWhenError(this Task task, Action errRunAction, Action alwaysRunAction,
                                                           TaskScheduler uiScheduler, bool onTop = false)
        {

            task.ContinueWith(t =>
            {
                errRunAction();
                var errMsg = string.Join(Environment.NewLine, t.Exception.Flatten().InnerExceptions.Select(e2 => e2.Message).ToArray());

                // onTop selects MsgErrOnTop, which receives a new Exception wrapping the joined
                // text rather than the string itself.
                if (!onTop)
                    MsgBoxHelper.MsgErr(errMsg);
                else
                    MsgBoxHelper.MsgErrOnTop(new Exception(errMsg));

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, uiScheduler).ContinueWith(t =>
                                             {
                                                 alwaysRunAction();
                                             }, uiScheduler);
        }

        /// <summary>
        /// This overload only reports the failure; nothing runs on success.
        /// </summary>
        public static void ContinueWithWhenError(this Task task, TaskScheduler uiScheduler)
        {

            task.ContinueWith(t =>
            {
                var errMsg = string.Join(Environment.NewLine, t.Exception.Flatten().InnerExceptions.Select(e => e.Message).ToArray());

                MsgBoxHelper.MsgErr(errMsg);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, uiScheduler);
        }

        public static void ContinueWithWhenError<T>(this Task<T> task, TaskScheduler uiScheduler)
        {

            task.ContinueWith(t =>
            {
                var errMsg = string.Join(Environment.NewLine, t.Exception.Flatten().InnerExceptions.Select(e => e.Message).ToArray());
                MsgBoxHelper.MsgErr(errMsg);
            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, uiScheduler);
        }

        public static void ContinueWithImageTask(this Task noImageTask, ToolStripDropDownItem tsdd, SiteLinkImagesHolder SiteLinkImagesHolder, Task<Tuple<SiteLink, System.Drawing.Image>[]> imageTask, TaskScheduler uiScheduler, ImageList imageList)
        {
            noImageTask.ContinueWith(t => { //Добавление иконок
                // When called from GetWrappedImageTask, noImageTask has already waited for
                // imageTask, so reading Result here does not block the UI thread; if imageTask
                // faulted, that wait faulted noImageTask and this continuation is skipped.
                SiteLinkImagesHolder.SiteLinkImages = imageTask.Result; //иконки из метода
                tsdd.FillChildItemsImages(SiteLinkImagesHolder.SiteLinkImages); //иконки на контрол
                //добавляем иконки в ImageList
                SiteLinkImagesHolderHelper.AddImagesInImageList(SiteLinkImagesHolder, imageList);
            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, uiScheduler);

        }
    }
}
