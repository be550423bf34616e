/*
 * Reads all SiteLink records from the XML file, mapping the Name and Link children of each
 * SiteLink element to a SiteLink object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AK.IO;
using WordsBrowser.Common;
using WordsBrowser.Models;
using AK.Data;

namespace WordsBrowser.Data
{
    class XmlSiteLinkQueryProvider : XmlQueryProvider, IQueryProvider<SiteLink>
    {
        public XmlSiteLinkQueryProvider(IFileProvider fileProvider, XmlFileCreator fileCreator) : base(fileProvider, fileCreator)
        {

        }

        public IEnumerable<SiteLink> GetAll()
        {
            _fileProvider.EnsureFileExists();

            var doc = XDocument.Load(_fileProvider.GetFullFileName());
            var root = doc.Elements(_fileCreator.RootName).First();

            var siteLinks = root.Elements("SiteLink")
                                .Select<XElement, SiteLink>(e =>
                                    new SiteLink
                                    {
                                        Name = e.Element("Name").Value,
                                        Link = e.Element("Link").Value
                                    });
            // ToList materialises the result, so callers get a list rather than a query over the
            // loaded document. A SiteLink element without a Name or Link child makes Value throw
            // here.
            return siteLinks.ToList<SiteLink>();
        }
    }
}
