/*
 * WordParser defines the parsing contract, and DefWordParser implements CanBeParsed by checking
 * the domain.
 */
using System;

namespace WordsBrowser.Common
{
    public abstract class WordParser : MarshalByRefObject
    {
        public abstract bool CanBeParsed(string site);

        public abstract string GetWord(string site);

        public bool IsParsed { get; protected set; }
    }

    public abstract class DefWordParser : WordParser
    {
        public DefWordParser(string domain)
        {
            Domain = domain;
        }

        public string Domain { get; private set; }

        public override bool CanBeParsed(string site)
        {
            // This is an ordinal, case-sensitive substring test, so the domain "words" matches the
            // site "my-words-page" but not "My-Words-Page".
            return site.Contains(Domain);
        }
    }
}
