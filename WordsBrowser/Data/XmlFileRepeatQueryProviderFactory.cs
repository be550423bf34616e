/*
 * Builds an XML repeat provider over "Repeats.xml", with root element "Repeats", in the folder
 * given by the folder provider (the settings folder by default). The same file creator goes to
 * both the file provider and the query provider. Each call creates new objects.
 */
using AK.IO;

namespace WordsBrowser.Data
{
    public class XmlFileRepeatQueryProviderFactory
    {
        private IFolderProvider _folderProvider;

        public XmlFileRepeatQueryProviderFactory()
            
            :this(new SettingsFolderProvider())
        {
        }
        public XmlFileRepeatQueryProviderFactory(IFolderProvider folderProvider)
        {
            _folderProvider = folderProvider;
        }
        public IRepeatQueryProvider GetRepeatQueryProvider()
        {

            var fileCreator = new XmlFileCreator("Repeats.xml", _folderProvider, "Repeats");


            var fileProvider = new FileProviderBase(fileCreator);

            return new XmlRepeatQueryProvider(fileProvider, fileCreator);
        }
    }
}
