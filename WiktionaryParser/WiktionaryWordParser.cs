using System.ComponentModel;
using WordsBrowser.Common;

namespace WiktionaryParser
{
    /// <summary>
    /// Example plug-in: the word is the part of an en.wiktionary.org address after /wiki/.
    /// </summary>
    [Description("Wiktionary")]
    public class WiktionaryWordParser : RemWordParser
    {
        public WiktionaryWordParser()
            : base("en.wiktionary.org", @"(?<=en.wiktionary.org\/wiki\/)\w{1,}[\s?\w{1,}]*")
        {
        }
    }
}
