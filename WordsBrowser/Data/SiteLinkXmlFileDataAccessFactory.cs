/*
 * Wires together the SiteLink data-access parts for one XML file. The constructor builds a single
 * creator, file provider, query provider and context holder. Every repository and unit-of-work
 * factory it hands out shares that holder, so the saver writes the changes made through
 * repositories to the same file the query provider reads.
 */
using System.Linq;
using AK.Data;
using AK.IO;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
    class SiteLinkXmlFileDataAccessFactory : IDataAccessCrOneUpdOneDelManyFactory<SiteLink>
    {
        private readonly XmlFileCreator _fileCreator;
        private readonly IFileProvider _fileProvider;
        private XmlSiteLinkQueryProvider _provider;
        private SiteLinkContextHolder _holder;

        public SiteLinkXmlFileDataAccessFactory()
        {
            _fileCreator = new SiteLinksXmlFileCreator("SiteLinks.xml");
            _fileProvider = new FileProviderBase(_fileCreator);
            _provider = new XmlSiteLinkQueryProvider(_fileProvider, _fileCreator);
            _holder = new SiteLinkContextHolder(_provider);
        }

        public IRepositoryCrOneUpdOneDelMany<SiteLink> GetRepository()
        {
            return new SiteLinkRepository(_holder);
        }

        public IQueryProvider<SiteLink> GetQueryProvider()
        {
            return _provider;
        }

        public IUnitOfWorkFactory GetUnitOfWorkFactory()
        {
            return new UnitOfWorkFactorySaver<SiteLink>(_holder, 
                new SiteLinkXmlFileContextSaver(_fileProvider, _fileCreator));
        }
    }
}
