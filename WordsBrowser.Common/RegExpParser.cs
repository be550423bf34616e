/*
 * Pulls a word out of a site string with a regular expression. IsParsed records whether the last
 * call matched; checking the domain is left to the inherited CanBeParsed.
 */
using System.Text.RegularExpressions;

namespace WordsBrowser.Common
{
    public class RegExpParser : DefWordParser
    {
        public RegExpParser(string domain, string reg)
            : base(domain)
        {
            Reg = reg;
        }

        private string Reg { get; set; }

        public override string GetWord(string site)
        {
            // The pattern is built anew on each call. IgnorePatternWhitespace drops unescaped
            // spaces in Reg, and Singleline lets a dot match newlines.
            var regx = new Regex(Reg, RegexOptions.IgnorePatternWhitespace | RegexOptions.Singleline);
            var match = regx.Match(site);
            if (match.Success)
            {
                IsParsed = true;
                return match.Groups[0].ToString();
            }
            else
            {
                IsParsed = false;
                // With no match the input comes back unchanged, so callers must read IsParsed to
                // tell a word from the site.
                return site;
            }
        }
    }
}
