/*
 * Writes pending SiteLink changes from a context holder's store back into the XML file.
 * SaveChanges loads the file and applies additions, then updates, then deletions to the in-memory
 * document. It then saves to the same path and resets the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AK.IO;
using AK.Data;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
    class SiteLinkXmlFileContextSaver : IContextSaver<SiteLink>
    {
        private readonly IFileProvider _fileProvider;
        private readonly XmlFileCreator _fileCreator;

        public SiteLinkXmlFileContextSaver(IFileProvider fileProvider, XmlFileCreator fileCreator)
        {
            _fileProvider = fileProvider;
            _fileCreator = fileCreator;
        }

        public bool SaveChanges(IContextHolder<SiteLink> contextHolder)
        {
            // These Where queries are deferred, so each Count() and foreach below filters the
            // store again instead of reusing a stored result.
            var newStoreItems = contextHolder.Store.Where<SiteLink>(p => p.ObjectState == ObjectState.Added);
            var deletedStoreItems = contextHolder.Store.Where<SiteLink>(p => p.ObjectState == ObjectState.Deleted);
            var updatedStoreItems = contextHolder.Store.Where<SiteLink>(p => p.ObjectState == ObjectState.Updated);

            // With nothing pending, the file is neither loaded nor written, and true is returned.
            if (newStoreItems.Count() == 0 && deletedStoreItems.Count() == 0 && updatedStoreItems.Count() == 0)
                return true;

            XDocument doc = XDocument.Load(_fileProvider.GetFullFileName());
            XElement root = doc.Elements(_fileCreator.RootName).First();

            if (newStoreItems.Count() > 0)
            {
                foreach (SiteLink newSiteLink in newStoreItems)
                {
                    XElement newElement = new XElement("SiteLink",
                        new XElement("Name", newSiteLink.Name),
                        new XElement("Link", newSiteLink.Link)
                        );
                    root.Add(newElement);
                }
            }

            if (updatedStoreItems.Count() > 0)
            {
                // Pairs each SiteLink element with the updated items whose Link matches after
                // trimming, so " x " matches "x". It then groups the matched elements by that
                // trimmed link.
                var updSiteLinks = root.Elements("SiteLink")
                    .Join(updatedStoreItems, e => e.Element("Link").Value.Trim(), upd => upd.Link.Trim(),
                        (e, upd) => new { e=e, upd=upd })
                    .GroupBy(b => b.e.Element("Link").Value.Trim(), b => b.e);

                foreach (SiteLink updSiteLink in updatedStoreItems)
                {
                    // Single expects exactly one group per link. Only the first element in that
                    // group gets the new Name; Link is the lookup key and is not rewritten.
                    var pair = updSiteLinks.Single(g => g.Key == updSiteLink.Link.Trim());
                    var elGroup = pair.FirstOrDefault();
                    if (elGroup == null)
                        throw new ApplicationException("Не найден элемент для изменения!");
                    elGroup.Element("Name").Value = updSiteLink.Name;
                }
            }

            if (deletedStoreItems.Count() > 0)
            {
                // Deletion matches untrimmed Name and Link together. Distinct keeps an element
                // that matches several identical deleted items from being passed to Remove more
                // than once.
                root.Elements("SiteLink")
                    .Join(deletedStoreItems, 
                        e => new { Name = e.Element("Name").Value, Link = e.Element("Link").Value },
                        del => new { Name = del.Name, Link = del.Link }, 
                        (e, del) => e).Distinct()
                    .Remove();
            }

            doc.Save(_fileProvider.GetFullFileName());
            // The store is reset only after the save returns, so an exception above leaves the
            // pending states in place.
            contextHolder.ResetStore();
            return true;
        }
    }
}
