/*
 * Builds XML-file data access for PeriodWordLinks. One file provider, query provider and context
 * holder are created per factory and shared by every repository and unit-of-work factory it hands
 * out, so they all work on the same holder and file.
 */
using AK.Data;
using AK.IO;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
	public class PeriodWordLinksXmlFileDataAccessFactory : IDataAccessCrOneUpdOneDelManyFactory<PeriodWordLinks>
	{
		private readonly XmlFileCreator _fileCreator;
		private readonly IFileProvider _fileProvider;
		private PeriodWordLinksContextHolder _holder;
		private XmlWordLinkQueryProvider _provider;

		public PeriodWordLinksXmlFileDataAccessFactory(XmlFileCreator fileCreator)
		{
			_fileCreator = fileCreator;
			_fileProvider = new FileProviderBase(_fileCreator);
			_provider = new XmlWordLinkQueryProvider(_fileProvider, _fileCreator);
			_holder = new PeriodWordLinksContextHolder(_provider);
		}

		public IQueryProvider<PeriodWordLinks> GetQueryProvider()
		{
			return _provider;
		}

		public IUnitOfWorkFactory GetUnitOfWorkFactory()
		{
			// Each call creates a new saver-backed unit-of-work factory over the shared holder.
			return new UnitOfWorkFactorySaver<PeriodWordLinks>(_holder, new PeriodWordLinksXmlFileContextSaver(_fileProvider, _fileCreator));
		}

		public IRepositoryCrOneUpdOneDelMany<PeriodWordLinks> GetRepository()
		{
			return new PeriodWordLinksRepository(_holder);
		}
	}
}
