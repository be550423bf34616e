// STAND-IN: a page engine for Mono's System.Windows.Forms.WebBrowser, which loads it from the
// assembly "mono-webkit" when MONO_BROWSER_ENGINE=webkit. It draws nothing and fetches nothing:
// navigating records the address in its own history and raises the engine's load events, so that
// the WebBrowser raises Navigating, Navigated and DocumentCompleted and reports the address as its
// Url. It stands in for a real page engine, which Mono here lacks.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private readonly List<string> _history = new List<string>();
        private int _current = -1;
        private string _url;

        public WebBrowser()
        {
            Document = (IDocument)new DocumentProxy(this).GetTransparentProxy();
        }

        public bool Initialized { get; private set; }
        public IWindow Window { get { return null; } }
        public IDocument Document { get; private set; }
        public bool Offline { get; set; }
        public INavigation Navigation { get { return this; } }

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown,
            MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        public bool Load(IntPtr handle, int width, int height)
        {
            return Initialized = true;
        }

        // Nothing is drawn, so there is nothing to size, focus, render or run.
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void ExecuteScript(string script) { }

        public bool CanGoBack { get { return _current > 0; } }
        public bool CanGoForward { get { return _current < _history.Count - 1; } }
        public int HistoryCount { get { return _history.Count; } }

        public void Go(string url)
        {
            _history.RemoveRange(_current + 1, _history.Count - _current - 1);
            _history.Add(url);
            Go(1);
        }

        public void Go(string url, LoadFlags flags)
        {
            Go(url);
        }

        /// <summary>
        /// Moves offset steps through the history, when there is such an entry.
        /// </summary>
        public void Go(int offset)
        {
            var index = _current + offset;
            if (index < 0 || index >= _history.Count)
                return;
            _current = index;
            Open(_history[index]);
        }

        public void Go(int offset, bool relative)
        {
            Go(relative ? offset : offset - _current);
        }

        public bool Back()
        {
            var can = CanGoBack;
            Go(-1);
            return can;
        }

        public bool Forward()
        {
            var can = CanGoForward;
            Go(1);
            return can;
        }

        public void Home()
        {
            Go("about:blank");
        }

        public void Reload()
        {
            Go(0);
        }

        public void Reload(ReloadOption option)
        {
            Go(0);
        }

        public void Stop() { }

        private void Open(string url)
        {
            if (LoadStarted != null)
                LoadStarted(this, new LoadStartedEventArgs(url, string.Empty));
            _url = url;
            if (LoadCommited != null)
                LoadCommited(this, new LoadCommitedEventArgs(url));
            if (LoadFinished != null)
                LoadFinished(this, new LoadFinishedEventArgs(url));
        }

        /// <summary>
        /// The document of the current address: it reports the address and an empty title; it has
        /// no content, so any other member is not supported.
        /// </summary>
        private class DocumentProxy : RealProxy
        {
            private readonly WebBrowser _browser;

            public DocumentProxy(WebBrowser browser)
                : base(typeof(IDocument))
            {
                _browser = browser;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                switch (call.MethodName)
                {
                    case "get_Url":
                        return new ReturnMessage(_browser._url, null, 0, call.LogicalCallContext, call);
                    case "get_Title":
                        return new ReturnMessage(string.Empty, null, 0, call.LogicalCallContext, call);
                    default:
                        return new ReturnMessage(new NotSupportedException(call.MethodName), call);
                }
            }
        }
    }
}
