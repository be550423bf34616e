/*
 * Builds an XML translation provider over "Translation.xml", with root element "Translation", in
 * the folder given by the folder provider (the settings folder by default). The same file creator
 * goes to both the file provider and the query provider. Each call creates new objects.
 */
using AK.IO;

namespace WordsBrowser.Data
{
    internal class XmlFileTranslateQueryProviderFactory
    {
        private IFolderProvider _folderProvider;

        public XmlFileTranslateQueryProviderFactory() :this(new SettingsFolderProvider())
        {
        }
        public XmlFileTranslateQueryProviderFactory(IFolderProvider folderProvider)
        {
            _folderProvider = folderProvider;
        }
        public ITranslateQueryProvider GetTranslateQueryProvider()
        {
            var fileCreator = new XmlFileCreator("Translation.xml", _folderProvider, "Translation");


            var fileProvider = new FileProviderBase(fileCreator);

            return new XmlTranslateQueryProvider(fileProvider, fileCreator);
        }
    }
}
