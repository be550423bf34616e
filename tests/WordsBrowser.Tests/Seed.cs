/*
 * Builds the shared test data and writes it to PeriodWordLinks.xml, Repeats.xml and
 * Translation.xml through Ui.DataFile. Each helper returns one element, and other tests use them
 * to write their own records. Dates are written with the current culture's short date and full
 * date strings, so they must be read back under the same culture.
 */
using System;
using System.Xml.Linq;

namespace WordsBrowser.Tests
{
    /// <summary>
    /// A dictionary over two days, written in the program's own file formats: apple (level 1,
    /// translated), pear (level 3) and a site on the first day; plum (untraced) and cherry (on
    /// another host, with an example only) on the second.
    /// </summary>
    public static class Seed
    {
        /// <summary>
        /// Two consecutive days give two periods, one for each day.
        /// </summary>
        public static readonly DateTime Day1 = new DateTime(2026, 12, 1);
        public static readonly DateTime Day2 = new DateTime(2026, 12, 2);
        public const string Wiki = "https://en.wiktionary.org/wiki/";
        public const string Cherry = "https://www.lingvolive.com/ru-ru/translate/en-ru/cherry";

        public static void Dictionary()
        {
            // Id 3 is a site entry marked IsSite rather than a word; ids run from 1 to 5 across
            // both days.
            new XElement("PeriodsWordLinks",
                Period(Day1, Link(1, "apple", Wiki + "apple"), Link(2, "pear", Wiki + "pear"),
                    new XElement("WordLink", new XElement("Id", 3), new XElement("Word", "Main page"), new XElement("Link", Wiki + "Main_Page"), new XElement("IsSite", 1))),
                Period(Day2, Link(4, "plum", Wiki + "plum"), Link(5, "cherry", Cherry))
            ).Save(Ui.DataFile("PeriodWordLinks.xml"));
            // Only apple and pear get repeat records, so plum and cherry stay untraced.
            new XElement("Repeats",
                new XElement("Period", new XAttribute("DateStart", Day1.ToShortDateString()), Repeat(1, 1, Day1), Repeat(2, 3, Day1))
            ).Save(Ui.DataFile("Repeats.xml"));
            // Apple's record has a translation and no sentence, and cherry's has a sentence and no
            // translation.
            new XElement("Translation",
                new XElement("Period", new XAttribute("DateStart", Day1.ToShortDateString()), Translation(1, "яблоко", "", 0)),
                new XElement("Period", new XAttribute("DateStart", Day2.ToShortDateString()), Translation(5, "", "A cherry tree.", 0))
            ).Save(Ui.DataFile("Translation.xml"));
        }

        public static XElement Period(DateTime day, params XElement[] links)
        {
            // Here the period dates are child elements, while Repeats and Translation periods
            // carry DateStart as an attribute.
            return new XElement("Period", new XElement("DateStart", day.ToShortDateString()), new XElement("DateEnd", day.ToShortDateString()), links);
        }

        public static XElement Link(long id, string word, string link)
        {
            return new XElement("WordLink", new XElement("Id", id), new XElement("Word", word), new XElement("Link", link));
        }

        public static XElement Repeat(long id, short level, DateTime date)
        {
            return new XElement("Word", new XElement("Id", id), new XElement("SR", level), new XElement("Date", date.ToString()));
        }

        public static XElement Translation(long id, string translation, string sentence, long sourceId)
        {
            return new XElement("Word", new XElement("Id", id), new XElement("TW", translation), new XElement("Sen", sentence),
                new XElement("SrcId", sourceId), new XElement("Date", Day1.ToString()));
        }
    }
}
