/*
 * Extension methods that read an XML tree of Period elements, keyed by a DateStart attribute and
 * holding Word elements with an Id child, and that fetch optional child values.
 */
namespace WordsBrowser.Extensions {
    using System;
    using System.Linq;
    using System.Xml.Linq;

    using MonthCalendar.Extensions.DateRelated;

    public static class XElementHelper {

        public static bool IsWordExists(this XElement root, long Id, DateTime startDate) {

            var period = root.GetPeriodElement(startDate);

            if (period == null) {
                return false;
            }

            // Each Word's Id text is parsed with long.Parse, so a Word without a numeric Id makes
            // the check throw.
            return period.Elements("Word").Any(e => long.Parse(e.Element("Id").Value) == Id);
        }

        public static XElement GetPeriodElement(this XElement root, DateTime startDate) {
            // Both dates are reset to midnight, so only the day counts. The result is null when no
            // Period matches.
            return root.Elements("Period").Where(e => DateTime.Parse(e.Attribute("DateStart").Value).ResetToMidnight() == startDate.ResetToMidnight()).FirstOrDefault();
        }

        public static T GetElementValue<T>(this XElement word, string elemName, Func<string, T> parser) {
            // A missing element gives default(T), such as 0 for int, and the parser is not called.
            return word.Element(elemName) == null ? default(T) : parser(word.Element(elemName).Value);
        }

        public static string GetElementValue(this XElement word, string elemName) {
            return word.Element(elemName) == null ? null : word.Element(elemName).Value;
        }
        
    }

}
