/*
 * Event data carrying the checked word strings. Handlers can replace the sequence through the
 * public setter.
 */
using System;
using System.Collections.Generic;

namespace WordsBrowser.Common
{
    public class CheckedWordsArgs : EventArgs
    {
        public CheckedWordsArgs(IEnumerable<string> checkedWords)
        {
            CheckedWords = checkedWords;
        }

        public IEnumerable<string> CheckedWords { get; set; }
    }
}
