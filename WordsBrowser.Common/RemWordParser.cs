/*
 * Exposes the regex parser through IWordParser so it can be used across application domains.
 */
using System;

namespace WordsBrowser.Common
{
    public class RemWordParser : RegExpParser, IWordParser
    {
        public RemWordParser(string domain, string reg) : base(domain, reg)
        {
        }

        /// <summary>
        /// Returning null gives the remote object an unlimited lease.
        /// </summary>
        public override Object InitializeLifetimeService() => null;
    }

    public interface IWordParser
    {
        bool CanBeParsed(string site);

        string GetWord(string site);

        bool IsParsed { get; }
    }
}
