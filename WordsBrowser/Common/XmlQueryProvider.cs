/*
 * Base for classes that query XML data: keeps a file provider and an XML file creator in protected
 * read-only fields, set once by the constructors.
 */
using AK.IO;

namespace WordsBrowser.Common
{
    public class XmlQueryProvider
    {
        #region Declarations
        protected readonly IFileProvider _fileProvider;
        protected readonly XmlFileCreator _fileCreator;
        #endregion

        #region Constructors
        public XmlQueryProvider(IFileProvider fileProvider, XmlFileCreator fileCreator)
        {
            _fileProvider = fileProvider;
            _fileCreator = fileCreator;
        }

        /// <summary>
        /// Builds a FileProviderBase from the given creator and stores the same creator too, so
        /// provider and fields share one instance.
        /// </summary>
        public XmlQueryProvider(XmlFileCreator fileCreator)
            : this(new FileProviderBase(fileCreator), fileCreator)
        {
        }
        #endregion
    }
}
