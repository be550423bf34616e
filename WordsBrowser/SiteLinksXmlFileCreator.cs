using AK.IO;

namespace WordsBrowser
{
    /// <summary>
    /// Класс для создания xml-файла пользователя.
    /// </summary>
    internal class SiteLinksXmlFileCreator : XmlFileCreator
    {
        /// <summary>
        /// Создание xml-файла пользователя.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        /// <param name="folderProvider">Провайдер папок.</param>
        public SiteLinksXmlFileCreator(string fileName, IFolderProvider folderProvider)
            : base(fileName, folderProvider, "SiteLinks")
        {
        }

        /// <summary>
        /// Создание xml-файла пользователя.
        /// Размещено в папке с настройками пользователя.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        public SiteLinksXmlFileCreator(string fileName) : this(fileName, new SettingsFolderProvider())
        { }
    }
}
