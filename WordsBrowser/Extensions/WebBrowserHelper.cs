/*
 * Extension methods that read the user's text selection and highlighted word spans from a WinForms
 * WebBrowser through its MSHTML document interfaces.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using mshtml;

namespace WordsBrowser.Extensions
{
    internal static class WebBrowserHelper
    {
        public static IHTMLTxtRange GetSelectionRange(this WebBrowser browser)
        {
            if (browser == null || browser.Document == null)
                return null;

            // The as-casts give null instead of throwing when the document or the created range is
            // not the expected MSHTML type, and each such case returns null.
            var doc = browser.Document.DomDocument as IHTMLDocument2;

            if (doc == null)
                return null;

            var sel = doc.selection;
            IHTMLTxtRange range = null;

            if (sel != null)
                range = sel.createRange() as IHTMLTxtRange;

            return range;
        }

        public static string GetSelectionText (this WebBrowser browser)
        {
            if (browser == null)
                return null;
            var range = browser.GetSelectionRange();

            if (range == null)
                return null;

            return range.text;
        }

        /// <summary>
        /// This is a lazy iterator: the document is read only when the caller enumerates it. Only
        /// span elements whose id begins with wb_selword are yielded.
        /// </summary>
        public static IEnumerable<HtmlElement> GetHighlighted(this WebBrowser browser)
        {
            HtmlElementCollection theElementCollection = browser.Document.GetElementsByTagName("span");

            foreach (HtmlElement curElement in theElementCollection)
            {
                if (curElement.GetAttribute("id").StartsWith("wb_selword"))
                    yield return curElement;
            }
        }

    }
}
