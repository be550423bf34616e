/*
 * Keeps spaced-repetition records for words in an XML file, grouped into Period elements keyed by
 * a DateStart attribute, each holding Word elements with Id, SR and Date children. Update does not
 * touch the file itself: it picks a delegate by the model's ObjectState and passes it to the
 * inherited XmlSave, which hands it the root element. The query methods each make sure the file
 * exists, load it afresh and project every word into a tuple of period start, word id, SR and
 * repeat date. Delete drops a whole period, and Get reads a single word back into a Repeat model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AK.Data;
using AK.IO;
using MonthCalendar.Extensions.DateRelated;
using WordsBrowser.Extensions;
using WordsBrowser.Logic;
using WordsBrowser.Models;


namespace WordsBrowser.Data
{
    internal class XmlRepeatQueryProvider : XmlQueryProviderSaving, IRepeatQueryProvider
    {
        public XmlRepeatQueryProvider(IFileProvider fileProvider, XmlFileCreator fileCreator) : base(fileProvider, fileCreator)
        {
        }

        public void Update(WordsBrowser.Models.Repeat dwl)
        {
            this.XmlSave(this.GetUpdate(dwl));
        }

        /// <summary>
        /// The Added and Changed states each get their own delegate. Any other state throws
        /// NotSupportedException here, before XmlSave is called.
        /// </summary>
        private Func<XElement, bool> GetUpdate(WordsBrowser.Models.Repeat dwl)
        {
            if (dwl.ObjectState == ObjectState.Added)
                return root =>
                {

                    // An id of 0 is rejected inside the delegate, so the error is raised only once
                    // XmlSave runs it.
                    if (dwl.Id == 0)
                        throw new ArgumentException("Добавляемое слово должно иметь ID");
                    var repeatPeriod = root.GetPeriodElement(dwl.StartDate); // получаем период


                    // With no period for this start date yet, a new Period is created with the
                    // word as its first child. The start date is written with ToShortDateString
                    // and read back elsewhere with DateTime.Parse, so both use the current
                    // culture's date format.
                    if (repeatPeriod == null)
                    {
                        repeatPeriod = new XElement("Period",
                                                    new XAttribute("DateStart", dwl.StartDate.ResetToMidnight().ToShortDateString()),
                                                    GetNewWordElement(dwl));
                        root.Add(repeatPeriod);
                    }
                    else
                    {
                        // Ids must be unique within a period, but the same id may appear in
                        // several periods.
                        if (root.IsWordExists(dwl.Id, dwl.StartDate))
                        {
                            throw new ApplicationException("В данном периоде слово с таким Id уже существует!");
                        }
                        repeatPeriod.Add(GetNewWordElement(dwl));
                    }

                    return true;
                };

            if (dwl.ObjectState == ObjectState.Changed)
            {
                return root =>
                {

                    var repeatPeriod = root.GetPeriodElement(dwl.StartDate); // получаем період
                    // The word is matched by parsing each Id element as a long and comparing it
                    // with the model's Id. The first match wins.
                    var elementWord = repeatPeriod.Elements("Word").Where(e => long.Parse(e.Element("Id").Value) == dwl.Id).FirstOrDefault();
                    if (elementWord == null)
                        throw new ArgumentException("Статистики повторений для слова не существует!");

                    // Only one field is written per update. When Date is set, only Date changes
                    // and SR is left alone. For example, Date = MinValue with SR = Good rewrites
                    // only SR.
                    if (dwl.Date != DateTime.MinValue)
                        elementWord.Element("Date").Value = dwl.Date.ToString();
                    else
                        elementWord.Element("SR").Value = ((short)dwl.SR).ToString();

                    return true;
                };
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// SR is stored as its short value, and Date uses DateTime.ToString in the current culture.
        /// </summary>
        private XElement GetNewWordElement(WordsBrowser.Models.Repeat dwlr)
        {
            return new XElement("Word",
                          new XElement("Id", dwlr.Id),
                          new XElement("SR", (short)dwlr.SR),
                          new XElement("Date", dwlr.Date.ToString()));
        }

        /// <summary>
        /// The words returned are those due for repetition. Hard words are always returned. Good
        /// words are returned once filterDate is at least intervals[2] days after the last repeat,
        /// and Easy words once it is at least intervals[3] days after. So intervals needs at least
        /// four entries. Example: Date = Jan 3 and filterDate = Jan 10 gives 7 days, which includes
        /// a Good word when intervals[2] is 5 and excludes an Easy word when intervals[3] is 14.
        /// </summary>
        public IEnumerable<Tuple<DateTime, long, short, DateTime>> GetAllNeedRepeatDateStartIds(DateTime filterDate, short[] intervals)
        {
            _fileProvider.EnsureFileExists();
            XDocument xDocument = XDocument.Load(_fileProvider.GetFullFileName());
            XElement xRoot = xDocument.Root;

            // Here the repeat date keeps its time of day, so TotalDays can be fractional. The
            // query is deferred: parsing, filtering and reading of intervals happen only when the
            // result is enumerated. A missing SR element is read as 0.
            var result = 
                from p in xRoot.Elements("Period")
                from w in p.Elements("Word")
                let dDll = new { e = p, w }
                let dr = new { dll = dDll, dateRepeat = DateTime.Parse(dDll.w.Element("Date").Value) }
                let drsr = new { dr = dr, sr = (dr.dll.w.Element("SR") == null ? Convert.ToInt16(0) : short.Parse(dr.dll.w.Element("SR").Value)) }
                where drsr.sr == (short)SpacedReps.Hard ||
                      (filterDate.Subtract(dr.dateRepeat).TotalDays >= intervals[2] && drsr.sr == (short)SpacedReps.Good) ||
                      (filterDate.Subtract(dr.dateRepeat).TotalDays >= intervals[3] && drsr.sr == (short)SpacedReps.Easy)
                select new Tuple<DateTime, long, short, DateTime>(
                             DateTime.Parse(drsr.dr.dll.e.Attribute("DateStart").Value).ResetToMidnight(),
                             long.Parse(drsr.dr.dll.w.Element("Id").Value),
                             (drsr.dr.dll.w.Element("SR") == null ? Convert.ToInt16(0) : short.Parse(drsr.dr.dll.w.Element("SR").Value)),
                             drsr.dr.dateRepeat);
            return result;
        }

        /// <summary>
        /// Returns every word in every period. Both dates are cut to midnight, and a missing SR is
        /// read as 0.
        /// </summary>
        public IEnumerable<Tuple<DateTime, long, short, DateTime>> GetTraceableAll()
        {
            _fileProvider.EnsureFileExists();
            XDocument xDocument = XDocument.Load(_fileProvider.GetFullFileName());
            XElement xRoot = xDocument.Root;

            var result =
                from p in xRoot.Elements("Period")
                from w in p.Elements("Word")
                let dDll = new { e = p, w }
                let drsr = new { dll = dDll, sr = (dDll.w.Element("SR") == null ? Convert.ToInt16(0) : short.Parse(dDll.w.Element("SR").Value)) }
                select new Tuple<DateTime, long, short, DateTime>(
                             DateTime.Parse(drsr.dll.e.Attribute("DateStart").Value).ResetToMidnight(),
                             long.Parse(drsr.dll.w.Element("Id").Value),
                             drsr.sr,
                             DateTime.Parse(drsr.dll.w.Element("Date").Value).ResetToMidnight());
            return result;
        }

        /// <summary>
        /// The period start is cut to midnight, but dateStart is compared as given. A dateStart
        /// with a time of day therefore matches no period.
        /// </summary>
        public IEnumerable<Tuple<DateTime, long, short, DateTime>> GetTraceableByDate(DateTime dateStart)
        {
            _fileProvider.EnsureFileExists();
            XDocument xDocument = XDocument.Load(_fileProvider.GetFullFileName());
            XElement xRoot = xDocument.Root;

            var result =
                from p in xRoot.Elements("Period")
                from w in p.Elements("Word")
                let dDll = new { e = p, w }
                let drsr = new { dll = dDll, sr = (dDll.w.Element("SR") == null ? Convert.ToInt16(0) : short.Parse(dDll.w.Element("SR").Value)) }
                let ds = new { dl = drsr, ds = DateTime.Parse(drsr.dll.e.Attribute("DateStart").Value).ResetToMidnight() }
                where ds.ds == dateStart
                select new Tuple<DateTime, long, short, DateTime>(
                                                                  ds.ds,
                                                                  long.Parse(ds.dl.dll.w.Element("Id").Value),
                                                                  ds.dl.sr,
                                                                  DateTime.Parse(ds.dl.dll.w.Element("Date").Value).ResetToMidnight());
            return result;
        }

        /// <summary>
        /// Removes only the first period whose start day equals DateStart's day, along with all its
        /// words. The file is saved only when such a period was found.
        /// </summary>
        public void Delete(DateTime DateStart)
        {
            _fileProvider.EnsureFileExists();

            XDocument xDocument = XDocument.Load(_fileProvider.GetFullFileName());
            // The root is looked up by the file creator's RootName rather than through
            // xDocument.Root.
            var xRoot = xDocument.Elements(this._fileCreator.RootName).First();
            var xPeriod = xRoot.Elements("Period").Where(e => DateTime.Parse(e.Attribute("DateStart").Value).ResetToMidnight()
                                                          == DateStart.ResetToMidnight()).FirstOrDefault();
            if (xPeriod != null)
            {
                xPeriod.Remove();
                xDocument.Save(_fileProvider.GetFullFileName());
            }
        }

        /// <summary>
        /// Returns null when the period or the word is absent. The model's StartDate is the
        /// argument exactly as passed, not the stored attribute, and SR goes through
        /// Convert.ToInt16 before the enum cast.
        /// </summary>
        public WordsBrowser.Models.Repeat Get(DateTime DateStart, long id)
        {
            XDocument xDocument = GetXDocument();
            XElement xRoot = xDocument.Root;
            XElement xPeriod = xRoot.GetPeriodElement(DateStart);
            if (xPeriod == null)
                return null;
            XElement xWord = xPeriod.Elements("Word").Where(w => long.Parse(w.Element("Id").Value) == id).FirstOrDefault();
            if (xWord == null)
                return null;
            return new Models.Repeat()
            {
                Date = DateTime.Parse(xWord.Element("Date").Value),
                Id = id,
                SR = (SpacedReps)Convert.ToInt16(xWord.Element("SR").Value),
                StartDate = DateStart,
            };
        }

    }
}
