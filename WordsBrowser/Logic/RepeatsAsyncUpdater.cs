using System;
using System.Threading.Tasks;
using AK.Data;
using WordsBrowser.Data;
using WordsBrowser.Extensions;

namespace WordsBrowser.Logic
{
    /// <summary>
    /// Saves the ratings of repeated words off the window's thread, one after another, and reports
    /// a failed save on the thread that created it.
    /// </summary>
    public class RepeatsAsyncUpdater
    {
        private readonly IRepeatQueryProvider _repeatQueryProvider;
        private readonly TaskScheduler _uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        private Task _last = Task.FromResult(0);

        public RepeatsAsyncUpdater(IRepeatQueryProvider repeatQueryProvider)
        {
            _repeatQueryProvider = repeatQueryProvider;
        }

        /// <summary>
        /// Saves the word's level and, when NeedSetCurDate is set, now as its repeat date.
        /// </summary>
        public Task Update(DictWordLinkRepeat dwlr)
        {
            lock (_repeatQueryProvider)
            {
                _last = _last.ContinueWith(t =>
                {
                    _repeatQueryProvider.Update(dwlr);
                    if (dwlr.NeedSetCurDate)
                        _repeatQueryProvider.Update(new Models.Repeat(dwlr, DateTime.Now) { ObjectState = ObjectState.Changed });
                }, TaskScheduler.Default);
                _last.ContinueWithWhenError(_uiScheduler);
                return _last;
            }
        }
    }
}
