/*
 * Event-data types for word table events: a clicked dictionary word link, the period word links
 * after a delete, and one or many links to show. Each value is set in the constructor behind a
 * private setter, so handlers cannot replace it.
 */
using System;
using System.Collections.Generic;
using WordsBrowser.Models;

namespace WordsBrowser
{
    public class ClickDWLinkArgs : EventArgs
    {
        public ClickDWLinkArgs(DictWordLink dWLink)
        {
            DWLink = dWLink;
        }

        public DictWordLink DWLink { get; private set; }        
    }

    public class AfterDeleteArgs : EventArgs
    {
        public AfterDeleteArgs(PeriodWordLinks pWL)
        {
            PWL = pWL;
        }

        public PeriodWordLinks PWL { get; private set; }
    }

    public class ShowWordArgs : EventArgs
    {
        public ShowWordArgs(string link)
        {
            Link = link;
        }

        public string Link { get; private set; }
    }

    public class ShowWordsArgs : EventArgs
    {
        public ShowWordsArgs(IEnumerable<string> links)
        {
            Links = links;
        }

        public IEnumerable<string> Links { get; private set; }
    }
}
