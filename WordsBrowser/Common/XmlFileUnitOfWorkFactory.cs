/*
 * Builds units of work over a context of class type T, pairing the context held by the base
 * factory with an injected context saver.
 */
using AK.Data;
using AK.IO;

namespace WordsBrowser.Common
{
    internal class XmlFileUnitOfWorkFactory<T> : UnitOfWorkFactory<T> where T : class
    {
        private readonly XmlFileCreator _fileCreator;
        private readonly IFileProvider _fileProvider;
        private readonly IContextSaver<T> _saver;

        public XmlFileUnitOfWorkFactory(IContextHolder<T> context, IFileProvider fileProvider,
            XmlFileCreator fileCreator, IContextSaver<T> saver)
            : base(context)
        {
            _fileProvider = fileProvider;
            _fileCreator = fileCreator;
            _saver = saver;
        }

        public override IUnitOfWork Create()
        {
            // Every call returns a new instance, but all of them share this factory's context and
            // saver references.
            return new UnitOfWorkContextSaver<T>(_context, _saver);
        }
    }
}
