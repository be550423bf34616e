/*
 * Stores word translations in an XML document as Word elements grouped under Period elements keyed
 * by a DateStart attribute, and reads them back as Translation objects. Writes go through the base
 * class's XmlSave with a delegate that edits the root element, while reads load the document with
 * GetXDocument and query it. Update picks its delegate from the translation's ObjectState: Added
 * creates a new Word element, and Changed rewrites an existing one. The list queries keep only
 * words with a non-empty sentence or translation word, and CreateTranslation builds each result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using WordsBrowser.Models;
using MonthCalendar.Extensions.DateRelated;
using AK.IO;
using WordsBrowser.Extensions;

namespace WordsBrowser.Data
{
  class XmlTranslateQueryProvider : XmlQueryProviderSaving, ITranslateQueryProvider
  {
    private const string SENTENCE = "Sen";
    private const string SOURCE_ID = "SrcId";

    public XmlTranslateQueryProvider(IFileProvider fileProvider, XmlFileCreator fileCreator)
      : base(fileProvider, fileCreator) { }

    public void Update(Translation dwl)
    {
      XmlSave(GetUpdate(dwl));
    }

    /// <summary>
    /// Any state other than Added or Changed throws here, before XmlSave is called, so nothing is
    /// written.
    /// </summary>
    private Func<XElement, bool> GetUpdate(Translation dwl)
    {
      if (dwl.ObjectState == AK.Data.ObjectState.Added)
        return delegate(XElement root)
        {
          // An added translation must already carry its ID, because the ID is the only key used
          // later to find the Word element inside its period.
          if (dwl.Id == 0)
            throw new ArgumentException("Добавляемое слово должно иметь ID");

          XElement xNode = root.GetPeriodElement(dwl.StartDate);
          if (xNode == null)
          {
            // A period is stored under its start date reset to midnight, in short date form, and
            // is created here together with its first word.
            xNode = new XElement("Period",
              new XAttribute("DateStart", dwl.StartDate.ResetToMidnight().ToShortDateString()),
              GetNewWordElement(dwl));

            root.Add(xNode);
          }
          else
          {
            // проверка на существование слова (для добавляемого слова возможен ID == 0, поэтому контролируем именно новые добавления)
            if (root.IsWordExists(dwl.Id, dwl.StartDate))
              throw new ApplicationException(
                "В данном периоде слово с таким Id уже существует!");

            // The duplicate check applies only when the period already exists, since a newly
            // created period cannot yet hold this ID.
            xNode.Add(GetNewWordElement(dwl));
          }

          return true;
        };

      if (dwl.ObjectState == AK.Data.ObjectState.Changed)
        return delegate(XElement root)
        {
          XElement xNode =
            root.GetPeriodElement(
              dwl.StartDate);

          // Finds the word by its numeric Id within the period of the translation's StartDate, so
          // the same Id may exist in other periods.
          XElement wordElem =
            (from node in xNode.Elements("Word")
            where
              long.Parse(node.Element("Id").Value) ==
              dwl.Id
            select node).FirstOrDefault();
          if (wordElem == null)
            throw new ArgumentException("Статистики повторений для слова не существует!");

          wordElem.Element("Date").Value = dwl.Date.ToString();
          // A null translation word is stored as an empty string.
          wordElem.Element("TW").Value = dwl.TranslationWord ?? String.Empty;

          // Words stored without a sentence or source element get one inserted at the front of the
          // Word element; otherwise the value is overwritten. SrcId is added after Sen, so when
          // both are missing SrcId ends up first.
          if (!wordElem.Elements(SENTENCE).Any())
            wordElem.AddFirst(new XElement(SENTENCE, dwl.Sentence.EmptyIfNull()));
          else
            wordElem.Element(SENTENCE).Value = dwl.Sentence.EmptyIfNull();

          if (!wordElem.Elements(SOURCE_ID).Any())
            wordElem.AddFirst(new XElement(SOURCE_ID, dwl.SourceId.ToString()));
          else
            wordElem.Element(SOURCE_ID).Value = dwl.SourceId.ToString();

          return true;
        };

      throw new NotImplementedException();
    }

    /// <summary>
    /// Removes the first period whose start is on the same day, with all its translations.
    /// </summary>
    public void Delete(DateTime DateStart)
    {
      // The delegate returns false when no period matches the date, and true after the period is
      // removed.
      XmlSave(root =>
      {
        var xPeriod = root.GetPeriodElement(DateStart);
        if (xPeriod == null)
          return false;
        xPeriod.Remove();
        return true;
      });
    }

    /// <summary>
    /// Returns null when either the period or the word with this id is absent. Id and StartDate are
    /// copied from the arguments rather than read from the XML, so any time part of DateStart
    /// carries over into the result.
    /// </summary>
    public Translation Get(DateTime DateStart, long id)
    {
      XDocument xmlDocument = GetXDocument();

      var periodElem = xmlDocument.Root.GetPeriodElement(DateStart);
      if (periodElem == null)
        return null;
      
      var word = periodElem.Elements("Word")
        .Where(w => long.Parse(w.Element("Id").Value) == id)
        .FirstOrDefault();
      if (word == null)
        return null;

      return new Translation
        {
          Date = DateTime.Parse(word.Element("Date").Value),
          Id = id, // redundand
          TranslationWord = word.Element("TW").Value,
          StartDate = DateStart, // redundand
          Sentence = word.GetElementValue(SENTENCE),
          SourceId = word.GetElementValue<long>(SOURCE_ID, s => long.Parse(s))
        };
    }

    public IEnumerable<Translation> GetTranslatedAll()
    {
      XDocument xmlDoc = GetXDocument();
      var xRoot = xmlDoc.Root;
      // The query is deferred: the document is loaded now, but the periods are walked only when
      // the result is enumerated.
      var queryTranslations = 
        from XElement perElem in xRoot.Elements("Period")
        from XElement wordElem in perElem.Elements("Word")
        where !String.IsNullOrEmpty(wordElem.GetElementValue(SENTENCE)) || !String.IsNullOrEmpty(wordElem.GetElementValue("TW"))
        select CreateTranslation(perElem, wordElem);

      return queryTranslations;
    }

    public IEnumerable<Translation> GetTranslated(IEnumerable<DateTime> dts)
    {
      XDocument xmlDoc = GetXDocument();
      var xRoot = xmlDoc.Root;

      // A period matches only if its DateStart, reset to midnight, exactly equals an entry of dts,
      // so entries with a time part match nothing. A date listed twice yields each of its words
      // twice, because the join pairs them with both entries.
      var queryTranslations =
        from XElement perElem in xRoot.Elements("Period")
        from XElement wordElem in perElem.Elements("Word")
        join dt in dts on DateTime.Parse(perElem.Attribute("DateStart").Value).ResetToMidnight() equals dt
        where !String.IsNullOrEmpty(wordElem.GetElementValue(SENTENCE)) || !String.IsNullOrEmpty(wordElem.GetElementValue("TW"))
       select CreateTranslation(perElem, wordElem);

      return queryTranslations;
    }

    /// <summary>
    /// Unlike Get, StartDate is parsed from the period's DateStart attribute, so it holds the
    /// stored midnight date.
    /// </summary>
    public Translation CreateTranslation(XElement periodElement, XElement wordElement)
    {
      return new Translation
        {
          Id = wordElement.GetElementValue<long>("Id", s => long.Parse(s)),
          Date = DateTime.Parse(wordElement.Element("Date").Value),
          StartDate = DateTime.Parse(periodElement.Attribute("DateStart").Value),
          Sentence = wordElement.GetElementValue(XmlTranslateQueryProvider.SENTENCE),
          TranslationWord = wordElement.GetElementValue("TW"),
          SourceId = wordElement.GetElementValue<long>(XmlTranslateQueryProvider.SOURCE_ID, s => long.Parse(s))
        };
    }

    /// <summary>
    /// New Word with time!
    /// </summary>
    /// <param name="dwlr"></param>
    /// <returns></returns>
    private XElement GetNewWordElement(Translation dwlr)
    {
      // Date is written with ToString and read back with DateTime.Parse, so both use the current
      // culture's format.
      return new XElement("Word",
          new XElement("Id", dwlr.Id),
          new XElement("TW", dwlr.TranslationWord),
          new XElement(SENTENCE, dwlr.Sentence),
          new XElement(SOURCE_ID, dwlr.SourceId),
          new XElement("Date", dwlr.Date.ToString()));
    }
  }
}
