/*
 * Event data carrying a single link string, fixed at construction; outside code can read it but
 * not change it.
 */
using System;
#pragma warning disable 1591
namespace WordsBrowser
{
    public class ClickLinkArgs : System.EventArgs
    {
        public ClickLinkArgs(string link)
        {
            Link = link;
        }

        public string Link { get; private set; }
    }
}
# pragma warning restore 1591
