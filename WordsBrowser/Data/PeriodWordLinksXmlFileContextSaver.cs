/*
 * Writes pending changes to period word links into an XML file, and manages site links through a
 * context holder and service. SaveChanges splits the holder's store by object state, loads the
 * file named by the file provider, and appends, edits or removes Period elements under the root
 * named by the file creator. The file is saved and the store reset only after every change is
 * applied. AddWordlinksToPeriod builds the WordLink elements for both new periods and words added
 * to existing ones.
 */
using AK.Data;
using AK.IO;
using AK.Utility.PropertyNameExtensions;
using MonthCalendar.Extensions.DateRelated;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
    class PeriodWordLinksXmlFileContextSaver : IContextSaver<PeriodWordLinks>
    {
        private readonly IFileProvider _fileProvider;
        private readonly XmlFileCreator _fileCreator;

        public PeriodWordLinksXmlFileContextSaver(IFileProvider fileProvider, XmlFileCreator fileCreator)
        {
            _fileProvider = fileProvider;
            _fileCreator = fileCreator;
        }

        public bool SaveChanges(IContextHolder<PeriodWordLinks> contextHolder)
        {
            // These Where queries are deferred, so each Count() and foreach below runs them again
            // over the current store.
            IEnumerable<PeriodWordLinks> added = contextHolder.Store.Where(p => p.ObjectState == ObjectState.Added);
            IEnumerable<PeriodWordLinks> upd = contextHolder.Store.Where(p => p.ObjectState == ObjectState.Updated);
            IEnumerable<PeriodWordLinks> del = contextHolder.Store.Where(p => p.ObjectState == ObjectState.Deleted);

            // With nothing pending, the method returns without reading or writing the file.
            if (added.Count() == 0 && upd.Count() == 0 && del.Count() == 0)
                return true;

            XDocument doc = XDocument.Load(_fileProvider.GetFullFileName());
            // First() throws InvalidOperationException if the document has no root element with
            // this name.
            XElement xRoot = doc.Elements(_fileCreator.RootName).First();

            XElement xPeriod;

            //Добавляем новые
            if (added.Count() > 0)
            {
                foreach (PeriodWordLinks period in added)
                {
                    xPeriod = new XElement("Period", 
                        new XElement("DateStart", period.DateStart.ResetToMidnight().ToShortDateString()),
                        new XElement("DateEnd", period.DateEnd.ResetToMidnight().ToShortDateString()));

                    AddWordlinksToPeriod(xPeriod, period.WordLinks);
                    xRoot.Add(xPeriod);
                }
            }


            //Обновление данных по месяцу
            if (upd.Count() > 0)
            {
                XElement xperiod;
                foreach (var updper in upd)
                {
                    // Periods are matched by start day only: a period starting on 5 March at 14:30
                    // matches a stored DateStart of 5 March. Only the first match is edited.
                    xperiod = xRoot.Elements("Period").
                        Where(e => DateTime.Parse (e.Element("DateStart").Value).ResetToMidnight() == updper.DateStart.ResetToMidnight()).
                        FirstOrDefault();

                    if (xperiod == null)
                    {
                        // Throwing here skips the save and ResetStore below, so earlier edits to
                        // the loaded document are never written.
                        throw new ApplicationException("Период не найден в хранилище!");
                    }

                    // Only word links marked Added in this period are appended; the rest of the
                    // period's links are handled by the delete and update steps.
                    var updwls = updper.WordLinks.Where(wl => wl.ObjectState == ObjectState.Added);

                    //Добавление новых записей
                    if (updwls.Count() > 0)
                    {
                        AddWordlinksToPeriod(xperiod, updwls);

                        xperiod.Element("DateEnd").Value = DateTime.Now.ToString();
                    }


                    //Поиск записей удаляем

                    var delwls = updper.WordLinks.Where(wl => wl.ObjectState == ObjectState.Deleted);

                    //Удаление по составному ключу, если в пришедшей записи нет ключей
                    if (delwls.Where(wl => wl.Id == 0L).Count() > 0)
                    {
                        // Only stored entries without an Id element are matched, by the Word and
                        // Link pair. Distinct keeps an element matched by several deleted links
                        // from being removed twice.
                        xperiod.Elements("WordLink").Where(wl1 => wl1.Element("Id") == null).
                            Join(delwls,
                                 wl => new { Word = wl.Element("Word").Value, Link = wl.Element("Link").Value },
                                 delWL => new { Word = delWL.Word, Link = delWL.Link },
                                 (wl, delWL) => wl).Distinct().Remove();
                    }

                    //Удаление по ключу, если в пришедшей записи есть ключ
                    if (delwls.Where(wl => wl.Id != 0L).Count() > 0)
                    {
                        // A stored entry without an Id element takes the key "0" here. Deleted
                        // links are matched by their Id text, so a link with Id 7 removes the
                        // entry whose Id is 7.
                        xperiod.Elements("WordLink").Join(delwls,
                                             wl => wl.Element("Id") != null ? wl.Element("Id").Value : 0.ToString(),
                                             delWL => delWL.Id.ToString(),
                                             (wl, delWL) => wl).Distinct().Remove();
                    }


                    // Updates are matched by id; an entry with no Id element is matched by its
                    // link, which an update keeps, so only that entry takes the new word.
                    var updwl = updper.WordLinks.Where(wl => wl.ObjectState == ObjectState.Updated);

                    if (updwl.Count() > 0)
                    {
                        // A stored entry's key is its Id text, or its Link if it has no Id. The
                        // incoming key is the Id when it is non-zero, or else the Link, so each
                        // kind of entry pairs with its own kind.
                        var bm = xperiod.Elements("WordLink").
                            Join(updwl,
                                 wl => (wl.Element("Id") != null ? wl.Element("Id").Value : wl.Element("Link").Value),
                                 updWL => updWL.Id != 0L ? updWL.Id.ToString() : updWL.Link,
                                 (wl, updWL) => new { XElem = wl, NewName = updWL.Word, IsSite = updWL.IsSite });

                        if (bm != null)
                        {
                            foreach (var it in bm)
                            {
                                it.XElem.Element("Word").Value = it.NewName;

                                // The IsSite element exists with value 1 only while the flag is
                                // true. It is added or overwritten when the flag is set and
                                // removed when it is cleared.
                                if (it.IsSite)
                                {
                                    if (it.XElem.Element("IsSite") == null)
                                        it.XElem.Add(new XElement("IsSite", 1));
                                    else
                                        it.XElem.Element("IsSite").Value = 1.ToString();
                                }
                                else if (!it.IsSite && it.XElem.Element("IsSite") != null)
                                {
                                    it.XElem.Element("IsSite").Remove();
                                }
                            }
                        }

                    }

                    

                }
            }

            //Удаляем периоды
            if (del.Count() > 0)
            {
                // Deleted periods are compared by day, as updated ones are.
                var d = xRoot.Elements("Period").
                    Join(del,
                         e => DateTime.Parse(e.Element("DateStart").Value).ResetToMidnight(),
                         delPeriod => delPeriod.DateStart.ResetToMidnight(),
                         (e, delPeriod) => e);
                // The Remove extension copies the matched elements before detaching them, so
                // removing them while the join is still running over xRoot is not an issue.
                d.Remove();
            }

            xRoot.Document.Save(_fileProvider.GetFullFileName());

            // The reset runs only after the whole document was saved.
            contextHolder.ResetStore();

            return true;
        }

        /// <summary>
        /// Builds one WordLink element per item and appends it to the given period. An Id element
        /// is written only for a non-zero Id, and the id-less matching in SaveChanges depends on
        /// that. When the flag is set, the IsSite element name comes from PropertyName on the first
        /// item.
        /// </summary>
        private void AddWordlinksToPeriod(XElement period, IEnumerable<WordLink> wordLinks)
        {
            WordLink wl = wordLinks.FirstOrDefault();

            XElement xWordLink;
            foreach (WordLink it in wordLinks)
            {
                xWordLink = null;
                if (it.Id != 0L)
                {
                    xWordLink = new XElement("WordLink", 
                        new XElement("Id", it.Id),
                        new XElement("Word", it.Word),
                        new XElement("Link", it.Link));
                }
                else
                {
                    xWordLink = new XElement("WordLink", 
                        new XElement("Word", it.Word),
                        new XElement("Link", it.Link));
                }

                if (it.IsSite)
                {
                    xWordLink.Add(new XElement(wl.PropertyName(() => wl.IsSite), 1));
                }


                period.Add(xWordLink);
            }
        }

    }


   
}
