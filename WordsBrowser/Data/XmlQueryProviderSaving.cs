/*
 * Base for XML query providers that reread the file on every call. Reads load a fresh XDocument,
 * creating the file first if it is missing. Changes are written as functions over the root
 * element; XmlSave runs them and saves the file only when they report a change. Delete builds such
 * functions: a single link is matched by period and Id, and a batch is matched by joining every
 * Period/Word against the links on date and Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using WordsBrowser.Extensions;
using WordsBrowser.Common;
using WordsBrowser.Models;
using AK.IO;
using MonthCalendar.Extensions.DateRelated;

namespace WordsBrowser.Data
{
	internal class XmlQueryProviderSaving : XmlQueryProvider
    {
        public XmlQueryProviderSaving(IFileProvider fileProvider, XmlFileCreator fileCreator)
            :base(fileProvider,fileCreator)
        {  }

        #region Save
        /// <summary>
        /// Loads the file, runs the operation on the root and writes the file only when the
        /// operation returns true; returns whether it wrote. A failed load, operation or save
        /// throws to the caller.
        /// </summary>
        public bool XmlSave(Func<XElement, bool> operation)
        {
            var document = this.GetXDocument();

            if (operation(document.Root))
            {
                document.Save(_fileProvider.GetFullFileName());
                return true;
            }
            return false;
        }
        public bool IsWordExists(long Id, DateTime startDate)
        {
            var document = this.GetXDocument();

            // First throws when the document has no element named after the creator's RootName.
            var root = document.Elements(this._fileCreator.RootName).First();
            return root.IsWordExists( Id,startDate);
        }

        protected XDocument GetXDocument()
        {
            // Ensuring the file exists first lets the first call on an empty folder load a newly
            // created file instead of failing.
            this._fileProvider.EnsureFileExists();
            var document = XDocument.Load(this._fileProvider.GetFullFileName());
            return document;
        }
        
       

        public bool Delete(DictWordLink dwl)
        {
            // False when no matching word was found.
            return XmlSave(GetDelete(dwl));
        }
        public void Delete(IEnumerable<DictWordLink> dwls)
        {
            // An empty batch returns before the file is loaded, so nothing is read or written.
            if (dwls.Count() == 0)
            {
                return;
            }
            XmlSave(GetDelete(dwls));
        }
        protected Func<XElement, bool> GetDelete(DictWordLink dwl)
        {
            return (root) =>
            {
                var dates = root.GetPeriodElement(dwl.StartDate);
                if (dates == null)
                { 
                    return false; 
                }
                // Only the first Word with a matching Id in the period is removed. An Id element
                // that is not a number makes long.Parse throw.
                var word = dates.Elements("Word").Where(w => long.Parse(w.Element("Id").Value) == dwl.Id).FirstOrDefault();
                if (word != null)
                {
                    word.Remove();
                    return true;
                }
                return false;
            };
        }
        protected Func<XElement, bool> GetDelete(IEnumerable<DictWordLink> dwls)
        {
            return (root) =>
             {
                 // The period date is reset to midnight before the join, so a link matches only
                 // when its StartDate also has no time part.
                 var query = from period in root.Elements("Period")
                             from word in period.Elements("Word")
                             let per = new
                             {
                                 p_date = DateTime.Parse(period.Attribute("DateStart").Value).ResetToMidnight(),
                                 w_id = long.Parse(word.Element("Id").Value)
                             }
                             join dwl in dwls
                                on new { date = per.p_date, id = per.w_id } equals new { date = dwl.StartDate, id = dwl.Id }
                             select word;
                 // Distinct drops the duplicate Word elements the join produces when the same link
                 // appears more than once in the batch. When nothing matched, false is returned
                 // and the file is not saved.
                 if (query.Distinct().Count() > 0)
                 {
                     query.Distinct().Remove();
                     return true;
                 }
                 return false;
             };
        }
        #endregion
    }
}
